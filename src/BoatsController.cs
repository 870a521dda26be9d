using UnityEngine;

/// <summary>
/// A boat follows its route through the waypoints. Three bites sink it, which counts down a boat
/// destruction mission; the wreck is removed 5 seconds later.
/// </summary>
public class BoatsController : NPCAlly
{
    private PlayerHealth boatHealth;
    private bool isSunk;
    private float sinkSpeed = 2f;

    void Awake()
    {
        initializeBoatsComponents();
        setParameters(5.0f, 0.0f, 0.0f, 1.0f, 3.0f);
        boatHealth = new PlayerHealth(3);
    }

    void FixedUpdate()
    {
        if (!isSunk)
        {
            navigateBoats();
        }
        else
        {
            NPCTransform.Translate(0, -sinkSpeed * Time.deltaTime, 0, Space.World);
        }
    }

    public void GetHit()
    {
        if (isSunk)
        {
            return;
        }
        boatHealth.reduceHealth(1);
        if (boatHealth.getDeathStatus())
        {
            isSunk = true;
            UtilityFunctions.countDownMission(Constants.LevelType.BOAT_DESTRUCTION);
            UtilityFunctions.removeLater(gameObject, 5f);
        }
    }
}
