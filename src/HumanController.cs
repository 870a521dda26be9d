using UnityEngine;

/// <summary>
/// A human walks its scripted path through the waypoints. While the whale is near, the trigger button
/// grabs; eaten, the human counts down a human-killing mission.
/// </summary>
public class HumanController : NPCAlly
{
    private bool isEaten;
    private bool isNear;
    private EventHandler eventHandler;

    void Awake()
    {
        initializeComponents();
        setParameters(2.0f, 4.0f, 5.0f, 3.0f, 1.0f);
    }

    void Start()
    {
        getPlayer();
        eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    void FixedUpdate()
    {
        if (!isEaten)
        {
            navigateThroughWayPointsHuman();
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("PlayerDetectionSphere"))
        {
            isNear = true;
            Variables.isHumanArea = true;
            eventHandler.ShowTriggerButton();
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.CompareTag("PlayerDetectionSphere"))
        {
            isNear = false;
            leaveArea();
        }
    }

    // the area and the trigger button stay while other prey is still near the whale
    void leaveArea()
    {
        Variables.isHumanArea = System.Array.Exists(FindObjectsOfType<HumanController>(), prey => prey.isNear && !prey.isEaten);
        if (!Variables.isHumanArea && !Variables.isEatableFishArea)
        {
            eventHandler.HideTriggerButton();
        }
    }

    public void GetEaten(Transform mouth)
    {
        if (isEaten)
        {
            return;
        }
        isEaten = true;
        leaveArea();
        UtilityFunctions.holdInMouth(NPCTransform, mouth);
        UtilityFunctions.countDownMission(Constants.LevelType.HUMAN_KILLING);
    }
}
