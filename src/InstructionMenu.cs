/*
 * The instruction screen opened by MainMenu.Play; its button hides the screen and sets timeScale
 * back to 1, starting the game that MainMenu froze.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InstructionMenu : MonoBehaviour
{

    public InstructionMenu instructionMenu;

    public MainMenu mainMenu;

    public Text text;



    void Start()
    {
        
    }

    public void NextScreen()
    {
        Character.PlaySound("selectSound");
        instructionMenu.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
