/*
 * Holds the player's shared components and runs its swimming, turning, bite, grab and damage
 * logic. A subclass such as PlayerController calls InitializeJoystick, InitializeComponents and
 * IntializeParamters once, then NavigatePlayer on each physics step. Bite and Grab set isAttack,
 * which only a subclass clears, through the SetFree it invokes after the attack animation's
 * length. GetHit lowers the PlayerHealth instance, pushes the new values to the HUD's EventHandler
 * and, on death, sets the static Variables.isDead flag and schedules LevelFailPopup. Navigation
 * and attacks check that flag together with the local death status.
 */
using UnityEngine;

/// <summary>
/// Base class to perform player navigation and setup player components
/// </summary>
public class Player : MonoBehaviour
{
		/// <summary>
		/// Read on every NavigatePlayer call. A value within ±0.1 on both axes counts as released.
		/// </summary>
		protected EasyMobileJoystick joystick;
		protected EventHandler eventHandler;

		/// <summary>
		/// Its IsUpBtn and IsDownBtn flags decide whether forward swimming forces the locomotion
		/// animation again.
		/// </summary>
		private RotatePlayerUpDown rotatePlayer;
		protected CharacterController controller;
 
		protected GameObject playerObject;
		protected Transform playerTransform;
		protected Rigidbody playerRigidbody;

		protected PlayerAnimation playerAnimation;
		protected PlayerHealth playerHealth;

		private float swimSpeed;
		private float turnSpeed;

		/// <summary>
		/// Only the Y component is set, from joystick x, so the joystick can only yaw the player.
		/// </summary>
		private Vector3 moveDirection;
		private Vector3 restrictedRotationY;
		private Vector3 eulerAngles;

		private bool isVerticalSwim;
		protected bool isOnSurface;
		protected bool isAttack;

		/// <summary>
		/// Time when the stick was released into idle. Gliding continues until inertiaTimeDuration
		/// seconds after it.
		/// </summary>
		private float stopTimeStamp;
		private float inertiaTimeDuration;
		/// <summary>
		/// Set by a forward push. Cleared by a backward push, by an attack, or when the glide time
		/// ends.
		/// </summary>
		private bool isMoving;

		private ParticleSystem surfaceWaterEffect;

		// An attack runs until the controller sets the player free; trigger presses meanwhile are refused.
		public bool IsAttack
		{
				get { return isAttack; }
		}

		// Initialize all required components as paramters, for easy access
		public void InitializeJoystick ()
		{
				 // Needs an active object tagged Joystick in the scene. Otherwise GetComponent is
				 // called on null and throws.
				 joystick = GameObject.FindWithTag ("Joystick").GetComponent <EasyMobileJoystick> ();
		}

		/// <summary>
		/// Needs an Animator, a CharacterController, a RotatePlayerUpDown, a child named
		/// SurfaceWaterEffect with a ParticleSystem, and an object tagged Hud. Health is fixed at
		/// 30.
		/// </summary>
		public void InitializeComponents ()
		{
				playerObject = gameObject;
				playerTransform = transform;
				playerRigidbody = GetComponent<Rigidbody> ();
				playerAnimation = new PlayerAnimation (GetComponent<Animator> ());
				playerHealth = new PlayerHealth (30);
				rotatePlayer = GetComponent <RotatePlayerUpDown>(); 
				controller = GetComponent<CharacterController> ();

				// Setup particle system for surface effect
				string effectName = "SurfaceWaterEffect";
				surfaceWaterEffect = playerTransform.FindChild (effectName).GetComponent <ParticleSystem> ();
				eventHandler = GameObject.FindWithTag ("Hud").GetComponent <EventHandler> ();

				// Intail staus of player is not dead
				Variables.isDead = false;
		}

		/// <summary>
		/// Also resets the surface flag and sets the glide time to 4 seconds.
		/// </summary>
		public void IntializeParamters (float speed, float turnSpeed)
		{
				swimSpeed = speed;
				this.turnSpeed = turnSpeed;
				isOnSurface = false;
				inertiaTimeDuration = 4.0F;
		}

