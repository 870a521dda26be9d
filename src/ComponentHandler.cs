using UnityEngine;

public class ComponentHandler : MonoBehaviour
{
	
	private Animator anim;

	
	// Use this for initialization
	void Awake ()
	{

			// The animator lives on a parent, so this child's visibility drives animation of the
			// whole player.
			anim = transform .GetComponentInParent<Animator> ();
	}

	// Turn hidden animator of players back child on if it is visible
	void OnBecameVisible () {
		// Animator runs only while this renderer is on screen, saving work when it is off screen.
		anim .enabled = true;

	}

	// Turn hidden animator of players back child off if it is invisible
	void OnBecameInvisible () {
		anim.enabled = false;
	}


}
