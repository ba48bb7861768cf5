using UnityEngine;

public class RareBarrelAI : MonoBehaviour   //Controlls drop and destruction for "LootBoxes" but for bigger yellow one
{
    public float health = 100;
    public AudioClip BarrelDestroy;
    // Update is called once per frame
    void Update()
    {
        if(health<=0)
        {
            SoundFXManager.instance.PlaySoundFXClip(BarrelDestroy, transform, 2f);

            // The upper bound is exclusive: at level 1 this drops 40 to 49 XP.
            int xp = Random.Range(40 + Movement.LevelCounter / 5, 50 + Movement.LevelCounter / 5);  //Generates random ammount of Xp dependent from level;
            Movement.SpawnXP(xp, gameObject.transform.position);  //Spawns Xp instances from generated amount
            // Deactivating stops Update, so the XP spawns once.
            gameObject.SetActive(false);
        }
    }
}
