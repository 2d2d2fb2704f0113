// Tests of the rules that the jobs rest on, by part, each on a path that no job test takes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class ModelRules
{
	[Fact]
	public void TimerTextUnderAndOverAMinuteAndZero()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		// The seconds keep two digits and hundredths follow a colon; from a minute on, minutes
		// come first without padding, so 75.75 reads 1:15:75, and zero gives a placeholder instead
		// of a time.
		Assert.Equal("05:75", SceneModel.ConvertTimerFromIntToString(5.75f));
		Assert.Equal("1:15:75", SceneModel.ConvertTimerFromIntToString(75.75f));
		Assert.Equal(" -- : -- : -- ", SceneModel.ConvertTimerFromIntToString(0f));
	}

	[Fact]
	public void EndDateKeepsOnlyABetterTimeAndOpensAWorldAfterEveryEighthLevel()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		Model model = SceneModel;
		model.level = 2;
		// The first finish stores 10; the worse 12 leaves it unchanged, and only the faster 8
		// replaces it.
		model.SetEndDate(10f);
		model.SetEndDate(12f);
		Assert.Equal(10f, PlayerPrefs.GetFloat("timerLevel2"));
		model.SetEndDate(8f);
		Assert.Equal(8f, PlayerPrefs.GetFloat("timerLevel2"));
		// Finishing level 2 marks level 3 as complete, but the saved page stays at 0 until level 8
		// is finished.
		Assert.Equal(1, PlayerPrefs.GetInt("levelComplete3"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockPage"));
		model.level = 8;
		// Finishing level 8 sets the page to 2 and marks levels 9 and 13 as complete, while the
		// newest level stays at 8.
		model.SetEndDate(9f);
		Assert.Equal(2, PlayerPrefs.GetInt("unlockPage"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelComplete9"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelComplete13"));
		Assert.Equal(8, model.GetNewestLevel());
	}

	[Fact]
	public void InterstitialOnEverySecondLossAndEveryOddWin()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		Model model = SceneModel;
		// The first loss shows no interstitial and the second does; after that, the first win
		// shows one and the second does not.
		model.UpdateLoseTime();
		Assert.False(model.IsShowInterstitial);
		model.UpdateLoseTime();
		Assert.True(model.IsShowInterstitial);
		model.UpdateWinTime();
		Assert.True(model.IsShowInterstitial);
		model.UpdateWinTime();
		Assert.False(model.IsShowInterstitial);
	}
}

public class MapRules
{
	[Fact]
	public void HeaderAndRowsPlaceTheCarAndTheFirstRowIsTheFarEnd()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		Map map = Get<Map>("Map");
		map.DestroyLevel();
		run.Run("wait 0.1");
		// In the header, the third field sets coin_need to 4 and the fourth field (6) sets the
		// start direction. The first row holds E and sits further along z (-16) than the second
		// row holding p (-20). Tiles are 4 units apart, so column 1 is at x -16 and column 2 is at
		// x -12.
		map.m_defaultMap = new TextAsset("3,2,4,6,2\n*,E,*\n*,p,c\n");
		map.CreateDefaultMap();
		Assert.Equal(4, SceneModel.coin_need);
		Assert.Equal(LevelMode.Rush, SceneModel.levelMode);
		Assert.Equal(new Vector3(-16f, 2f, -20f), GameObject.Find("Player").transform.position);
		Assert.Equal(new Vector3(-16f, -0.5f, -16f), GameObject.FindGameObjectWithTag("EndPoint").transform.position);
		Assert.Equal(new Vector3(-12f, 0.5f, -20f), GameObject.FindGameObjectWithTag("Coin").transform.position);
	}

	[Fact]
	public void StartDirectionTurnsTheCar()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		Map map = Get<Map>("Map");
		// These are the four start directions paired with the car heading in degrees that each
		// should give.
		foreach (var (direction, heading) in new[] { (8, 0), (6, 90), (2, 180), (4, 270) })
		{
			map.m_defaultMap = new TextAsset("1,1,1," + direction + ",1\np\n");
			map.CreateDefaultMap();
			Assert.Equal(heading, Mathf.RoundToInt(GameObject.Find("Player").transform.eulerAngles.y));
		}
	}

	[Fact]
	public void EveryMapsStartFacesTwoTilesOfOpenFloor()
	{
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Maps")))
		{
			string[] lines = File.ReadAllLines(file);
			// The header line is skipped, blank lines are dropped, and each remaining row is split
			// on commas into tiles.
			string[][] rows = lines.Skip(1).Where(line => line.Trim() != "").Select(line => line.Trim().Split(',')).ToArray();
			// The fourth header field holds the start direction, the same field that the heading
			// test varies.
			int direction = int.Parse(lines[0].Split(',')[3]);
			int row = Array.FindIndex(rows, tiles => tiles.Contains("p")), column = Array.IndexOf(rows[row], "p");
			// Direction 2 moves one row down the file and 8 moves one row up; 6 moves one column
			// right and 4 moves one column left.
			int down = direction == 2 ? 1 : direction == 8 ? -1 : 0, right = direction == 6 ? 1 : direction == 4 ? -1 : 0;
			// Both of the two tiles ahead of the start must be 0, c or $.
			for (int step = 1; step <= 2; step++)
				Assert.True("0c$".Contains(rows[row + down * step][column + right * step]), Path.GetFileName(file));
		}
	}
}

