/*
 * Runs the in-level HUD for a timed challenge. It fades the level description panel in and out,
 * shows the player and enemy health bars, counts the challenge down once a second, and passes
 * on-screen button presses to the player's PlayerController and RotatePlayerUpDown components.
 * Start resets the shared static flags in Variables, finds the player by tag, and reuses a tagged
 * Referrer object or loads one from Resources. The countdown begins only when setChallengeTimer is
 * called, and the CancelInvoke calls in the stop methods end it. Each LateUpdate repeats attacks
 * while the attack button is held and lowers the player health bar toward the value given by
 * setPlayerHealth.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class EventHandler : MonoBehaviour
{
    //UI Stuffs	
    GameObject player;
    public CanvasGroup triggerButtonPanel;
    public Image triggerButton;
    /// <summary>
    /// Seconds left in the challenge. decrementTimer lowers it and UpdateTimerText formats it.
    /// </summary>
    private int challengeTimer;
    /// <summary>
    /// The starting value of challengeTimer, kept so the half-time check in decrementTimer has
    /// something to compare against.
    /// </summary>
    private int challengeTimerTotal;

    //attack related
    private float attackTimeStamp;
    /// <summary>
    /// Minimum number of seconds between repeated attacks while the button is held. Start sets it
    /// to 1.15.
    /// </summary>
    private float attackInterval;
    /// <summary>
    /// True from OnAttackDown until OnAttackUp.
    /// </summary>
    private bool isRepeatAttack;

    //player health related things
    public CanvasGroup playerHealthPanel;
    public Image playerHealthBar;
    /// <summary>
    /// Target fill fraction from 0 to 1. LateUpdate lowers the bar toward it.
    /// </summary>
    private float updatedPlayerHealth;
    /// <summary>
    /// How many seconds the player bar stays visible after the last hit.
    /// </summary>
    private float playerHealthDisplayDuration;
    private float playerHitTimeStamp;


    //Enemy health related stuffs
    public CanvasGroup enemyHealthPanel;
    public Image enemyHealthBar;

    //common
    public CanvasGroup tutorialChallengePanel;
    public Text tutorialDescription;

    public CanvasGroup levelDescriptionPanel;
    public Text levelDescription;
    /// <summary>
    /// Handle to the running fade-out, kept so StopFading can stop it.
    /// </summary>
    private Coroutine fadeOutCoroutine;
    
    public Text killCount;
    public CanvasGroup bloodyScreen;

    private Text timeText;

    public CanvasGroup ButtonUp;
    public CanvasGroup ButtonDown;
    /// <summary>
    /// Set once per countdown, the first time less than half of the total time is left.
    /// </summary>
    private bool snapshotTaken = false;

    private ReferenceScript spriteReferences;

    /// <summary>
    /// Counts the countdowns that have run out in this component's lifetime. It starts at 0 on each
    /// scene load.
    /// </summary>
    private int adsStatus;//for showing ads
    void Start()
    {
        Variables.killCount = Variables.currentMissionCount;
        SetKillCount();
        SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);

        player = GameObject.FindWithTag("Player");
        // Reuses a Referrer object that is already tagged in the scene. A new one is loaded only
        // when none exists, so the scene never gets a second copy.
        if (GameObject.FindWithTag("Referrer") == null)
        {
            GameObject reference = (GameObject)Instantiate(Resources.Load("Referrer"));
            spriteReferences = reference.GetComponent<ReferenceScript>();
        }
        else
        {
            spriteReferences = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
        }

        //attack related
        attackInterval = 1.15f;
        attackTimeStamp = Time.time;

        //player health related stuffs
        playerHealthDisplayDuration = 10f;
        playerHitTimeStamp = Time.time;

        // Variables fields are static, so their values survive a scene reload and must be reset
        // here. FadeOutPanel reads isLevelComplete and LateUpdate reads isPlayerHealthBarShowing.
        Variables.isPlayerHealthBarShowing = false;
        Variables.isEnemyHealthBarShowing = false;
        Variables.isLevelComplete = false;


        UpdateLevelDescription();
        ShowPanel(levelDescriptionPanel);

        // Only on the first play of level index 0 are the up and down buttons hidden and disabled.
        // The flag is cleared and saved so this happens once.
        if(UserPrefs.isFirstTimeLevelOne && UserPrefs.currentLevel.Equals(0))
        {
            UserPrefs.isFirstTimeLevelOne = false;
            UserPrefs.Save();
            
            ButtonUp.alpha = 0;
            ButtonUp.interactable = false;
            ButtonUp.blocksRaycasts = false;
            ButtonDown.alpha = 0;
            ButtonDown.interactable = false;
            ButtonDown.blocksRaycasts = false;
        }
        
        // Both fades start in the same frame. The fade-in takes about 1 second and the fade-out
        // starts after 6, so the panel is fully shown from roughly second 1 to second 6.
        float hidePanelDelay = 6f;
        HidePanel(levelDescriptionPanel, hidePanelDelay);


		Variables.killCount = Variables.currentMissionCount;
        SetKillCount();
    }

    void LateUpdate()
    {
        // While the attack button is held, the trigger attack repeats every attackInterval. A press the
        // whale refuses starts no interval, so the next attack follows as soon as the last one ends.
        if (isRepeatAttack && Time.time > attackTimeStamp + attackInterval && !player.GetComponent<PlayerController>().IsAttack)
        {
            OnTriggerPress();
            if (player.GetComponent<PlayerController>().IsAttack)
            {
                attackTimeStamp = Time.time;
            }
        }
        if (Variables.isPlayerHealthBarShowing)
        {
            // This code only ever lowers the bar, at one full bar per second. Going from 1.0 to
            // 0.4 takes about 0.6 seconds.
            if (playerHealthBar.fillAmount > updatedPlayerHealth)
            {
                playerHealthBar.fillAmount -= Time.deltaTime;
            }

            // Hides the bar 10 seconds after the last hit. Each call to setPlayerHitTimeStamp
            // pushes that moment back.
            if (Time.time > playerHealthDisplayDuration + playerHitTimeStamp)
            {
                playerHitTimeStamp = Time.time;
                hidePlayerHealthBar();
            }
        }
    }
    #region Level Description
    void UpdateLevelDescription()
    {
        // UserPrefs.currentLevel must be a valid index into LEVEL_DESCRIPTION.
        levelDescription.text = Constants.LEVEL_DESCRIPTION[UserPrefs.currentLevel];
    }

    public void ShowPanel(CanvasGroup panel)
    {
        StartCoroutine(FadeInPanel(panel));
    }
    private IEnumerator FadeInPanel(CanvasGroup panel)
    {
        float startAlpha;
        float endAlpha;
        float duration;
        float speed;
        float time;

        startAlpha = 0.0f;
        endAlpha = 1.0f;
        duration = 1.0f;
        speed = 1.0f / duration;
        time = 0.0f;
        // The loop can end with a last interpolated alpha just below 1, so the line after the loop
        // sets the end value exactly.
        while (time < 1)
        {
            panel.alpha = Mathf.Lerp(startAlpha, endAlpha, time);
            yield return new WaitForFixedUpdate();
            time += Time.deltaTime * speed;
        }

        panel.alpha = endAlpha;
    }

    public void StopFading()
    {
        Variables.isLevelComplete = true;
        // Relies on HidePanel having stored fadeOutCoroutine first, which Start does.
        StopCoroutine(fadeOutCoroutine);
    }

    public void InstantHidePanel(CanvasGroup panel)
    {
        panel.alpha = 0;
    }

    public void HidePanel(CanvasGroup panel, float delayTime)
    {
        fadeOutCoroutine = StartCoroutine(FadeOutPanel(panel, delayTime));

    }
    private IEnumerator FadeOutPanel(CanvasGroup panel,float delayTime)
    {

        yield return new WaitForSeconds(delayTime);
        float startAlpha;
        float endAlpha;
        float duration;
        float speed;
        float time;

        startAlpha = 1.0f;
        endAlpha = 0.0f;
        duration = 1.0f;
        speed = 1.0f / duration;
        time = 0.0f;
        while (time < 1)
        {
            // Once the level is complete, this branch does not yield. The remaining steps then
            // finish within the current frame and leave the panel hidden.
            if (Variables.isLevelComplete)
            {
                panel.alpha = 0;
            }
            else
            {
                panel.alpha = Mathf.Lerp(startAlpha, endAlpha, time);
                yield return new WaitForFixedUpdate();
            }
            time += Time.deltaTime * speed;
        }
        panel.alpha = endAlpha;
    }
    #endregion Level Description

    #region player Health Bar
    public void blinkBloodyScreen()
    {
        // Fades from 0.75 to 0. With a duration of 3, speed is 1/3, so the fade lasts about 3
        // seconds. No assignment follows the loop, so the alpha stays at its last interpolated
        // value.
        StartCoroutine(fadeScreen(0.75f, 0f, 3f));
    }

    private IEnumerator fadeScreen(float startAlpha, float endAlpha, float duration)
    {
        float speed;
        float time;

        speed = 1.0f / duration;
        time = 0.0f;
        while (time < 1)
        {
            bloodyScreen.alpha = Mathf.Lerp(startAlpha, endAlpha, time);

            yield return new WaitForFixedUpdate();
            time += Time.deltaTime * speed;
        }
    }

    public void showPlayerHealthBar()
    {
        Variables.isPlayerHealthBarShowing = true;
        playerHealthPanel.alpha = 1f;
    }

    public void hidePlayerHealthBar()
    {
        Variables.isPlayerHealthBarShowing = false;
        playerHealthPanel.alpha = 0f;
    }

    public void setPlayerHealth(int currentHealth, int totalHealth)
    {
        // The cast makes the division use floats, so 30/120 gives 0.25 rather than 0. A
        // totalHealth of 0 gives Infinity, or NaN when currentHealth is also 0, instead of
        // throwing.
        updatedPlayerHealth = (float)currentHealth / totalHealth;
    }

    public void setPlayerHitTimeStamp()
    {
        playerHitTimeStamp = Time.time;
    }
    #endregion player Health Bar


    #region enemy Health Bar
    public void showEnemyHealthBar()
    {
        Variables.isEnemyHealthBarShowing = true;
        enemyHealthPanel.alpha = 1f;
    }

    public void hideEnemyHealthBar()
    {
        Variables.isEnemyHealthBarShowing = false;
        enemyHealthPanel.alpha = 0f;
    }

    public void setEnemyHealth(int currentHealth, int totalHealth)
    {
        // Unlike the player bar, the enemy bar jumps straight to the new fraction with no
        // animation.
        enemyHealthBar.fillAmount = (float)currentHealth / totalHealth;
    }
    #endregion enemy Health Bar

    #region tutorial ui panel
    public void ToggleTutorialPanel(float toggleValue)
    {
        // The value becomes the alpha directly: 0 hides the panel and 1 shows it. Interactability
        // is left unchanged.
        tutorialChallengePanel.alpha = toggleValue;
    }

    public void SetNewTutorialDescription(int tutorialID)
    {
        tutorialDescription.text = Constants.TUTORIAL_DESCRIPTION[tutorialID];
    }
    #endregion tutorial ui panel

    #region kill count
    public void SetKillCount()
    {
        killCount.text = Variables.killCount.ToString();
    }
    #endregion kill count

    public void UpdateLabels()
    {
    }

    #region stop Timer
    public void stopTimerOnFailure()
    {
        Variables.questSuccessful = false;
        // Stops the repeating decrementTimer and any pending LoadQuestComplete call on this
        // component.
        CancelInvoke();
        Instantiate(Resources.Load("uGUIMenus/QuestPickPanel"));
    }

    public void OnCameraBtnClick()
    {
        int cameraControl;
        
        cameraControl = UserPrefs.currentCameraControl + 1;

        // Cycles through camera modes 1 to 8. A stored 8 becomes 9 and wraps to 1. An out-of-range
        // stored value such as -3 becomes -2 and is also reset to 1.
        if ((cameraControl > 8) || (cameraControl < 1))
        {
            cameraControl = 1;
        }

        UserPrefs.currentCameraControl = cameraControl;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        Camera.main.GetComponent<SmoothFollow>().SetCameraAngle();
    }

    public void StopTimerOnSuccess()
    {
        Variables.questSuccessful = true;
        CancelInvoke();
        // Waits 2 seconds before showing the results panel.
        Invoke("LoadQuestComplete", 2f);
    }

    void LoadQuestComplete()
    {
        GameObject questComplete_prefab = (GameObject)Instantiate(Resources.Load("uGUIMenus/QuestComplete"));
        // Expects the prefab's second child to hold a child named "coins" whose first child
        // carries a Text.
        Transform questCompletepanel = questComplete_prefab.transform.GetChild(1);

        //saving data
        int scoreValue = Constants.CHALLENGE_SCORES[Variables.currentChallengeArea][Variables.selectedChallengeID];
        int coinsValue = Constants.CHALLENGE_COINS[Variables.currentChallengeArea][Variables.selectedChallengeID];

        Transform coins_panel;
        coins_panel = questCompletepanel.FindChild("coins");
        coins_panel.GetChild(0).gameObject.GetComponent<Text>().text = coinsValue.ToString();

        UserPrefs.totalScore += scoreValue;
        UserPrefs.totalCoins += coinsValue;
        UserPrefs.Save();

        UpdateLabels();
    }
    #endregion stop Timer

    #region start Timer
    void decrementTimer()
    {
        // Integer halving: with a total of 90, the check is challengeTimer < 45, so it first
        // passes at 44.
        if (UserPrefs.canRecord &&
            (challengeTimer < (challengeTimerTotal / 2))&&
            !snapshotTaken)
        {
            snapshotTaken = true;
        }

        // The counter is lowered only in the else branch. When it reaches 0, the label shows 0:00
        // and the timeout is handled one call later.
        if (challengeTimer <= 0)
        {
            snapshotTaken = false;
            
            CancelInvoke();
            
            SingletonForScripts<ChallengeManager>.Instance.showChallenges();
            Variables.questSuccessful = false;

            Instantiate(Resources.Load("uGUIMenus/QuestPickPanel"));
            
            // The ad plays on the 2nd, 4th, 6th and later timeouts.
            adsStatus++;
            if (adsStatus % 2 == 0 && adsStatus !=0 )
            { 
                SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();

            }

        }
        else if (!Variables.isPaused)
        {
            challengeTimer--;
            UpdateTimerText();
        }
    }

    public void setChallengeTimer()
    {
        challengeTimer = Constants.CHALLENGE_TIMER[Variables.currentChallengeArea][Variables.selectedChallengeID];
        challengeTimerTotal = challengeTimer;

        // The first call runs at once. With a total of 90, the label first shows 1:29.
        InvokeRepeating("decrementTimer", 0, 1f);
    }
    #endregion start Timer

    #region triggerButton
    public void ShowTriggerButton()
    {
        // The sprites are set before the panel becomes visible and clickable.
        SetBtnImage();
        triggerButtonPanel.alpha = 1;
        triggerButtonPanel.interactable = true;
        triggerButtonPanel.blocksRaycasts = true;
    }

    public void HideTriggerButton()
    {
        triggerButtonPanel.alpha = 0;
        triggerButtonPanel.interactable = false;
        triggerButtonPanel.blocksRaycasts = false;
    }

    public void OnTriggerPress()
    {
		// Grabs in human and eatable-fish areas and bites elsewhere. The player is looked up by
		// tag on every call.
		if (Variables.isHumanArea || Variables.isEatableFishArea) {
			// Human area, We need to press grab 
			// Call for grab
			GameObject.FindWithTag ("Player").GetComponent<PlayerController>().GrabAttack();
		} else {
			// Press bite
			GameObject.FindWithTag ("Player").GetComponent<PlayerController>().BiteAttack();

		}
    }

    public void OnTopButtonDown()
    {
        player.GetComponent<RotatePlayerUpDown>().rotatePlayerUp();
    }

    public void OnTopButtonUp()
        {
        // Each button's release calls idleAnim, with 1 for the top button and 0 for the bottom
        // one.
        player.GetComponent<RotatePlayerUpDown>().idleAnim(1);
    }

    public void OnBottomButtonDown()
    {
        player.GetComponent<RotatePlayerUpDown>().rotatePlayerDown();
    }

    public void OnBottomButtonUp()
    {
        player.GetComponent<RotatePlayerUpDown>().idleAnim(0);
    }

    public void OnAttackDown()
    {
        isRepeatAttack = true;
    }

    public void OnAttackUp()
    {
        isRepeatAttack = false;
    }

    public void OnGrabClick()
    {
		// Unlike OnTriggerPress, this grabs only in human areas, so eatable-fish areas get a bite
		// here.
		if (Variables.isHumanArea) {
			// Human area, We need to press grab 
			// Call for grab
			GameObject.FindWithTag ("Player").GetComponent<PlayerController>().GrabAttack();
		} else {
			// Press bite
			GameObject.FindWithTag ("Player").GetComponent<PlayerController>().BiteAttack();
		}
    }

    public void OnResetClick()
    {
        Application.LoadLevel("Killer_Whale_Sim2");
    }

    public void OnPauseClick()
    {

        // Plays the click sound and changes state first, then pauses through PauseResume on the
        // object tagged Manager, then requests an ad.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
        GameObject.FindWithTag("Manager").GetComponent<PauseResume>().pauseGame();
        SingeltonBase<AdsManager>.Instance.DisplayAd();
    }
    private void ShowAd()
    {
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();

    }
    #endregion triggerButton


    #region timerUpdate
    void UpdateTimerText()
    {
        int time = challengeTimer;
        int minutes = time / 60;
        // Formats the time as m:ss. For example, 125 becomes 2:05, and 605 becomes 10:05 because
        // minutes are not padded.
        int seconds = time % 60;

        string lable_Second = seconds.ToString();
        string lable_Minutes = minutes.ToString();

        if (seconds < 10)
        {
            lable_Second = "0" + seconds.ToString();
        }

        string timeLabel = lable_Minutes + ":" + lable_Second;

        // The label is found by tag on every tick, so a HUD object tagged lbl_TimeHUD must exist.
        GameObject.FindWithTag("lbl_TimeHUD").GetComponent<Text>().text = timeLabel;
    }
    #endregion timerUpdate

    public void SetBtnImage()
    {
		string normalImage = "Attack-to-Grab-Button";
		string highlightImage = "Attack-to-Grab-Button-press";
        Sprite normalButton = spriteReferences.GetSprite(normalImage);
        Sprite highlightButton = spriteReferences.GetSprite(highlightImage);

        triggerButton.sprite = normalButton;
        SpriteState st = new SpriteState();
        // A Button uses pressedSprite only when its transition is set to sprite swap.
        st.pressedSprite = highlightButton;
        triggerButton.GetComponent<Button>().spriteState = st;
    }


    public void StopEverything()
    {
        // Stops the countdown and any pending quest-complete call. Coroutines such as the fades
        // keep running.
        CancelInvoke();
    }

}
