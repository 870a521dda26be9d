/*
 * Moves the player up or down and tilts its pitch while an up or down button flag is held, and
 * eases the pitch back toward level when neither is held. Button handlers set the flags through
 * rotatePlayerUp and rotatePlayerDown, and idleAnim clears both. FixedUpdate reads the flags each
 * physics step, and up takes priority when both are set. The inherited isOnSurface flag is shared
 * between FixedUpdate and the water trigger callbacks; while it is set, the player is held level
 * and its height is clamped. Each of the three branches can advance the level-2 tutorial from step
 * 0 and schedule its panel to hide.
 */
using UnityEngine;

public class RotatePlayerUpDown : Player {

	Transform emptyBody;
	/// <summary>
	/// Height that upward movement may not pass; reaching it marks the player as on the surface,
	/// and it is also the top of the height clamp.
	/// </summary>
	float surfaceLimit;
	float rotationSpeed;
	/// <summary>
	/// Pitch rate in degrees per second, used in Start to build upRotation and downRotation.
	/// </summary>
	float rotationFactor;
	/// <summary>
	/// upLimit and downLimit are pitch bounds in the [0, 360) range Unity reports for
	/// eulerAngles.x: 330 means 30 degrees nose-up and 30 means 30 degrees nose-down.
	/// </summary>
	float upLimit;
	float downLimit;
												
	float speed;
	Vector3 upRotation;
	Vector3 downRotation;
	Vector3 levelAngles;
	Vector3 verticalMoveDirection;

	bool isUpBtn;
    bool isDownBtn;
    bool gotoZero;
    

    public bool IsUpBtn
    {
        get { return isUpBtn; }
    }

    public bool IsDownBtn
    {
        get { return isDownBtn; }
    }

    

    /// <summary>
    /// All tuning values and rotations are assigned here, so FixedUpdate depends on Start having
    /// run.
    /// </summary>
    void Start () {
		InitializeComponents();
        rotationSpeed = 1.0f;
        rotationFactor = 30.0f;
        upLimit = 330.0f;
        downLimit = 30.0f;
		speed = 2.0f;
		surfaceLimit = 240.0f;

        downRotation = new Vector3(rotationFactor, 0.0f, 0.0f);
        upRotation = new Vector3(-rotationFactor, 0.0f, 0.0f);
        emptyBody = playerTransform.Find("EmptyBody");
        verticalMoveDirection = Vector3.zero;

        isUpBtn = false;
        isDownBtn = false;
        gotoZero = true;
    }
	
