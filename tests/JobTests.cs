// One short test for each job of shared/JOBS.md, run through host/'s scenes and commands.
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// Each test builds a GameRun, which resets World and uses a fresh temporary data folder unless one
/// is passed, and whose Dispose fails the test if any script threw during the run.
/// </summary>
public class JobTests
{
	[Fact]
	public void StartUpFadesTheLogoOpensPlaySceneAndRunsTheDailyReset()
	{
		// Saved points persistentDataPath at a new folder before the run, so the next SetInt lands
		// in the same file, and GameRun then reuses that folder.
		string data = Saved("GetVideoNum", 5);
		PlayerPrefs.SetInt("Challenge", 1);
		using var run = new GameRun(data);
		run.Run("wait 2.5");
		// Halfway through start-up, the logo's alpha must lie strictly between clear and opaque,
		// which shows a fade in progress rather than a finished one.
		Assert.InRange(Get<Image>("rrgLogo").color.a, 0.01f, 0.99f);
		run.Run("wait 1.5");
		Assert.Equal("PlayScene", World.ActiveScene);
		Assert.True(Active("startPage"));
		// Position and heading are sampled, then compared half a second later, so the car must
		// both move and turn on the start page without any input.
		Transform car = GameObject.Find("Player").transform;
		Vector3 position = car.position;
		float heading = car.eulerAngles.y;
		run.Run("wait 0.5");
		Assert.NotEqual(position, car.position);
		Assert.NotEqual(heading, car.eulerAngles.y);
		Assert.True(Saver.GetSignIsTime());
		Assert.True(Saver.GetCanChallenge());
		// GetVideoNum was seeded as 5 before the run, so reading 0 shows the start-up reset
		// cleared it.
		Assert.Equal(0, PlayerPrefs.GetInt("GetVideoNum"));
	}

	[Fact]
	public void LevelPageOpensOnTheNewestLevelsPageWithCupsAndTimesAndFollowsThePage()
	{
		string data = Saved("levelNewest", 16);
		// Seeds levels 2 through 17 as complete, sixteen keys in all, so the newest level falls on
		// the second page of twelve.
		for (int level = 2; level <= 17; level++) PlayerPrefs.SetInt("levelComplete" + level, 1);
		using var run = new GameRun(data);
		run.Level(1);
		// Finishing level 1 with the cup and three coins gives level 1 a full cup and a saved
		// time, which the first page is checked for below.
		run.Run("hit Cup", "hit Coin", "hit Coin", "hit Coin", "wait 2", "Notification OnClickHome", "wait 1", "Notification OnClickStart", "wait 0.5");
		Assert.Equal("场景 2", Text("text_levelPage_world"));
		Assert.True(Active("btn_prePage") && Active("btn_nextPage"));
		// On page two levelBtnsN stands for level 12 + N, as the click on levelBtns2 giving level
		// 14 shows, so levelBtns5 is level 17, the last one seeded, and levelBtns6 is locked level
		// 18.
		Assert.True(Get<Button>("levelBtns5").interactable);
		Assert.False(Get<Button>("levelBtns6").interactable);
		// The argument false steps one page back and true one page forward.
		run.Run("Notification OnClickChangeLevelPage false", "wait 0.5");
		Assert.Equal("场景 1", Text("text_levelPage_world"));
		Assert.False(Active("btn_prePage"));
		Assert.Equal(12, Get<LevelManager>("levelPage").levelBtns.Length);
		Assert.Equal("img_cup_full", GameObject.Find("levelBtns1").transform.FindChild("img_cup").GetComponent<Image>().sprite.name);
		Assert.Equal(SceneModel.GetLevelTimerText(1), GameObject.Find("levelBtns1").transform.FindChild("text_timer").GetComponent<Text>().text);
		Assert.Equal("img_cup_empty", GameObject.Find("levelBtns2").transform.FindChild("img_cup").GetComponent<Image>().sprite.name);
		run.Run("Notification OnClickChangeLevelPage true", "wait 0.5");
		// Moving back to page two must also switch the map to the second world's floor and block
		// textures.
		Assert.Contains("floor texture tex_floor_world2", run.Run("show"));
		Assert.Equal("tex_block_world2", Get<Map>("Map").mat_block.mainTexture.name);
		run.Run("click levelBtns2");
		Assert.Equal(14, SceneModel.level);
	}

