/*
 * Holds the player's gem and coin balances. Init loads them from Saver, and each UpdateCoin or
 * UpdateGem call saves them back and refreshes whichever balance labels are assigned.
 * CreateMovingObj plays a fly-in of ten icons toward a total label chosen by uiType. It credits
 * the full amount once, from a coroutine 1.5 seconds later, not when the icons arrive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GemManager : MonoBehaviour {

	//PRIVATE MEMBERS

	private float randomPos;
	private float speed;
	private float scale;

	private Vector3 endPos;	

	//PUBLIC MEMBERS

	public Text text_coin_garage;
	public Text text_gem_garage;
	public Text text_coin_lost;
	public Text text_coin_challenge;
	public Text text_coin_sign;
	public Text text_gem_sign;
	public GameObject ui_top;
	
	public GameObject win_coin_total;
	public GameObject sign_coin_total;
	public GameObject sign_gem_total;
	public GameObject shop_coin_total;
	public GameObject shop_gem_total;

	public GameObject obj_cup_moving;
	
	public int gem;
	public int coin;

	public int[] carGemNeed;

	void Start () {
		Init();
	}

	public void Init(){

		gem = Saver.GetGem();
		coin = Saver.GetCoin();
	}
	
	public void SaveCoin(){
	
		Saver.SetCoin(coin);
	}
	
	public void SaveGem(){
		
		Saver.SetGem(gem);
	}
	
	/// <summary>
	/// Returns true when the balance covers the cost, exact equality included; it deducts nothing.
	/// </summary>
	public bool CheckGem(int gemNeed){
	
		if(gem>=gemNeed)
			return true;
		else
			return false;
	}
	
	public void UpdateCoin (int num) {
		
		// A negative num subtracts, which is how spending works through this method.
		coin += num;
		
		// The null checks let this component run in scenes where only some of the labels exist.
		if(text_coin_garage != null)
		text_coin_garage.text = coin.ToString();
		
		if(text_coin_lost != null)
		text_coin_lost.text = coin.ToString();

		if(text_coin_sign != null)
		text_coin_sign.text = coin.ToString();

		if(text_coin_challenge != null)
		text_coin_challenge.text = coin.ToString();

		SaveCoin();
	}

	public void UpdateGem (int num) {
	
		gem += num;
		
		if(text_gem_garage != null)
		text_gem_garage.text = gem.ToString();

		if(text_gem_sign != null)
		text_gem_sign.text = gem.ToString();
		
		SaveGem();
	}

	public void CreateMovingObj(string resType , string uiType , Vector3 startPos , int resNum){

		// randomPos, speed, scale and endPos are shared fields; a uiType matching no case reuses
		// the values from the previous call.
		switch(uiType){
		case "sign":

			randomPos = 5f;
			speed = 80f;
			scale = 0.6f;

			if(resType=="img_coin")
			{
				endPos = sign_coin_total.transform.position;
			}
			else
			{
				endPos = sign_gem_total.transform.position;
			}
			break;

		case "shop":

			randomPos = 100f;
			scale = 0.6f;

			if(resType=="img_coin")
			{
				speed = 2800f;
				endPos = shop_coin_total.transform.position;
			}
			else
			{
				speed = 2000f;
				endPos = shop_gem_total.transform.position;
			}

		break;

		case "win":
			
			randomPos = 5f;
			speed = 25f;
			scale = 0.6f;
			endPos = win_coin_total.transform.position;
			break;
		
		}

		for(int i=0;i<10;i++)
		{
	
			GameObject obj_cup = Instantiate(obj_cup_moving , startPos ,Quaternion.identity);
			obj_cup.GetComponent<Image>().overrideSprite = Resources.Load("UI/" + resType , typeof(Sprite)) as Sprite;
			obj_cup.transform.parent = ui_top.transform;
			obj_cup.transform.localScale = new Vector3(scale,scale,scale);
		
			// In the first leg, each icon eases over one second to a random point within
			// ±randomPos of startPos in x and y; z stays the same.
			Vector3 randomPos1 = new Vector3(startPos.x+Random.Range(-randomPos,randomPos),startPos.y+Random.Range(-randomPos,randomPos),startPos.z+Random.Range(0f,0f));
			obj_cup.transform.rotation = Quaternion.Euler(0,0,0);
			iTween.MoveTo(obj_cup,iTween.Hash("position",randomPos1,"time",1f,"EaseType","easeOutSine"));
			// The second leg starts after a 1.3 s delay and moves at a fixed speed. Destroy at 1.8
			// s removes the icon whether or not it has arrived.
			iTween.MoveTo(obj_cup,iTween.Hash("position" , endPos ,"speed",speed,"delay",1.3f,"EaseType","easeInSine","oncompletetarget",obj_cup,"complete","OnEndMoveToGem"));
		
			Destroy(obj_cup , 1.8f);
		}

		// Credits resNum once for the whole burst, not once per icon.
		StartCoroutine(OnEndMoveToGem(resNum,resType));
	}

	IEnumerator OnEndMoveToGem(int num , string resType){
	
		yield return new WaitForSeconds(1.5f);
		if(resType=="img_coin")
		{
			UpdateCoin(num);
		}
		else
		{
			UpdateGem(num);
		}
	}
}
