/*
 * Plays a four-step countdown on the first four children. Each step is shown for 1.5 seconds
 * through a chain of Invoke calls to NextNo. The joystick is hidden from Start until the last step
 * ends. StartChallenge then shows it again, starts the location challenge for Variables.areaID and
 * destroys this object.
 */
using UnityEngine;

public class ChallengeStartCounterScript : MonoBehaviour {
	Animator counterAnimator;
	CanvasGroup counterCG;
	int turn = 0;
	/// <summary>
	/// The object needs at least four children, because GetChild throws for an index past the last
	/// child.
	/// </summary>
	GameObject[] items = new GameObject[4];
	GameObject joyStick;
	// Use this for initialization
	void Start () {
		items[0] = gameObject.transform.GetChild(0).gameObject;
		items[1] = gameObject.transform.GetChild(1).gameObject;
		items[2] = gameObject.transform.GetChild(2).gameObject;
		items[3] = gameObject.transform.GetChild(3).gameObject;
		counterAnimator  = items[0].GetComponent<Animator>();
		counterAnimator.SetBool("animate", true);
		Invoke("NextNo", 1.5f);
		joyStick = GameObject.FindWithTag("Joystick");
		// An object tagged "Joystick" must exist at Start; otherwise FindWithTag returns null and
		// SetActive throws.
		joyStick.SetActive(false);

		}


	void NextNo()
	{
		counterAnimator.SetBool("animate", false);
		// The current step is hidden before turn advances. Example: at turn 3 that step fades out,
		// turn becomes 4, and the challenge starts.
		counterCG = items[turn].GetComponent<CanvasGroup>();
		counterCG.alpha = 0f;
		turn++;
		if (turn < 4)
		{
			counterCG = items[turn].GetComponent<CanvasGroup>();
            counterCG.alpha = 1f;
            counterAnimator = items[turn].GetComponent<Animator>();
            counterAnimator.SetBool("animate", true);

            Invoke("NextNo", 1.5f);
		}
		else
		{
			StartChallenge();
		}
	}

	void StartChallenge()
    {
    
        joyStick.SetActive(true);
        SingletonForScripts<ChallengeManager>.Instance.startLocationChallenge(Variables.areaID);
        Destroy(gameObject);
    }    
  }
