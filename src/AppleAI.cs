using UnityEngine;

public class AppleAI : MonoBehaviour    //Controlls healing item "Apple"
{
    public AudioClip ApplePickup;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            SoundFXManager.instance.PlaySoundFXClip(ApplePickup, transform, 0.5f);
            // Caps healing so health never goes above maxhealth; at 80 of 100 the apple heals only
            // 20.
            if (Movement.health+30>=Movement.maxhealth) Movement.health = Movement.maxhealth; //Heals player to max health if hes health is within 30 from max health
            else Movement.health += 30f; //Heals player by 30
            gameObject.SetActive(false); 
        }
    }
}
