/*
 * Unity component that holds one private count field, initialised to five.
 */
using UnityEngine;

public class Admob : MonoBehaviour
{
    int interestitialCount = 5;
}
