/*
 * Reloads the scene named SampleScene when RestartGame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour {
    public void RestartGame() {
        SceneManager.LoadScene("SampleScene");
    }
}
