/*
 * Runs a quiz panel shown while time is frozen. Start fills a question pool, shows the first
 * question and pauses. Each answer press scores the answer, adjusts lives and shows the next
 * question. After four answers the panel closes, time resumes and a question is drawn ready for
 * the next opening. Right and wrong counts carry across rounds, so lives change on every fifth
 * right or third wrong answer overall.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class QuestMenu : MonoBehaviour {
    private Character character;
    public DeathMenu deathScreen;

    private QuestMenu questBoard; // Initialization in Start()

    public Text qText;
    public Text[] answerText;
    public Text result;

    public QuestionList[] questions;
    private QuestionList currentQ;
    private List<System.Object> qList;
    private int randQ;
    private int questCount = 4, rightCount = 0, wrongCount = 0;

    private void Start() {
        // questBoard is this same component, so Resume and the death branch hide this panel's own
        // GameObject.
        questBoard = gameObject.GetComponent<QuestMenu>();
        character = FindObjectOfType<Character>();

        qList = new List<System.Object>(questions);
        QuestionGenerate();
        
        Pause();
    }

    public void AnswerButton(int index) {
        // The correct answer is always stored first in answers; display order is shuffled, so the
        // match is done by text.
        if (answerText[index].text == currentQ.answers[0]) {
            result.text = "Верно!";
            rightCount++;
            FindObjectOfType<ScoreBar>().Score += 50;
            Character.PlaySound("rightAnswerSound");
        } else {
            result.text = "Неверно!";
            wrongCount++;
            Character.PlaySound("wrongAnswerSound");
        }

        if (rightCount == 5) {
            character.Lives++;
            rightCount = 0;
        }

        if (wrongCount == 3) {
            character.Lives--;
            wrongCount = 0;
        }

        if (character.Lives < 1) {
            questBoard.gameObject.SetActive(false);
            FindObjectOfType<Character>().gameObject.SetActive(false);
            deathScreen.gameObject.SetActive(true);
            deathScreen.GetComponent<AudioSource>().PlayOneShot(Character.deathSound);
        }

        // The asked question is removed so it cannot repeat until the pool runs out and is filled
        // again; each round uses up four.
        qList.RemoveAt(randQ);
        QuestionGenerate();
    }

    private void QuestionGenerate() {
        // From a fresh start, questions show at questCount 4, 3, 2 and 1. The fourth answer finds
        // 0, closes the panel, resets to 4 and draws the next question, leaving 3.
        if (questCount > 0) {
            if (qList.Count == 0) {
                // Refills once every question has been asked; questions must hold at least one
                // entry.
                qList = new List<System.Object>(questions);
            }
            randQ = UnityEngine.Random.Range(0, qList.Count);
            currentQ = qList[randQ] as QuestionList;
            qText.text = currentQ.question;
            questCount--;
            
            var answerPool = new List<string>(currentQ.answers);
            // Picks each remaining answer once at random, shuffling them across the text slots.
            for (int i = 0; i < currentQ.answers.Length; i++) {
                var randomAnswer = UnityEngine.Random.Range(0, answerPool.Count);
                answerText[i].text = answerPool[randomAnswer];
                answerPool.RemoveAt(randomAnswer);
            }
        } else {
            Resume();
            questCount = 4;
            result.text = "";
            QuestionGenerate();
        }
    }

    

    public void Pause() {
        Time.timeScale = 0.0f;
    }

    public void Resume() {
        Time.timeScale = 1.0f;
        questBoard.gameObject.SetActive(false);
    }
}

/// <summary>
/// Lets Unity save and edit the questions in the inspector; AnswerButton treats answers[0] as
/// correct.
/// </summary>
[Serializable]
public class QuestionList {
    public string question;
    public string[] answers = new string[4];
}
