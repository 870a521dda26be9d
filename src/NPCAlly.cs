using UnityEngine;

/// <summary>
/// Companion movement: wander in a turning circle, loop through waypoints, run a fixed seven-point
/// scripted path, follow, flee or shout.
/// </summary>
public class NPCAlly : NPC
{
    public Transform[] wayPoints;//waypoints for the NPC to navigate through.
    protected int wayPointIndex;//holds the current waypoint position
    private float acceptableWayPointDistance;//holds the distance between the NPC and the waypoint for the waypoint to be considered as reached

    private float casualMoveSpeed;//speed at which the NPC moves during waypoint navigation
    private float followMoveSpeed;//speed at which the NPC moves wile following the player
    private float escapeMoveSpeed;//speed at which the NPC moves while escaping from the player
    protected float turnSpeed;//rotational speed of the NPC

    protected Vector3 turnAngle;
    protected Vector3 moveDirection;//stores the direction which the NPC should be moving in

    private bool isAnimatorPresent;

    private BoxCollider boxCollider;

    protected void setParameters(float casualSpeed, float followSpeed, float escapeSpeed, float turnSpeed, float WayPointDistance)//sets the parameters according to the requirement
    {
        casualMoveSpeed = casualSpeed;
        followMoveSpeed = followSpeed;
        escapeMoveSpeed = escapeSpeed;
        this.turnSpeed = turnSpeed;

        // Default wander turn is about the Y axis; normalized, so each step turns by turnSpeed
        // degrees.
        turnAngle.Set(0, 30, 0);

        wayPointIndex = 0;
        acceptableWayPointDistance = WayPointDistance;
    }

    #region navigation
    //Baseclass defined navigation algorithm
    override public void navigate()
    {
        if (isAnimatorPresent && !NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }

        NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
        // Turning a fixed amount every call makes the NPC circle rather than go straight.
        NPCRigidbody.MoveRotation(NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
    }

    public void navigate_Tropical()
    {
        NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
        NPCRigidbody.MoveRotation(NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
    }
    //End, Baseclass defined navigation algorithm

    //navigate through the given way points
    public void navigateThroughWayPoints()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }

        if (Vector3.Distance(NPCTransform.position, wayPoints[wayPointIndex].position) < acceptableWayPointDistance)//check whether the waypoint is reached
        {
            wayPointIndex++;//update to the next waypoint

            // Wraps to the first waypoint so the route loops forever.
            if (wayPointIndex >= wayPoints.Length)//reinitialize the waypoint is reached
            {
                wayPointIndex = 0;
            }
        }

        //look at that point
        UtilityFunctions.lookAtTarget(NPCTransform, wayPoints[wayPointIndex], turnSpeed);
        //always go forward with the direction the NPC is facing
        NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);

    }//End, navigate through the given way points

    public void navigateThroughWayPointsHuman()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }
        if (wayPointIndex >= wayPoints.Length || Vector3.Distance(NPCTransform.position, wayPoints[wayPointIndex].position) < acceptableWayPointDistance)//check whether the waypoint is reached
        {
            if(wayPointIndex>=wayPoints.Length)//if the waypoints has been reached then go to standing anim
            {
                NPCAnim.idleAnimation();
            }
            // Scripted path: point 4 starts running with a larger collider, 5 turns gravity on, 6
            // switches to shouting; the path needs at least seven waypoints.
            if (wayPointIndex == 4)// if the fourth(index=4) waypoint is reached, then use the run animation
            {
                NPCAnim.RunAnimation();
                NPCRigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;//to avoid the NPC from flying during the running, unfreeze the block (bug fix)

                //Update collider for running
                boxCollider = NPCObject.GetComponent<BoxCollider>();
                boxCollider.size = new Vector3(0.3526582f, 1.477912f, 0.2587835f);
                boxCollider.center = new Vector3(-0.01334254f, 0.8601815f, 0.02124728f);                
            }

            if (wayPointIndex == 5)
            {
                NPCRigidbody.useGravity = true;
            }

            if(wayPointIndex == 6)
            {
                //Update collider for shouting
                boxCollider.size = new Vector3(0.3526582f, 1.624282f, 0.3383709f);
                boxCollider.center = new Vector3(-0.009403763f, 0.7844067f, 0.06237832f);
                NPCAnim.shoutingAnimation();
            }

            wayPointIndex = Mathf.Min(wayPointIndex + 1, wayPoints.Length);//update to the next waypoint
        }

        // Movement stops once index 7 is reached.
        if (wayPointIndex < 7)
        {
            //look at that point
            UtilityFunctions.lookAtTarget(NPCTransform, wayPoints[wayPointIndex], turnSpeed);
            //always go forward with the direction the NPC is facing
            NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
        }
        
    }//End, navigate through the given way points

    //navigate through the given way points
    public void navigateBoats()
    {
        if (Vector3.Distance(NPCTransform.position, wayPoints[wayPointIndex].position) < acceptableWayPointDistance)//check whether the waypoint is reached
        {
            wayPointIndex++;//update to the next waypoint

            if (wayPointIndex >= wayPoints.Length)//reinitialize the waypoint is reached
            {
                wayPointIndex = 0;
            }
        }

        //look at that point
        UtilityFunctions.lookAtTarget(NPCTransform, wayPoints[wayPointIndex], turnSpeed);
        //always go forward with the direction the NPC is facing
        NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);

    }//End, navigate through the given way points

    public void followPlayer()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }

        UtilityFunctions.lookAtTarget(NPCTransform,playerTransform, turnSpeed);
        // Moves along the current facing after turning toward the player, so it closes in along a
        // curve.
        NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * followMoveSpeed);

    }//follow the player

    public void escapePlayer()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }

        // the NPC should move away from the player at a specified speed
        moveDirection = NPCTransform.position - playerTransform.position;
        moveDirection.Set(moveDirection.x, 0f, moveDirection.z);
        NPCRigidbody.MovePosition(NPCTransform.position + moveDirection.normalized * Time.deltaTime * escapeMoveSpeed);

    }//escape the player

    public void escapeTropical()
    {
        // A wider turn axis ratio does not change the turn rate because the angle is normalized;
        // only turnSpeed sets it.
        turnAngle.Set(0, 50, 0);
        NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * escapeMoveSpeed);
        NPCRigidbody.MoveRotation(NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
    }

    public void shout()
    {
        NPCAnim.shoutingAnimation();
    }

    public void useAnimator(bool toggle)
    {
        // navigate skips animation calls when this is false, but the other movement methods still
        // use the animator.
        isAnimatorPresent = toggle;
    }
    #endregion navigation
}
