/*
 * Each frame, shows one of three backgrounds based on this object's x position: grass below 180,
 * cave between 180 and 352, and sand beyond 352.
 */
using UnityEngine;

public class BGTrigger : MonoBehaviour
{
    public BG bgGrass;

    public BG bgCave;

    public BG bgSand;

    private void Start()
    {
        FindObjectOfType<Character>();
    }

    private void Update()
    {
        // The bounds are strict, so at exactly x = 180 or x = 352 no branch runs and the previous
        // frame's background stays active.
        if (transform.position.x < 180)
        {
            bgGrass.gameObject.SetActive(true);
            bgCave.gameObject.SetActive(false);
            bgSand.gameObject.SetActive(false);
        }
        else if (transform.position.x > 180 && transform.position.x < 352)
        {
            bgGrass.gameObject.SetActive(false);
            bgCave.gameObject.SetActive(true);
            bgSand.gameObject.SetActive(false);
        }
        else if (transform.position.x > 352)
        {
            bgGrass.gameObject.SetActive(false);
            bgCave.gameObject.SetActive(false);
            bgSand.gameObject.SetActive(true);
        }
    }


}
