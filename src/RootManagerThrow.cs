/*
 * A MonoBehaviour whose Start and Update methods contain no code.
 */
using UnityEngine;

public class RootManagerThrow : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
