using UnityEngine;

/// <summary>
/// Animation hashes class holds all hashes for animation names.
/// Animation clips are accessed and substituted with respect to animation name hashes
/// </summary>
public class AnimationHashes
{
		public int isIdle;
		public int isLocomotion;
		public int isSurfaceLocomotion;
		public int isBiteAttack;
		public int isGrabAttack;
		public int isDeath;
		public int speed;


}

/// <summary>
/// Player animation class manages animation clips of player game object.
/// </summary>
public class PlayerAnimation
{
		private Animator playerAnim;
		public AnimationHashes animHashes;
		public PlayerAnimation (Animator animator)
		{
				playerAnim = animator;
		}

		// Returns current state boolean value
		public bool CurrentAnimationEquals (string animationState)
		{
				// Animation state is read from animator bool parameters, not from the playing
				// clip.
				return playerAnim.GetBool (animationState);
		}

		public float CurrentAnimationBlendEquals (string animationState)
		{
				return playerAnim.GetFloat (animationState);
		}

		/// <summary>
		/// Idle animation fornts the togle properties of animation parameters
		/// for animator
		/// </summary>
		public void IdleAnimation ()
		{
				// Each state setter clears the other state bools so only one is true at a time.
				playerAnim.SetBool ("IsIdle", true);
				playerAnim.SetBool ("IsLocomotion", false);
				playerAnim.SetBool ("IsSurfaceLocomotion", false);
				playerAnim.SetBool ("IsBiteAttack", false);
				playerAnim.SetBool ("IsGrabAttack", false);

		}

		/// <summary>
		/// Locomotion animation fornts the togle properties of animation parameters
		/// for animator
		/// </summary>
		public void LocomotionAnimation ()
		{
				playerAnim.SetBool ("IsIdle", false);
				playerAnim.SetBool ("IsLocomotion", true);
				playerAnim.SetBool ("IsSurfaceLocomotion", false);
				playerAnim.SetBool ("IsBiteAttack", false);
				playerAnim.SetBool ("IsGrabAttack", false);

		}

		/// <summary>
		/// Surface locomotion animation fornts the togle properties of animation parameters
		/// for animator
		/// </summary>
		public void SurfaceLocomotionAnimation ()
		{
				playerAnim.SetBool ("IsIdle", false);
				playerAnim.SetBool ("IsLocomotion", false);
				playerAnim.SetBool ("IsSurfaceLocomotion", true);
				playerAnim.SetBool ("IsBiteAttack", false);
				playerAnim.SetBool ("IsGrabAttack", false);
		}

		/// <summary>
		/// Sets locomotion speed of the player
		/// </summary>
		/// <param name="speed">Speed.</param>
		public void SetLocomotionSpeed (float speed)
		{
				playerAnim.SetFloat ("Speed", speed);
		}

		/// <summary>
		/// Bite attack animation fornts the togle properties of animation parameters
		/// for animator
		/// </summary>
		public void BiteAttackAnimation ()
		{
				playerAnim.SetBool ("IsIdle", false);
				playerAnim.SetBool ("IsLocomotion", false);
				playerAnim.SetBool ("IsSurfaceLocomotion", false);
				playerAnim.SetBool ("IsBiteAttack", true);
				playerAnim.SetBool ("IsGrabAttack", false);
		}

		/// <summary>
		/// Grab attack animation fornts the togle properties of animation parameters
		/// for animator
		/// </summary>
		public void GrabAttackAnimation ()
		{
				playerAnim.SetBool ("IsIdle", false);
				playerAnim.SetBool ("IsLocomotion", false);
				playerAnim.SetBool ("IsSurfaceLocomotion", false);
				playerAnim.SetBool ("IsBiteAttack", false);
				playerAnim.SetBool ("IsGrabAttack", true);

		}

		/// <summary>
		/// Death animation fornts the togle properties of animation parameters
		/// for animator
		/// </summary>
		public void DeathAnimation ()
		{
				playerAnim.SetBool ("IsIdle", false);
				playerAnim.SetBool ("IsLocomotion", false);
				playerAnim.SetBool ("IsSurfaceLocomotion", false);
				playerAnim.SetBool ("IsBiteAttack", false);
				playerAnim.SetBool ("IsGrabAttack", false);
				// IsDeath is never cleared by the other setters, so death persists once set.
				playerAnim.SetBool ("IsDeath", true);

		}
}
