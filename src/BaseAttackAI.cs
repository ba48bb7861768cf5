using UnityEngine;

/// <summary>
/// Damage is OrbitDamage times crit(), so a crit at multiplier 2 deals 20 with base 10.
/// </summary>
public class BaseAttackAI : MonoBehaviour   //controlls dmage for orb attacks
{

    public AudioClip LootBoxDamage;
    public AudioClip BigLootBoxDamage;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "LootBox") //If orb hits barrel
        {
            SoundFXManager.instance.PlaySoundFXClip(LootBoxDamage, transform, 1f);

            // Assumes every "LootBox" tagged object carries BarrelAI.
            BarrelAI barrelAI = collision.gameObject.GetComponent<BarrelAI>();  //Takes dmage from the barrel health
            barrelAI.health -= AttackController.OrbitDamage * Movement.crit();
            Debug.Log(barrelAI.health);

            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.tag == "BigLootBox") //If orb hits big barrel
        {
            // Big barrels play their hit sound at half volume.
            SoundFXManager.instance.PlaySoundFXClip(BigLootBoxDamage, transform, 0.5f);

            // Assumes every "BigLootBox" tagged object carries RareBarrelAI.
            RareBarrelAI barrelAI = collision.gameObject.GetComponent<RareBarrelAI>();
            barrelAI.health -= AttackController.OrbitDamage * Movement.crit(); //Takes dmage from the barrel health
            Debug.Log(barrelAI.health);

            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
