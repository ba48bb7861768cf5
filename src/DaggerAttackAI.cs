using UnityEngine;

/// <summary>
/// Same hit logic as the orbs, but it uses DaggerDamage; at base 3 a crit at multiplier 2 deals 6.
/// </summary>
public class DaggerAttackAI : MonoBehaviour //controlls dmage for dagger attacks
{
    public AudioClip LootBoxDamage;
    public AudioClip BigLootBoxDamage;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "LootBox") //If dagger hits barrel
        {
            SoundFXManager.instance.PlaySoundFXClip(LootBoxDamage, transform, 1f);

            // Assumes every "LootBox" tagged object carries BarrelAI.
            BarrelAI barrelAI = collision.gameObject.GetComponent<BarrelAI>();
            barrelAI.health -= AttackController.DaggerDamage * Movement.crit(); //Takes dmage from the barrel health
            Debug.Log(barrelAI.health);

            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.tag == "BigLootBox") //If dagger hits big barrel
        {
            SoundFXManager.instance.PlaySoundFXClip(BigLootBoxDamage, transform, 0.5f);

            // Assumes every "BigLootBox" tagged object carries RareBarrelAI.
            RareBarrelAI barrelAI = collision.gameObject.GetComponent<RareBarrelAI>();
            barrelAI.health -= AttackController.DaggerDamage * Movement.crit(); //Takes dmage from the barrel health
            Debug.Log(barrelAI.health);

            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
