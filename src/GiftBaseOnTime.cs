/*
 * Runs the free-gift timer. Init works out the seconds elapsed since the stored giftTime
 * timestamp, then InvokeRepeating adds one second per tick and shows the minutes and seconds left
 * until giftMinsNeeded minutes have passed. When the count reaches zero, the button appears and
 * the timestamp is reset. GetGift awards a random coin amount through the UI and GemManager and
 * restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GiftBaseOnTime : MonoBehaviour {

	public Text timeNeedText;
	public int giftMinsNeeded = 10;
	public GameObject btn;
	
	private bool isGiftReady = false;

	private int preSeconds;
	private int preMinutes;
	private int preHours;
	private int preDay;
	
	private int totalPreSeconds;
	private int totalCurrentSeconds;
	
	private int countTime;

	
	// Use this for initialization
	void Start () {

		Init ();
	}
	
	void Init(){
	
		totalPreSeconds = PlayerPrefs.GetInt("giftTime");
		totalCurrentSeconds = GetTotalCurrentSec();
	
		countTime = totalCurrentSeconds - totalPreSeconds;
		// A timestamp later than the current time would give a negative count, so it is clamped to
		// zero.
		if(countTime < 0 )countTime = 0;
		
		CheckIsGiftReady();
		StartInvoke();
		ShowHideBtn();
	}

	public int GetTotalCurrentSec(){
		
		// Seconds since a fixed epoch, cast to int, so two readings can be subtracted as plain
		// seconds.
		return (int)(DateTime.Now - new DateTime(2000,1,1)).TotalSeconds;
	}
		
	public void StopInvoke(){
	
		CancelInvoke("CountGiftTime");
	}
	
	public void StartInvoke(){
	
		InvokeRepeating("CountGiftTime",0,1);
	}

	void CountGiftTime(){
	
		int count = (giftMinsNeeded*60) - countTime;
		int timeNeedMins = count/60;
		// With 10 minutes needed and countTime 125, count is 475 and the label reads "7:55".
		// Seconds are not zero-padded, so 65 s left shows "1:5".
		int timeNeedSecs = count%60;
		
		
		timeNeedText.text = timeNeedMins+":"+timeNeedSecs;
		
		if(count <= 0){
			
			// The timestamp is written as soon as the gift becomes ready, and written again on
			// claim.
			PlayerPrefs.SetInt("giftTime",GetTotalCurrentSec());
			btn.SetActive(true);
			StopInvoke();
			timeNeedText.text = Locolization.text_giftIsReady_Cn;
		}
		countTime++;
	}

	public void GetGift(){
	
		// The integer Random.Range excludes its maximum, so the award is 10 to 29 coins.
		int num = UnityEngine.Random.Range(Constants.MIN_GIFT_NUM,Constants.MAX_GIFT_NUM);
		GameObject.FindGameObjectWithTag("UI").SendMessage("GiftPage",num);
		GameObject.FindGameObjectWithTag("Model").GetComponent<GemManager>().UpdateCoin(num);
		
		countTime = 0;
		PlayerPrefs.SetInt("giftTime",GetTotalCurrentSec());
		CheckIsGiftReady();
		ShowHideBtn();
		StartInvoke();
	}
	
	void ShowHideBtn(){
	
		if(!isGiftReady){
			btn.SetActive(false);
		}
		else{
			btn.SetActive(true);
		}
	}


	void CheckIsGiftReady(){
	
		if(countTime >= giftMinsNeeded*60){
		
			isGiftReady = true;
		}
		else{
			isGiftReady = false;
		}
	}
	
}
