using UnityEngine;
using System;


/// <summary>
/// Shark controller class contains navigation and attack functionality for shark. Class inherits functionality from 
/// NPCEnemy class
/// </summary>
public class SharkController : NPCEnemy
{

		public bool isActive;
		private EnemyBO shark;
		private GameObject bloodEffect;
	
		
		// Use this for initialization
		void Awake ()
		{
				initializeComponents ();
				float amplitude = 2.0f;
				float amplitudeScale = 3.0F;
				setParameters (amplitude, amplitudeScale);
				float attackDuration = 4.0F;
				// Unlike the jelly fish, the shark gets a health of 5, so five 1-damage bites from
				// the player kill it.
				setAttackAttributes (4, attackDuration);
				setHealth (5);
				isActive = false;
				shark = new EnemyBO (EnemyBO.Enemies.Shark);
				shark.enemyPosition = NPCTransform.position;
				shark.enemyRotation = NPCTransform.rotation;
		}

		// Use this for initialization
		void Start ()
		{
				// Find event handler to show enemy health on collision with player
				eventHandler = GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ();
				// Load blood effect
				bloodEffect = (GameObject)Resources.Load ("Effects/BloodSpurt");

				getPlayer ();

		}
	
		// fixed update provides appropriate intervals for rapid function calls e.g, navigation and collision detection
		void FixedUpdate ()
		{
				// Check if player is near to shark
				if (isActive && !npcHealth.getDeathStatus()) {

						
						// Check if player is within attack region, call attack method
						if (Vector3.Distance (	playerTransform.position, NPCTransform.position) < 7.0F) {
								// Attacks are rate limited: a new attack starts only when
								// attackDuration (4 s) has passed since the last one, and the idle
								// animation returns after 1.5 s.
								if(Time.time > attackTimeStamp + attackDuration){
								attackTimeStamp = Time.time;
								deliverAttack ();
									// Reset attack back to idle state
									float deliveryDelay = 1.5f;
									Invoke ("ResetAttack", deliveryDelay);
							}
						}
						// check if player is within chasing intrval, call chase method
						else if (Vector3.Distance (playerTransform .position , NPCTransform.position) < 50.0F) {
			
								chasePlayer ();
			
						} else if (Vector3.Distance (playerTransform .position , NPCTransform.position) < 60.0F) {
						
								// Between 50 and 60 units the shark wanders instead of chasing;
								// beyond 60 it keeps its last state because no branch runs.
								navigate ();

								// The enemy health bar is hidden once the player has backed off to
								// wander range.
								if(Variables.isEnemyHealthBarShowing){
										eventHandler.hideEnemyHealthBar();
								}
			
						} 
				}
		

		}

		// Method to reset current attack back to idle animation
		void ResetAttack ()
		{
				NPCAnim.idleAnimation ();
		}

		// If shark is in detection region
		void OnTriggerEnter (Collider obj)
		{
				// Touching another Enemy-tagged collider clears the human-area flag and refreshes
				// the HUD button image.
				if (obj.CompareTag ("Enemy")) {
						Variables.isHumanArea = false;
						GameObject.FindWithTag ("Hud").GetComponent<EventHandler>().SetBtnImage ();

				}
		

				if (obj.CompareTag ("PlayerDetectionSphere")) {
						isActive = true;
						NPCAnim.turnOnAnimator ();
				}
		}



		// If player is ourt of detection region
		void OnTriggerExit (Collider obj)
		{
			
				if (obj.CompareTag ("PlayerDetectionSphere")) {
						isActive = false;
						NPCAnim.turnOffAnimator ();
				}
		}

		private void setActiveStatus (bool toggle)
		{
				isActive = toggle;
		}

		/// <summary>
		/// Implementation of hit method. Overriden from NPCEnemy class timely enemy management with attacks.
		/// </summary>
		/// <param name="damage">Damage.</param>
		public override void getHit (int damage)
		{

				// Hits on a dead shark are ignored, so the kill count and destroy are done only
				// once per shark.
				if (!npcHealth.getDeathStatus()) {
						
						// Reduce current health
						npcHealth.reduceHealth (damage);

						// Display health bar
						eventHandler.showEnemyHealthBar ();

						// Update health bar
						eventHandler.setEnemyHealth (npcHealth.getCurrentHealth (), npcHealth .getTotalHealth () );

						// Spawn blood on damage
						Instantiate (bloodEffect, NPCTransform .position + NPCTransform.forward, bloodEffect.transform .rotation);

						// Check death status of shark npc
						if (npcHealth.getDeathStatus()) {
								// Hide health bar after enemy dies
								eventHandler.hideEnemyHealthBar();
								// Death animation plays here; the object is removed 5 s later so
								// the animation can finish.
								NPCAnim.deathAnimation ();

								// Add kill count to total missions setup
								if (Constants.currentLevelType.Equals(Constants.LevelType.ANIMAL_KILLING)) {
										// In animal-killing levels each kill decrements the
										// remaining mission count, for example 3 remaining becomes
										// 2; at 0 or below the level completes.
										Variables.currentMissionCount--;
										Variables.killCount= Variables.currentMissionCount ;
										GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ().SetKillCount();

											if(Variables.currentMissionCount<=0){
												Variables.killCount=0;
											Camera.main.GetComponent<GameOverManager>().LevelComplete();
										}
								}

								float destroyDelay = 5.0F;
								if (NPCObject != null) {
										// Radar search restarts 0.2 s after the shark is destroyed
										// so the destroyed shark is no longer found.
										GameObject.FindWithTag ("Radar").GetComponent<Radar> ().StartSearch (destroyDelay+ 0.2F);
										Destroy (NPCObject, destroyDelay);
								}
								
						}

				}
				// The guide arrow is hidden on any hit, even a hit after death.
				if (NPCTransform.FindChild ("Arrow3D")) {
						NPCTransform.FindChild ("Arrow3D").gameObject.SetActive (false);
				} 
		}
}
