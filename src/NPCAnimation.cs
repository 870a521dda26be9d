using UnityEngine;

/// <summary>
/// NPC animation class switches the animator's state bools, one state at a time, like PlayerAnimation;
/// as there, death is never cleared.
/// </summary>
public class NPCAnimation
{
    static readonly string[] states = { "IsIdle", "IsLocomotion", "IsRun", "IsShouting", "IsAttack" };

    private Animator npcAnim;

    public NPCAnimation(Animator animator)
    {
        npcAnim = animator;
    }

    public bool currentAnimationEquals(string animationState)
    {
        return npcAnim.GetBool(animationState);
    }

    public void idleAnimation() { setState("IsIdle"); }

    public void locomotionAnimation() { setState("IsLocomotion"); }

    public void RunAnimation() { setState("IsRun"); }

    public void shoutingAnimation() { setState("IsShouting"); }

    public void attackAnimation() { setState("IsAttack"); }

    public void deathAnimation()
    {
        setState("IsDeath");
        npcAnim.SetBool("IsDeath", true);
    }

    public void turnOnAnimator() { npcAnim.enabled = true; }

    public void turnOffAnimator() { npcAnim.enabled = false; }

    void setState(string state)
    {
        foreach (string s in states)
        {
            npcAnim.SetBool(s, s == state);
        }
    }
}
