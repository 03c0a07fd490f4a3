using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeathMenu : MonoBehaviour
{
    public DeathMenu deathScreen;

    public MainMenu mainMenu;

    public InstructionMenu instructionMenu;

    private AudioSource audio;

    public AudioClip click;

    /// <summary>
    /// Set by RestartGame; the reloaded scene's main menu then hides itself and leaves time running.
    /// </summary>
    public static bool restarting;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        
    }

    /// <summary>
    /// Reloads the scene and restores normal time so play resumes.
    /// </summary>
    public void RestartGame()
    {
        audio.PlayOneShot(click);
        SceneManager.LoadScene("SampleScene");
        // Runs after LoadScene is requested; the reload itself happens later in the frame, so the
        // menus here are the old scene's and the new main menu reads the flag.
        restarting = true;
        mainMenu.gameObject.SetActive(false);
        instructionMenu.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void QuitToMainMenu()
    {
        audio.PlayOneShot(click);
       
        // Reloads the scene with time frozen, which the main menu's Start also sets.
        SceneManager.LoadScene("SampleScene");
        Time.timeScale = 0;
       

    }

  

}
