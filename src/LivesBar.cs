/*
 * Displays the character's lives as up to five child icons, refreshed by the Lives setter.
 */
using UnityEngine;

public class LivesBar : MonoBehaviour
{
    private const int lives = 5;
    private Transform[] hp = new Transform[lives];
    private Character character;

    private void Awake()
    {
        character = FindObjectOfType<Character>();
        // Takes the first five children in order, so the bar object needs at least five children.
        for (int i = 0; i < hp.Length; i++)
        {
            hp[i] = transform.GetChild(i);
        }
    }

    public void Refresh()
    {
        for (int i = 0; i < hp.Length; i++)
        {
            // Icon i shows when i is below Lives, e.g. Lives = 3 shows icons 0–2. Lives of 0 or
            // less hides every icon.
            if (i < character.Lives)
            {
                hp[i].gameObject.SetActive(true);
            }
            else
            {
                hp[i].gameObject.SetActive(false);
            }
        }
    }
}
