/*
 * Redeem-code panel. Update copies the input text into redeemCode whenever focus changes.
 * OnClickOk sends that copy to Saver.DoRedeemCode unless it is empty or repeats the last code
 * sent.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIRedeemCode : MonoBehaviour
{
    public UI ui;
    public InputField input;
    private bool focus = false;
    string redeemCode;
    public void InIt()
    {
        input.text=string.Empty;
    }
    private void Update()
    {
        // Both checks fire on a focus change in either direction, so redeemCode holds the text
        // from the last gain or loss of focus.
        if (focus != input.isFocused && focus == false)
        {
            redeemCode = input.text;
        }
        if (focus != input.isFocused && focus == true)
        {
            redeemCode = input.text;
        }
        focus = input.isFocused;
    }

    public void OnClickOk()
    {
        if (redeemCode == null || redeemCode == string.Empty)
        {
            ui.OnClickShowTips("输入不能为空");
            return;
        }
        else
        {
            if (PlayerPrefs.GetString("TempRedeemCode") == redeemCode)
            {
                ui.OnClickShowTips("请不要重复输入");
                return;
            }
            Debug.Log("redeemCode  :" + redeemCode);
            // Stored before the redeem call, so only the most recent code is refused again: A, B,
            // A passes.
            PlayerPrefs.SetString("TempRedeemCode", redeemCode);
            Saver.DoRedeemCode(redeemCode);
        }
    }
}
