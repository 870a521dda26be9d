using UnityEngine;
using System;

/// <summary>
/// Class provides the functionality to player, inherits from Player
/// Sets up player objects and animations to interact with 
/// event handler and game managgers
/// </summary>
public class PlayerController : Player
{

		public Transform playerMouth;
		private float surfaceLimit;
		private float speed;
		private float backSpeed;
		private float rotateSpeed;

		private bool isBusy;

		private float regenerateHealthDelay;
		private float regenerateTimeStamp;

	

		
		// Use this for initialization
		void Start ()
		{
			GAManager .Instance .LogDesignEvent ("GamePlay:LevelStart" + UserPrefs.currentLevel );

		    // Level on which swimming of fish begins from underwater to surface
				surfaceLimit = 238.0F;
		    speed = 6;

		    // backSpeed and rotateSpeed are stored here, while NavigatePlayer reads swimSpeed and
		    // turnSpeed passed to IntializeParamters.
		    backSpeed = speed * -0.75F;
		    rotateSpeed = 1.6F;
				regenerateHealthDelay =6.0F;
				regenerateTimeStamp = Time.time ;

		    // initialise joystick and components
		    InitializeJoystick ();
		    InitializeComponents ();
		    // Set paramters of player class, refine control
		    float swimSpeed = 3.5F;
		    float turnSpeed = 2.5F;
		    IntializeParamters (swimSpeed, turnSpeed);
		    isBusy = false;
		}

		// Fixed update is used over update to get update at fixed intervals e.g, for navigation
		void FixedUpdate ()
		{
				// Health regrows one point every regenerateHealthDelay seconds while the player lives.
				if (!playerHealth.getDeathStatus () && Time.time > regenerateTimeStamp + regenerateHealthDelay) {
						regenerateTimeStamp = Time.time;
						playerHealth.regenerateHealth ();
						eventHandler.setPlayerHealth (playerHealth.getCurrentHealth (), playerHealth.getTotalHealth ());
				}
				// Navigate player is player object is not busy in attacking or player is dead
				if (!isBusy && !playerHealth.getDeathStatus () && !Variables.isDead) {
						// Above height 238 the player counts as on the surface, which switches
						// animation and spray.
						if (playerTransform.position.y > surfaceLimit) {
								if (!isOnSurface) {
									isOnSurface = true;
							}

						}
						else if (isOnSurface)
							isOnSurface = false;

			if (!UserPrefs.isTutorialFinished && joystick.position.y > 0.15F) {
									// Tutorial advances only on the first forward push in level 0
									// or level 3, and only from step 0.
									if (UserPrefs.currentLevel.Equals(0) && Variables.currentTutorial.Equals (0)) {
											Variables.currentTutorial++;
											float invokeDelay = 0.5F;
										if (UserPrefs.isFirstTimeJoystickMove){
											UserPrefs.isFirstTimeJoystickMove = false ; 
											GAManager .Instance .LogDesignEvent ("GamePlay:TutorialStep1");
											UserPrefs.Save();
										}
											TutorialManager.Instance.Invoke ("HideTutorialPanel", invokeDelay);
									}
									if (UserPrefs.currentLevel.Equals(3) && Variables.currentTutorial.Equals (0)) {
											
											Variables.currentTutorial++;
											float invokeDelay = 2.0F;
											TutorialManager.Instance.Invoke ("HideTutorialPanel", invokeDelay);

							}
				}




						// Navigation of player
						NavigatePlayer ();


				}

		}

		public void playWaterSound() {

			SingeltonBase<SoundManager>.Instance.playerWaterSound();
		}

		// Reset player to initial state after attack
		private void SetFree ()
		{
				isBusy = false;
				isAttack = false;

		}



		/// <summary>
		/// Moves the back camera after attack
		/// </summary>
		void MoveBackCamera ()
		{
				GameObject.FindWithTag ("Manager").GetComponent<CameraPositionController> ().ResetCamera ();
		}

		/// <summary>
		/// Bite attack method, plays bite attack clip
		/// </summary>
		public void BiteAttack ()
		{
				if (!isAttack && !playerHealth.getDeathStatus () && !Variables.isDead) {
				
						// isAttack stays set until SetFree runs after the clip length, 1.2 s for a
						// bite and 1.6 s for a grab, blocking repeat attacks.
						float animationTime = 1.2F;
						// Attack fish with specified properties and attack animation
						Bite ();
						// Delay is called for other npc to handle reaction time should happen latter in npc callback functions 
						Invoke ("SetFree", animationTime);

				}
		}

		/// <summary>
		/// Grabe attack method plays grab attack clip
		/// </summary>
		public void GrabAttack ()
		{
				if (!isAttack && !playerHealth.getDeathStatus () && !Variables.isDead) {
						float animationTime = 1.6F;
						// Attack fish with specified properties and attack animation
						Grab (playerMouth);
						// Delay is called for other npc to handle reaction time should happen latter in npc callback functions 
						Invoke ("SetFree", animationTime);
				}
		}
}
