/*
 * Rating dialog: toggles set a score, and OK opens the store for the top score, or otherwise shows
 * a thanks tip and stores comment state 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodComment : MonoBehaviour
{
	public UI ui;

	public GameObject[] tog_types;

	int selectNum = 5;

	public void OnClickBack()
	{
		gameObject.SetActive (false);
	}

	public void OnClickOk()
	{
		if (selectNum == 5) {
			Saver.GotoMarket ();
			gameObject.SetActive (false);
		} else {
			ui.OnClickShowTips ("感谢您的反馈，我们会更加努力做得更好");
			Saver.SetIsComment (3);
			gameObject.SetActive (false);
		}
	}

	public void OnClickToggle(int num)
	{
		selectNum = num;
	}

	public void Init(){
		tog_types [4].GetComponent<Toggle> ().isOn = true;
	}
}
