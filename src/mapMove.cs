/*
 * A MonoBehaviour with empty Start and Update, so it does nothing per frame.
 */
using UnityEngine;

public class mapMove : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
