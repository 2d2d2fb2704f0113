/*
 * Controls the flow of a round. Init(level) or Challenge resets the timer, player and map, then
 * shows the countdown page and starts the background and ready sounds. FixedUpdate adds to the
 * elapsed time only while gameState is Run. GameOver, GameWin, ChallengeEnd and ChallengeWin stop
 * the car, set an end state and start WaitForEnd. WaitForEnd clears items, restores normal time,
 * waits, records the result through Saver and shows the matching end page.
 */
using UnityEngine;
using System.Collections;

public class Control : MonoBehaviour
{

		public GameState gameState;
	
		private float timer;
	
		public Camera cam;
	
		public Model model;
		public UI ui;
		public Player player;
		public Map map;
		public SoundManager soundManager;
		public GemManager gemManager;
		public Admob admob;
	
		void Awake ()
		{
				// Caps rendering at 60 frames per second.
				Application.targetFrameRate = 60;
		}
    
		void Start ()
		{
				Time.timeScale = 1f;
				map.CreateDefaultMap ();
		}
	
		public void Init ()
		{
		
				if (model.isUseItem_SlowDown) {
						// The slow-down item runs the whole round at 75% speed; WaitForEnd sets
						// the time scale back to 1.
						Time.timeScale = 0.75f;
				}

				ui.UpdateLevelInfo ();
		}
	
		public void Init (int level)
		{
				Saver.StartLevel ("Level_" + level);
		
				model.Init (level);
		
				ui.ShowTime (0);
				timer = 0;
		
				player.GameStart ();
		
				map.DestroyLevel ();
		
				map.CreateModel (level);
				ui.UpdateCoin (0);

				ui.ShowCountDownPage ();
				ui.GoAnimation ("to_default");
				soundManager.PlaySound ("Bg");

				soundManager.PlaySound ("Ready");
		}

		public void Challenge ()
		{

				ui.ShowTime (0);
				timer = 0;
		
				player.GameStart ();
		
				map.DestroyLevel ();
				map.CreateChallenge ();
		
				ui.UpdateCoin (0);

				ui.ShowCountDownPage ();
				ui.GoAnimation ("to_default");
				soundManager.PlaySound ("Bg");

				soundManager.PlaySound ("Ready");
		}
	
		void FixedUpdate ()
		{
				// The clock only advances during Run, so countdown, end and win states freeze the
				// displayed time.
				if (gameState != GameState.Run)
						return;
				timer += Time.deltaTime;
				ui.ShowTime (timer);
		}
    
		public void UpdateCoin ()
		{
				ui.UpdateCoin (1);	
		}
						
		public void ChangeGameState (GameState gs)
		{
				gameState = gs;
		}

		public void GameOver (string str)
		{	

				ui.PlayOverAnim (str);
				ui.HidePage ("runPage");
				player.CarStop (true);
				gameState = GameState.End;
				StartCoroutine (WaitForEnd (1.6f, false));
		}
	
		public void GameWin ()
		{

				player.CarStop (false);
				// Stores the finish time before the state changes, so the recorded value is the
				// time at the moment of winning.
				model.SetEndDate (timer);
				gameState = GameState.Win;
				StartCoroutine (WaitForEnd (1.0f, true));
				soundManager.FadeSound (false, true, "Win");
		}

		public void ChallengeEnd (string str)
		{	

				ui.PlayOverAnim (str);
				ui.HidePage ("runPage");
				player.CarStop (true);
				gameState = GameState.End;
				StartCoroutine (WaitForEnd (1.6f, false));
		}
	
		public void ChallengeWin ()
		{
	
				player.CarStop (false);
				gameState = GameState.Win;
				StartCoroutine (WaitForEnd (1.0f, true));
				soundManager.FadeSound (false, true, "Win");
		}
	
		public void GoLevel ()
		{
				map.DestroyLevel ();
				// Init(level) also calls DestroyLevel before rebuilding the map from the model's
				// current level.
				Init (model.level);
				ui.UpdateLevelInfo ();
		}
	
		public void OnCarRun (bool onRun)
		{
				player.CarRun (onRun);
		}
		
		IEnumerator WaitForEnd (float waitTime, bool isWin)
		{	
				model.ResetItems ();
				// WaitForSeconds uses scaled time, so restoring the scale first keeps the wait at
				// its real length; at 0.75 a 1.6 s wait would last about 2.1 s.
				Time.timeScale = 1;
				yield return new WaitForSeconds (waitTime);

				// The challenge flag takes precedence over win or loss and is cleared, so the next
				// round is treated as a normal level.
				if (Saver.GetIsChallenge ()) {
						Saver.SetIsChallenge (0);
						ui.ChallengeEndPage ();
				} else if (!isWin) {
						Saver.FailLevel ("Level_" + model.CurrentLevel);
						model.UpdateLoseTime ();
						if (model.IsShowInterstitial) {
								Saver.ShowInterstitial ("restart");
						}
						ui.ShowLosePage ();
				} else {
						Saver.FinishLevel ("Level_" + model.CurrentLevel);
						model.UpdateWinTime ();
						if (model.IsShowInterstitial) {
							Saver.ShowInterstitial ("success");
						}
						ui.ShowWinPage ();
				}
		}
}
