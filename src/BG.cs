/*
 * An empty behaviour that marks a background; BGTrigger switches these objects on and off.
 */
using UnityEngine;

public class BG : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