		/// <summary>
		/// Navigation of player.
		/// </summary>
		public void NavigatePlayer ()
		{
				// Both death flags are checked. The static one stays set until
				// InitializeComponents clears it on the next setup.
				if (!playerHealth.getDeathStatus () && !Variables.isDead) {
			
						// Check if Jostick is down
						if (joystick.position.y > -0.1F && joystick.position.y < 0.1F && joystick.position.x > -0.1F && joystick.position.x < 0.1F) {

								// Stick released: keep locomotion if vertical navigation is on.
								// Otherwise switch to idle once and stamp the stop time.
								if (Variables.isVerticalNavigation) {
										if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !isAttack) {
												playerAnimation.LocomotionAnimation ();
										}
								} else if (!playerAnimation.CurrentAnimationEquals ("IsIdle") && !isAttack) {
										playerAnimation.IdleAnimation ();
										stopTimeStamp = Time.time;

										moveDirection = new Vector3 (0.0F, 0.0F, 5.0F);
								}

								if (!surfaceWaterEffect.isStopped)
										surfaceWaterEffect.Stop ();

								// Glide example: with swimSpeed 3.5 the player drifts 1.5 × 3.5 =
								// 5.25 units per second forward. The time check comes before the
								// move, so the last frame still moves.
								if (isMoving) {
										// Keep gliding at reduced speed until inertia time is over
										if (Time.time > (stopTimeStamp + inertiaTimeDuration)) {
												isMoving = false;
										}
					
										// The height is clamped to between -2 and 240 before the
										// move. A single move can therefore go past the limit
										// until the next call clamps it.
										playerTransform.position = new Vector3 (playerTransform.position.x,
					                                        Mathf.Clamp (playerTransform.position.y, -2.0F, 240.0F), playerTransform.position.z);
										
										moveDirection = new Vector3 (0.0F, 0.0F, 1.5F);
										moveDirection = transform.TransformDirection (moveDirection);
										moveDirection *= swimSpeed;

					
										controller.Move (moveDirection * Time.deltaTime);
								}

						} else if (joystick.position.y > 0.15F) {
								// Reached only for y above 0.15. With x inside the dead zone, y
								// between 0.1 and 0.15 matches no branch, so the player stays
								// still.
								if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !isAttack) {
										if (!isOnSurface) {
												playerAnimation.LocomotionAnimation ();
												isMoving = true;
										} else {
												playerAnimation.SurfaceLocomotionAnimation ();
												isMoving = true;
										}
						
								}
				
								if (isOnSurface) {
										if (!surfaceWaterEffect.isPlaying)
												surfaceWaterEffect.Play ();
										// Emission grows in steps of 4 with stick travel. For
										// example, y = 0.42 gives ceil(4.2) = 5, so 20 particles
										// per second. Full push gives 40.
										surfaceWaterEffect.emissionRate = 4.0F * Mathf.Ceil (joystick.position.y * 10);
								} else if (!surfaceWaterEffect.isStopped)
										surfaceWaterEffect.Stop ();
				
				
								playerAnimation.SetLocomotionSpeed (UtilityFunctions.scale (0.1f, 1f, 0.6F, 1f, joystick.position.y));
				
								// While an up or down button is held or an attack runs, the
								// animator is left alone.
								if (!rotatePlayer.IsUpBtn && !rotatePlayer.IsDownBtn && !isAttack) {
										if (!isOnSurface) {
												playerAnimation.LocomotionAnimation ();
										} else {
												playerAnimation.SurfaceLocomotionAnimation ();
										}
								}

								playerTransform.position = new Vector3 (playerTransform.position.x,
					                                        Mathf.Clamp (playerTransform.position.y, -2.0F, 240.0F), playerTransform.position.z);
								
								moveDirection = new Vector3 (0.0F, 0.0F, 5.0F);
								moveDirection = transform.TransformDirection (moveDirection);
								moveDirection *= swimSpeed;
								
								
								// Speed is scaled by the push. For example, y = 0.5 with swimSpeed
								// 3.5 gives 5 × 3.5 × 0.5 = 8.75 units per second.
								controller.Move (moveDirection * Time.deltaTime * Mathf.Abs(joystick.position.y));
								
								
						} else if (joystick.position.y < -0.15F) {
								// Attack animations are excluded here as well, so backing off does
								// not cut a bite or grab short.
								if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !playerAnimation.CurrentAnimationEquals ("IsBiteAttack") && !playerAnimation.CurrentAnimationEquals ("IsGrabAttack")
				    && !isAttack) {
										if (!isOnSurface) {
												playerAnimation.LocomotionAnimation ();
												isMoving = false;
										} else {
												playerAnimation.SurfaceLocomotionAnimation ();
												isMoving = false;
										}

										
								}
					
