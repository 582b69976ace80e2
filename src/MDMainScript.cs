/*
 * Runs a timed tool-matching game: Start registers prefab and audio keys, loads the high-score
 * table and shows the title, and each screen is then made from a prefab and found again by its
 * GameObject name. While GameState is Play, Update drives PlayUpdate, which counts the clock down,
 * switches heartbeat loops at the 35 and 10 second marks and starts the game-over sequence at
 * zero. PlaceFood puts up to four tools on a plate, and DeliverOrder matches the plate against the
 * on-screen order slips. Clearing all three slips either deals a new set or, after a countdown of
 * rounds, reshuffles the twelve tools first. At game over the score is merged into a four-entry
 * table kept in PlayerPrefs as one delimited string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MDMainScript : MonoBehaviour {
	
		
		/// <summary>
		/// Only Status.Play advances the clock; Pause, Shuffling, Title and GameOver all freeze it,
		/// because Update calls PlayUpdate for no other state.
		/// </summary>
		public Status GameState;
		public Vector3 BasePoint;
		/// <summary>
		/// Starting value of the clock and its ceiling: PlayUpdate clamps time back to this before
		/// each subtraction.
		/// </summary>
		public int TimeLimit;
		public int RewardTime;
		public int PenaltyTime;
		public float Min;
		public float Max;
		/// <summary>
		/// Tool ids on the plate, kept index-for-index with servingGOList so that entry i names the
		/// prefab shown by object i.
		/// </summary>
		List<int> servingList = new List<int>();
		List<int> selectedServingList = new List<int>();
		
		/// <summary>
		/// Rank at which the latest high score was inserted; PromptKeyboard writes the typed name
		/// into nameList at this index.
		/// </summary>
		private int reference = 0;
		/// <summary>
		/// Rounds of three order slips left before the tools are reshuffled. It is set to 5 or 6
		/// (the int Random.Range excludes its upper bound), and each SpawnOrderList call lowers it
		/// by one.
		/// </summary>
		private int switchMode;
		private float popup;
		private float time;
		private float totalTimePlayed = 0;
		/// <summary>
		/// Points shown in ScoreText and compared with the high-score table at game over.
		/// </summary>
		private int score;
		/// <summary>
		/// Bonus points banked by SetScoreToAdd and only paid out by Reward; SpawnDoctor and Throw
		/// reset it to zero, so any bonus still banked at that moment is lost.
		/// </summary>
		private int scoreToAdd;
		private GameObject currentTouched;
		private GameObject timeCrop;
		List<GameObject> servingGOList = new List<GameObject>();
		private GameObject servingGOHolder;
		private GameObject promptTarget;
		private GameObject coverBar;
		private bool sfx;
		private bool bgm;
		private bool orderSelected;
		private bool timerPlaying = false;
		/// <summary>
		/// Set once PromptKeyboard has written the table, so CheckScoreSaved does not write it
		/// again.
		/// </summary>
		private bool scoreSaved = false;
		Vector2[] orderPosition = new Vector2[3];
		AudioManager audioManager;
		List<int> highScoreList;
		List<string> nameList;
		
		private int storeFirstTime;
		/// <summary>
		/// The three flags below make each heartbeat band fire its Timer message and audio change
		/// only once on entry. Entering one band clears the other two so that band can fire again
		/// if a reward pushes the clock back across a threshold.
		/// </summary>
		private int animateOnce = 0;
		private int animateOnceAgain = 0;
		private int animateBack = 0;
		/// <summary>
		/// Selects the death sequence in TimesUpScreen: 0 when the clock simply runs out, 1 after
		/// the fatal Penalty(3). It goes back to 0 once used.
		/// </summary>
		private int WhichEnding = 0;
		/// <summary>
		/// Patient prefab number, 1 or 2, kept so FollowUpSpawnPatient can recreate the same
		/// patient for reaction animations.
		/// </summary>
		private int randomPatient;
		private bool quitting;
		
	
		/// <summary>
		/// StartCoroutine runs LoadGameAssets up to its only yield, which sits at its end, so every
		/// asset key and clip is registered before TitleScreen asks for the "TitleScreen" key on
		/// the next line.
		/// </summary>
		public virtual void Start (){
			AdManager.LoadGame();
			
			
			servingList = new List<int>();
			servingGOList = new List<GameObject>();
			selectedServingList = new List<int>();
			
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) Input.multiTouchEnabled = false;
			audioManager = AudioManager.GetInstance();
			SetBGM(true);
			SetSFX(true);
			StartCoroutine(LoadGameAssets());
			TitleScreen();
			GetHighScore();
		}

		/// <summary>
		/// The alert handler is attached while this component is enabled and removed in OnDisable,
		/// so it never outlives the component.
		/// </summary>
		public virtual void OnEnable (){
			EtceteraAndroidManager.alertButtonClickedEvent += ExitGame;
		}
		
		public virtual void OnDisable (){
			EtceteraAndroidManager.alertButtonClickedEvent -= ExitGame;
		}

		 /// <summary>
		 /// Any answer other than "Yes" undoes what Update did when it raised the alert: time runs
		 /// at normal speed again and AdManager.Esc is cleared, so Escape can raise the alert
		 /// again.
		 /// </summary>
		 public virtual void ExitGame ( string value  ){
			if( value == "Yes" )
			{
				Application.Quit();
			}
			else
			{
				quitting = false;
				Time.timeScale = 1;
				AdManager.Esc = false;
			}
		}

		/// <summary>
		/// Picks the number of rounds before the first reshuffle and places the countdown under
		/// PlayScreen, so PlayScreen must already exist. It also switches the title music to the
		/// in-game music plus the ambient loop.
		/// </summary>
		public virtual void Ready (){
			switchMode = Random.Range(5,7);
			popup = Random.Range(1,5);
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("CountDown")));
			go.name = "CountDown";
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			
			audioManager.StopAudio("BGMTitle","bgm");
			audioManager.PlayAudio("BGMIngame","bgm",false,true,true);
			audioManager.PlayAudio("Ambient","amb",false,true,true);
			AdManager.Banner(true);
		}

		/// <summary>
		/// Only the Play state advances the game. The Escape check is limited to Android, to frames
		/// where the title screen is present, and to times when no exit alert is already open.
		/// </summary>
		public virtual void Update (){
			
			switch(GameState)
			{
				case Status.Play: PlayUpdate(Time.deltaTime); break;
			}
			
			if(Application.platform == RuntimePlatform.Android && !AdManager.Esc && GameObject.Find("TitleScreen") != null && Input.GetKeyDown(KeyCode.Escape)){
				string[] buttons = new string[]{"Yes","No"};
				AdManager.BuyConsume ("Exit Game", "Confirm?", buttons, "");	// popup the alert
	
				AdManager.Esc = true;
				// A near-zero time scale freezes tweens and timed waits while the alert is up.
				// ExitGame sets both back when the answer is No.
				Time.timeScale = 0.0001f;
			}
		}

		/// <summary>
		/// Updates the clock by one frame and keeps the heartbeat audio and Timer animation in step
		/// with it. The bands are: 35 s or more is slow, under 35 down to just above 10 is medium,
		/// and 10 down to just above 0 is fast.
		/// </summary>
		void PlayUpdate ( float d  ){
			totalTimePlayed += d;
			
			// Rewards can raise time above the limit; the clamp comes before the subtraction.
			// Example: TimeLimit 60, time 59.9, Reward(1) gives 60.9; this frame it is cut to 60
			// and then lowered by d.
			if(time > TimeLimit)
			{
				time = TimeLimit;
			}

			time-=d;
			
			// Example of re-entry: at 10.2 s the clock drops to 9.9, the fast band fires and
			// clears animateOnce. A Reward(1) then gives 10.9, so this medium block fires again.
			if(animateOnce == 0 && time < 35 && time > 10)
			{
				GameObject.FindGameObjectWithTag("Timer").SendMessage("AfterTwentySecs") ;
				audioManager.StopAudio("SFXSlowBeat","sfx2");
				audioManager.StopAudio("SFXHighBeat","sfx4");
				audioManager.PlayAudio("SFXMediumBeat","sfx3",false,true,true);
				
				animateOnce = 1;
				animateOnceAgain = 0;
				animateBack = 0;
			}
			if(animateOnceAgain == 0 && time <= 10 && time > 0)
			{
				GameObject.FindGameObjectWithTag("Timer").SendMessage("AfterFortySecs") ;
				audioManager.StopAudio("SFXMediumBeat","sfx3");
				audioManager.PlayAudio("SFXHighBeat","sfx4",false,true,true);
				
				animateOnceAgain = 1;
				animateOnce = 0;
				animateBack = 0;
			}
	
			if(animateBack == 0 && time >= 35)
			{
				GameObject.FindGameObjectWithTag("Timer").SendMessage("Start") ;
				audioManager.StopAudio("SFXMediumBeat","sfx3");
				audioManager.PlayAudio("SFXSlowBeat","sfx2",false,true,true);
				animateBack = 1;
				animateOnceAgain = 0;
				animateOnce = 0;
			}
	
			
			
			
			// TimesUpScreen sets GameState to GameOver before its first yield, so the switch in
			// Update stops calling this method on the very next frame and the sequence starts only
			// once.
			if(time <= 0)
			{
				
				audioManager.StopChannel("amb");
				audioManager.StopChannel("sfx");
				audioManager.StopChannel("sfx2");
				audioManager.StopChannel("sfx3");
				audioManager.StopChannel("sfx4");
				audioManager.StopChannel("sfx5");
			
				GameObject.FindGameObjectWithTag("Timer").SendMessage("TimesUp") ;
				StartCoroutine(TimesUpScreen());
				animateOnce = 0;
				animateOnceAgain = 0;
				animateBack = 0;
			}
			else
			{
				popup-=d;
				
				print("Time left: " + time);
			}
		}

		/// <summary>
		/// Adds tool f, whose prefab key is "Order"+f (Order1 to Order12 are registered), to the
		/// plate. Once four tools are on it, further calls are ignored.
		/// </summary>
		public virtual void PlaceFood ( int f  ){
			// Unity's overloaded bool test is false for a destroyed object, so after
			// DestroyServeFood removes the holder, the next call builds a fresh one.
			if(!servingGOHolder)
			{
				servingGOHolder = new GameObject();
				servingGOHolder.name = "Holder";
				
				servingGOHolder.transform.position = new Vector3(-7.507119f, 37.99652f, -148.2291f);
				// With no parent, localPosition is the world position, so the holder ends at (-68,
				// 25, 550).
				servingGOHolder.transform.localPosition = new Vector3(-68, 25, 550);
			}
			
			print("Place food : "+typeof(int));
			
			if(servingList.Count < 4)
			{
				servingList.Add(f);
				
				GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Order"+f)), Vector3.zero, Quaternion.identity);
				go.transform.parent = servingGOHolder.transform;
				servingGOList.Add(go);
				
				ArrangeOnPlate();
			}
		}

		/// <summary>
		/// Returns to the menu from any state. Music is swapped only when the in-game track is
		/// playing, and an existing title screen is reused with its colliders turned back on, since
		/// the menu overlays turn them off. Every other screen is destroyed, and the unload then
		/// frees the prefabs they used.
		/// </summary>
		public virtual void TitleScreen (){
			if(audioManager.CheckAudioIsPlaying("BGMIngame","bgm"))
			{
				audioManager.StopAudio("BGMIngame","bgm");
				audioManager.PlayAudio("BGMTitle","bgm");
			}
			
			GameState = Status.Title;
			
			if(!GameObject.Find("TitleScreen"))
			{
				GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("TitleScreen")),new Vector3(0,0,400)+BasePoint, Quaternion.identity);
				go.name = "TitleScreen";
			}
			else
				ToggleCollider(GameObject.Find("TitleScreen"),true);
			
			if(GameObject.Find("TutorialScreen"))
				Destroy(GameObject.Find("TutorialScreen"));
				
			if(GameObject.Find("AboutScreen"))
				Destroy(GameObject.Find("AboutScreen"));
				
			if(GameObject.Find("OptionScreen"))
				Destroy(GameObject.Find("OptionScreen"));

			if(GameObject.Find("PlayScreen"))
				Destroy(GameObject.Find("PlayScreen"));
			
			if(GameObject.Find("PauseScreen"))
				Destroy(GameObject.Find("PauseScreen"));
			
			if(GameObject.Find("GameOverScreen"))
				Destroy(GameObject.Find("GameOverScreen"));
				
			if(GameObject.Find("LoadingScreen"))
				Destroy(GameObject.Find("LoadingScreen"));
                                 
                       Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Game-over sequence. Its first two lines run as soon as it is started: the state changes
		/// to GameOver and play input is disabled.
		/// </summary>
		public virtual IEnumerator TimesUpScreen (){
			
			
			GameState = Status.GameOver;
			ToggleCollider(GameObject.Find("PlayScreen"),false);
			
			GameObject shade = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("ScreenShade")));
			shade.name = "ScreenShade";
			shade.transform.parent = GameObject.Find("PlayScreen").transform;
			
			if(WhichEnding == 0){
					RemoveDoctor();
					RemovePatient();
						
					// Destroy only takes effect at the end of the frame, so the one-frame wait
					// leaves just the new Doctor and Patient for the tag lookups that follow.
					// Penalty and RemoveOrderSlip use the same pattern.
					SpawnDoctor();
					FollowUpSpawnPatient();
					yield return null;
					GameObject.FindGameObjectWithTag("Doctor").SendMessage("DoctorKills") ;
					GameObject.FindGameObjectWithTag("Patient").SendMessage("PatientDies") ;
					
					GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("TimesUp")));
					go.name = "TimesUp";
					go.transform.parent = GameObject.Find("PlayScreen").transform;
			}
			else if(WhichEnding == 1)
			{
				// Ending 1 has no yield at all, so this whole branch runs within the
				// StartCoroutine call.
				GameObject dead = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("PatientDied")));
				dead.name = "PatientDied";
				dead.transform.parent = GameObject.Find("PlayScreen").transform;
				
				GameObject blood = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("BloodFlow")));
				blood.name = "BloodFlow";
				blood.transform.parent = GameObject.Find("PlayScreen").transform;
				
				iTween.MoveTo(GameObject.Find("BloodFlow"),iTween.Hash(
				"y",73.97705f,
				"time",6,
				"easetype","linear"));
			}
			// The next game defaults to the clock-ran-out ending, and any tools still on the plate
			// are removed.
			WhichEnding = 0;
			DestroyServeFood();
			audioManager.PlayAudio("SFXFlatLine","sfx5");
		}

		/// <summary>
		/// Title colliders are turned off so taps on the overlay do not also reach the menu buttons
		/// underneath.
		/// </summary>
		public virtual void AboutScreen (){
			ToggleCollider(GameObject.Find("TitleScreen"),false);
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("AboutScreen")),new Vector3(0,0,100)+BasePoint, Quaternion.identity);
			go.name = "AboutScreen";

		}

		/// <summary>
		/// Whichever menu opened the options has its input disabled. CloseSoundOption re-enables
		/// only the pause screen.
		/// </summary>
		public virtual void OptionScreen (){
			if(GameState == Status.Title)
				ToggleCollider(GameObject.Find("TitleScreen"),false);
			else if(GameState == Status.Pause)
				ToggleCollider(GameObject.Find("PauseScreen"),false);
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("OptionScreen")),new Vector3(0,0,10)+BasePoint, Quaternion.identity);
			go.name = "OptionScreen";
		}

		public virtual void LoadingScreen (){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("LoadingScreen")),new Vector3(0,0,10)+BasePoint, Quaternion.identity);
			go.name = "LoadingScreen";
		}

		/// <summary>
		/// Turns off the title buttons while the tutorial overlay is shown, in the same way as
		/// AboutScreen.
		/// </summary>
		public virtual void TutorialScreen (){
			ToggleCollider(GameObject.Find("TitleScreen"),false);
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("TutorialScreen")),new Vector3(0,0,50)+BasePoint, Quaternion.identity);
			go.name = "TutorialScreen";
		}

		/// <summary>
		/// Shown only on the first run, from PlayPrepareGame; PlayPrepareGame also removes it on a
		/// later game if it is still present.
		/// </summary>
		public virtual void TutorialScreenForNewPlayers (){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("TutorialScreenFNP")),new Vector3(0,0,-1.5f)+BasePoint, Quaternion.identity);
			go.name = "TutorialScreenFNP";
		}


		public virtual void YesNoScreen (){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("YesNoScreen")));
			go.name = "YesNoScreen";
		}

		/// <summary>
		/// DestroyImmediate removes the old play screen at once rather than at frame end. Without
		/// it, the Find calls below and the later Find("PlayScreen") calls made while spawning
		/// could land on the outgoing copy.
		/// </summary>
		public virtual void PlayScreen (){
			if(GameObject.Find("PlayScreen"))
				DestroyImmediate(GameObject.Find("PlayScreen"));
			
			if(GameObject.Find("TitleScreen"))
				Destroy(GameObject.Find("TitleScreen"));
				
			if(GameObject.Find("PauseScreen"))
				Destroy(GameObject.Find("PauseScreen"));
				
			if(GameObject.Find("GameOverScreen"))
				Destroy(GameObject.Find("GameOverScreen"));
			
			Resources.UnloadUnusedAssets();
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("PlayScreen")));
			
			// The pause button stays disabled until PlayGame enables it, after the countdown.
			go.transform.Find("PauseUI").gameObject.collider.enabled = false;
			go.name = "PlayScreen";
			// GameObject.Find only returns active objects, so the cover bar is cached before it is
			// hidden; ShuffleFood later shows it through this reference.
			coverBar = GameObject.Find("CoverBar");
			coverBar.active = false;
		}

		/// <summary>
		/// Fills the four table rows from highScoreList and nameList, so GetHighScore must have
		/// loaded at least four entries. When opened from the title (state Title) the result panel
		/// is hidden; otherwise the run's score is shown and merged into the table.
		/// </summary>
		public virtual void GameOverScreen (){
			Destroy(GameObject.Find("PlayScreen"));	
			Resources.UnloadUnusedAssets();
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("GameOverScreen")), new Vector3(0,0,300)+BasePoint, Quaternion.identity);
			
			go.name = "GameOverScreen";

			for(int i=0; i < 4; i++)
			{
				go.transform.Find("HighScore").transform.Find("ScoreText"+(i+1)).GetComponent<exSpriteFont>().text = highScoreList[i].ToString("f0");
				go.transform.Find("HighScore").transform.Find("NameText"+(i+1)).GetComponent<exSpriteFont>().text = nameList[i];
			}
			
			if(GameState == Status.Title)
				go.transform.Find("GameOver").gameObject.SetActiveRecursively(false);
			else
			{
				go.transform.Find("Back").gameObject.active = false;
				// This shows the best score held before this run; UpdateHighScore overwrites it
				// when the new score takes rank 0.
				go.transform.Find("GameOver").transform.Find("BestScore").GetComponent<exSpriteFont>().text = highScoreList[0].ToString("f0");
				go.transform.Find("GameOver").transform.Find("TotalScore").GetComponent<exSpriteFont>().text = score.ToString("f0");
				audioManager.PlayAudio("Score","sfx");
				
				
				UpdateHighScore();
			}
		}

		public virtual void PauseScreen (){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("PauseScreen")),new Vector3(0,0,50)+BasePoint, Quaternion.identity);
			go.name = "PauseScreen";
		}

		/// <summary>
		/// Sets up a new run. The PlayerPrefs value reads 0 until it has been set, so on the first
		/// run the new-player tutorial is shown and the flag is stored as 1; later runs show the
		/// loading screen instead. PlayScreen must come before the spawns, because each spawn
		/// parents to Find("PlayScreen").
		/// </summary>
		public virtual void PlayPrepareGame (){
				
			if(PlayerPrefs.GetInt("FirstTimePlayers") == 1)
				LoadingScreen();
								
			if(PlayerPrefs.GetInt("FirstTimePlayers") == 1 && GameObject.Find("TutorialScreenFNP") != null)
				Destroy(GameObject.Find("TutorialScreenFNP"));
			
			if(PlayerPrefs.GetInt("FirstTimePlayers") == 0)
			{	
				storeFirstTime = 1;
				PlayerPrefs.SetInt("FirstTimePlayers", storeFirstTime);
				TutorialScreenForNewPlayers();
			}
			
			
			
			time = TimeLimit;
			
			PlayScreen();
			SpawnDoctor();
			servingList.Clear();
			servingGOList.Clear();
			SpawnBin();
			SpawnNurse();
			SpawnPatient();
			SpawnTimerUI();
			SpawnOrderList();
			
			Min = 1;
			Max = 2;
			
			score = 0;
			timerPlaying = false;
			scoreSaved = false;
			
			if(GameObject.Find("LoadingScreen") != null)
				GameObject.Find("LoadingScreen").SendMessage("DestroyGameObjectPlay") ;
				
			// With animated false, ShuffleFood contains no yield, so the tools are laid out before
			// this call returns. Input stays off until PlayGame.
			StartCoroutine(ShuffleFood(false));
			ToggleCollider(GameObject.Find("PlayScreen"),false);
		}

		/// <summary>
		/// Order slips and the pause button are enabled before the blanket toggle. ToggleCollider
		/// only reaches direct children of PlayScreen.
		/// </summary>
		public virtual void PlayGame (){
			
			GameObject[] orderSlips = GameObject.FindGameObjectsWithTag("OrderSlip");
			foreach(GameObject slip in orderSlips)
				slip.transform.collider.enabled = true;
			
			GameObject.Find("PlayScreen").transform.Find("PauseUI").collider.enabled = true;
			GameState = Status.Play;
			ToggleCollider(GameObject.Find("PlayScreen"),true);
		}

		/// <summary>
		/// Leaving the Play state alone stops the clock. Only the amb and sfx channels are stopped
		/// here, and ResumeGame resumes the same two.
		/// </summary>
		public virtual void PauseGame (){
			AdManager.Banner(false);
			GameState = Status.Pause;
			ToggleCollider(GameObject.Find("PlayScreen"),false);
			PauseScreen();
			audioManager.StopChannel("amb",false);
			audioManager.StopChannel("sfx",false);
		}

		public virtual void ResumeGame (){
			AdManager.Banner(true);
			GameState = Status.Play;
			ToggleCollider(GameObject.Find("PlayScreen"),true);
			
			if(GameObject.Find("PauseScreen"))
				Destroy(GameObject.Find("PauseScreen"));
			
			audioManager.ResumeChannel("amb");
			audioManager.ResumeChannel("sfx");
		}

		/// <summary>
		/// The loading screen receives "DestroyGameObjectGO", the message PlayPrepareGame does not
		/// use; it sends "DestroyGameObjectPlay" instead.
		/// </summary>
		public virtual void GameOver (){
			AdManager.Banner(false);
			LoadingScreen();
			GameObject.Find("LoadingScreen").SendMessage("DestroyGameObjectGO") ;
		}

		public virtual void CloseSoundOption (){
			if(GameObject.Find("OptionScreen"))
				Destroy(GameObject.Find("OptionScreen"));
				
			ToggleCollider(GameObject.Find("PauseScreen"),true);
		}

		/// <summary>
		/// Deals three slips to slots 0, 1 and 2 in random order and counts down one round toward
		/// the next reshuffle. A value of 0 or less is first refilled to 5 or 6.
		/// </summary>
		public virtual void SpawnOrderList (){
			if(switchMode <=0)
			{
				switchMode = Random.Range(5,7);
			}
			
			switchMode--;
			
			Min = 1;
			Max = 4;
			
			// Slots are drawn from this string without replacement. Example: ran 1 takes slot 1
			// and leaves "02"; ran 0 takes slot 0 and leaves "2"; then slot 2. Each slot gets
			// exactly one slip.
			string s = "012" ;
			
			for(int i=0; i < 3; i++)
			{
				int ran = Random.Range(0,s.Length);
				int slot = UnityScript.Lang.UnityBuiltins.parseInt(s.Substring(ran,1));
				SpawnOrder(slot);

				s = s.Remove(ran,1);
			}
		}

		/// <summary>
		/// Random.Range(1,3) with ints picks Waiter1 or Waiter2.
		/// </summary>
		public virtual void SpawnWaiter (){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Waiter"+Random.Range(1,3))));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			go.transform.position = new Vector3(300,100,600);
			go.name = "Waiter";
		}

		public virtual void SpawnNurse (){
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Nurse")));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			go.name = "Nurse";
		}

		/// <summary>
		/// Picks patient 1 or 2 anew and records the choice for FollowUpSpawnPatient.
		/// </summary>
		public virtual void SpawnPatient (){
			randomPatient = Random.Range(1,3);
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Patient"+randomPatient)));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			go.name = "Patient";
		}
		
		public virtual void FollowUpSpawnPatient(){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Patient"+randomPatient)));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			go.name = "Patient";
		}
		

		/// <summary>
		/// Respawning the doctor also discards any banked bonus points.
		/// </summary>
		public virtual void SpawnDoctor (){
			scoreToAdd = 0;
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Doctor")));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			go.name = "Doctor";
		}

		public virtual void SpawnBin (){
			
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Bin")));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			go.name = "Bin";
		}
		
		public virtual void SpawnTimerUI (){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("TimerUI")));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			go.name = "TimerUI";
		}

		/// <summary>
		/// The Remove methods find by name and Destroy, which takes effect at frame end, so a new
		/// object spawned in the same frame can coexist briefly with the old one.
		/// </summary>
		public virtual void RemoveWaiter (){
			Destroy(GameObject.Find("Waiter"));
		}

		public virtual void RemoveNurse (){
			Destroy(GameObject.Find("Nurse"));
		}

		public virtual void RemovePatient (){
			Destroy(GameObject.Find("Patient"));
		}

		public virtual void RemoveDoctor (){
			Destroy(GameObject.Find("Doctor"));
		}
		
		public virtual void RemoveBin (){
			Destroy(GameObject.Find("Bin"));
		}

		public virtual void RemoveAllOrderSlips (){
			GameObject[] orderSlips = GameObject.FindGameObjectsWithTag("OrderSlip");
			
			for(int a = 0; a < orderSlips.Length;a++)
				Destroy(orderSlips[a]);
		}

		public virtual void SpawnOrder ( int slot  ){
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("OrderPaper")));
			go.transform.parent = GameObject.Find("PlayScreen").transform;
			
			print("Spawn Order : "+slot);
			
			// Slot 0 lands at (-390, 0), slot 1 at (-390, 230) and slot 2 at (-90, 230), all at z
			// 300.
			if(slot == 2)
				go.transform.position = new Vector3(-90,230,300);
			else
				go.transform.position = new Vector3(-390,slot*230,300);
			
			iTween.ShakePosition(go,iTween.Hash(
				"x",50,
				"y",50,
				"z",50,
				"time",0.2f,
				"easetype","easeOutElastic"));
		}

		public virtual void Quit (){
			TitleScreen();
		}

		/// <summary>
		/// Matches the plate against every slip as multisets: both lists are sorted before an
		/// element-by-element compare. Example: plate [3,1,3] sorts to [1,3,3] and matches a slip
		/// listing [3,3,1], but not one with [1,3]. The first matching slip is served, and an empty
		/// plate does nothing.
		/// </summary>
		public virtual void DeliverOrder (){
			
			if(servingList.Count > 0)
			{
				GameObject[] orderSlipList = GameObject.FindGameObjectsWithTag("OrderSlip");
				
				UnityScript.Lang.Array orderList = (UnityScript.Lang.Array)(System.Array)(servingList.ToArray()) ;
				orderList.Sort();
				
				for(int a = 0;a<orderSlipList.Length;a++)
				{
					bool mismatch = false;
					
					UnityScript.Lang.Array oList =(UnityScript.Lang.Array)(System.Array)orderSlipList[a].GetComponent<MDOrderSlipScript>().GetOrderList().ToArray() ;
					
					if(orderList.length == oList.length)
					{
						
						oList.Sort();
						
						for(int c = 0; c < orderList.Count; c++)
						{
							
							if(!orderList[c].Equals(oList[c])) 
							{
								mismatch = true ;
								break;
							}
						}
						
						if(!mismatch)
						{
							
							GameObject.Find("BellButton").SendMessage("Deliver") ;
							// Adds one second and pays out any banked bonus. The 100-point award
							// only comes in RemoveOrderSlip, when the last slip of the set is
							// cleared.
							Reward(1,0);
							audioManager.PlayAudio("Beep","sfx6",false,false,true);
							StartCoroutine(RemoveOrderSlip(orderSlipList[a])) ;
							servingList.Clear();
							selectedServingList.Clear();
							DestroyServeFood();
							return ;
						}
					}
				}
				
				// No slip matched: all four actors play their failure reaction and the plate stays
				// where it is. No time is taken here.
				GameObject.FindGameObjectWithTag("Nurse").SendMessage("FailNurse") ;
				GameObject.FindGameObjectWithTag("Patient").SendMessage("FailPatient") ;
				GameObject.FindGameObjectWithTag("Doctor").SendMessage("FailDoctor") ;
				GameObject.FindGameObjectWithTag("Bin").SendMessage("FailBin") ;
				
				servingGOHolder.active = true;
				
			}
		}

		/// <summary>
		/// Adds seconds to the clock and points plus the banked bonus to the score, then empties
		/// the bank. Example: scoreToAdd 30, Reward(1,100) raises score by 130 and time by 1.
		/// </summary>
		public virtual void Reward ( int seconds  , int points  ){
			
			time+=seconds;
			score+=points;
			score += scoreToAdd;
			scoreToAdd = 0;
			
			GameObject.Find("PlayScreen").transform.Find("ScoreText").GetComponent<exSpriteFont>().text = score.ToString("f0");
			
			if(time > 10 && timerPlaying == true)
			{
				audioManager.StopAudio("Timer","sfx");
				timerPlaying = false;
			}
		}
		
		/// <summary>
		/// Any value other than 3 only subtracts time and plays the wrong-order sound. Penalty(3)
		/// sets the clock to 0 and selects ending 1, so the next PlayUpdate in the Play state stops
		/// the audio and runs TimesUpScreen with the bleeding ending.
		/// </summary>
		public virtual IEnumerator Penalty (int seconds  ){
			time-=seconds;
			
			if(seconds == 3)
			{
				audioManager.PlayAudio("WaiterGoAway","sfx",false,false,true);
				time = 0;
				WhichEnding = 1 ;
				
				RemoveDoctor();
				RemovePatient();
				
				SpawnDoctor();
				FollowUpSpawnPatient();
				yield return null;
				GameObject.FindGameObjectWithTag("Doctor").SendMessage("DoctorKills") ;
				GameObject.FindGameObjectWithTag("Patient").SendMessage("PatientDies") ;
			}
			else
				audioManager.PlayAudio("WrongOrder","sfx",false,false,true);
		}

		/// <summary>
		/// Shakes the served slip for 0.2 s and destroys it. The extra frame lets the destroy take
		/// effect, so the slip is no longer counted by the tag search below.
		/// </summary>
		public virtual IEnumerator RemoveOrderSlip ( GameObject go  ){
			iTween.ShakePosition(go,iTween.Hash(
			"x",10,
			"y",10,
			"z",10,
			"time",0.2f,
			"easetype","easeOutElastic"));
			yield return new WaitForSeconds(0.2f);
			
			Destroy(go) ;
			
			yield return null;
			
			GameObject[] orderSlips = GameObject.FindGameObjectsWithTag("OrderSlip");
			
			// An empty set means the round is cleared. When the reshuffle countdown has run out,
			// ShuffleFood(true) both reshuffles and deals the next slips; otherwise the next slips
			// are dealt here.
			if(   orderSlips.Length == 0)
			{
				if(switchMode <= 0)
				{
					Reward(1,100);
					
					
					StartCoroutine(ShuffleFood(true));
					
					// Actors are rebuilt with the same patient for the success reaction, then
					// rebuilt again after the wait, with SpawnPatient picking a new patient for
					// the next round.
					RemovePatient();
					RemoveDoctor();
					RemoveBin();
					RemoveNurse();
					
					
					FollowUpSpawnPatient();
					SpawnDoctor();
					SpawnBin();
					SpawnNurse();
					
					yield return null;
					
					audioManager.PlayAudio("SFXSuccess"+Random.Range(1,3),"sfx",false,false,true);
					GameObject.FindGameObjectWithTag("Nurse").SendMessage("SuccessNurse") ;
					GameObject.FindGameObjectWithTag("Patient").SendMessage("SuccessPatient") ;
					GameObject.FindGameObjectWithTag("Doctor").SendMessage("SuccessDoctor") ;
					GameObject.FindGameObjectWithTag("Bin").SendMessage("SuccessBin") ;
					
					ToggleCollider(GameObject.Find("PlayScreen"),false);
					// The 2.5 s wait matches ShuffleFood's 2 s cover plus 0.5 s fade-out, so both
					// coroutines re-enable input at about the same time.
					yield return new WaitForSeconds(2.5f);
					
					RemovePatient();
					RemoveDoctor();
					RemoveBin();
					RemoveNurse();
					
					
					SpawnPatient();
					SpawnDoctor();
					SpawnBin();
					SpawnNurse();
					
					ToggleCollider(GameObject.Find("PlayScreen"),true);
				}
				else
				{
					Reward(1,100);
					servingList.Clear();
					servingGOList.Clear();
					
					RemovePatient();
					RemoveDoctor();
					RemoveBin();
					RemoveNurse();
					
					FollowUpSpawnPatient();
					SpawnDoctor();
					SpawnBin();
					SpawnNurse();
					
					yield return null;
					
					audioManager.PlayAudio("SFXSuccess"+Random.Range(1,3),"sfx",false,false,true);
					// Shuffling pauses the clock during the 1 s celebration; Play is restored only
					// after the next slips are dealt.
					GameState = Status.Shuffling;
					GameObject.FindGameObjectWithTag("Nurse").SendMessage("SuccessNurse") ;
					GameObject.FindGameObjectWithTag("Patient").SendMessage("SuccessPatient") ;
					GameObject.FindGameObjectWithTag("Doctor").SendMessage("SuccessDoctor") ;
					GameObject.FindGameObjectWithTag("Bin").SendMessage("SuccessBin") ;
					
					ToggleCollider(GameObject.Find("PlayScreen"),false);
					yield return new WaitForSeconds(1.0f);
					
					RemovePatient();
					RemoveDoctor();
					RemoveBin();
					RemoveNurse();
					
					SpawnPatient();
					SpawnDoctor();
					SpawnBin();
					SpawnNurse();
					
					ToggleCollider(GameObject.Find("PlayScreen"),true);
					SpawnOrderList();
					GameState = Status.Play;
				}
			}
		}

		/// <summary>
		/// Only runs when tools are on the plate. The holder shrinks and slides to the bin, and
		/// iTween calls DestroyServeFood on this object when the move completes. The lists stay
		/// filled until then, about 0.3 s later.
		/// </summary>
		public virtual IEnumerator Throw (){
			
			if(servingList.Count > 0)
			{
				GameObject.Find("Bin").SendMessage("Throw") ;
				audioManager.PlayAudio("Throw","sfx",false,false,true);
				
				print(servingGOHolder);
				
				servingGOHolder.active = true;
				iTween.ScaleTo(servingGOHolder,iTween.Hash(
				"x",0.1f,
				"y",0.1f,
				"time",0.25f,
				"easetype","linear"));
				
				iTween.MoveTo(servingGOHolder,iTween.Hash(
				"x",GameObject.Find("Bin").transform.position.x,
				"y",GameObject.Find("Bin").transform.position.y,
				"time",0.3f,
				"easetype","linear",
				"oncomplete","DestroyServeFood",
				"oncompletetarget",gameObject));
				scoreToAdd = 0;
				yield return new WaitForSeconds(1);
				
				GameObject.FindGameObjectWithTag("Bin").SendMessage("Start") ;
				
			}
			
		}

		/// <summary>
		/// Removes the plate object and forgets its contents; PlaceFood builds a new holder on
		/// demand.
		/// </summary>
		public virtual void DestroyServeFood (){
				Destroy(servingGOHolder);
			servingList.Clear();
			servingGOList.Clear();
		}

		/// <summary>
		/// Both branches pass the same fixed volumes, so only the flag argument changes with the
		/// setting; bgm and amb are switched together.
		/// </summary>
		public virtual void SetBGM ( bool on  ){
			bgm = on;
			if(!on)
			{
				audioManager.EditChannel("bgm",true,0.5f);
				audioManager.EditChannel("amb",true,0.25f);
			}
			else
			{
				audioManager.EditChannel("bgm",false,0.5f);
				audioManager.EditChannel("amb",false,0.25f);
			}
		}

		/// <summary>
		/// The six effect channels are switched as a group, each with its own fixed volume.
		/// </summary>
		public virtual void SetSFX ( bool on  ){
			sfx = on;
			if(!on)
			{
				audioManager.EditChannel("sfx",true,1);
				audioManager.EditChannel("sfx2",true,0.18f);
				audioManager.EditChannel("sfx3",true,0.1f);
				audioManager.EditChannel("sfx4",true,0.05f);
				audioManager.EditChannel("sfx5",true,0.05f);
				audioManager.EditChannel("sfx6",true,0.3f);
			}
			else
			{
				audioManager.EditChannel("sfx",false,1);
				audioManager.EditChannel("sfx2",false,0.18f);
				audioManager.EditChannel("sfx3",false,0.1f);
				audioManager.EditChannel("sfx4",false,0.05f);
				audioManager.EditChannel("sfx5",false,0.05f);
				audioManager.EditChannel("sfx6",false,0.3f);
			}
		}

		/// <summary>
		/// Maps keys to Resources paths for AssetHolderClass.GetAsset, and clip names to audio
		/// paths. Its only yield is at the end, so all registration completes within the
		/// StartCoroutine call in Start.
		/// </summary>
		public virtual IEnumerator LoadGameAssets (){
			
			AssetHolderClass.AddAssets("TitleScreen","MadSurgeon/Prefabs/TitleScreen");
			AssetHolderClass.AddAssets("OptionScreen","MadSurgeon/Prefabs/OptionScreen");
			AssetHolderClass.AddAssets("PauseScreen","MadSurgeon/Prefabs/PauseScreen");
			AssetHolderClass.AddAssets("PlayScreen","MadSurgeon/Prefabs/PlayScreen");
			AssetHolderClass.AddAssets("AboutScreen","MadSurgeon/Prefabs/AboutScreen");
			AssetHolderClass.AddAssets("TutorialScreen","MadSurgeon/Prefabs/TutorialScreen");
			AssetHolderClass.AddAssets("GameOverScreen","MadSurgeon/Prefabs/GameOverScreen");		
			AssetHolderClass.AddAssets("YesNoScreen","MadSurgeon/Prefabs/AreYouSureScreen");
			
			
			AssetHolderClass.AddAssets("Order1","MadSurgeon/Prefabs/ToolsPref(Bandage)");
			AssetHolderClass.AddAssets("Order2","MadSurgeon/Prefabs/ToolsPref(Scissors)");
			AssetHolderClass.AddAssets("Order3","MadSurgeon/Prefabs/ToolsPref(Saw)");
			AssetHolderClass.AddAssets("Order4","MadSurgeon/Prefabs/ToolsPref(Cotton)");
			AssetHolderClass.AddAssets("Order5","MadSurgeon/Prefabs/ToolsPref(Drill)");
			AssetHolderClass.AddAssets("Order6","MadSurgeon/Prefabs/ToolsPref(Scapel)");
			AssetHolderClass.AddAssets("OrderPaper","MadSurgeon/Prefabs/OrderSlip");
			
			AssetHolderClass.AddAssets("Waiter1","MadSurgeon/Prefabs/Waiter1");
			AssetHolderClass.AddAssets("Waiter2","MadSurgeon/Prefabs/Waiter2");
			
			AssetHolderClass.AddAssets("CountDown","MadSurgeon/Prefabs/CountDown");
			AssetHolderClass.AddAssets("TimesUp","MadSurgeon/Prefabs/TimesUp");
			AssetHolderClass.AddAssets("LoadingScreen","MadSurgeon/Prefabs/LoadingScreen");
			
			AssetHolderClass.AddAssets("Nurse","MadSurgeon/Prefabs/Nurse");
			
			AssetHolderClass.AddAssets("Patient1","MadSurgeon/Prefabs/Patient1");
			AssetHolderClass.AddAssets("Patient2","MadSurgeon/Prefabs/Patient2");
			
			AssetHolderClass.AddAssets("Doctor","MadSurgeon/Prefabs/Doctor");
			
			AssetHolderClass.AddAssets("Bin","MadSurgeon/Prefabs/Bin");
			AssetHolderClass.AddAssets("TutorialScreenFNP","MadSurgeon/Prefabs/TutorialScreenFNP");
			
			AssetHolderClass.AddAssets("TimerUI","MadSurgeon/Prefabs/TimerUI");
			
			AssetHolderClass.AddAssets("PatientDied","MadSurgeon/Prefabs/PatientDied");
			AssetHolderClass.AddAssets("BloodFlow","MadSurgeon/Prefabs/BloodFlow");
			
			AssetHolderClass.AddAssets("ScreenShade","MadSurgeon/Prefabs/ScreenShade");
			
			AssetHolderClass.AddAssets("Order7","MadSurgeon/Prefabs/ToolsPref(Hammer)");
			AssetHolderClass.AddAssets("Order8","MadSurgeon/Prefabs/ToolsPref(Medicine)");
			AssetHolderClass.AddAssets("Order9","MadSurgeon/Prefabs/ToolsPref(Syringe)");
			AssetHolderClass.AddAssets("Order10","MadSurgeon/Prefabs/ToolsPref(Tablet)");
			AssetHolderClass.AddAssets("Order11","MadSurgeon/Prefabs/ToolsPref(Pill)");
			AssetHolderClass.AddAssets("Order12","MadSurgeon/Prefabs/ToolsPref(Plier)");
			
			
			audioManager.LoadAudio("WrongOrder","MadSurgeon/Audio/mamak_ingame_wrongorder");
			audioManager.LoadAudio("TimesUp","MadSurgeon/Audio/mamak_ingame_timeout_2");
			audioManager.LoadAudio("Select","MadSurgeon/Audio/mamak_select");
			audioManager.LoadAudio("Deselect","MadSurgeon/Audio/mamak_deselect");
			audioManager.LoadAudio("Timer","MadSurgeon/Audio/mamak_ingame_timer");
			audioManager.LoadAudio("Score","MadSurgeon/Audio/mamak_ingame_score");
			audioManager.LoadAudio("WaiterGoAway","MadSurgeon/Audio/mamak_ingame_waitergowav");
			
			
			audioManager.LoadAudio("BGMIngame","MadSurgeon/Audio/MS_bgm_ingameVillainousTreachery");
			audioManager.LoadAudio("BGMTitle","MadSurgeon/Audio/MS_bgm_mainmenuMerryGo");
			
			audioManager.LoadAudio("SFXQuitePain1","MadSurgeon/Audio/QUITEPAIN1");
			audioManager.LoadAudio("SFXQuitePain2","MadSurgeon/Audio/QUITEPAIN2");
			audioManager.LoadAudio("SFXQuitePain3","MadSurgeon/Audio/QUITEPAIN3");
			
			audioManager.LoadAudio("SFXVeryPain1","MadSurgeon/Audio/INPAIN1");
			audioManager.LoadAudio("SFXVeryPain2","MadSurgeon/Audio/INPAIN2");
			audioManager.LoadAudio("SFXVeryPain3","MadSurgeon/Audio/INPAIN3");
			audioManager.LoadAudio("SFXVeryPain4","MadSurgeon/Audio/INPAIN4");
			audioManager.LoadAudio("SFXVeryPain5","MadSurgeon/Audio/INPAIN5");
			
			audioManager.LoadAudio("SFXDies1","MadSurgeon/Audio/DIED1");
			audioManager.LoadAudio("SFXDies2","MadSurgeon/Audio/DIED2");
			audioManager.LoadAudio("SFXDies3","MadSurgeon/Audio/DIED3");
			
			audioManager.LoadAudio("SFXSlowBeat","MadSurgeon/Audio/MS_slowbeat");
			audioManager.LoadAudio("SFXMediumBeat","MadSurgeon/Audio/MS_mediumbeat");
			audioManager.LoadAudio("SFXHighBeat","MadSurgeon/Audio/MS_highbeat");
			audioManager.LoadAudio("SFXFlatLine","MadSurgeon/Audio/MS_flatline");
			audioManager.LoadAudio("Ambient","MadSurgeon/Audio/MS_surgeryprocess");
			audioManager.LoadAudio("Throw","MadSurgeon/Audio/binclose");
			
			audioManager.LoadAudio("Beep","MadSurgeon/Audio/beep-8");
			
			audioManager.LoadAudio("SFXSuccess1","MadSurgeon/Audio/ohyeah");
			audioManager.LoadAudio("SFXSuccess2","MadSurgeon/Audio/awesome");
			
			yield return null;
		}

		/// <summary>
		/// Lays the plate out by count: one tool centred; two side by side on the lower row; three
		/// adds one centred on an upper row; four uses two rows of two. From three tools up, the
		/// lower row moves to z -2.
		/// </summary>
		public virtual void ArrangeOnPlate (){
			int count = servingList.Count;
			if(count==1)
				servingGOList[0].transform.localPosition = new Vector3(18.66035f,-68.4223f,-1);
			else if(count==2)
			{
				servingGOList[0].transform.localPosition = new Vector3(-22.82999f,-68.4223f,-1);
				servingGOList[1].transform.localPosition = new Vector3(59.08013f,-68.4223f,-1);
				
			}
			else if(count == 3)
			{
				servingGOList[0].transform.localPosition = new Vector3(-22.82999f,-68.4223f,-2);
				servingGOList[1].transform.localPosition = new Vector3(59.08013f,-68.4223f,-2);
				servingGOList[2].transform.localPosition = new Vector3(18.69111f,-11,-1);
			}
			else if(count == 4)
			{
				servingGOList[0].transform.localPosition = new Vector3(-22.82999f,-68.4223f,-2);
				servingGOList[1].transform.localPosition = new Vector3(59.08013f,-68.4223f,-2);
				servingGOList[2].transform.localPosition = new Vector3(-12.66186f,-11,-1);
				servingGOList[3].transform.localPosition = new Vector3(66.99643f,-11,-1);
			}
		}

		/// <summary>
		/// Loads four score/name pairs from the "High Score" pref into parallel lists, first
		/// writing four default entries when the pref is missing or empty.
		/// </summary>
		public virtual void GetHighScore (){
			highScoreList = new List<int>();
			nameList = new List<string>();
			
			// Concatenating onto a null string treats it as empty, so the first += gives "0,MMD"
			// with no prefix.
			string def = null;
			
			if(string.IsNullOrEmpty(PlayerPrefs.GetString("High Score")))
			{
				
				for(int i = 0 ; i < 4 ; i++)
				{
					def +="0,MMD";
					if(i<3)
						def += "||";
				}
				
				PlayerPrefs.SetString("High Score",def);
			}
			
			// The split is on a single |, so each || between entries leaves an empty
			// piece. For example, 0,MMD||5,AB becomes 0,MMD, an empty string and 5,AB, and the
			// empty check skips the middle one.
			string[] temp = PlayerPrefs.GetString("High Score").Split(new char[]{'|'});
			for(int i = 0 ; i < temp.Length ; i++)
			{	
				if(temp[i] != string.Empty)
				{
					// Each entry is score,name. SaveHighScore drops commas and pipes from names, so
					// every entry splits in two here.
					string[] temp2 = temp[i].Split(new char[]{','});
					nameList.Add(temp2[1]);
					highScoreList.Add(UnityScript.Lang.UnityBuiltins.parseInt(temp2[0])) ;
				}
			}
		}

		/// <summary>
		/// Inserts the score at the first rank it strictly beats and drops the fifth entry; a tie
		/// does not displace anyone. Example: table [500,300,200,100] and score 250 give i = 2 and
		/// [500,300,250,200]. Only the new row opens name entry; with no new record,
		/// AdManager.GameOver is called here rather than by PromptKeyboard.
		/// </summary>
		public virtual void UpdateHighScore (){
			
			GameObject nameEntry = GameObject.Find("GameOverScreen").transform.Find("GameOver").transform.Find("Collider").gameObject;
			
			nameEntry.active = false;
			bool highScoreAchieved = false;
			for(int i = 0 ; i < 4 ; i ++)
			{
				if(score > highScoreList[i])
				{
						
					if(i == 0)
						GameObject.Find("GameOverScreen").transform.Find("GameOver").transform.Find("BestScore").GetComponent<exSpriteFont>().text = score.ToString("f0");
					
					highScoreAchieved = true;
					reference = i;
					nameList.Insert(i,"MMD");
					highScoreList.Insert(i,score);
					nameList.RemoveAt(4);
					highScoreList.RemoveAt(4);
					
					nameEntry.GetComponent<MDHighScoreAchieveScript>().SetName(GameObject.Find("GameOverScreen").transform.Find("HighScore").transform.Find("NameText"+(i+1)).GetComponent<exSpriteFont>());
					nameEntry.GetComponent<MDHighScoreAchieveScript>().SetScore(GameObject.Find("GameOverScreen").transform.Find("HighScore").transform.Find("ScoreText"+(i+1)).GetComponent<exSpriteFont>());
					
					nameEntry.active = true;
					StartCoroutine(PromptKeyboard(GameObject.Find("GameOverScreen").transform.Find("HighScore").transform.Find("NameText"+(i+1)).GetComponent<exSpriteFont>()));
					break;
				}
			}
			
			// Redraws all four rows after any insertion, so the rows below the new entry show
			// their shifted values.
			for(int i= 0 ; i < 4;i++)
			{
				GameObject.Find("GameOverScreen").transform.Find("HighScore").transform.Find("ScoreText"+(i+1)).GetComponent<exSpriteFont>().text = highScoreList[i].ToString("f0");
				GameObject.Find("GameOverScreen").transform.Find("HighScore").transform.Find("NameText"+(i+1)).GetComponent<exSpriteFont>().text = nameList[i];
			}
			
			if(!highScoreAchieved)
				AdManager.GameOver();
		}

		/// <summary>
		/// Rebuilds the pref in the format GetHighScore parses, with "||" between entries. Commas
		/// and pipes are removed from names so each entry still splits into exactly two parts.
		/// </summary>
		public virtual void SaveHighScore (){
			string def = null;
			for(int i = 0 ; i < 4 ; i++)
			{
				def +=highScoreList[i] + "," + nameList[i].Replace(",", "").Replace("|", "");
				if(i<3)
					def += "||";
			}
			
			PlayerPrefs.SetString("High Score",def);
		}

		/// <summary>
		/// On iPhone and Android it waits frame by frame for the keyboard to close, then keeps at
		/// most six characters and uses "MMD" for an empty name. On other platforms there is no
		/// yield, so the default name is saved within the StartCoroutine call.
		/// </summary>
		public virtual IEnumerator PromptKeyboard ( exSpriteFont ex  ){
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				iPhoneKeyboard keyboard = iPhoneKeyboard.Open("",iPhoneKeyboardType.Default,false,false,false);
				while(keyboard.active)
					yield return null;
				
				if(keyboard.text.Length > 6)
					ex.text = keyboard.text.Substring(0,6);
				else if(keyboard.text == string.Empty)
					ex.text = "MMD";
				else
					ex.text = keyboard.text;
				
				nameList[reference] = ex.text;
			}
			
			SaveHighScore();
			
			GameObject.Find("GameOverScreen").transform.Find("GameOver").transform.Find("Collider").gameObject.SendMessage("Complete") ;
			scoreSaved = true;
			
			AdManager.GameOver();
		}

		/// <summary>
		/// Writes the table if PromptKeyboard has not already done so for this run.
		/// </summary>
		public virtual void CheckScoreSaved (){
			if(!scoreSaved)
				SaveHighScore();
		}

		/// <summary>
		/// Remembers which object asked for confirmation, so ReplyYes can send it "Execute2", and
		/// disables the pause screen under the dialog.
		/// </summary>
		public virtual void PromptYesNo ( GameObject go  ){
			YesNoScreen();
			ToggleCollider(GameObject.Find("PauseScreen"),false);
			promptTarget = go;
		}
		
		/// <summary>
		/// Clears the plate, silences all three heartbeat loops and resets the band flags before
		/// handing control to the prompt target. The next PlayUpdate then restarts whichever band
		/// the clock falls in.
		/// </summary>
		public virtual void ReplyYes(){
			DestroyServeFood();
			
			audioManager.StopAudio("SFXSlowBeat","sfx2");
			audioManager.StopAudio("SFXMediumBeat","sfx3");
			audioManager.StopAudio("SFXHighBeat","sfx4");
			
			animateBack = 0;
			animateOnceAgain = 0;
			animateOnce = 0;
			
			Destroy(GameObject.Find("YesNoScreen"));
			promptTarget.SendMessage("Execute2") ;
		}
		
		public virtual void ReplyNo(){
			Destroy(GameObject.Find("YesNoScreen"));
			ToggleCollider(GameObject.Find("PauseScreen"),true);
		}

		/// <summary>
		/// Casts from the main camera through a screen point for up to 1000 units and returns the
		/// hit object, or null when nothing is hit.
		/// </summary>
		public virtual GameObject RayCastResult ( Vector2 position  ){
			Ray r = Camera.main.ScreenPointToRay((Vector3)position)  ;
			RaycastHit info;
			
			return (Physics.Raycast(r,out info,1000f) ? info.collider.gameObject : null) ;
		}

		/// <summary>
		/// Iterating a Transform visits only its direct children, so neither go's own collider nor
		/// grandchildren are affected. go must not be null, which means the caller's Find must
		/// succeed.
		/// </summary>
		public virtual void ToggleCollider ( GameObject go , bool enable  ){
			foreach(Transform t in go.transform)
			{
				if(t.gameObject.collider)
				{
					t.gameObject.collider.enabled = enable;
				}
			}
		}

		public virtual bool GetSFX (){
			return sfx;
		}

		public virtual bool GetBGM (){
			return bgm;
		}

		/// <summary>
		/// The deliver button and every OrderFood-tagged collider are switched together.
		/// </summary>
		public virtual void SetOrderSelected ( bool value  ){
			GameObject.FindGameObjectWithTag("DeliverFood").collider.enabled = value;
			
			GameObject[] orderPapers = GameObject.FindGameObjectsWithTag("OrderFood");
			foreach(GameObject paper in orderPapers)
				paper.collider.enabled = value;
		}

		/// <summary>
		/// Stores the caller's list itself, not a copy.
		/// </summary>
		public virtual void SetSelectedOrder ( List<int> order  ){
			selectedServingList = order;
		}

		/// <summary>
		/// Points accumulate until the next Reward pays them out.
		/// </summary>
		public virtual void SetScoreToAdd ( int points  ){
			scoreToAdd += points;
		}

		public virtual void PlayAudio ( string s  ){
			audioManager.PlayAudio(s,"sfx");
		}

		public virtual void OnApplicationQuit (){
				AssetHolderClass.ClearAll();
		}

		/// <summary>
		/// Reshuffles which six of the twelve tools are shown and where they sit. When animated,
		/// input is disabled, the state becomes Shuffling (pausing the clock) and the cover bar
		/// fades in and holds for 2 s; afterwards it fades out, play resumes and new slips are
		/// dealt. The non-animated path has no yield and finishes inside the call.
		/// </summary>
		public virtual IEnumerator ShuffleFood ( bool animated  ){
			
			GameObject pauseUI = null;
			if(animated)
			{
				audioManager.PlayAudio("Switch","sfx");
				ToggleCollider(GameObject.Find("PlayScreen"),false);
				pauseUI = GameObject.Find("PauseUI");
								
				GameState = Status.Shuffling;
				coverBar.active = true;
				iTween.ValueTo(coverBar,iTween.Hash(
							"from",0,
							"to",1,
							"time",0.5f,
							"onupdate","UpdateCoverBar",
							"onupdatetarget",gameObject)
							);
				pauseUI.active = false;
				yield return new WaitForSeconds(2);
			}
			
			// MDFoodHolderScript.Food must hold at least twelve tool objects; indexes 0 to 11 are
			// read.
			GameObject[] food = GameObject.Find("PlayScreen").GetComponent<MDFoodHolderScript>().Food ;
			List<int> indexes = new List<int>();
			
			for(int i=0; i <12;i++)
				indexes.Add(i);
				
			RandomizeList(indexes);
			GameObject[] shuffled = new GameObject[12];

			for(int i =0 ; i < 12;i++)
			{
				shuffled[i] = food[indexes[i]];
				
				
				// The first six shuffled tools become visible and are placed at the six x
				// positions below, keeping their own y and z. The other six are hidden.
				if(i > 5)
					shuffled[i].active = false;
				else 
					shuffled[i].active = true;
			}

			shuffled[0].transform.position = new Vector3(-423.5f,shuffled[0].transform.position.y,shuffled[0].transform.position.z);
			shuffled[1].transform.position =new Vector3(-283,shuffled[1].transform.position.y,shuffled[1].transform.position.z);
			shuffled[2].transform.position =new Vector3(-140f,shuffled[2].transform.position.y,shuffled[2].transform.position.z);
			shuffled[3].transform.position =new Vector3(-1.5f,shuffled[3].transform.position.y,shuffled[3].transform.position.z);
			shuffled[4].transform.position =new Vector3(140.9345f,shuffled[4].transform.position.y,shuffled[4].transform.position.z);
			shuffled[5].transform.position =new Vector3(281.1343f,shuffled[5].transform.position.y,shuffled[5].transform.position.z);

			
			// The array is written back in its new order, so Food's order matches the
			// left-to-right placement of the visible tools.
			GameObject.Find("PlayScreen").GetComponent<MDFoodHolderScript>().Food = shuffled;
			
			if(animated)
			{
				iTween.ValueTo(coverBar,iTween.Hash(
							"from",1,
							"to",0,
							"time",0.5f,
							"onupdate","UpdateCoverBar",
							"onupdatetarget",gameObject)
							);
				yield return new WaitForSeconds(0.5f);
				
				coverBar.active = false;
				pauseUI.active = true;
				GameState = Status.Play;
				SpawnOrderList();
				ToggleCollider(GameObject.Find("PlayScreen"),true);
			}
		}

		/// <summary>
		/// Called by iTween with values from 0 to 1 or back; colour is kept and only alpha follows
		/// the value.
		/// </summary>
		public virtual void UpdateCoverBar ( float value  ){
				coverBar.GetComponent<exSprite>().color = new Color(coverBar.GetComponent<exSprite>().color.r,
																	coverBar.GetComponent<exSprite>().color.g,
																	coverBar.GetComponent<exSprite>().color.b,
																	value);
		}

		/// <summary>
		/// Overwrites the clock rather than adding to it. Example: AddTime(30) at 12 s leaves 30 s,
		/// which is then clamped to TimeLimit on the next PlayUpdate.
		/// </summary>
		public virtual void AddTime ( int t  ){
			time = t;
		}

		/// <summary>
		/// Adds straight to the score and redraws it, without touching the banked bonus.
		/// </summary>
		public virtual void AddCash ( int c  ){
			score = score + c;
			GameObject.Find("PlayScreen").transform.Find("ScoreText").GetComponent<exSpriteFont>().text = score.ToString("f0");
		}

		/// <summary>
		/// The int Random.Range excludes its upper bound, so j runs from 0 to i-1 and each swap
		/// moves the element at i to a lower index. The result is a single cycle: for twelve items,
		/// no index keeps its original value. Lists of zero or one item are left unchanged.
		/// </summary>
		public static void RandomizeList ( List<int> list  ){
				for (int i = list.Count - 1; i > 0; i--)
				{
					int j = Random.Range(0, i);
					int tmp = list[i];
					list[i] = list[j];
					list[j] = tmp;
				}
		}

}
