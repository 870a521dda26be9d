using UnityEngine;

/// <summary>
/// A tropical fish wanders, and escapes faster while the whale is near. In range of the whale the trigger
/// button grabs; eaten, the fish counts down an animal-eating mission.
/// </summary>
public class TropicalController : NPCAlly
{
    private float escapeDistance = 15f;
    private bool isEaten;
    private bool isNear;
    private EventHandler eventHandler;

    void Awake()
    {
        initializeComponents();
        setParameters(3.0f, 0.0f, 9.0f, 1.5f, 1.0f);
    }

    void Start()
    {
        getPlayer();
        eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    void FixedUpdate()
    {
        if (isEaten)
        {
            return;
        }
        if (Vector3.Distance(playerTransform.position, NPCTransform.position) < escapeDistance)
        {
            escapeTropical();
        }
        else
        {
            navigate_Tropical();
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("PlayerDetectionSphere"))
        {
            isNear = true;
            Variables.isEatableFishArea = true;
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
        Variables.isEatableFishArea = System.Array.Exists(FindObjectsOfType<TropicalController>(), prey => prey.isNear && !prey.isEaten);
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
        UtilityFunctions.countDownMission(Constants.LevelType.ANIMAL_EATING);
    }
}
