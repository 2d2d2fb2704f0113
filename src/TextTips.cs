/*
 * Holds the Text that shows a tip message and has no logic.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextTips : MonoBehaviour
{
    public Text txt_tipsInfo;
}