								if (isOnSurface) {
										if (!surfaceWaterEffect.isPlaying)
												surfaceWaterEffect.Play ();
										
										surfaceWaterEffect.emissionRate = 4.0F * Mathf.Ceil (Mathf.Abs (joystick.position.y) * 10);
								} else if (!surfaceWaterEffect.isStopped)
										surfaceWaterEffect.Stop ();

								playerAnimation.SetLocomotionSpeed (UtilityFunctions.scale (-1f, -0.1f,0F , 0.4F, joystick.position.y));

								playerTransform.position = new Vector3 (playerTransform.position.x,
					                                        Mathf.Clamp (playerTransform.position.y, -2.0F, 240.0F), playerTransform.position.z);
								
								
								
									
								moveDirection = new Vector3 (0.0F, 0.0F, 2.5F);
								moveDirection = transform.TransformDirection (moveDirection);
								moveDirection *= swimSpeed;

								

								// Backward uses half the forward base, negated. For example, y =
								// -1 with swimSpeed 3.5 gives 8.75 units per second backward.
								controller.Move (-moveDirection * Time.deltaTime * Mathf.Abs(joystick.position.y));
								
						}


						// Check if Horizontal navigation
						if (joystick.position.x > -0.1F && joystick.position.x < 0.1F && joystick.position.y > 0.15F) {
								// Player is already in motion, do nothing

						} else if (joystick.position.x > 0.1F || joystick.position.x < -0.1F) {
								// Player is in horizontal navigation


								if (!playerAnimation.CurrentAnimationEquals ("IsLocomotion") && !playerAnimation.CurrentAnimationEquals ("IsBiteAttack") && !playerAnimation.CurrentAnimationEquals ("IsGrabAttack")) {
										if (!isOnSurface) {
												playerAnimation.LocomotionAnimation ();
										} else {
												playerAnimation.SurfaceLocomotionAnimation ();
										}
								} 
				
								// isVerticalSwim being true keeps the last stored yaw input
								// instead of the stick's.
								if (!isVerticalSwim) {
										restrictedRotationY.Set (0.0F, joystick.position.x, 0.0F);
								}




				
								// The yaw rate is x × 30 × turnSpeed degrees per second. For
								// example, x = 1 with turnSpeed 2.5 gives 75 degrees per second.
								playerTransform.Rotate (restrictedRotationY * Time.deltaTime * 30 * turnSpeed);
				
								// Roll is zeroed after each turn, so repeated rotations cannot
								// tilt the player sideways.
								eulerAngles = playerTransform.eulerAngles;
								eulerAngles.Set (eulerAngles.x, eulerAngles.y, 0.0F);
								playerTransform.rotation = Quaternion.Euler (eulerAngles);
								

						}

				}
		}

		// Bite method
		protected void Bite ()
		{
				if (!isAttack && !playerAnimation.CurrentAnimationEquals ("IsBiteAttack")) {

					// The tutorial analytics event is logged and saved only the first time this
					// attack is used.
					if(UserPrefs.isFirstTimeBiteMove){
						UserPrefs.isFirstTimeBiteMove = false ;
						GAManager .Instance .LogDesignEvent ("GamePlay:TutorialStep2");
						UserPrefs.Save ();
					}

						// isAttack stays true until a subclass clears it. Until then, further
						// attacks and attack-guarded animation changes are refused.
						isAttack = true;
						isMoving = false;
						playerAnimation.BiteAttackAnimation ();


						// Play player attack sound change state of sound manager
						GameManager.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);

						float colliderRadius = 4.5F;
						// The sphere is centred 3 units ahead with radius 4.5, so it reaches 7.5
						// units in front and 1.5 units behind.
						Vector3 sphereCentre = playerTransform.position + (playerTransform.forward * 3);

						// Get all objects within the attack range
						Collider[] colliders = Physics.OverlapSphere (sphereCentre, colliderRadius);


						// Each detected enemy gets hit
					for (int i = 0; i < colliders.Length; i++) {
						if (colliders [i].CompareTag ("Enemy")) {
							// Each collider tagged Enemy takes 1 damage through its NPCEnemy
							// component, which must exist on it.
							colliders [i].GetComponent<NPCEnemy> ().getHit (1);
							
							
						}
						else if (colliders [i].CompareTag ("boat")) {
							colliders [i].GetComponent<BoatsController> ().GetHit ();
						}
					}

				}
		}

		// Grab method
		protected void Grab (Transform playerMouth)
		{
				// Unlike Bite, the loop stops at the first collider tagged Human or EatableAnimal,
				// so a grab takes at most one victim. Which one depends on the order OverlapSphere
				// returns.
				if (!isAttack && !playerAnimation.CurrentAnimationEquals ("IsGrabAttack")) {
						if(UserPrefs.isFirstTimeGrabMove){
							UserPrefs.isFirstTimeGrabMove = false ;
							GAManager .Instance .LogDesignEvent ("GamePlay:TutorialStep3");
							UserPrefs.Save ();
						}


						isAttack = true;
						isMoving = false;
						playerAnimation.GrabAttackAnimation ();



						// Play player attack sound change state of sound manager
						GameManager.Instance.ChangeState (GameManager.SoundState.PREYATTACKSOUND);
					

						float colliderRadius = 4.5F;
						Vector3 sphereCentre = playerTransform.position + (playerTransform .forward * 3);

						// Get all objectwithin attack range
						Collider[] colliders = Physics.OverlapSphere (sphereCentre, colliderRadius);



						// Each detetced human gets hit
							for (int i = 0; i < colliders.Length; i++) {
								if (colliders [i].CompareTag ("Human")) {
								colliders [i].gameObject.GetComponent<HumanController> ().GetEaten (playerMouth);
								break;

								}
								if (colliders [i].CompareTag ("EatableAnimal")){
								colliders [i].gameObject.GetComponent<TropicalController> ().GetEaten (playerMouth);
								break;

								}

							}
				}

		}

		// Get hit method
		public void GetHit (int damage)
		{

				// Ignored after death, so extra hits cannot schedule a second fail popup.
				if (!playerHealth.getDeathStatus () && !Variables.isDead) {
				
						// PlayerHealth subtracts only while health is above zero and sets its
						// death status at zero or below.
						playerHealth.reduceHealth (damage);
						eventHandler .setPlayerHealth (playerHealth.getCurrentHealth (), playerHealth.getTotalHealth ());

				
						// Show health bar of player on hit
						eventHandler .showPlayerHealthBar ();

						eventHandler .setPlayerHitTimeStamp ();

				
						// The static flag also stops PlayerController's navigation and attacks.
						// The popup follows 5 seconds later, while the death animation plays.
						if (playerHealth.getDeathStatus () ) {
							Variables.isDead = true ;

								float levelFailDelay = 5.0F;
								Invoke ("LevelFailPopup", levelFailDelay );

						playerAnimation.DeathAnimation ();
						}


				}





		}

		/// <summary>
		/// Levels the fail popup.
		/// </summary>
		void LevelFailPopup ()
		{

				// Runs by name through Invoke. Needs active objects tagged Radar, Hud and Manager.
				// The HUD is faded out and the game paused before the fail menu prefab is created.
				GameObject.FindWithTag ("Radar").SetActive (false);

				// Hide Hud Panel
				GameObject	.FindWithTag ("Hud").GetComponent <CanvasGroup>().alpha = 0.0F;


				// Pause game, lock player to join and nav buttons
				GameObject.FindWithTag ("Manager").GetComponent<PauseResume>().pauseGame();

// Load game over panel from resources
				Instantiate (Resources.Load ("uGUIMenus/LevelFail"));
				

		}

		private void restartGamePlay(){
			Application.LoadLevel ("Killer_Whale_Sim2");
		}

		public void playAttackSound () {
			// Requests the same sound state that Bite sets, through the generic singleton
			// accessor.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND); 
		}
}
