/*
 * When a character reaches this trigger, shows the score with a rating, opens the end panel and
 * freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class WinMenu : MonoBehaviour {
    public DeathMenu winMenu;
    public Text comment;
    private int localResult;

    private void OnTriggerEnter2D(Collider2D collision) {
        var unit = collision.GetComponent<Unit>();
        if (unit && unit is Character) {

            localResult = FindObjectOfType<ScoreBar>().Score;
            comment.text = $"Ваш счет: {localResult}\n";
            // Bands are contiguous: below 800, 800-1199, 1200-1599, 1600-1999, 2000-2499 and 2500
            // or more. A score of 1500 gets the third message.
            if (localResult < 800) {
                comment.text += "Попробуйте еще раз.";
            } else if (localResult >= 800 && localResult < 1200) {
                comment.text += "Нужно постараться!";
            } else if (localResult >= 1200 && localResult < 1600) {
                comment.text += "Неплохо!";
            } else if (localResult >= 1600 && localResult < 2000) {
                comment.text += "Хорошо!";
            } else if (localResult >= 2000 && localResult < 2500) {
                comment.text += "Отлично! Вы - молодец.";
            } else if (localResult >= 2500) {
                comment.text += "Легендарно! Мое почтение!";
            }
            winMenu.gameObject.SetActive(true);
            Time.timeScale = 0f;
        }
    }
}
