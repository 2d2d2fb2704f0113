/*
 * A MonoBehaviour whose empty Start adds no behavior when attached.
 */
using UnityEngine;

public class UMeng : MonoBehaviour
{
    void Start()
    {

    }

}
