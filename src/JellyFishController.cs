using UnityEngine;

/// <summary>
/// Jelly fish controller class contains navigation and attack functionality for jelly fish. Class inherits 
/// functionality from NPCEnemy class
/// </summary>
public class JellyFishController : NPCEnemy
{

		public bool isActive;
		private EnemyBO jellyFish;

		// Use this for initialization
		void Awake ()
		{
				// Components must be initialised before setParameters and setAttackAttributes run,
				// and before NPCTransform is read for the spawn pose.
				initializeComponents ();
				float amplitude = 0.25f;
				float amplituteScale = 0.02f;
				setParameters (amplitude, amplituteScale);
				float attackDuration = 5.0F;
				setAttackAttributes (3, attackDuration);
				// Records the spawn position and rotation taken in Awake, before any navigation
				// moves the jelly fish.
				jellyFish = new EnemyBO (EnemyBO.Enemies.JellyFish);
				jellyFish.enemyPosition = NPCTransform.position;
				jellyFish.enemyRotation = NPCTransform.rotation;
				 
		}

		void Start ()
		{
				getPlayer ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Drifts only while the player's detection sphere overlaps it; OnTriggerEnter and
				// OnTriggerExit toggle this flag.
				if (isActive) {
						verticalNavigation ();
				}
		}
	
		// Attack functionality of jelly fish
		void OnCollisionEnter (Collision obj)
		{
				if (obj.gameObject.CompareTag ("Player")) {

						deliverAttack ();

						// Pushes the player back along the jelly fish's negative forward axis, so
						// the knockback direction depends on the jelly fish's facing, not on where
						// the player came from.
						int forceMagnitude = 50;
						playerObject.GetComponent<Rigidbody>().AddForce (NPCTransform.forward * -forceMagnitude);
				} 
		}

		// Method sets jelly fish active when player is detected
		void OnTriggerEnter (Collider obj)
		{
				if (obj.CompareTag ("PlayerDetectionSphere")) {
						isActive = true;
						NPCAnim.turnOnAnimator ();
				}
		}

		// Method sets jelly fish inactive when player is out of detection region
		void OnTriggerExit (Collider obj)
		{
				if (obj.CompareTag ("PlayerDetectionSphere")) {
						isActive = false;
						NPCAnim.turnOffAnimator ();
				}
		}

}
