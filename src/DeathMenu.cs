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
        // Runs after LoadScene is requested; the reload itself happens later in the frame.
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
