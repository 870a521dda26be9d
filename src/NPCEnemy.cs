using UnityEngine;

/// <summary>
/// Base for the enemies: health, attack on the player, chase, wander and a vertical drift.
/// </summary>
public class NPCEnemy : NPC
{
    protected PlayerHealth npcHealth;
    protected EventHandler eventHandler;
    protected float attackTimeStamp;
    protected float attackDuration;
    private int attackDamage;

    // the drift: amplitude sets how fast it sways, amplitudeScale how far each fixed step of game time goes
    private float amplitude;
    private float amplitudeScale;

    private float chaseSpeed = 8f;
    private float wanderSpeed = 4f;
    private float wanderTurnSpeed = 10f;
    private float turnSpeed = 5f;

    protected void setParameters(float amplitude, float amplitudeScale)
    {
        this.amplitude = amplitude;
        this.amplitudeScale = amplitudeScale;
    }

    protected void setAttackAttributes(int damage, float duration)
    {
        attackDamage = damage;
        attackDuration = duration;
    }

    protected void setHealth(int health)
    {
        npcHealth = new PlayerHealth(health);
    }

    /// <summary>
    /// The player takes the attack's damage and the blood overlay blinks.
    /// </summary>
    protected void deliverAttack()
    {
        if (eventHandler == null)
        {
            eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        }
        NPCAnim.attackAnimation();
        playerObject.GetComponent<PlayerController>().GetHit(attackDamage);
        eventHandler.blinkBloodyScreen();
    }

    protected void chasePlayer()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }
        UtilityFunctions.lookAtTarget(NPCTransform, playerTransform, turnSpeed);
        NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * chaseSpeed);
    }

    // wander: swim forward on a slow turn, swaying up and down
    override public void navigate()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }
        Vector3 sway = Vector3.up * (amplitudeScale * Mathf.Sin(Time.time * amplitude) * Time.deltaTime);
        NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * wanderSpeed + sway);
        NPCRigidbody.MoveRotation(NPCRigidbody.rotation * Quaternion.Euler(0, wanderTurnSpeed * Time.deltaTime, 0));
    }

    protected void verticalNavigation()
    {
        float steps = Time.deltaTime / Time.fixedDeltaTime;
        NPCTransform.Translate(0, amplitudeScale * Mathf.Sin(Time.time * amplitude) * steps, 0, Space.World);
    }

    virtual public void getHit(int damage)
    {
        if (npcHealth != null && !npcHealth.getDeathStatus())
        {
            npcHealth.reduceHealth(damage);
            if (npcHealth.getDeathStatus())
            {
                NPCAnim.deathAnimation();
            }
        }
    }
}
