using UnityEngine;

/// <summary>
/// A tropical fish wanders, and escapes faster while the whale is near. In range of the whale the trigger
/// button grabs; eaten, the fish counts down an animal-eating mission.
/// </summary>
public class TropicalController : NPCAlly
{
    private float escapeDistance = 15f;
    private bool isEaten;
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
            Variables.isEatableFishArea = true;
            eventHandler.ShowTriggerButton();
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.CompareTag("PlayerDetectionSphere"))
        {
            Variables.isEatableFishArea = false;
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
        Variables.isEatableFishArea = false;
        eventHandler.HideTriggerButton();
        UtilityFunctions.holdInMouth(NPCTransform, mouth);
        UtilityFunctions.countDownMission(Constants.LevelType.ANIMAL_EATING);
    }
}
