using UnityEngine;

/// <summary>
/// Predetory NPC health class manages health bar of player during and after intersection with 
/// Enemies, preys.
/// </summary>
public class PlayerHealth
{
 
		private int currentHealth;
		private int totalhealth;
		private bool isDead;

		// Initialise current and total health on start of level
		public PlayerHealth (int totalhealth)
		{
				this.totalhealth = totalhealth;
				currentHealth = totalhealth;
				isDead = false;
		}

		// Returns total health of perdetot NPC
		public int getTotalHealth ()
		{
				return totalhealth;
		}

		// Returns current health of perdetotr NPC
		public int getCurrentHealth ()
		{
				return currentHealth;
		}

		public void setCurrentHealth (int health)
		{
				currentHealth = health;
		}

		// Reduce health on collision with enemy or other player
		public void reduceHealth (int healthDecrement)
		{
				if (currentHealth > 0) {
						// Health can drop below zero on a large hit; later hits are ignored once
						// it reaches 0 or less.
						currentHealth = currentHealth - healthDecrement;
						isDead = checkDeathStatus ();
				} 
		}


		// Regenerate health of player
		public void regenerateHealth() {
				if (currentHealth < totalhealth) {
						currentHealth ++;
				}
		}

		// Get Death status of player
		public bool getDeathStatus ()
		{
				return isDead;
		}

		// Set death staus of player
		private bool checkDeathStatus ()
		{
		
				if (currentHealth <= 0) {
						// Fish is dead
						return true;
				} 
			
				return false;
		}
}