	void FixedUpdate () {
        
        // Up is checked before down, so if both flags are set, only upward motion happens.
        if (isUpBtn)
        {
            if (!isOnSurface)
            {
                if (!Variables.isVerticalNavigation)
                {
                    Variables.isVerticalNavigation = true;
                }
                // Pitches up only inside the allowed band: above 330, or at most 33 (level or
                // nose-down). For example, at x = 0 a step rotates by -30 * deltaTime and wraps x
                // to just under 360; rotation stops once x drops to 330 or below.
                if (playerTransform.eulerAngles.x > upLimit && playerTransform.eulerAngles.x <= 360.0f)
                {
                    playerTransform.Rotate((upRotation) * Time.deltaTime * rotationSpeed);
                }
                else if (playerTransform.eulerAngles.x <= downLimit + 3.0f)
                {
                    playerTransform.Rotate((upRotation) * Time.deltaTime * rotationSpeed);
                }
                if (playerTransform.position.y < surfaceLimit)
                {
                    isOnSurface = false;
                    // Local up scaled by speed gives 6 * 2 = 12 units per second along the
                    // player's tilted up axis.
                    verticalMoveDirection = new Vector3(0.0f, 6.0f, 0.0f);
                    verticalMoveDirection = transform.TransformDirection(verticalMoveDirection);
                    verticalMoveDirection *= speed;
                    controller.Move(verticalMoveDirection*Time.deltaTime);

                    // On level 2, tutorial step 0 ends on the first vertical move. currentTutorial
                    // is advanced before HideTutorialPanel is invoked by name after 2 seconds, so
                    // this fires once.
                    if (UserPrefs.isTutorialFinished == false)
                    {
                        if (UserPrefs.currentLevel == 2)
                        {
                            if (Variables.currentTutorial == 0)
                            {
                                Variables.currentTutorial++;
                                SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel", 2.0f);
                            }
                        }
                    }
                }
                else
                {
                    // Reaching surfaceLimit switches to surface mode, so the next step takes the
                    // leveling branch instead.
                    isOnSurface = true;
                }
            }
            else
            {
                // Keeps only yaw and zeroes pitch and roll, so the player sits level on the
                // surface.
                levelAngles = transform.eulerAngles;
                levelAngles.Set(0.0f, levelAngles.y, 0.0f);
                transform.rotation = Quaternion.Euler(levelAngles);

                // Clamps y to [-2, 240], so the player cannot rise past the surface.
                playerTransform.position = new Vector3(playerTransform.position.x, Mathf.Clamp(playerTransform.position.y, -2.0f, surfaceLimit), playerTransform.position.z);
                
            }
        }
        else if (isDownBtn)
        {
                
                // Diving always leaves surface mode, and unlike ascending it has no height check
                // here.
                isOnSurface = false;
                if (!Variables.isVerticalNavigation)
                {
                    Variables.isVerticalNavigation = true;
                }
                    // Mirrors the up band with the 3-degree margin on the other side. Rotation
                    // continues while x is above 327 or at most 30, so nose-down pitch stops once
                    // x passes 30.
                    if (playerTransform.eulerAngles.x > upLimit-3.0f)
                    {
                        if (playerTransform.eulerAngles.x <= 360.0f)
                        {
                            playerTransform.Rotate((downRotation) * Time.deltaTime * rotationSpeed);
                        }
                    }
                    else if (playerTransform.eulerAngles.x <= downLimit)
                    {
                        playerTransform.Rotate((downRotation) * Time.deltaTime * rotationSpeed);
                    }
                    verticalMoveDirection = new Vector3(0.0f, 6.0f, 0.0f);
                    verticalMoveDirection = transform.TransformDirection(verticalMoveDirection);
                    verticalMoveDirection *= speed;
                    // The same 12 units per second, reversed, so the player moves along its local
                    // down axis.
                    controller.Move(-verticalMoveDirection * Time.deltaTime);

                if (UserPrefs.isTutorialFinished == false)
                {
                    if (UserPrefs.currentLevel == 2)
                    {
                        if (Variables.currentTutorial == 0)
                        {
                            Variables.currentTutorial++;
                            SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel", 2.0f);
                        }
                    }
                }
            
        }
        
        else if (!isDownBtn && ! isUpBtn && gotoZero)
        {
            // gotoZero is true after Start and after each idleAnim, so this branch runs whenever
            // no button is held.
            if (Variables.isVerticalNavigation)
            {
                Variables.isVerticalNavigation = false;
            }
            if (!isOnSurface)
            {
                if (!isOnSurface)
                {
                    // Returns pitch toward level at 0.7 * 30 = 21 degrees per second. Nose-down
                    // angles in [1, 33) rotate up and nose-up angles in [327, 360) rotate down;
                    // below 1 degree the pitch is left alone.
                    if (playerTransform.eulerAngles.x >= 1.0f)
                    {
                        if (playerTransform.eulerAngles.x < downLimit + 3.0f)
                        {
                            playerTransform.Rotate((upRotation) * Time.deltaTime * 0.7f);
                        }
                    }
                    if (playerTransform.eulerAngles.x >= upLimit-3.0f)
                    {
                        if (playerTransform.eulerAngles.x < 360.0f)
                        {
                            playerTransform.Rotate((downRotation) * Time.deltaTime * 0.7f);
                        }
                    }
                    
                }
                else
                {
                    isOnSurface = true;
                }
            }
            else
            {
                // On the surface with no button held, the player is leveled and clamped as in the
                // up branch, and the tutorial step can also advance here.
                levelAngles = transform.eulerAngles;
                levelAngles.Set(0.0f, levelAngles.y, 0.0f);
                transform.rotation = Quaternion.Euler(levelAngles);

                playerTransform.position = new Vector3(playerTransform.position.x, Mathf.Clamp(playerTransform.position.y, -2.0f, surfaceLimit), playerTransform.position.z);
                if (UserPrefs.isTutorialFinished == false)
                {
                    if (UserPrefs.currentLevel == 2)
                    {
                        if (Variables.currentTutorial == 0)
                        {
                            Variables.currentTutorial++;
                            SingletonForScripts<TutorialManager>.Instance.Invoke("HideTutorialPanel", 2.0f);
                        }
                    }
                }
            }
        }
        
    }
	
	/// <summary>
	/// Starts ascending; the flag stays set until idleAnim clears it.
	/// </summary>
	public void rotatePlayerUp()
	{
        isUpBtn = true;
	}

    /// <summary>
    /// Clears both direction flags, so FixedUpdate falls through to the return-to-level branch,
    /// then plays the idle animation.
    /// </summary>
    public void idleAnim(int btn_decision)
    {
        isUpBtn = false;
        isDownBtn = false;
        gotoZero = true;
        playerAnimation.IdleAnimation();
    }

    public void rotatePlayerDown()
	{
        isDownBtn = true;
    }


    /// <summary>
    /// Entering a Water-tagged trigger sets surface mode, but only while the player is below
    /// surfaceLimit.
    /// </summary>
    void OnTriggerEnter(Collider obj)
	{
        if (obj.CompareTag("Water"))
        {
            if (playerTransform.position.y < surfaceLimit)
            {
                isOnSurface = true;
            }
        }
    }

    /// <summary>
    /// Leaving a Water-tagged trigger below surfaceLimit clears surface mode, so FixedUpdate stops
    /// leveling and clamping the player.
    /// </summary>
    void OnTriggerExit(Collider obj)
	{
        if (obj.CompareTag("Water"))
        {
            if (playerTransform.position.y < surfaceLimit)
            {
                isOnSurface = false;
            }
        }
    }
}
