using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public MainMenu mainMenu;

    public InstructionMenu instructionMenu;

    public AboutMenu about;

    void Start()
    {
        // Freezes the game while the main menu is shown; InstructionMenu.NextScreen starts it
        // again. After DeathMenu.RestartGame the menu steps aside and play goes on.
        if (DeathMenu.restarting)
        {
            DeathMenu.restarting = false;
            mainMenu.gameObject.SetActive(false);
            return;
        }
        Time.timeScale = 0;
    }

    public void Play()
    {
        Character.PlaySound("selectSound");
        instructionMenu.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(false);
    }

    public void About()
    {
        about.gameObject.SetActive(true);
        Character.PlaySound("selectSound");
    }

    public void Exit()
    {
        Character.PlaySound("selectSound");
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

}