public class LevelPageRules
{
	[Fact]
	public void EachPageShowsItsTwelveLevelsFromSavedProgress()
	{
		// Level 13 gets a completed flag, a cup and a time; level 60 is marked complete and
		// nothing is saved for the levels between.
		string data = Saved("levelComplete13", 1);
		PlayerPrefs.SetInt("cupLevel13", 1);
		PlayerPrefs.SetFloat("timerLevel13", 12.5f);
		PlayerPrefs.SetInt("levelComplete60", 1);
		using var run = new GameRun(data);
		run.Run("wait 4", "Notification OnClickStart", "Notification OnClickChangeLevelPage true");
		// After one page change, the first button shows level 13, which puts twelve levels on each
		// page; its time of 12.5 reads 12:50.
		GameObject first = GameObject.Find("levelBtns1");
		Assert.True(first.GetComponent<Button>().interactable);
		Assert.Equal("img_cup_full", first.transform.FindChild("img_cup").GetComponent<Image>().sprite.name);
		Assert.Equal("12:50", first.transform.FindChild("text_timer").GetComponent<Text>().text);
		Assert.False(Get<Button>("levelBtns2").interactable);
		// Three more changes reach page 5. There, button 12 is level 60, which is open, and button
		// 11 is level 59, which stays locked.
		for (int page = 3; page <= 5; page++) run.Run("Notification OnClickChangeLevelPage true");
		Assert.True(Get<Button>("levelBtns12").interactable);
		Assert.False(Get<Button>("levelBtns11").interactable);
		run.Run("click levelBtns12");
		Assert.Equal(60, SceneModel.level);
	}

	[Fact]
	public void ANewestLevelPastTheLastPageOpensTheLastPage()
	{
		// The newest level is 60 and levels 2 to 51 are complete. Starting therefore opens world
		// 5, where button 2 is level 50 (48 + 2).
		string data = Saved("levelNewest", 60);
		for (int level = 2; level <= 51; level++) PlayerPrefs.SetInt("levelComplete" + level, 1);
		using var run = new GameRun(data);
		run.Run("wait 4", "Notification OnClickStart", "wait 0.5");
		Assert.Equal("场景 5", Text("text_levelPage_world"));
		run.Run("click levelBtns2", "wait 1");
		Assert.Equal(50, SceneModel.level);
		Assert.Contains("floor texture tex_floor_world5", run.Run("show"));
	}
}

public class TimeRules
{
	[Fact]
	public void TimeCycleWritesHoursMinutesSeconds()
	{
		// 3725 seconds is 1 hour, 2 minutes and 5 seconds.
		Assert.Equal("01:02:05", Saver.TimeCycle(3725));
		Assert.Equal("23:59:59", Saver.TimeCycle(86399));
		Assert.Equal("00:00:00", Saver.TimeCycle(0));
	}

	[Fact]
	public void DailyResetSkipsADoneSignInAndSetsTheNextResetADayOn()
	{
		// The last reset is 3 days and 100 seconds in the past. A day-by-day step from it
		// therefore lands on the next reset at last + 4 days.
		long last = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 86400 - 100;
		string data = Saved("OpenSign", 1);
		PlayerPrefs.SetString("FixedUndateTime", last.ToString());
		using (var run = new GameRun(data))
		{
			run.Run("wait 1");
			Assert.False(Saver.GetSignIsTime());
			Assert.Equal((last + 4 * 86400).ToString(), Saver.GetUpdateTime());
		}
		// The second run clears the sign-in flag and resets the time to the same past value, so
		// this time the sign-in and the challenge become available.
		Saver.SetOpenSign(0);
		Saver.SetCanChallenge(1);
		Saver.SetUpdateTime(last.ToString());
		using (var run = new GameRun(data))
		{
			run.Run("wait 1");
			Assert.True(Saver.GetSignIsTime());
			Assert.True(Saver.GetCanChallenge());
		}
	}
}

