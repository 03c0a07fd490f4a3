/*
 * Keeps one shared audio source and coin clip so any script can call PlaySound statically.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public static AudioClip coinSound;
    public static AudioClip fireSound;
    public static AudioClip selectSound;
    public static AudioClip enemyHitSound;
    private static AudioSource audioSource;

    private void Start() {
        audioSource = GetComponent<AudioSource>();
        coinSound = Resources.Load<AudioClip>("Pickup_Coin3");
    }

    public static void PlaySound (string clip) {
        // Only the coin clip name plays; any other name does nothing. Start must run before any
        // call.
        if (clip == "Pickup_Coin3") {
            audioSource.PlayOneShot(coinSound);
        }
    }
}
