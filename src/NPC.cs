/*
 * Base class for NPC behaviours. It caches the NPC's own GameObject, transform and rigidbody, an
 * NPCAnimation wrapper, and the player found by tag. Subclasses call initializeComponents or
 * initializeBoatsComponents, and then getPlayer, before moving the NPC. The boats variant never
 * creates NPCAnim, so getNPCAnimation returns null for it. navigate is an empty hook for
 * subclasses to override.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    protected GameObject NPCObject;
    protected Transform NPCTransform;
    protected Rigidbody NPCRigidbody;

    protected NPCAnimation NPCAnim;

    protected GameObject playerObject;
    protected Transform playerTransform;

    #region navigation
    //navigation
    virtual public void navigate() { }
    #endregion navigation

    //initializations
    protected void initializeComponents()
    {
        NPCObject = gameObject;
        NPCTransform = transform;
        NPCRigidbody = GetComponent<Rigidbody>();

        NPCAnim = new NPCAnimation(GetComponent<Animator>());
    }//initializes all the required components

    protected void initializeBoatsComponents()
    {
        NPCObject = gameObject;
        NPCTransform = transform;
        NPCRigidbody = GetComponent<Rigidbody>();
    }//initializes all the required components

    protected void getPlayer()
    {
        // Needs an object tagged Player to exist when this is called.
        playerObject = GameObject.FindWithTag("Player");
        playerTransform = playerObject.transform;
    }//gets the player

    #region getters and setters
    //getters and setters

    //animation
    public NPCAnimation getNPCAnimation()
    {
        return NPCAnim;
    }
    #endregion getters and setters
}
