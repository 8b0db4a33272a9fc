using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HudScript : MonoBehaviour {

	public GameObject tutorial_msg;

	private bool missionStarted;
	public int timeToComplete = 60;
	public GameObject PropPositions;
	public AudioSource FollowMe;
	public GameObject cameraEffect;
	public GameObject cameraEffect2;
	public tk2dCamera hudCamera;
	public tk2dClippedSprite TimerSprite;
	public TextMesh timerText;
	public AudioSource playerWin;
	public AudioSource playerLoose;
	public AudioSource BGMusic;

	public GameObject AttackButton;
	public GameObject KickButton;
	public GameObject SuperMove;
	public tk2dUIProgressBar healthBar;
	public GameObject timepanel;
	public GameObject player;
	public TextMesh txtCash;
	public TextMesh txtCoin;
	public TextMesh txtLvl;

	public TextMesh txtEnemyCount;
	public TextMesh txtEscapeCount;

	public GameObject HealthBar;
	public GameObject PowerBar;
	public tk2dSprite hBarSprite;

	public GameObject levelFailComplete;
	public GameObject hudItems;
	public GameObject gameItems;
	public GameObject pausePanel;

	private float currentPower;
	public AudioSource plusBtnSound;
	public princessSpawnManager spawnManager;

	private int collectedCash = 0;

	public AnimateTweenUsingPositionArray RateUs;
	public AnimateTweenUsingPositionArray LevelUp;
	public AnimateTweenUsingPositionArray MissionScreen;
	public AnimateTweenUsingPositionArray EquipPanel;
	public TextMesh levelUpScreenVal;
	public AudioSource levelUpSound;
	public int LevelCash;

	public TextMesh missionDetail;
	public TextMesh missionDetail1;

	private bool levelOver = false;

	public bool Is_Escapelevel;

	private int TimeToComplete_Timer;
	private float rate;
	private float i_timerBar;

	public static event System.Action OnRefillBtnPressed;

	public void setLevelOver() {
		levelOver = true;
	}

	public bool getLevelOver() {
		return levelOver;
	}


	public GameObject fireButtons;

	void OnEnable()
	{
		
		if(Constants.SelectedGameMode==Constants.GAME_MODE.SURVIVAL)
		{
			timepanel.SetActive(false);
		}

		if(PreferenceManager.getSuperMoveTutorial() == 0)
		{
			SuperMove.SetActive(false);
		}

		PlayerScript.OnGameOver+=gameOver;
		AdManager.LoadMopub ();
		Constants.cashcollected = 0;
		Constants.lastSurvKilled = 0;
		Constants.isGameOver = true;
	}

	void Awake()
	{
		GetComponent<TapdaqCaller>().CurrentLevel += getCurrentLevel;
		GetComponent<ShowTapdaq>().CurrentLevel += getCurrentLevel;
	}

	public int getCurrentLevel()
	{
		return Constants.Selected_Level;
	}

	void OnDisable()
	{
		PlayerScript.OnGameOver-=gameOver;
	}

	void Start()
	{
		UpdateCash();
		hudItems.SetActive(false);
		
		FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);

		MissionScreen.MoveToPostion(0, false, 0f);

	}

	public void onCashPicked(int val)
	{
		collectedCash += val;
		Constants.cashcollected+=val;
		UpdateCash();
	}

	public void onHealthPicked(int val)
	{
		HealthController hc=GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>();
		if(hc.health!=0 && hc.health <hc.TotalHealth)
		{
			hc.health = Mathf.Min(hc.health + val, hc.TotalHealth);
		}		
		updateHealthBar(hc.health/hc.TotalHealth);
	}
	
	
	public void onTimePicked(int val)
	{
		TimeToComplete_Timer+=val;
		rate=1f/TimeToComplete_Timer;
		i_timerBar = 1f;
	}
	
	public void onPlayerHit(float health,float MaxHealth)
	{
		updateHealthBar(health/MaxHealth);

		if(health<=0)
		{
			gameOver();
			if(Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL)
			{
				PreferenceManager.setSurvLast(Constants.lastSurvKilled);
				
				if(PreferenceManager.getSurvLast()>PreferenceManager.getSurvivalMax())
				{
					PreferenceManager.setSurvivalMax(PreferenceManager.getSurvLast());
				}
			}
		}
	}

	IEnumerator startTimer()
	{
		TimeToComplete_Timer = timeToComplete;
		while(TimeToComplete_Timer >= 0)
		{
			int mins = TimeToComplete_Timer / 60;
			int secs = TimeToComplete_Timer % 60;
			timerText.text = mins.ToString("00") + ":" + secs.ToString("00");
			TimeToComplete_Timer--;
			yield return new WaitForSeconds(1f);
		}

		if(Constants.isGameOver)
		{
			gameOver();
		}
	}

	IEnumerator TimerProgress()
	{
		rate = 1f / timeToComplete;
		i_timerBar = 1f;
		while(i_timerBar > 0f)
		{
			i_timerBar -= Time.deltaTime * rate;
			TimerSprite.ClipRect = new Rect(0, 0, i_timerBar, 1);
			yield return 0;
		}
	}

	public void updateHUD()
	{
	}

	public void OnPausePressed() 
	{
		hudItems.SetActive(false);
		pausePanel.SetActive(true);
		Methods.pauseGame();
	}
	
	public void OnResumePressed()
	{	
		if(missionStarted)
		{
			hudItems.SetActive(true);
		}
		pausePanel.SetActive(false);

		EquipPanel.MoveToPostion (1, false, 0);
		Methods.resumeGame();
	}
	
	public void OnMenuPressed() {
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume=0.69f;
		Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE;
		Methods.resumeGame ();
		StartCoroutine("onMenuPressedRoutine");
	}

	IEnumerator onMenuPressedRoutine(){
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY) {
			showAd();
			yield return new WaitForSeconds(1f);
		} else
			yield return new WaitForFixedUpdate ();

		if (Constants.retryWithPromoTank) {
			Constants.retryWithPromoTank = false;
			Constants.hasPlayedWithPromo = true;
			Application.LoadLevel ("Menu");
			yield break;
		}
		Application.LoadLevel("Menu");
	}

	public void onNextPressed() {
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume=0.69f;
		Methods.resumeGame ();
		StartCoroutine("onNextPressedRoutine");
	}
	
	IEnumerator onNextPressedRoutine(){
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY) {
			yield return new WaitForSeconds(1f);
		} else
			yield return new WaitForFixedUpdate ();

		Constants.OnNextPressed = true;

		SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionComplete:Continue");
		OnMenuPressed ();
	}

	void showAd(){
		if(!Constants.IsFromCinematics){
			AdManager.ShowMopub();
		} else {
			Constants.IsFromCinematics = false;
		}
	}

	void UpdateCash() {
		Methods.UpdateText(txtCash, collectedCash.ToString());
	}

	public void updateHealthBar(float hp)
	{
		healthBar.Value = 1-hp;
	}



	public void gameOver()
	{
		StopCoroutine("startTimer");
		Methods.resumeGame();
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume=0f;
		playerLoose.Play();
		Invoke("ResumeBgMusic",5);
		GetComponent<ShowTapdaq>().onAdClose += showGameoverAfterDelay2;
		GetComponent<ShowTapdaq>().ShowTapDaqAd ();

		if(!GetComponent<ShowTapdaq>().tapdaqManager.PH2_Ad.isloaded)
		{
			StartCoroutine(showGameoverAfterDelay ());
		}

		Invoke ("playermovementdisabled", 0.5f);
	}

	void showGameoverAfterDelay2()
	{
		StartCoroutine(showGameoverAfterDelay ());
	}

	IEnumerator showGameoverAfterDelay ()
	{
			GameObject[] Enemies = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);
		foreach (GameObject Enemy in Enemies) {
			Enemy.GetComponent<AIController> ().hudOverride = true;
			Enemy.GetComponent<AIController> ().MoveToDefaultLocation ();
			Enemy.GetComponent<AIController> ().OnAttackEnd(); // Stop all Enemy Attacks
			}

			setLevelOver ();
			Constants.isGameOver = true;
			hudItems.SetActive (false);

		if (cameraEffect2 != null) {
			cameraEffect2.transform.parent = null;
			Time.timeScale = 0.2f;
			cameraEffect2.SetActive (true);
			LeanTween.rotateY (cameraEffect2, -500, 1).onComplete += resetTimeScale;
			yield return new WaitForSeconds (2f);
		} else
			yield return new WaitForSeconds (2f);

			levelFailComplete.SetActive (true);

		SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen:"+Constants.Return_Game_Mode()+"Mission"+Constants.Selected_Level+":Fail");
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode()+"Mission"+Constants.Selected_Level+":Fail");
		
	}

	void onRetryPressed()
	{
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume=0.69f;
		Methods.resumeGame();
		StartCoroutine("onRetryPressedRoutine");
	}

	void onRevivePressed()
	{
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY) {
			GameObject player = GameObject.FindGameObjectWithTag ("PlayerTank");

			HealthController hc = player.GetComponent<HealthController>();
			hc.health = 20;

			onPlayerHit(20,20);

			Controller3DExample playerController = player.GetComponent<Controller3DExample>();
			playerController.enabled = true;

			playerController.playerAnim.enabled = false;
			playerController.playerAnim.enabled = true;
			playerController.playerAnim.SetInteger ("State", (int)AniState.Idle);

			Constants.isGameOver = false;
			hudItems.SetActive (true);
			levelFailComplete.SetActive (false);
			if (cameraEffect2)
				cameraEffect2.SetActive (false);

			player.GetComponent<AttackAnimationEventReciever>().weapon.GetComponent<Rigidbody> ().isKinematic = false;
			player.GetComponent<Controller3DExample>().enabled = true;
			playerController.isDead = false;

			GameObject[] Enemies = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);
			foreach (GameObject Enemy in Enemies) {
				Enemy.GetComponent<AIController> ().hudOverride = false;
			}
		
			TimeToComplete_Timer = timeToComplete;
			StartCoroutine (Wait_Blinker ());
		
			StopCoroutine ("startTimer");
			StartCoroutine ("startTimer");
		
			StopCoroutine ("TimerProgress");
			StartCoroutine ("TimerProgress");
			i_timerBar = 1f;
			
			Constants.isGameOver = true;
		
			Invoke ("LoadAd", 10f);

			princessSpawnManager.GetInstance ().guidingArrow.SetActive (true);

			#if UNITY_ANDROID
			MoPubAndroid.showInterstitialAd ("YOUR_MOPUB_AD_UNIT_ID");
			#endif
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
		}
	}

	void LoadAd()
	{
		AdManager.LoadMopub ();
	}

	IEnumerator Wait_Blinker ()
	{
		yield return new WaitForSeconds (0.1f);
		float counter = 5f;
		player.GetComponent<CharacterController>().enabled=false;
		
		Renderer[] renderers = player.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		while (counter > 0f) {
			
			print("Wait");
			
			foreach(Renderer rend in renderers)
				rend.enabled = false;
			
			yield return new WaitForSeconds (0.1f);
			counter-=0.1f;
			
			foreach(Renderer rend in renderers)
				rend.enabled = true;
			yield return new WaitForSeconds (0.1f);
			counter-=0.1f;		
		}
		
		player.GetComponent<CharacterController>().enabled=true;

	}

	
	IEnumerator onRetryPressedRoutine(){
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY) {
			AdManager.ShowMopub();
			yield return new WaitForSeconds(1f);
		} else
			yield return new WaitForFixedUpdate ();

		if (Constants.retryWithPromoTank) {
			Constants.retryWithPromoTank = false;
			Constants.hasPlayedWithPromo = true;
			Application.LoadLevel ("Menu");
			yield break;
		}

		if (EnergyManager.HasEnoughEnergyToPlay()) {
			EnergyManager.UseEnergy();
			Application.LoadLevel ("CastleEnvironment");
		} else {

			Application.LoadLevel ("Menu");
		}
	}

	public void setMissionDetailText(string txt)
	{
	Methods.UpdateText(missionDetail, txt);
	Methods.UpdateText(missionDetail1, "Night  " + Constants.Selected_Level);
	}

	public void onMissionContinuePressed()
	{
		missionStarted = true;
		FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);
		MissionScreen.MoveToPostion(1,false,0f);
		hudItems.SetActive(true);

		spawnManager.EnableEnemies();



		if (PropPositions != null)
			PropPositions.collider.enabled = true;

		if (Constants.SelectedGameMode != Constants.GAME_MODE.SURVIVAL) {
			StartCoroutine ("TimerProgress");
			StartCoroutine ("startTimer");
		}

	}

	public void playfollowme()
	{
		Methods.playSound(FollowMe);
	}

	public void playermovementdisabled()
	{
		player.GetComponent<CharacterController>().enabled = false;
		player.GetComponent<Controller3DExample>().enabled = false;
		player.GetComponent<Animator>().SetFloat("Translate", 0);
		player.GetComponent<AttackAnimationEventReciever>().weapon.GetComponent<Rigidbody>().isKinematic = true;
	}


	public void DisableAllEnemies()
	{
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag ("EnemyTank");
		foreach (GameObject Enemy in Enemies) {
			Enemy.GetComponent<AIController> ().isAlert = false;
			Enemy.GetComponent<AIController> ().runThreshold = 0;
			Enemy.GetComponent<AIController> ().OnAttackEnd (); // Stop all Enemy Attacks
		}

		GameObject[] Evils = GameObject.FindGameObjectsWithTag("Monster");
		foreach (GameObject Evil in Evils) {
			Evil.SetActive(false);
		}

		GameObject[] Evils1 = GameObject.FindGameObjectsWithTag("Evil");
		foreach (GameObject Evil in Evils1) {
			Evil.SetActive(false);
		}
	}
	
	public void lvlComplete(bool isescapelevel) {
		Invoke("DisableAllEnemies",1);
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume=0f;
		playerWin.Play();
		Invoke("ResumeBgMusic",5);
		Invoke ("playermovementdisabled", 0.5f);

		int playerCash=PreferenceManager.getPlayerCash();
		GameObject[] gameCash=GameObject.FindGameObjectsWithTag("CashBonus");
		foreach(GameObject cashBonus in gameCash)
		{
			collectedCash+=cashBonus.GetComponent<Bonus>().value;
		}

		PreferenceManager.setPlayerCash (playerCash + collectedCash + LevelCash);
		PreferenceManager.setXP (PreferenceManager.getXP () + (collectedCash + LevelCash / 10));
		SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen:"+Constants.Return_Game_Mode()+"Mission"+Constants.Selected_Level+":Success");
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode()+"Mission"+Constants.Selected_Level+":Success");
		if (Constants.SelectedGameMode == Constants.GAME_MODE.ESCAPE) {
			if (PreferenceManager.getEscapeLevel () == Constants.Selected_Level) {
				PreferenceManager.setEscapeLevel (PreferenceManager.getEscapeLevel () + 1);
			}
		} else if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT) {
			if (PreferenceManager.getRiotLevel () == Constants.Selected_Level) {
				PreferenceManager.setRiotLevel (PreferenceManager.getRiotLevel () + 1);
			}
		}

		Is_Escapelevel = isescapelevel;
		GetComponent<ShowTapdaq>().onAdClose += ShowLevelCompleteFailScreen;
		GetComponent<ShowTapdaq>().ShowTapDaqAd ();

		Debug.LogError ("lvlComplete" + Constants.Selected_Level);
		
		if(!GetComponent<ShowTapdaq>().tapdaqManager.PH2_Ad.isloaded)
		{
			StartCoroutine(showLvlCompleteAfterDelay(isescapelevel));
		}
	}
	
	public void ShowLevelCompleteFailScreen ()
	{
		StartCoroutine(showLvlCompleteAfterDelay (Is_Escapelevel) );
	}
	
	IEnumerator showLvlCompleteAfterDelay (bool isescapelevel) {		
		setLevelOver ();

		Constants.isGameOver = false;
		hudItems.SetActive(false);

        if (cameraEffect != null) {
			Time.timeScale = 0.2f;
			cameraEffect.SetActive (true);
			LeanTween.rotateY (cameraEffect, -200, 1).onComplete += resetTimeScale;
			yield return new WaitForSeconds (5f);
		} else
			yield return new WaitForSeconds (5f);

		if (Constants.level < PreferenceManager.getXP_LEVEL() && Constants.level!=0)
		{
			ShowLevelUpScreen(PreferenceManager.getXP_LEVEL());
			Constants.level = PreferenceManager.getXP_LEVEL();
		}

		Debug.Log (PreferenceManager.getEscapeLevel());

		if(!PreferenceManager.HasRatedUs)
		{
			if(PreferenceManager.getEscapeLevel()>6 || PreferenceManager.getRiotLevel()>6)
			{
				if(PreferenceManager.RateUsCounter%3==0)
				{
					RateUs.MoveToPostion(0, false, 0f);
					FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhoosh);
				}
				PreferenceManager.RateUsCounter++;
			}

		}
		levelFailComplete.SetActive(true);

	}

	void resetTimeScale ()
	{
		Time.timeScale = 1f;
	}


	public void onBackPause()
	{
		Methods.pauseGame();
		hudItems.SetActive(false);
		pausePanel.SetActive(true);
		fireButtons.SetActive(false);
	}

	void OnLevelUpContinuePressed()
	{
		LevelUp.MoveToPostion(1,false,0, ()=>{});
	}

	void ShowLevelUpScreen(int level) {
		levelUpScreenVal.text = level.ToString ();
		LevelUp.MoveToPostion (0, false, 0);
		EnergyManager.FillEnergy ();
		GameObject.FindGameObjectWithTag ("BackGroundMusic").GetComponent<AudioSource> ().volume = 0;
		Methods.playSound(levelUpSound);
		Invoke ("ResumeBgMusic", 5);
	}

	public void ResumeBgMusic()
	{
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume=0.69f;
	}

	private void RateUsYES()
	{
		PreferenceManager.HasRatedUs = true;
		Application.OpenURL ("");
	}

	private void RateUsNO()
	{
		PreferenceManager.HasRatedUs = true;
		FindObjectOfType<SoundManager> ().Play (SoundManager.Sound.PanelWhoosh);
		RateUs.MoveToPostion (1, false, 0);
	}

	private void RateUsLATER()
	{
		FindObjectOfType<SoundManager> ().Play (SoundManager.Sound.PanelWhoosh);
		RateUs.MoveToPostion (1, false, 0);
	}
	public void Hide_Escape_Level()
	{
		AttackButton.SetActive (false);
		KickButton.SetActive (false);
		SuperMove.SetActive (false);
	}
	
	public void enable_tip_massage(string txt)
	{
		tutorial_msg.GetComponent<TextMesh> ().text = txt;
		tutorial_msg.SetActive (true);
	}

}
