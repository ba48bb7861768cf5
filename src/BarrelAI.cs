using UnityEngine;

public class BarrelAI : MonoBehaviour   //Controlls drop and destruction for Barrels
{
    public float health = 50;
    public AudioClip BarrelDestroy;
    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so overkill damage still drops only once because the barrel
        // deactivates itself.
        if(health<=0)
        {
            SoundFXManager.instance.PlaySoundFXClip(BarrelDestroy, transform, 2f);

            // The upper bound is exclusive: at level 10 this drops 7 to 10 XP.
            int xp = Random.Range(5 + Movement.LevelCounter / 5, 9 + Movement.LevelCounter / 5); //Generates random ammount of Xp dependent from level;
            Movement.SpawnXP(xp, gameObject.transform.position); //Spawns Xp instances from generated amount
            gameObject.SetActive(false);
        }
    }
}
