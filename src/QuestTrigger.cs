/*
 * When a character enters, shows the quiz and freezes time, then disables itself so it fires once.
 */
using UnityEngine;

public class QuestTrigger : MonoBehaviour {
    public QuestMenu questBoard;

    private void OnTriggerEnter2D(Collider2D collision) {
        var unit = collision.GetComponent<Unit>();
        if (unit && unit is Character) {
            questBoard.gameObject.SetActive(true);
            gameObject.SetActive(false);
            Time.timeScale = 0f;
        }
    }
}
