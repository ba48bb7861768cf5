using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XpAI : MonoBehaviour   //Controlls Xp object
{

    public AudioClip XpPickup;
    public void Start()
    {
        gameObject.SetActive(true);  
        // Only XP with x + y at or below 500 expires; anything placed beyond that stays until
        // picked up.
        if(gameObject.transform.position.x+ gameObject.transform.position.y<=500) StartCoroutine(Destroy(60));   //After 60 seconds destroys itself once Xp isnt picked up
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")    //Once hits player turns itself off
        {
            SoundFXManager.instance.PlaySoundFXClip(XpPickup, transform, 0.2f);
            // Each XP orb is worth exactly one point toward LevelThreshold.
            Movement.xpcount++;
            gameObject.SetActive(false);
        }
    }

    IEnumerator Destroy(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
