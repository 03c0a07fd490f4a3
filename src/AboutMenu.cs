/*
 * Closes the about panel, playing the select sound, then deactivating itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AboutMenu : MonoBehaviour
{

    public void Button()
    {
        Character.PlaySound("selectSound");
        gameObject.SetActive(false);
    }



}