public class PanelRules
{
	[Fact]
	public void ShopBadgesBeforeAndAfterFirstPurchases()
	{
		using (var run = new GameRun())
		{
			run.Run("wait 4", "Notification OnClickShop");
			// Before any purchase, items 2 to 4 show the first-purchase badge and its text.
			for (int i = 2; i <= 4; i++)
			{
				Assert.Equal("首充双倍\n获得宝石", Text("txt_hotTips" + i));
				Assert.Equal("first", Get<Image>("hotTips" + i).overrideSprite.name);
			}
		}
		string data = Saved("FirstPay1", 1);
		// Once items 1 to 4 have been bought, item 1 shows hot, items 2 and 3 are hidden, and item
		// 4 shows best with only the second line of text.
		for (int i = 2; i <= 4; i++) Saver.SetFirstPay(i, 1);
		using (var run = new GameRun(data))
		{
			run.Run("wait 4", "Notification OnClickShop");
			Assert.Equal("hot", Get<Image>("hotTips1").overrideSprite.name);
			Assert.False(Active("hotTips2") || Active("hotTips3"));
			Assert.Equal("best", Get<Image>("hotTips4").overrideSprite.name);
			Assert.Equal("获得宝石", Text("txt_hotTips4"));
		}
	}

	[Fact]
	public void SignInPaysEachKindOfDayAndTheSeventhClosesIt()
	{
		using var run = new GameRun();
		run.Run("wait 4");
		// These are the expected coins and gems for each of the seven days in order.
		int[] coins = { 50, 50, 0, 100, 100, 100, 0 }, gems = { 0, 0, 20, 0, 0, 0, 100 };
		for (int day = 0; day < 7; day++)
		{
			int coinsBefore = Coins, gemsBefore = Saver.GetGem();
			// The sign-in is made due again before each day's claim.
			Saver.SetSignIsTime(3);
			run.Run("Notification OnClickSignIn", "click btn_get");
			Assert.Equal(coins[day], Coins - coinsBefore);
			Assert.Equal(gems[day], Saver.GetGem() - gemsBefore);
			// Only the seventh claim sets the open-sign flag, after which the home screen hides
			// the sign-in button.
			Assert.Equal(day == 6, Saver.GetOpenSign());
		}
		run.Run("Notification OnClickHome", "wait 0.1");
		Assert.False(Active("btn_Sign"));
	}

	[Fact]
	public void RedeemCodeRefusesOnlyTheLastCodeAgain()
	{
		using var run = new GameRun();
		run.Run("wait 4", "Notification OnClickSettings", "setting OnClickRedeemCode");
		// The third entry repeats the first code rather than the last one, and it still reaches
		// GetRedeemCode while the tip reports the code as invalid.
		run.Run("type input AAA", "RedeemCodePlane OnClickOk", "type input BBB", "RedeemCodePlane OnClickOk");
		Assert.Contains("GetRedeemCode(AAA)", run.Run("type input AAA", "RedeemCodePlane OnClickOk"));
		Assert.Equal("兑换码无效", Tip);
	}

	[Fact]
	public void GiftCountsDownAndIsNotReadyAfterARestart()
	{
		string data;
		using (var run = new GameRun())
		{
			data = Application.persistentDataPath;
			run.Run("wait 4");
			// Moving the gift start 700 seconds back leaves 10 minutes, so the full wait is 1300
			// seconds; seconds are not padded, which gives 10:0.
			PlayerPrefs.SetInt("giftTime", Get<GiftBaseOnTime>("Gift").GetTotalCurrentSec() - 700);
			run.Run("Notification OnClickGift");
			Assert.Equal("10:0", Text("timeNeedText"));
			run.Run("wait 1");
			Assert.Equal("9:59", Text("timeNeedText"));
		}
		// The restart reuses the same data path, so the countdown carries on below ten minutes and
		// the button stays hidden.
		using (var run = new GameRun(data))
		{
			run.Run("wait 4");
			Assert.False(Active("btn"));
			Assert.StartsWith("9:", Text("timeNeedText"));
		}
	}

	[Fact]
	public void GarageFrontCarWrapsBothWays()
	{
		using var run = new GameRun();
		// Changing once with true from the first car wraps to the last car, 3/3.
		run.Run("wait 4", "Notification OnClickGarage", "wait 1", "Notification OnClickGarageChange true");
		Assert.Equal("3/3", Text("text_car_index"));
		run.Run("wait 1", "Notification OnClickGarageChange false");
		Assert.Equal("1/3", Text("text_car_index"));
		// Stepping forward from 3/3 wraps back to 1/3, and the matching currentCar is zero-based.
		Assert.Equal(0, SceneModel.currentCar);
	}
}