	[Fact]
	public void CollectLevelCountsDownSteersAndKeepsTheFasterTime()
	{
		using var run = new GameRun();
		// No wait follows OnLevel, so the countdown text is read on its first value.
		run.Run("wait 4", "Notification OnClickStart", "Notification OnLevel 1");
		Assert.Equal("3", Text("text_count_down"));
		run.Run("wait 2");
		Transform car = GameObject.Find("Player").transform;
		Vector3 start = car.position;
		run.Run("wait 1");
		// In one second of driving the car must move forward along z by a plausible amount,
		// between 1 and 40 units.
		Assert.InRange(car.position.z - start.z, 1f, 40f);
		run.Run("hold left", "wait 0.5", "release");
		Assert.NotEqual(0, Mathf.RoundToInt(car.eulerAngles.y));
		// The cup and three coins end the collect level; the 4.5 seconds let the win page appear.
		run.Run("wait 1", "hit Cup", "hit Coin", "hit Coin", "hit Coin", "wait 4.5");
		Assert.True(Active("winPage"));
		float slow = PlayerPrefs.GetFloat("timerLevel1");
		Assert.Equal(SceneModel.ConvertTimerFromIntToString(slow), Text("text_timer_end"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelComplete2"));
		Assert.Equal(1, PlayerPrefs.GetInt("cupLevel1"));
		Assert.Equal(10, Coins);
		// The restart run is shorter than the first by more than a second, so the saved time must
		// drop to at most slow − 1, and the lower bound of 0.01 shows a time was saved at all.
		run.Run("Notification OnClickRestart", "wait 1.3", "hit Coin", "hit Coin", "hit Coin");
		Assert.InRange(PlayerPrefs.GetFloat("timerLevel1"), 0.01f, slow - 1f);
	}

	[Fact]
	public void RushLevelIsWonAtTheEndPointNotByItsCoins()
	{
		using var run = new GameRun();
		run.Level(3);
		run.Run("hit Coin", "hit Coin", "wait 2");
		// Two coins and two seconds must not win a rush level.
		Assert.False(Active("winPage"));
		run.Run("hit EndPoint", "wait 2");
		Assert.True(Active("winPage"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelComplete4"));
	}

	[Fact]
	public void LosingStopsTheCarShowsAFaceAndTheLosePageWithAnInterstitialEverySecondLoss()
	{
		using var run = new GameRun();
		run.Level(5);
		// The first loss: the bomb plays its sound, spawns the face, and frees the car's rigidbody
		// constraints.
		string bomb = run.Run("hit Bomb");
		Assert.Contains("[audio] sfx_bomb", bomb);
		Assert.True(Active("faceAnim(Clone)"));
		Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Player").constraints);
		bomb += run.Run("wait 2");
		Assert.True(Active("endPage"));
		// No interstitial on loss one, one on loss two (the block), none on loss three (the sea),
		// which is the every-second-loss rule.
		Assert.DoesNotContain("ShowInterstitial(restart)", bomb);
		run.Run("Notification OnClickRestart", "wait 2");
		Assert.Contains("ShowInterstitial(restart)", run.Run("hit Block", "wait 2"));
		run.Run("Notification OnClickRestart", "wait 2");
		Assert.Contains("[audio] sfx_water", run.Run("hit Sea"));
		Assert.DoesNotContain("ShowInterstitial(restart)", run.Run("wait 2"));
		Assert.True(Active("endPage"));
	}

	[Fact]
	public void PauseStopsTimeRestartNextAndHomeChangeTheLevel()
	{
		using var run = new GameRun();
		run.Level(1);
		Transform car = GameObject.Find("Player").transform;
		run.Run("Notification OnClickPause");
		Vector3 paused = car.position;
		string timer = Text("text_timer");
		float heading = car.eulerAngles.y;
		// While paused, a second of steering must leave the car's position, heading and timer text
		// unchanged.
		run.Run("hold left", "wait 1", "release");
		Assert.Equal(paused, car.position);
		Assert.Equal(heading, car.eulerAngles.y);
		Assert.Equal(timer, Text("text_timer"));
		Assert.True(Active("pausePage"));
		run.Run("Notification OnClickResume", "wait 0.5");
		Assert.NotEqual(paused, car.position);
		Assert.NotEqual(timer, Text("text_timer"));
		run.Run("Notification OnClickRestart");
		Assert.True(Active("countDownPage"));
		Assert.Equal("关卡 1", Text("text_level"));
		run.Run("Notification OnClickNextLevel");
		Assert.Equal("关卡 2", Text("text_level"));
		run.Run("Notification OnClickHome", "wait 0.5");
		Assert.True(Active("startPage"));
		// After Home the model's level is expected back at 1 even though Next Level had moved it
		// to 2.
		Assert.Equal(1, SceneModel.level);
	}

	[Fact]
	public void ZoomGoesOutThenIn()
	{
		using var run = new GameRun();
		run.Run("wait 4", "Notification OnClickZoom", "wait 3");
		Assert.Matches(@"camera size 3\d", run.Run("show"));
		run.Run("Notification OnClickZoom", "wait 3");
		// The pattern accepts 12 or 13 only when followed by a decimal point or line end, so a
		// size such as 120 does not match.
		Assert.Matches(@"camera size 1[23](\.|\n)", run.Run("show"));
	}

	[Fact]
	public void SoundTurnsOffAndTheFirstPressAfterARestartTurnsItOn()
	{
		string data;
		using (var run = new GameRun())
		{
			data = Application.persistentDataPath;
			run.Run("wait 4", "Notification OnClickSound");
			Assert.Equal(0f, Get<AudioSource>("SoundManager").volume);
			Assert.Equal("spr_sound_off", Get<UI>("UI").img_btn_sound.sprite.name);
		}
		// Model.ONAUDIO is a static that World.Reset does not touch; setting it true first means
		// the muted volume in the second run must come from the first run's saved data.
		Model.ONAUDIO = true;
		using (var run = new GameRun(data))
		{
			run.Run("wait 4");
			Assert.Equal(0f, Get<AudioSource>("SoundManager").volume);
			run.Run("Notification OnClickSound");
			Assert.Equal(1f, Get<AudioSource>("SoundManager").volume);
			Assert.Equal("spr_sound_on", Get<UI>("UI").img_btn_sound.sprite.name);
		}
	}

	[Fact]
	public void DailyChallengeIsOpenOncePaysTenCoinsAStarThenCountsDown()
	{
		using var run = new GameRun();
		run.Run("wait 4", "Notification ChallengeOfTheDay");
		Assert.Equal("当前开放", Text("txt_ChallengeTime"));
		run.Run("UI GoToChallengeOfTheDay", "wait 2");
		Assert.Equal("每日挑战", Text("text_level"));
		// Two coins are collected before the bomb, so the end page reports two stars and twenty
		// coins, ten for each star.
		run.Run("hit Coin", "hit Coin", "hit Bomb", "wait 2");
		Assert.True(Active("ChallengePage"));
		Assert.Equal("本次挑战收集到2个星星，获得20金币！", Text("text_challengeEndInfo"));
		// The coins are credited only after this further wait, and the balance is checked
		// afterwards.
		run.Run("wait 3.5");
		Assert.Equal(20, Coins);
		run.Run("Notification OnClickHome", "wait 1", "Notification ChallengeOfTheDay");
		// A second visit the same day shows a countdown as two digits each of hours, minutes and
		// seconds, and hides the go button.
		Assert.Matches(@"^\d\d:\d\d:\d\d$", Text("txt_ChallengeTime"));
		Assert.False(Active("btn_GotoChallenge"));
	}

	[Fact]
	public void GarageShowsIndexAndPriceBuysWithCoinsOrTipsAndGivesThePlayerTheCar()
	{
		// Starts with 150 coins, so buying the second car for 100 leaves 50.
		using var run = new GameRun(Saved("S_Coins", 150));
		run.Run("wait 4", "Notification OnClickGarage", "wait 1");
		Assert.Equal("CarsScene", World.ActiveScene);
		Assert.Equal("1/3", Text("text_car_index"));
		Assert.False(Active("btn_buy"));
		run.Run("Notification OnClickGarageChange false");
		Assert.Equal("2/3", Text("text_car_index"));
		Assert.Equal("100", Text("txt_carPrice"));
		run.Run("Notification OnClickGarageBuy");
		Assert.Equal(50, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("carOwn1"));
		Assert.False(Active("btn_buy"));
		run.Run("wait 1", "swipe left");
		Assert.Equal("3/3", Text("text_car_index"));
		Assert.Equal("20", Text("txt_carPrice"));
		// The third car is priced in gems; with none saved, buying it only shows a tip.
		Assert.Equal("UI/img_gem", Get<Image>("carPrice").sprite.name);
		run.Run("Notification OnClickGarageBuy");
		Assert.StartsWith("钻石不足", Tip);
		run.Run("Notification OnClickSelectAndChangeToLevelPage", "wait 1");
		Assert.Contains(" mesh car3\n", run.Run("show"));
	}

	[Fact]
	public void SignInPaysTheDayTicksItAndTheVideoDoublesIt()
	{
		using (var run = new GameRun())
		{
			run.Run("wait 4", "Notification OnClickSignIn");
			Assert.True(Active("btn_Free"));
			// The second press of btn_get must not pay again: two presses leave 50 coins.
			run.Run("click btn_get", "click btn_get");
			Assert.Equal(50, Coins);
			Assert.True(Active("img_SignsOk1"));
			Assert.Equal(1, Saver.GetSignIn());
			Assert.False(Saver.GetSignIsTime());
		}
		using (var run = new GameRun())
		{
			// A fresh run where the video is used instead pays double, 100 coins, and still counts
			// one sign-in.
			run.Run("wait 4", "Notification OnClickSignIn", "signin OnClickVideo");
			Assert.Equal(100, Coins);
			Assert.Equal(1, Saver.GetSignIn());
		}
	}

	class PaidActivity : AndroidActivity
	{
		/// <summary>
		/// Answers every payment with ShopReturn to the UI object, carrying the payment's second
		/// argument, so billing succeeds instead of being refused as with the plain activity in the
		/// shop test above.
		/// </summary>
		protected override void Pay(object[] args) { Answer("UI", "ShopReturn", args[1]); }
	}

	[Fact]
	public void ShopTradesGemsForCoinsAndBillingRefuses()
	{
		// Starts with 15 gems; buyItems5 trades 10 of them for 100 coins, leaving 5, too few for a
		// second trade.
		using var run = new GameRun(Saved("S_Gems", 15));
		run.Run("wait 4", "Notification OnClickShop");
		Assert.Equal("累计消费六元永久去除广告", Text("txt_tips"));
		Assert.Equal("首充只需1元\n获得宝石", Text("txt_hotTips1"));
		Assert.Equal("first", Get<Image>("hotTips1").overrideSprite.name);
		run.Run("click buyItems5", "wait 2");
		Assert.Equal(5, Saver.GetGem());
		Assert.Equal(100, Coins);
		run.Run("click buyItems5");
		Assert.Equal("钻石不足!", Tip);
		// The payment request reaches the SDK, but the plain activity never answers, so the shop
		// shows the unavailable text and gems stay at 5.
		Assert.Contains("[sdk] DoPay(1, 1,", run.Run("click buyItems1"));
		Assert.Equal("计费暂时不可用", Text("txt_tips"));
		Assert.Equal(5, Saver.GetGem());
	}

	[Fact]
	public void PaidBillingGrantsGemsDoubledOnAFirstPurchase()
	{
		using var run = new GameRun();
		// Replaced after the GameRun constructor, which installs a plain activity.
		AndroidActivity.current = new PaidActivity();
		run.Run("wait 4", "Notification OnClickShop", "click buyItems1", "wait 2");
		Assert.Equal(60, Saver.GetGem());
		Assert.Equal("hot", Get<Image>("hotTips1").overrideSprite.name);
		run.Run("click buyItems2", "wait 2");
		// Each item's first purchase is doubled: item 2 gives 396 the first time and 198 the
		// second, exactly half.
		Assert.Equal(60 + 396, Saver.GetGem());
		Assert.False(Active("hotTips2"));
		run.Run("click buyItems2", "wait 2");
		Assert.Equal(60 + 396 + 198, Saver.GetGem());
	}

	[Fact]
	public void GiftAppearsAfterTenMinutesAndPaysTenToTwentyNineCoins()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		Assert.True(Active("btn"));
		run.Run("Notification OnClickGift");
		Assert.InRange(Coins, 10, 29);
		Assert.Equal("gift_page", Get<Animator>("UI").lastTrigger);
		Assert.False(Active("btn"));
		// After the gift is taken its button stays hidden at 590 seconds and is back by 601,
		// bracketing ten minutes.
		run.Run("wait 590");
		Assert.False(Active("btn"));
		run.Run("wait 11");
		Assert.True(Active("btn"));
	}

	[Fact]
	public void SettingsShowVersionPayTheFirstShareAndRefuseRedeemCodes()
	{
		using var run = new GameRun();
		run.Run("wait 4", "Notification OnClickSettings");
		Assert.True(Active("btn_aboutUs") && Active("btn_share") && Active("shareTips"));
		run.Run("setting OnClickAboutUs");
		Assert.Equal("版本号：1.0", Text("txt_versionName"));
		run.Run("setting OnClickShare", "background");
		// Sleeps real time rather than running frames, so whatever is measured between background
		// and foreground is just over six seconds of wall-clock time.
		Thread.Sleep(6100);
		run.Run("foreground", "wait 0.1");
		Assert.Equal(50, Coins);
		Assert.False(Active("shareTips"));
		run.Run("setting OnClickRedeemCode", "RedeemCodePlane OnClickOk");
		Assert.Equal("输入不能为空", Tip);
		// After an empty entry and an invalid code, entering the same code again gives the repeat
		// message.
		run.Run("type input GIFT2026", "RedeemCodePlane OnClickOk");
		Assert.Equal("兑换码无效", Tip);
		run.Run("RedeemCodePlane OnClickOk");
		Assert.Equal("请不要重复输入", Tip);
	}

	[Fact]
	public void RatingFiveStarsPaysOnceFewerThanksAndIsNotAskedAgain()
	{
		using (var run = new GameRun())
		{
			run.Run("wait 4", "Notification OnClickGoodComment");
			Assert.True(Get<Toggle>("tog_types5").isOn);
			run.Run("GoodComment OnClickToggle 5", "GoodComment OnClickOk");
			// Five stars pays 100 coins and hides the rating button.
			Assert.Equal(100, Coins);
			Assert.False(Active("btn_GoodComment"));
		}
		string data;
		using (var run = new GameRun())
		{
			data = Application.persistentDataPath;
			run.Run("wait 4");
			Assert.True(Active("btn_GoodComment"));
			// A fresh run rated three stars pays nothing; the third run reuses its data to show
			// that any rating stops the question.
			run.Run("Notification OnClickGoodComment", "GoodComment OnClickToggle 3", "GoodComment OnClickOk");
			Assert.StartsWith("感谢您的反馈", Tip);
			Assert.Equal(0, Coins);
		}
		using (var run = new GameRun(data))
		{
			run.Run("wait 4");
			Assert.False(Active("btn_GoodComment"));
		}
	}

	[Fact]
	public void RewardVideosPayShopCoinsFiveADayEndCoinsAndSlowTheLevelAfterALoss()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		for (int i = 0; i < 5; i++)
		{
			Assert.True(Active("btn_unity_ad"));
			// Each of the five videos pays 20 coins, 100 in all, and the button is gone after the
			// fifth.
			run.Run("UI OnClickShopAds", "UI ShopAdSure", "wait 2");
		}
		Assert.Equal(100, Coins);
		Assert.False(Active("btn_unity_ad"));
		run.Level(1);
		run.Run("hit Block", "wait 2");
		Assert.True(Active("btn_SlowDown") && Active("btn_lostVideo"));
		run.Run("UI OnClickAwardVideo");
		// After a loss, the award video adds 10 coins and the slow-down option runs the level at
		// three quarters speed from a new countdown.
		Assert.Equal(110, Coins);
		Assert.Equal("10", Text("text_gift"));
		run.Run("UI OnClickSlowDown");
		Assert.Equal(0.75f, Time.timeScale);
		Assert.True(Active("countDownPage"));
	}

	[Fact]
	public void DeleteDataClearsProgressAndReloadsPlayScene()
	{
		using var run = new GameRun();
		run.Level(1);
		run.Run("hit Coin", "hit Coin", "hit Coin", "wait 2");
		Assert.True(PlayerPrefs.GetFloat("timerLevel1") > 0f);
		UI before = Get<UI>("UI");
		run.Run("Notification OnClickDeleteDate");
		Assert.Equal(0f, PlayerPrefs.GetFloat("timerLevel1"));
		Assert.Equal(0, PlayerPrefs.GetInt("levelComplete2"));
		// The UI fetched earlier must compare equal to null afterwards, showing PlayScene was
		// rebuilt with new objects.
		Assert.True(before == null);
		Assert.True(Active("startPage"));
	}

	[Fact]
	public void BackKeyTwiceWithinThreeSecondsQuitsAndIdlingAsksForAnInterstitial()
	{
		using var run = new GameRun();
		Assert.Contains("ShowInterstitial(main)", run.Run("wait 31"));
		// The two presses are 3.5 seconds apart, too far apart to quit; the third press follows
		// the second at once, which quits.
		run.Run("key escape", "wait 3.5", "key escape");
		Assert.False(World.QuitRequested);
		string output = run.Run("key escape");
		Assert.Contains("OpenQuit", output);
		Assert.True(World.QuitRequested);
	}

	[Fact]
	public void ScreenshotIsSixTimesTheScreen()
	{
		using var run = new GameRun();
		run.Run("wait 0.1");
		byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Screenshot.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		// The width sits big-endian at bytes 16 to 19 after the 8-byte signature and the IHDR
		// length and type; at six times 320 by 180 it must read 1920, and the height 1080.
		Assert.Equal(Screen.width * 6, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(Screen.height * 6, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
	}

	[Fact]
	public void SeaVerticesRiseAndFall()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		string before = run.Run("show");
		run.Run("wait 0.3");
		string after = run.Run("show");
		// Compares the output from the sea heights onward, 0.3 seconds apart; the heights must
		// change.
		Assert.NotEqual(before.Substring(before.IndexOf("sea heights")), after.Substring(after.IndexOf("sea heights")));
	}
}
