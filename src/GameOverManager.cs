/*
 * Runs the end-of-challenge sequence. LevelComplete or LevelFail puts GameManager into
 * CAMERAROTATION, halves Time.timeScale and disables player control, and state records which
 * outcome it was. LateUpdate then orbits this object around the player until 200 degrees are
 * covered and restores the time scale. After that it moves to LEVELCOMPLETE or LEVELFAIL, or,
 * after enough completions while UserPrefs.isRatesUS is false, shows a rate-us prompt instead.
 */
using UnityEngine;

using eAdventure.Common;

public class GameOverManager : MonoBehaviour {

    private enum LevelState
    {
        LEVELCOMPLETE =0,
        LEVELFAIL
    }

    private GameObject player;
    /// <summary>
    /// Degrees orbited so far. It is only ever increased here, so a second game over on the same
    /// instance skips the orbit.
    /// </summary>
    float rotate = 0f;

    bool isRotateCamera = false;
    Animator anim;
    /// <summary>
    /// Degrees per second of scaled time. Example: at a timeScale of 0.5, 200 degrees take about
    /// 2.7 scaled seconds, which is about 5.3 real seconds.
    /// </summary>
    int rotationAngle = 75;

    LevelState state;

    void Start () {

        anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        isRotateCamera = false;
        player = GameObject.FindWithTag("Player");
	}

    void LateUpdate()
    {

        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
        {
            bool isOrbitOver = false;
            if (rotate < 200)
            {
                // rotate adds the same angle that is passed to RotateAround, so it tracks the
                // orbit. The last step can overshoot 200 by one frame's worth.
                rotate = rotate +  rotationAngle * Time.deltaTime;
                transform.RotateAround(player.transform.position, Vector3.up, Time.deltaTime * rotationAngle);
            }
            else
            {
                // Undoes the 0.5 time scale set by LevelComplete or LevelFail.
                Time.timeScale = 1f;
                isOrbitOver = true;
            }

            if(isOrbitOver)
            {
                if(state == LevelState.LEVELCOMPLETE)
                {
                    // Example: the completion that brings the count to 3 shows the prompt and
                    // resets the count to 0. The prompt branch leaves the game state at
                    // CAMERAROTATION, so this block is reached again on the frames after.
                    Variables.rateCount++;
                    if (Variables.rateCount >= 3 && !UserPrefs.isRatesUS)
                    {
                        RateUsConfirmation();
                        Variables.rateCount = 0;
                    }
                    else
                    {
                        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE,GameManager.GameState.LEVELCOMPLETE);
                    }
                }
                else if(state == LevelState.LEVELFAIL)
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.LEVELFAIL);
                }
                
            }
        }
    }

    void RateUsConfirmation()
    {
        Instantiate(Resources.Load("uGUIMenus/RateUsConfirmation"));
    }

    public void LevelComplete()
    {
        EventHandler eHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        // A fully shown level description panel has its fade stopped and is hidden at once, so it
        // doesn't stay over the orbit.
        if(eHandler.levelDescriptionPanel.alpha.Equals(1f))
        {
            eHandler.StopFading();
            eHandler.InstantHidePanel(eHandler.levelDescriptionPanel);
        }
        // SmoothFollow is turned off so it doesn't fight the orbit for the camera's transform.
        Camera.main.GetComponent<SmoothFollow>().enabled = false;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
        Time.timeScale = 0.5f;
        player.GetComponent<PlayerController>().enabled = false;
        // The coins are added when the orbit begins, before the LEVELCOMPLETE state is reached.
        SingeltonBase<GameManager>.Instance.AddCoins(Constants.CHALLENGE_REWARD);
        state = LevelState.LEVELCOMPLETE;
    }

    public void LevelFail()
    {
        // Only acts from GAMEPLAY, so a fail during the orbit, or a second fail, is ignored.
        // LevelComplete has no such check.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
            anim.SetBool("Death", true);
            Time.timeScale = 0.5f;
            player.GetComponent<PlayerController>().enabled = false;
            player.GetComponent<PlayerIsOnLandOrWater>().enabled = false;
            // Transform.Find returns null when there is no child with that name, and null tests as
            // false here.
            if (player.transform.Find("Water Fountain Mod")){
				player.transform.Find("Water Fountain Mod").gameObject.SetActive(false);
            }
            state = LevelState.LEVELFAIL;
        }
    }

}
