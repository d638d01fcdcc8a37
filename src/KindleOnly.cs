/*
 * Deactivates the GameObject it is attached to as soon as Start runs.
 */
using UnityEngine;

public class KindleOnly: MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }
}
