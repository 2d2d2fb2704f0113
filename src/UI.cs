/*
 * Drives the game's screen flow and HUD. It switches between the start, level, run, pause, win,
 * lose and challenge pages, calls into Control to start levels and change game state, and uses
 * Model and GemManager for level, coin and gem data. Rewarded videos work in two steps: a button
 * press stores an ad type through Saver and asks Saver to show the video, and VideoBack later
 * reads that type back to decide the reward. HasVideo reveals the video button for a scene, and
 * the saved WinOrLost preference tells both handlers which end-page button to use. Daily challenge
 * timing compares against TimeManager's GameTime, and pause and resume times feed the share reward
 * check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UI : MonoBehaviour
{
	public Control control;
	public Model model;
	public Player player;
	public GemManager gemManager;
	public FxManager fxManager;
	public GameObject startPage;
	public GameObject levelPage;
	public GameObject runPage;
	public GameObject endPage;
	public GameObject winPage;
	public GameObject ChallengePage;

	public GameObject pausePage;
	public GameObject countDownPage;
	public GameObject tutorialPage;
	public GameObject btn_nextPage;
	public GameObject btn_prePage;
	public GameObject btn_item_slowDown;
	public GameObject btn_winVideo;
	public GameObject btn_lostVideo;
	public GameObject btn_SlowDown;
	public Text text_goal;
	public Text text_level;
	public Text text_levelPage_world;
	public Text text_timer;
	public Text text_timer_shadow;
	public Text text_timer_end;
	public Text text_timer_challenge;
	public Text text_challengeEndInfo;
	public Text text_count_down;
	public Text text_item_slowDown;
	public Text text_gift;
	public Text text_gift_shadow;
	public Text text_tutorial;
	public Image img_cup;
	public Image img_btn_sound;
	public Sprite spr_sound_on;
	public Sprite spr_sound_off;

	public Garage garage;
	public Text text_car_index;
	public GameObject btn_buy;
	public GameObject btn_select;
	public Text txt_carPrice;
	public Image carPrice;

	public GameObject ui_top;
	public GameObject obj_cup_total;
	public GameObject obj_cup_moving;
	public GameObject signin;
	public GameObject goodComment;
	public GameObject setting;
	public GameObject shopPlane;
	public GameObject btn_unity_ad;

	public GameObject img_Map;

	public GameObject faceAnim;
	public GameObject tipsPlane;
	public GameObject btn_Sign;
	public GameObject signTips;
	public GameObject btn_GoodComment;

	public GameObject shopAdTips;

	public GameObject challengePlane;
	public GameObject btn_GotoChallenge;
	public Text txt_ChallengeTime;

    /// <summary>
    /// Steps left on the start countdown; ShowCountDownPage sets it to 3 and CountDown lowers it.
    /// </summary>
    int countDown;
	private Animator m_animator;
	private Animator m_animator_tutorial;

	public GameObject resPlane;
	public Image resIcon;
	public Text txt_title;
	public Text txt_resNum;

	private bool m_IsBackstage;
	/// <summary>
	/// True when enterAppTime minus exitAppTime is at least 6, in the units Saver.GetNowTime
	/// returns. For example, exit 100 and enter 107 give 7, so the result is true. Both stamps
	/// start at 0, so it reads false before any pause.
	/// </summary>
	public bool IsBackstage{
		get{ 
			if (enterAppTime - exitAppTime >= 6) {
				m_IsBackstage=true;
			} else {
				m_IsBackstage=false;
			}

			return m_IsBackstage;
		}
	}

	/// <summary>
	/// Gates Update, which refreshes the challenge countdown only while this is true.
	/// </summary>
	bool IsShowTime = false;
	/// <summary>
	/// Time when the daily challenge reopens, compared with TimeManager's GameTime in Update.
	/// </summary>
	long updateTime;

	void Start()
	{
		AddShopAdsEvent ();

		// The sign-in button shows only while Saver.GetOpenSign is false; its tip marker then
		// follows Saver.GetSignIsTime.
		if (btn_Sign != null) {
			if (Saver.GetOpenSign ()) {
				btn_Sign.SetActive (false);

			} else {
				btn_Sign.SetActive (true);

				if (Saver.GetSignIsTime ()) {
					signTips.SetActive (true);
				} else {
					signTips.SetActive (false);
				}
			}
		}

		// The comment button starts hidden and ShowComment reveals it later; Saver.IsShowComment
		// is asked only while no comment is recorded.
		if (btn_GoodComment != null) {
			btn_GoodComment.SetActive (false);
			if (!Saver.GetIsComment ()) {
				Saver.IsShowComment ();
			}
		}

		m_animator = GetComponent<Animator>();
		if (tutorialPage != null) {
			m_animator_tutorial = tutorialPage.GetComponent<Animator>();
		}
		// Passing false syncs the sound icon with the saved audio state without toggling it.
		OnAudioImageChange(false);
	}
		
	/// <summary>
	/// The video button stays hidden until HasVideo("shop") shows it; availability is checked only
	/// while the GetVideoNum counter, raised in VideoBack, is below 5.
	/// </summary>
	public void AddShopAdsEvent()
	{
		if (btn_unity_ad != null) {
			btn_unity_ad.SetActive (false);

			if (PlayerPrefs.GetInt ("GetVideoNum", 0) < 5) {
				Saver.CheckHasAwardAds ("shop");
			}
		}
	}
		
	public void SetSignTipsFalse()
	{
		signTips.SetActive (false);
	}

	/// <summary>
	/// Uses the Animator that Start caches, so it works once Start has run.
	/// </summary>
	public void GoAnimation(string triggerName)
	{
		print(triggerName);
		m_animator.SetTrigger(triggerName);
	}

	public void GoAnimationTutorial(string triggerName)
	{
		print(triggerName);
		m_animator_tutorial.SetTrigger(triggerName);
	}
	
	/// <summary>
	/// With the default true, the saved audio flag is flipped first; the icon then mirrors
	/// model.CheckIsAudioOn, and a missing icon image is skipped.
	/// </summary>
	public void OnAudioImageChange(bool isClickOnSound = true)
	{
		if(isClickOnSound)
		{
			model.SetAudioOnOff();
		}
		
		bool isAudioOn = model.CheckIsAudioOn();
		if(isAudioOn)
		{
			if(img_btn_sound!=null)
				img_btn_sound.sprite = spr_sound_on;
		}else
		{
			if(img_btn_sound!=null)
				img_btn_sound.sprite = spr_sound_off;
		}
	}

	/// <summary>
	/// Leaves the title screen for level select and destroys the start page object.
	/// </summary>
	public void OnGameStart()
	{
		startPage.SetActive(false);
		levelPage.SetActive(true);
		control.Init();
		Destroy(startPage);
	}

	/// <summary>
	/// Replays the current level from a win, loss or pause: every overlay is hidden before Control
	/// is reset and the level is rebuilt.
	/// </summary>
	public void RestertLevel()
	{
		winPage.SetActive(false);
		pausePage.SetActive(false);
		endPage.SetActive(false);
		runPage.SetActive(true);
		control.Init();
		control.GoLevel();
	}
	/// <summary>
	/// Raises model.level by one before Init and GoLevel, so the level built is the next one.
	/// </summary>
	public void GoNextLevel()
	{
		winPage.SetActive(false);
		runPage.SetActive(true);
		model.level ++;
		control.Init();
		control.GoLevel();
	}

	/// <summary>
	/// The level number is stored and passed to Init, the level page is destroyed, and the HUD
	/// texts are refreshed before the player switches to the play view.
	/// </summary>
	public void OnLevel(int levelName)
	{
		model.level = levelName;
		control.Init(levelName);
		winPage.SetActive(false);
		runPage.SetActive(true);
		levelPage.SetActive (true);
		Destroy(levelPage);
		UpdateLevelInfo();
		control.player.ChangeToPlayScene();
	}

	/// <summary>
	/// The reopen time comes from Saver as a decimal string read with long.Parse. If Saver says the
	/// challenge is locked, Update starts the countdown; otherwise the text shows it as open.
	/// </summary>
	public void OpenChallengePlane()
	{
		challengePlane.SetActive (true);
		updateTime = long.Parse (Saver.GetUpdateTime ());

		if (!Saver.GetCanChallenge ()) {
			IsShowTime = true;
		} else {
			txt_ChallengeTime.text = "当前开放";
		}

	}

	public void CloseChallengePlane()
	{
		challengePlane.SetActive (false);
		IsShowTime = false;
	}

	/// <summary>
	/// Stores 1 in both challenge flags through Saver before Control builds the challenge run, then
	/// enters play the same way OnLevel does.
	/// </summary>
	public void GoToChallengeOfTheDay()
	{
		challengePlane.SetActive (false);
		IsShowTime = false;
		Saver.SetCanChallenge (1);
		Saver.SetIsChallenge (1);
		startPage.SetActive(false);
		control.Challenge();
		runPage.SetActive(true);
		Destroy(levelPage);
		UpdateLevelInfo();
		control.player.ChangeToPlayScene();
	}

	/// <summary>
	/// For example, updateTime 1000 and GameTime 400 show Saver.TimeCycle(600) with the go button
	/// hidden; once GameTime reaches updateTime, the open text and the button appear.
	/// </summary>
	void Update()
	{
		if (!IsShowTime) {
			return;
		}
		if (updateTime > TimeManager.Instance.GameTime) {
			txt_ChallengeTime.text = Saver.TimeCycle(updateTime - TimeManager.Instance.GameTime);
			btn_GotoChallenge.SetActive(false);
		} else {
			txt_ChallengeTime.text = "当前开放";
			btn_GotoChallenge.SetActive(true);
		}
	}

	/// <summary>
	/// The reward is ten coins per star: 7 stars shows 70, and after 1.5 s 70 coin icons fly from
	/// the cup. With no stars, only the message is shown.
	/// </summary>
	public void ChallengeEndPage()
	{
		img_Map.SetActive(false);
		ChallengePage.SetActive (true);
		runPage.SetActive(false);
		gemManager.UpdateCoin(0);

		text_timer_challenge.text = model.timeText;

		if (model.coin > 0) {
			text_challengeEndInfo.text = string.Format("本次挑战收集到{0}个星星，获得{1}金币！",model.coin,model.coin*10);
			StartCoroutine (WaitForGetCupOfTheChallenge (1.5f,model.coin*10));

		} else {
			text_challengeEndInfo.text = "本次挑战没有收集到星星，下次加油哦！";
		}


	}

	/// <summary>
	/// Both video buttons are hidden until HasVideo reports an ad. WinOrLost is saved first so that
	/// HasVideo and VideoBack pick the lose-page button, and both the end and failed ad scenes are
	/// checked.
	/// </summary>
	public void ShowLosePage()
	{
		btn_lostVideo.SetActive (false);
		btn_SlowDown.SetActive (false);
		PlayerPrefs.SetString ("WinOrLost", "Lost");
		Saver.CheckHasAwardAds ("end");
		Saver.CheckHasAwardAds ("failed");
		img_Map.SetActive(false);
		endPage.SetActive(true);
		runPage.SetActive(false);
		gemManager.UpdateGem(0);
		gemManager.UpdateCoin(0);

		GoAnimation ("end_page_show");
	}

	/// <summary>
	/// Marks the slow-down item as used in the model, then replays the level.
	/// </summary>
	public void OnItemSlowDown()
	{
		model.SetItemUse("slow_down");
		RestertLevel();
	}

	/// <summary>
	/// Only the end ad scene is checked here, so the slow-down video offer appears on losses alone.
	/// </summary>
	public void ShowWinPage()
	{
		
		btn_winVideo.SetActive (false);

		PlayerPrefs.SetString ("WinOrLost", "Win");
		Saver.CheckHasAwardAds ("end");


		img_Map.SetActive(false);

		ShowTimeAtEnd ();
		winPage.SetActive(true);
		runPage.SetActive(false);
		gemManager.UpdateCoin(0);

		GoAnimation ("win_page_show");
		StartCoroutine(WaitForGetCup(1.5f));
	}

	/// <summary>
	/// The cup is drawn black. After the delay it turns white, with an effect and 10 flying coins,
	/// only if the model says the cup was won.
	/// </summary>
	IEnumerator WaitForGetCup(float time){
		img_cup.color = Color.black;
		yield return new WaitForSeconds(time);
		if (model.isGotCup)
		{
			fxManager.AddEffectOnUI("ui_cup",img_cup.transform.position);
			gemManager.CreateMovingObj ("img_coin", "win", img_cup.transform.position, 10);
			img_cup.color = Color.white;
		}
		else {
			img_cup.color = Color.black;
		}

	}

	/// <summary>
	/// Unlike WaitForGetCup, the cup always lights up here, and num sets how many coins fly.
	/// </summary>
	IEnumerator WaitForGetCupOfTheChallenge(float time,int num){
		img_cup.color = Color.black;
		yield return new WaitForSeconds(time);
		fxManager.AddEffectOnUI("ui_cup",img_cup.transform.position);
		gemManager.CreateMovingObj ("img_coin", "win", img_cup.transform.position, num);
		img_cup.color = Color.white;

	}


	/// <summary>
	/// Each of num icons spawns under ui_top and drifts over 1 s to a random point up to 5 units
	/// off the start in x and y. After a 1.3 s delay it heads to endPos, and it is destroyed at 1.8
	/// s. The coin total rises once, by 10, after 1.5 s, whatever num is.
	/// </summary>
	public void CreateMovingObj(Vector3 startPos,Vector3 endPos,float duration,int num)
	{
		for(int i = 0;i < num;i++)
		{
			GameObject movingObj = Instantiate(obj_cup_moving,startPos,Quaternion.identity);
			movingObj.transform.parent = ui_top.transform;
			movingObj.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
			Vector3 randomPos = new Vector3(startPos.x+Random.Range(-5f,5f),startPos.y+Random.Range(-5f,5f),startPos.z+Random.Range(0f,0f));
			movingObj.transform.rotation = Quaternion.Euler(0f,0f,0f);
			iTween.MoveTo(movingObj, iTween.Hash("position", randomPos, "time", 1f,"EaseType","easeOutSine"));	
			iTween.MoveTo(movingObj,iTween.Hash("position",endPos,"speed",25f,"delay",1.3f,"EaseType","easeInSine","oncompletetarget",movingObj, "complete", "OnEndMoveToGem"));	
			Destroy(movingObj,1.8f);
		}
		StartCoroutine(OnEndMoveToGem());
	}
	IEnumerator OnEndMoveToGem()
	{
		yield return new WaitForSeconds(1.5f);
		gemManager.UpdateCoin(10);
	}

	/// <summary>
	/// Forwards paging to LevelManager and updates the world label after 0.3 s, then sets the
	/// arrows. On the first page only the back arrow is hidden, on the last page only the next
	/// arrow, and otherwise both are shown.
	/// </summary>
	public void ChangeLevelPage(bool isNext,int goToPage = 0)
	{
		if(goToPage!=0)
		{
			
		}
		LevelManager levelManager = levelPage.GetComponent<LevelManager>();
		levelManager.OnChangeLevelPage(isNext,goToPage);
		StartCoroutine(WaitForChangeText());
		int currentPage = levelManager.GetPage();
		if(currentPage==levelManager.minLevelPage)
		{
			IsShowPrePageBtn(false);
		}else if(currentPage==levelManager.maxLevelPage)
		{
			IsShowNextPageBtn(false);
		}else{
			IsShowPrePageBtn(true);
			IsShowNextPageBtn(true);
		}
	}


	public void IsShowPrePageBtn(bool isShow)
	{
		btn_prePage.SetActive(isShow);
	}
	public void IsShowNextPageBtn(bool isShow)
	{
		btn_nextPage.SetActive(isShow);
	}
	IEnumerator WaitForChangeText()
	{
		
		yield return new WaitForSeconds(0.3f);
		text_levelPage_world.text = "场景 " + model.levelPage;
        
	}

	/// <summary>
	/// Shows 3 at once, then CountDown runs every 0.4 s: 2 at 0.4 s, 1 at 0.8 s, and at 1.2 s the
	/// car starts and the game enters Run.
	/// </summary>
	public void ShowCountDownPage()
	{
		img_Map.SetActive(true);
		countDown = 3;
		countDownPage.SetActive(true);
        InvokeRepeating("CountDown", 0.4f, 0.4f);
        text_count_down.text = countDown.ToString();
	}

    void CountDown()
    {
        countDown--;
        if (countDown <= 0)
        {
            countDown = 3;
            control.OnCarRun(true);
            control.ChangeGameState(GameState.Run);
            countDownPage.SetActive(false);
			GoAnimation ("levelInfo_show");
            // Stopping the repeat makes the start sequence fire once per countdown.
            CancelInvoke("CountDown");
        }
        else
            text_count_down.text = countDown.ToString();
    }

	public void ShowTime(float timer)
	{
		text_timer.text = model.ConvertTimerFromIntToString(timer);
		// The shadow label copies the main label so both show the same time.
		text_timer_shadow.text = text_timer.text;
	}

	public void ShowTimeAtEnd()
	{
		text_timer_end.text = model.timeText;
	}
	public void OnZoom()
	{
		control.player.OnZoom(false,true);
	}

	/// <summary>
	/// The game state changes before the pages swap on pause, and after them on resume.
	/// </summary>
	public void ShowPausePage()
	{
		control.ChangeGameState(GameState.Pause);
		pausePage.SetActive(true);
		runPage.SetActive(false);
	}

	public void HidePausePage()
	{
		pausePage.SetActive(false);
		runPage.SetActive(true);
		control.ChangeGameState(GameState.Run);
	}

	/// <summary>
	/// Adds to the level's star count and wins once it meets the goal: with coin_need 20 and coin
	/// 19, num 1 gives 20 and calls GameWin. The default 0 only re-checks.
	/// </summary>
	public void UpdateCoin(int num = 0)
	{
		model.coin += num;
		if(model.coin >= model.coin_need)
		{
			control.GameWin();
		}
	}

	public void UpdateLevelInfo()
	{
		// Set first so that Trap mode can replace it with the challenge title.
		text_level.text = "关卡 " + model.level;
		switch (model.levelMode)
		{
		case LevelMode.Collect:
			text_goal.text = "收集 " + model.coin_need.ToString() + " 星星通关";
			break;
		case LevelMode.Rush:
			text_goal.text = "到达目标通关";
			break;
		case LevelMode.Trap:
			text_goal.text = "收集金币";
			text_level.text = "每日挑战";
			break;
		}
	}

	public void HidePage(string pageName)
	{
		switch (pageName)
		{
		case "runPage":
			runPage.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Removes any face still showing before creating one for the cause; Bomb and Block share a
	/// sprite, and other causes show nothing.
	/// </summary>
	public void PlayOverAnim(string str)
	{
		if(face != null)
		{
			Destroy(face);
		}
		switch (str)
		{
		case "Sea":
			CreateFace ("face_Flood");
			break;
		case "Bomb":
			CreateFace ("face_Bomb");
			break;
		case "Block":
			CreateFace ("face_Bomb");
			break;
		}
	}


	/// <summary>
	/// Hold the current face and tip instances, so a new one replaces the old.
	/// </summary>
	GameObject face;
	GameObject tips;

	/// <summary>
	/// The face is parented to this UI, placed 46 units up, and scales from zero to full over 1.2
	/// s; FadeFace removes it 1.6 s after creation.
	/// </summary>
	void CreateFace(string str){
		face = Instantiate (faceAnim);
		face.GetComponent<Image> ().overrideSprite = Resources.Load (str, typeof(Sprite)) as Sprite;
		face.transform.SetParent (transform);
		face.transform.localPosition = new Vector3 (0, 46, 0);
		face.transform.localScale = Vector3.zero;
		face.transform.localRotation = new Quaternion (0, 0, 0, 0);
		iTween.ScaleTo (face, new Vector3 (1, 1, 1), 1.2f);
		StartCoroutine (FadeFace ());
	}

	IEnumerator FadeFace(){
		yield return new WaitForSeconds (1.6f);
		Destroy (face);
	}

	public void ChangeGarageCar(bool isLeft)
	{
		garage.ChangeCarPage(isLeft);
		GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlaySound","ChangeCar");
	}

	int videoNum = 0;

	/// <summary>
	/// The price sign selects the currency: 300 costs 300 coins, -50 costs 50 gems, and 0 goes to
	/// the gem branch at no cost. Too little currency shows a tip and returns before anything is
	/// charged or bought.
	/// </summary>
	public void GarageBuyCar()
	{
		GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlaySound","SelectCar");

		int price = gemManager.carGemNeed[garage.selectObjIndex];
		int payNum = 0;
		if(price > 0){
			payNum = price;
			if(gemManager.coin<payNum){
				print("without enough gem to buy car----coin");
				OnClickShowTips("金币不足，请点击左上角金币钻石图标购买");
				return;
			}
			gemManager.UpdateCoin(-payNum);
		}else{
			payNum = (-price);
			if(gemManager.gem<payNum){
				print("without enough gem to buy car----gem");
				OnClickShowTips("钻石不足,请点击左上角金币钻石图标购买");
				return;
			}
			gemManager.UpdateGem(-payNum);
		}
		btn_buy.SetActive(false);
		model.SelectCar();
		model.BuyCar(garage.selectObjIndex);
		garage.UpdatePlatformColor();
	}

	public void GarageSelectCar()
	{
		model.SelectCar();
	}

	public void UpdateCarIndex()
	{
		text_car_index.text = garage.GetCarIndexString();
	}

	/// <summary>
	/// Clears every PlayerPrefs key, including GetVideoNum and WinOrLost used here.
	/// </summary>
	public void DeleteDate()
	{
		PlayerPrefs.DeleteAll();
	}

	public void GiftPage(int giftNum)
	{
		GoAnimation("gift_page");
		text_gift.text = giftNum.ToString();
		text_gift_shadow.text = giftNum.ToString();
	}

	public void ShowSignIn()
	{
		signin.SetActive (true);

		signin.GetComponent<SignIn> ().InIt ();
	}

	/// <summary>
	/// The panel is activated before Init, which turns on its fifth toggle.
	/// </summary>
	public void ShowGoodComment(){
		goodComment.SetActive (true);

		goodComment.GetComponent<GoodComment> ().Init ();
	}

	public void ShowShare(){
		Saver.Share ("冠军漂移");
	}

	public void ShowSetting()
	{
		setting.SetActive (true);
	}

	public void ShowShop()
	{
		shopPlane.SetActive (true);
		shopPlane.GetComponent<Shop> ().Init ();

	}

	public void OnClickShopAds() {
		shopAdTips.SetActive (true);
	}

	/// <summary>
	/// The ad type is stored before the video starts so that VideoBack knows which reward to grant.
	/// </summary>
	public void ShopAdSure(){
		shopAdTips.SetActive (false);
		btn_unity_ad.SetActive (false);
		Saver.SetAdsType("shop");
		Saver.ShowVideo ("shop");
	}

	public void HideShopAdTips(){
		shopAdTips.SetActive (false);
	}

	public void OnClickSlowDown()
	{
		Saver.SetAdsType("failed");
		Saver.ShowVideo ("failed");
	}

	public void OnClickAwardVideo()
	{
		Saver.SetAdsType("end");
		Saver.ShowVideo ("end");
	}

	/// <summary>
	/// Keeps one tip at a time: an older tip is destroyed, and the new one is centered on this UI
	/// and removed after 1.2 s.
	/// </summary>
	public void OnClickShowTips(string str)
	{
	
		if(tips != null)
		{
			Destroy(tips);
		}
		tips = Instantiate (tipsPlane);
		tips.GetComponent<TextTips> ().txt_tipsInfo.text = str;
		tips.transform.SetParent (transform);
		tips.transform.localPosition = new Vector3(0,0,0);
		tips.transform.localScale = Vector3.one;
		tips.transform.localRotation = new Quaternion (0, 0, 0, 0);
		Destroy (tips, 1.2f);
	}


	/// <summary>
	/// coinType 0 means coins and any other value means gems. The amount is credited at once and
	/// the panel only reports it: (0, title, 100) adds 100 coins and shows x100.
	/// </summary>
	public void GetResTipsPlane(int coinType,string title,int resNum)
	{
		resPlane.SetActive (true);
		if (coinType == 0) {
			gemManager.UpdateCoin (resNum);
			resIcon.overrideSprite = Resources.Load ("UI/img_coin", typeof(Sprite)) as Sprite;
		} else {
			gemManager.UpdateGem (resNum);
			resIcon.overrideSprite = Resources.Load ("UI/img_gem", typeof(Sprite)) as Sprite;
		}

		txt_title.text = title;
		txt_resNum.text = "x" + resNum.ToString();
	}

	public void OnClickTipsPlaneSure()
	{
		resPlane.SetActive (false);
	}


	/// <summary>
	/// Scene names match those passed to Saver.CheckHasAwardAds; for end, the saved WinOrLost picks
	/// the win or lose button, and unknown names do nothing.
	/// </summary>
	public void HasVideo(string scene)
	{
		Debug.Log ("----------------HasVideo  :" + scene);

		switch (scene)
		{
		case "shop":
			Debug.Log ("----------------HasVideo  PAGE_SHOP:");
			if (btn_unity_ad != null) {
				btn_unity_ad.SetActive (true);
			}
			break;
		case "signin":
			Debug.Log ("----------------HasVideo  PAGE_SIGNIN:");
			signin.GetComponent<SignIn> ().HasVideo ();
			break;
		case "end":
			Debug.Log ("----------------HasVideo  PAGE_END:");
			if (PlayerPrefs.GetString ("WinOrLost") == "Win") {
				btn_winVideo.SetActive (true);
			} else {
				btn_lostVideo.SetActive (true);
			}
			break;
		case "failed":
			Debug.Log ("----------------HasVideo  PAGE_FAIL:");
			btn_SlowDown.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// The reward follows the ad type stored before ShowVideo. Shop sends 20 coins and raises the
	/// GetVideoNum counter, signin passes 2 to SignIn.GetSignOk, end gives 10 coins and hides the
	/// used button, and failed replays the level with slow-down.
	/// </summary>
	public void VideoBack()
	{
		Debug.Log ("----------------VideoBack");

		string adsType = Saver.GetAdsType ();
		switch (adsType)
		{
		case "shop":
			Debug.Log ("----------PAGE_SHOP VideoBack");
			gemManager.CreateMovingObj ("img_coin", "shop", btn_unity_ad.transform.position, 20);
			PlayerPrefs.SetInt ("GetVideoNum", PlayerPrefs.GetInt ("GetVideoNum", 0) + 1);
			// For example, after the fifth shop video the counter is 5, so no further shop ad is
			// checked.
			if (PlayerPrefs.GetInt ("GetVideoNum", 0) < 5) {
				Saver.CheckHasAwardAds ("shop");
			}
			break;
		case "signin":
			Debug.Log ("--------------PAGE_SIGNIN VideoBack");
			signin.GetComponent<SignIn> ().GetSignOk (2);
			break;
		case "end":
			Debug.Log ("-----------------PAGE_END VideoBack");
			GiftPage(10);
			gemManager.UpdateCoin(10);
			if (PlayerPrefs.GetString ("WinOrLost") == "Win") {
				btn_winVideo.SetActive (false);
			} else {
				btn_lostVideo.SetActive (false);
			}
			break;
		case "failed":
			Debug.Log ("-----------------PAGE_FAIL VideoBack");
			OnItemSlowDown();
			break;
		}
	}

	public void ShopReturn(string PayKey)
	{
		Debug.Log ("---------------------Shop  Return  :");
		shopPlane.GetComponent<Shop> ().BuyDiams (PayKey);
}

	public void ShowComment()
	{
		Debug.Log ("---------------------ShowComment Back  :");
		if (btn_GoodComment != null) {
			btn_GoodComment.SetActive (true);
		}
	}

	/// <summary>
	/// Handles a finished review: hides the dialog and button, stores comment state 1 and credits
	/// 100 coins.
	/// </summary>
	public void CommentBack(){
		Debug.Log ("---------------------good Comment Award back :");
		goodComment.SetActive (false);
		Saver.SetIsComment (1);
		btn_GoodComment.SetActive (false);

		GetResTipsPlane (0, "好评奖励", 100);
	}
	/// <summary>
	/// Replaces the game clock that the challenge timer reads with the given decimal string.
	/// </summary>
	public void TimeBack(string time){
		Debug.Log ("-----------UI TimeBack   :"+time);
		TimeManager.Instance.GameTime = long.Parse (time);
	}

	/// <summary>
	/// Stamps taken when the app goes to the background and returns, compared by IsBackstage.
	/// </summary>
	long exitAppTime = 0;
	long enterAppTime = 0;

	/// <summary>
	/// Unity passes true when the app goes to the background and false when it returns, so the
	/// first branch records leaving and the second records returning.
	/// </summary>
	void OnApplicationPause(bool focus)
	{
		if (focus) {
			exitAppTime = Saver.GetNowTime ();
		} else {
			enterAppTime = Saver.GetNowTime();

			// A share click earns 50 coins only while Saver.GetFirstShare is true and the time
			// away passed IsBackstage; the click flag is cleared either way, so each click is
			// judged once.
			if (Saver.GetIsClickShare ()) {


				if (Saver.GetFirstShare () && IsBackstage) {
					Debug.Log ("----------- 超过6秒,发放奖励");
					Saver.SetFirstShare (1);
					GetResTipsPlane (0, "每日首次分享获得奖励", 50);
					setting.GetComponent<UISetting> ().SetShareTipsFalse ();

				} 
					Saver.SetIsClickShare (0);

			
			}

			// Called on every return to the app, whether or not a share was clicked.
			Saver.GetTime ();
		}
	}
}
