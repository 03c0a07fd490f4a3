/*
 * Holds the running score that other scripts add to and redraws it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBar : MonoBehaviour {
    public Text Number;

    public int Score { get; set; }

    void Update() {
        Number.text = Score.ToString();
    }
}
