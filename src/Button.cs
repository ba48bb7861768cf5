using UnityEngine;
using UnityEngine.SceneManagement;

public class Button : MonoBehaviour //Controlls buttons for "Commands" "Pause" and "Exit" both in game pause and main menu.
{
    public GameObject Info;  //Commands menu refrence
    public GameObject PauseAura;    //Pause menu refrence
    public GameObject BackroundBlack;   //Backround gray refrence
    public AudioClip Select;
    public AudioClip Unpause;

    /// <summary>
    /// Tracks pause state locally; timeScale set elsewhere, such as by the level-up screen, is not
    /// reflected here.
    /// </summary>
    private bool IsPaused;

    public void Start()
    {
        Info.SetActive(false);  //Disables items before its need
        PauseAura.SetActive(false); //Disables items before its need
    }

    public void ToggleInfo()    //Offers to close or open "Commands" info board 
    {
        if (!Info.activeSelf)   
        {
            Info.SetActive(true);
        }
        else
        {
            Info.SetActive(false);
        }
    }

    public void CloseGame() //Switches scene to main menu
    {
        SceneManager.LoadScene("Main Screen");
    }

    public void PauseGame()     //Offers to Pause or Unpause the game
    {
        if (!IsPaused)
        {
            SoundFXManager.instance.PlaySoundFXClip(Select, transform, 0.5f);
            // timeScale 0 freezes WaitForSeconds coroutines, so dagger, regen and XP timers all
            // halt while paused.
            Time.timeScale= 0;
            IsPaused = true;
            PauseAura.SetActive(true);  //Disable or enable Pause Menu
            // The background is shared with the level-up screen; unpausing hides it even if that
            // screen is open.
            BackroundBlack.SetActive(true);    //Disable or enable backround black
        }
        else
        {
            SoundFXManager.instance.PlaySoundFXClip(Unpause, transform, 0.5f);
            // Resuming always restores normal speed, 1, with no saved previous value.
            Time.timeScale= 1;
            IsPaused = false;
            PauseAura.SetActive(false);     //Disable or enable Pause Menu
            BackroundBlack.SetActive(false);    //Disable or enable backround black
        }
    }
}
