/*
 * Closes the pause panel and restores time, from a button or the Cancel key, and loads the scene
 * from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {
    public PauseMenu pauseMenu;
    public MainMenu mainMenu;

    public void ResumeGame() {
        Time.timeScale = 1;
        pauseMenu.gameObject.SetActive(false);
    }

    public void QuitToMainMenu() {
        SceneManager.LoadScene("SampleScene");
        Time.timeScale = 0;
    }

    private void Update() {
        if (Input.GetButtonDown("Cancel")) {
            // Cancel only resumes while time is stopped; it never opens the panel.
            if (Time.timeScale == 0f) {
                ResumeGame();
            } 
        }
    }
}
