using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene names must match the entries in build settings exactly.
/// </summary>
public class MainButtons : MonoBehaviour    //Bian Buttons in main menu
{
    public GameObject UpdateInfo1;  //Object for Patch notes refrence

    public void StartGame()     //Switches scene to main battle screen
    {
        Time.timeScale = 1;     //Starts unpaused if the game was left paused
        SceneManager.LoadScene("Battle1");
    }
    public void ExitGame()      //Exits entire game
    {
        // Quitting has no effect in the editor, only in a built player.
        Application.Quit();
    }

    public void ShowUpdateInfo()    //Enables or disables Patch Notes board in main menu
    {
        if (!UpdateInfo1.activeSelf) //Checks if board was activated or not
        {
            UpdateInfo1.SetActive(true);
        }
        else
        {
            UpdateInfo1.SetActive(false);
        }
    }
}
