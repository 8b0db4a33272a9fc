/*
 * Runs the main menu scene. Start loads an ad, starts the music, seeds default progress, fills in
 * the currency and XP displays, and then either presses Play by itself (when
 * Constants.OnNextPressed is set) or shows the main-menu ad. Button handlers slide tweened panels
 * with MoveToPostion, where position 0 opens a panel and 1 closes it. currentView, isIAPView and
 * isEnergyView record what is open so that OnBackButtonPressed can undo it. Starting a level
 * always goes through loadGameplayScene, which spends energy, fades the screen and loads the
 * "CastleEnvironment" scene.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;
using UnityEngine.SocialPlatforms;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// Main menu.
/// </summary>
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Each event starts with an empty delegate, so raising it needs no null check even when
    /// nothing has subscribed.
    /// </summary>
    public static event Action OnPlayPressed = delegate { };
    public static event Action OnPlayFromStore = delegate { };
    public static event Action OnLevel1Pressed = delegate { };
    public static event Action OnUpgradePressedEvent = delegate { };
    public static event Action OnBackPressed = delegate { };

    public GameObject waitingBG;
    public GameObject ModeObj;
    public CameraFade fadeOverlay;
    public GameObject door;
    public GameObject player;
    //GameObjects
    public GameObject StorePrefab;
    public GameObject StoreScreen;
    public GameObject StoreButton;
    public GameObject PlayButton;
    public GameObject LeaderBoardButton;
    public GameObject energyFillButton;

    public Animator anim;

    //Views
    public AnimateTweenUsingPositionArray BackButton;
    public AnimateTweenUsingPositionArray Energy;
    public AnimateTweenUsingPositionArray LevelsMain;
    public AnimateTweenUsingPositionArray LevelScreen;
    public AnimateTweenUsingPositionArray RiotLevelScreen;
    public AnimateTweenUsingPositionArray RateUs;
    public AnimateTweenUsingPositionArray LevelUp;
    public AnimateTweenUsingPositionArray IAPScreen;
    public static bool IsTutorialAllowed = false;
    public TextMesh connectingScreenTxt;

    public TextMesh coinCurrency;
    public TextMesh cashCurrency;

    //Energy
    public TextMesh energyFillText;
    public TextMesh levelNumber;
    public Transform levelBar;

    public TextMesh levelUpScreenVal, levelUpScreenReward;
    public GameObject WeaponLockingItem;

    public TextMesh energyTime;

    public LevelButtonsInitializer levels;

    public enum LevelType
    {
        SERIAL, RANDOM, SPECIAL
    }

    public LevelType selectedLevelType = LevelType.SERIAL;

    //Variables
    public enum View
    {
        START,
        STORE,
        LEVELS,
        MODES,
    }
    public View currentView = View.START;

    /// <summary>
    /// isEnergyView is checked in OnBackButtonPressed before currentView, so an open energy panel
    /// is closed before any other view is backed out of.
    /// </summary>
    bool isEnergyView = false, isHealthView = false, isLeaderboardView = false;
    /// <summary>
    /// When this is true, back presses go only to IAPScreenManager.onBACK, and its return value
    /// decides whether the IAP view stays open.
    /// </summary>
    public bool isIAPView = false;

    //Sounds
    public AudioSource energyRefillSound;
    public AudioSource energyConsumedSound;
    public AudioSource levelUpSound;
    public AudioSource Playbutton;

    /// <summary>
    /// Only OnBackButtonPressed reads this flag. It is set while an item selection animation plays,
    /// while the IAP panel slides in, and while the level-up or rate-us screens are up.
    /// </summary>
    bool ignoreInput = false;

    bool isOnConnectingScreen = false;

    //Energy
    public EnergyBar mEnergyBar;
    public Animator playerAnim;
    public bool isAttacking = false;

    SoundManager Smanager;
    bool isShowingConnectingForLeaderboard = false;
    bool loadingEnergy = false;

    /// <summary>
    /// Called on every Start, so level 1 is always unlocked even with fresh preferences.
    /// </summary>
    void setDefaultLevels()
    {
        PreferenceManager.setLevelUnlocked(1);
    }

    //Input
    /// <summary>
    /// Sets the ignore input.
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public void SetIgnoreInput(bool flag)
    {
        ignoreInput = flag;
    }

    /// <summary>
    /// Refreshes the bar every 10 seconds until the object is deactivated or destroyed. Energy
    /// spends and refills also call updateBar directly, so the player does not wait up to 10 s to
    /// see the change.
    /// </summary>
    IEnumerator UpdateEnergyBar()
    {
        while (true)
        {
            mEnergyBar.updateBar(EnergyManager.EnergyValue);
            yield return new WaitForSeconds(10f);
        }
    }

    void Start()
    {
        // LoadMopub increments the persisted AD_COUNT and requests a video on count 1 and on
        // multiples of 3, and an interstitial otherwise. For example, counts 1, 3 and 6 load a
        // video, while 2, 4 and 5 load an interstitial. The counter still grows when ads are
        // removed or an ad is already loading.
        AdManager.LoadMopub();
		Smanager = FindObjectOfType<SoundManager>();

		// Assumes a SoundManager exists in the scene. Checking isPlaying keeps music that is
		// already playing from restarting.
		if (!Smanager.BgMusic.isPlaying){
		Smanager.Play(SoundManager.Sound.BgMusic);
		}

		if (Constants.isFirstGameLaunch) {
			Constants.isFirstGameLaunch = false;
		}
		StartCoroutine(UpdateEnergyBar());

		// Starts fully transparent so the menu is visible. loadLevelAfterDelay later fades the
		// overlay to opaque black.
		fadeOverlay.SetScreenOverlayColor(new Color(0, 0, 0, 0));

		setDefaultLevels();

        // Item 1 is marked as bought on every start, and it is equipped when getItemEquipped
        // returns 0, so the store always has an owned item equipped.
        PreferenceManager.setitemBought(1);
        if (PreferenceManager.getItemEquipped() == 0)
        {
            PreferenceManager.setItemEquipped(1);
        }

        Constants.level = PreferenceManager.getXP_LEVEL();
        mEnergyBar.updateBar(EnergyManager.EnergyValue);

        // With OnNextPressed set, the splash event is not logged, and further down the menu
        // presses Play by itself instead of showing the ad.
        if (!Constants.OnNextPressed)
            SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen");

			Constants.reset ();
            reloadCash();
		Constants.Current_Scene = Constants.Android_Scene.MENU;

        // The call fills p and q with the XP progress fraction. The float cast avoids integer
        // division: p=3, q=4 gives a bar scale of 0.75 rather than 0.
        int p = 1, q = 1;
        int xpLevel = PreferenceManager.getXP_LEVEL(ref p, ref q);
        levelNumber.text = xpLevel.ToString();
        levelBar.localScale = new Vector3((float)p / q, 1f, 1f);

		InAppHandler.initialize ();

        reloadCash();

		if (Constants.OnNextPressed)
        {
            PlayButton.SetActive(false);
            StoreButton.SetActive(false);
            // Invoke looks the method up by its string name, so renaming DelayedPlayPress silently
            // breaks the automatic Play.
            Invoke("DelayedPlayPress", 1f);
        }
        else
            showTapdaqAd();
    }

    void DelayedPlayPress()
    {
        OnPlayButtonPressed();
    }

    void hideTapdaqAd()
    {
        FindObjectOfType<TapdaqManager>().HideMainMenuAd();
    }

    void showTapdaqAd()
    {
        FindObjectOfType<TapdaqManager>().showMainMenu();
    }

    void onStorePressed()
    {
        hideTapdaqAd();

        StorePrefab.GetComponent<NewStoreScript>().refreshItems();

        int i = PreferenceManager.getItemEquipped();

        // Scrolls to the equipped item as (index − 1) × 0.1, with index 0 treated like index 1.
        // For example, an equipped index of 4 gives 0.3, and an index of 0 gives 0.
        StoreScreen.GetComponentInChildren<tk2dUIScrollableArea>().SetScrollPercentWithoutEvent((i - 1 == -1 ? 0 : i - 1) * 0.1f);

        currentView = View.STORE;
        BackButton.MoveToPostion(0, false, 0f);
        PlayButton.SetActive(false);
        StoreButton.SetActive(false);

        FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);

        // Rotating to 0° brings the store into view. OnBackButtonPressed rotates it back to −180°
        // to hide it.
        LeanTween.rotateZ(StoreScreen, 0f, 0.5f).setEase(LeanTweenType.easeOutBack);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Store");
    }

    /// <summary>
    /// Items the selected.
    /// </summary>
    public void ItemSelected()
    {
        // Blocks back presses for 0.9 s. SelectionAnimationEnded, called by name through Invoke,
        // clears the flag again.
        ignoreInput = true;
        Invoke("SelectionAnimationEnded", 0.9f);
    }

    void SelectionAnimationEnded()
    {
        ignoreInput = false;
    }

    IEnumerator CheckAdLoad()
    {
        int retry = 0;
        // Checks once per second, for at most 7 tries, while the main-menu ad is not loaded and an
        // ad is available. If the ad never loads, the waiting background goes away after about 7
        // s. If no ad is available, it goes away right away.
        while (!FindObjectOfType<TapdaqManager>().getIsMainMenuAdLoaded() && retry < 7 && FindObjectOfType<TapdaqManager>().isAdAvailable)
        {
            yield return new WaitForSeconds(1f);
            retry++;
        }

        waitingBG.SetActive(false);
    }

    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so the static InAppHandler events do
        // not keep calling a disabled or destroyed menu.
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
        StartCoroutine(CheckAdLoad());
    }

    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

    void Update()
    {
    }

    public void reloadCash()
    {
        // Concatenating with string.Empty turns the numeric balances into text.
        coinCurrency.text = (string.Empty + PreferenceManager.getPlayerCoins());
        cashCurrency.text = (string.Empty + PreferenceManager.getPlayerCash());
    }

    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        // Only a true status changes the preference. A false status never turns ads back on.
        if (status == true)
        {
            PreferenceManager.AdsRemoved = true;
        }
    }

    void updateCash(int c)
    {
        print("Coins bought" + c);
        reloadCash();
    }

    void OnMoreGamePressed()
    {

    }

    /// <summary>
    /// Raises the play button pressed event.
    /// </summary>
    public void OnPlayButtonPressed()
    {
        hideTapdaqAd();

        LeanTween.rotateY(door, -70f, 1f);

        // On the first launch the mode panel is skipped and level 1 starts right away. Otherwise
        // the mode panel opens. Both paths then play the button sound, log the event and clear
        // OnNextPressed.
        if (PreferenceManager.isFirstLaunch())
        {
            PreferenceManager.setFirstLaunch();
            Constants.Selected_Level = 1;

            if (!Constants.OnNextPressed)
                SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu");

            loadGameplayScene();
        }
        else
        {
            if (!Constants.OnNextPressed)
                SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu");

            currentView = View.MODES;
            PlayButton.SetActive(false);
            StoreButton.SetActive(false);
            levels.refreshLevels();

            // ModeObj is turned on 0.25 s later through Invoke by name, after the panel has
            // started moving.
            Invoke("animatemode", 0.25f);

            SoundManager smanager = FindObjectOfType<SoundManager>();

            if (smanager)
                FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);

            LevelsMain.MoveToPostion(0, false, 0f);
            BackButton.MoveToPostion(0, false, 0.5f);
        }

        Methods.playSound(Playbutton);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen");
        Constants.OnNextPressed = false;
    }

    private void enterPlayer()
    {
    }

    public void loadGameplayScene()
    {
        // Energy is spent before the panel tween starts and the bar is updated at once. Without
        // enough energy, the energy panel opens instead and no level loads.
        if (EnergyManager.HasEnoughEnergyToPlay())
        {
            EnergyManager.UseEnergy();
            mEnergyBar.updateBar(EnergyManager.EnergyValue);

            // Which panel slides out depends on the game mode. In every case the scene load starts
            // in the tween's completion callback, so it waits for the panel to finish moving.
            if (Constants.SelectedGameMode == Constants.GAME_MODE.SERIAL)
            {
                LevelScreen.MoveToPostion(1, false, 0f, () =>
                {
                    StartCoroutine(loadLevelAfterDelay());
                });
            }
            else if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
            {
                RiotLevelScreen.MoveToPostion(1, false, 0f, () =>
                {
                    StartCoroutine(loadLevelAfterDelay());
                });
            }
            else
            {
                FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);
                LevelsMain.MoveToPostion(1, false, 0f, () =>
                {
                    StartCoroutine(loadLevelAfterDelay());
                });
            }
        }
        else
            OnEnergyPressed();

    }

    IEnumerator loadLevelAfterDelay()
    {
        enterPlayer();

        SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen:" + Constants.Return_Game_Mode() + "Mission" + Constants.Selected_Level);

		fadeOverlay.StartFade (new Color (0, 0, 0, 1), 5.0f);
        yield return new WaitForSeconds(2f);
        // Current_Scene is switched to gameplay right before the scene load, 2 s after the black
        // fade begins.
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        Application.LoadLevel("CastleEnvironment");
    }

    void OnAdCoinsPressed()
    {
        SetIgnoreInput(true);
        Constants.IAPEventFlowString = "IAPScreen";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhoosh);
        // Input stays blocked until the IAP panel has finished sliding in, so a back press cannot
        // interrupt the tween.
        IAPScreen.MoveToPostion(0, false, 0f, () =>
        {
            SetIgnoreInput(false);
        });
    }

    void OnAdCashPressed()
    {
        SetIgnoreInput(true);
        Constants.IAPEventFlowString = "IAPScreen";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0f, () =>
        {
            // Unlike the coins button, this path plays no whoosh and, once the panel arrives,
            // tells the IAP screen to open its cash section through SendMessage.
            IAPScreen.SendMessage("onGetCash");
            SetIgnoreInput(false);
        });
    }

    public void OnBackButtonPressed()
    {
        print(currentView);
        // Checks run in a fixed order: the input lock, then the IAP view, then the energy panel,
        // and only then currentView.
        if (ignoreInput)
            return;

        if (isIAPView)
        {
            isIAPView = IAPScreen.GetComponent<IAPScreenManager>().onBACK();
            return;
        }

        if (isEnergyView)
        {
            isEnergyView = false;
            Energy.MoveToPostion(1, false, 0f);

        }
        else
        {
            //Back all other views
            if (currentView == View.START)
            {
                // Backing out of the START view quits the application.
                Application.Quit();
            }
            else if (currentView == View.STORE)
            {
                BackButton.MoveToPostion(1, false, 0f);
                currentView = View.START;
                PlayButton.SetActive(true);
                StoreButton.SetActive(true);

                FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);

                LeanTween.rotateZ(StoreScreen, -180f, 0.5f).setEase(LeanTweenType.easeOutBack);

                StartCoroutine(attackCoroutine());
                LeanTween.moveLocalX(WeaponLockingItem, -1000f, 0.25f);

            }
            else if (currentView == View.MODES)
            {
                // Undoes OnPlayButtonPressed: the door swings back from −70° to 0°, the mode panel
                // leaves, the Play and Store buttons return, and the main-menu ad is shown again.
                LeanTween.rotateY(door, 0f, 1f);

                currentView = View.START;
                FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);
                LevelsMain.MoveToPostion(1, false, 0f, () => { });

                PlayButton.SetActive(true);
                StoreButton.SetActive(true);
                BackButton.MoveToPostion(1, false, 0f);

                FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);

                LeanTween.rotateZ(StoreScreen, -180f, 0.5f).setEase(LeanTweenType.easeOutBack);

                StartCoroutine(attackCoroutine());
                LeanTween.moveLocalX(WeaponLockingItem, -1000f, 0.25f);

                showTapdaqAd();

            }
            else if (currentView == View.LEVELS)
            {
                // Goes back one step to MODES by hiding both level screens and bringing LevelsMain
                // back in.
                currentView = View.MODES;
                LevelScreen.MoveToPostion(1, false, 0f, () => { });
                BackButton.MoveToPostion(0, false, 0f);
                FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhooshFast);
                LevelsMain.MoveToPostion(0, false, 0f, () => { });
                RiotLevelScreen.MoveToPostion(1, false, 0f, () => { });
            }
        }
    }

    void OnEnergyPressed()
    {
        hideTapdaqAd();

        isEnergyView = true;
        // The result is truncated and then increased by 1. For example, 250 / 120 gives 2.08,
        // which becomes 2 and then 3.
        int seconds = (int)(EnergyManager.RemainingSeconds / EnergyManager.SECONDS_PER_UNIT) + 1;
        energyTime.text = seconds + "";
        // The refill button is shown only below full energy.
        energyFillButton.SetActive(EnergyManager.EnergyValue < EnergyManager.MAX_ENERGY);

        // At full energy the message text is replaced and the timer is blanked.
        if (EnergyManager.EnergyValue == EnergyManager.MAX_ENERGY)
        {
            energyFillText.text = "YOUR ENERGY IS CURRENTLY FULL";
            energyTime.text = " ";
        }

        FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhoosh);
        Energy.MoveToPostion(0, false, 0f);
    }

    void OnEnergyRefillPressed()
    {
        // A refill costs 10 coins and works only below full energy. With fewer than 10 coins
        // nothing happens and the panel stays open.
        if (PreferenceManager.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage < 1f)
        {
            EnergyManager.FillEnergy();
            PreferenceManager.decrementPlayerCoins(10);
            reloadCash();
            OnEnergyRefillCanceled();
            Methods.playSound(energyRefillSound);
            mEnergyBar.updateBar(EnergyManager.EnergyValue);
        }
    }

    void OnEnergyRefillCanceled()
    {
        isEnergyView = false;
        FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhoosh);
        Energy.MoveToPostion(1, false, 0f);
    }

    //REWARDS
    void OnLevelUpContinuePressed()
    {
        // Input is unlocked and energy is refilled as the level-up reward. Once the panel has
        // left, players at XP level 2 or 5 who have not rated yet see the rate-us screen, which
        // locks input again.
        SetIgnoreInput(false);
        EnergyManager.FillEnergy();
        LevelUp.MoveToPostion(1, false, 0f, () =>
        {
            if (!PreferenceManager.HasRatedUs)
            {
                if (PreferenceManager.getXP_LEVEL() == 2 || PreferenceManager.getXP_LEVEL() == 5)
                {
                    FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhoosh);
                    RateUs.MoveToPostion(0, false, 0f);
                    SetIgnoreInput(true);
                }
            }
        });
    }

    void ShowLevelUpScreen(int level)
    {
        SetIgnoreInput(true);
        levelUpScreenVal.text = level + "";
        LevelUp.MoveToPostion(0, false, 0f);
        Methods.playSound(levelUpSound);
    }

    void RateUsYES()
    {
        // YES and NO both set HasRatedUs, so the prompt never appears again. LATER leaves the flag
        // unset, so the prompt comes back at the next qualifying level.
        PreferenceManager.HasRatedUs = true;
        SetIgnoreInput(false);
        Application.OpenURL("market://details?id=com.example.app");
    }
    void RateUsNO()
    {
        PreferenceManager.HasRatedUs = true;
        FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhoosh);
        RateUs.MoveToPostion(1, false, 0f);
        SetIgnoreInput(false);
    }
    void RateUsLATER()
    {
        FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PanelWhoosh);
        RateUs.MoveToPostion(1, false, 0f);
        SetIgnoreInput(false);
    }

    public void animatemode()
    {
        ModeObj.SetActive(true);
    }
    // Misc
    public void OnLeaderboardPressed()
    {
        PlayServicesManager.ShowLeaderboard();
    }

    IEnumerator attackCoroutine()
    {
        // isAttacking is true for one second and then false again. UpdateAttackStateMachine is
        // called at each change.
        OnAttackStart();
        yield return new WaitForSeconds(1f);
        OnAttackEnd();
    }

    public void OnAttackStart()
    {
        isAttacking = true;
        UpdateAttackStateMachine();
    }

    public void OnAttackEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();
    }

    void UpdateAttackStateMachine()
    {
    }
}
