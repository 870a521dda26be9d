using UnityEngine;

/// <summary>
/// Draws an IMGUI minimap around the player, with targets found by a tag chosen from the current
/// level type.
/// </summary>
public class Radar : MonoBehaviour
{
    public Texture blipPlayer;        //this is the icon that'll show the location of the player
    public Texture blipFOV;        //this is the icon that'll show the anticipated FOV the player
    public Texture blipTargets;        //this is the icon that'll show the location of the targets
    public Texture radarBG;           //radar background
    public Transform centerObject;   //the center is the player to make the target always face it
    public float radarZoom;           //the zoom value for the entire radar
    GameObject[] targets;      //this will contain all the targets that we need to track
    bool isSearchOn;
    string targetTagFilter;
    public float radarXAdjustRatio;
    public float radarYAdjustRatio;
    //ALL THE VARIABLES AREA TO ADUST THE RELATIVE SIZE
    float radarX;
    float radarY;
    float radarUpdatedX;
    float radarUpdatedY;
    float screenWidth;      //to store the device's screen width
    float screenHeight;     //to store the device's screen height
    int originalBGLength;     // to store the original background length of the radar
    int originalBGHeight;        // to store the original background height of the radar
    float radarBGSize;      //this will manage how big the radar's size is going to be
    float radarBlipPos;     //this will manage the objects appearance	
    float radarBlipSize;        //this will manage the icons size	
    float radarUpdatedBlipSize;        //this will manage the icons size
    float playerBlipPos;        //this will manage the area where the player is	
    float playerBlipSize;       //this will manage the player's icon size
    float playerUpdatedBlipSize;        //this will manage the player's icon size
    float playerFOVBlipPosX;        //this will manage the area where the player is	
    float playerFOVBlipPosY;        //this will manage the area where the player is	
    float playerFOVBlipSize;        //this will manage the player's icon size

    //NORMALIZED RADAR VARIABLES
    //scale
    public float radarMaxDistance;      //this is the radius of the radar and in this script tells where to reposition the icons located farther away from the radar's range.
    float radarBoundaryDistance;        //a secondary radar for objects located relatively further
    Vector3 centerPos;          //this will serve as a temporary variable for center of the radar
    Vector3 extPos;         //this will serve as a temporary variable for the target to store
    float dist;         //distance between the center and target
    float dx;       //deltax
    float dz;       //delta z
    float deltay;       //to correct the angle for the blip
    float bX;       //x position of the blip
    float bY;		//y position of the blip	
    float bXBoundary;       //the x position of the blip	
    float bYBoundary;		//the y position of the blip	
    bool searchFlag;        //to determine what changes to make
    #region updates
    // Use this for initialization
    void Start()
    {
        //make the player as the center of the radar
        centerObject = GameObject.FindWithTag("Player").transform;
        //make the standard sizes
        radarBGSize = 3f;
        radarBlipSize = 45f;
        playerBlipSize = 9f;
        originalBGLength = 180;
        originalBGHeight = 183;
        playerBlipPos = 2.2f;
        radarBlipPos = 2.22f;
        playerFOVBlipPosX = 3f;
        playerFOVBlipPosY = 35f;
        playerFOVBlipSize = 20f;
        //detect the screen size
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        // Targets between radarMaxDistance and 1.25 times it are pinned to the radar edge; beyond
        // that they are not drawn.
        radarBoundaryDistance = radarMaxDistance * 1.25f;

        radarX = Screen.width - (Screen.width / radarXAdjustRatio);
        radarY = Screen.height / radarYAdjustRatio;
        radarUpdatedX = Screen.width / radarBGSize;
        radarUpdatedY = Screen.height / radarBGSize;
        radarUpdatedBlipSize = Screen.width / radarBlipSize;
        playerUpdatedBlipSize = (Screen.width / (radarBlipSize - playerBlipSize));

        #region ASSIGN TAG TO SEARCH FOR ON RADAR
        // If the level type matches none of these, the tag stays null and the tag search will
        // fail.
        if (Constants.currentLevelType.Equals(Constants.LevelType.HUMAN_KILLING))
        {
            targetTagFilter = "Human";
        }
        else if (Constants.currentLevelType.Equals(Constants.LevelType.ANIMAL_KILLING))
        {
            targetTagFilter = "Enemy";
        }
        else if (Constants.currentLevelType.Equals(Constants.LevelType.BOAT_DESTRUCTION))
        {
            targetTagFilter = "boat";
        }
        else if (Constants.currentLevelType.Equals(Constants.LevelType.ANIMAL_EATING))
        {
            targetTagFilter = "EatableAnimal";
        }
        #endregion ASSIGN TAG TO SEARCH FOR ON RADAR

        isSearchOn = false;
        SearchObjects(targetTagFilter);

    }
    void OnGUI()
    {
        //make a background box
        GUI.DrawTexture(new Rect(radarX, radarY, screenWidth / radarBGSize, screenHeight / radarBGSize), radarBG, ScaleMode.ScaleToFit);
        DrawBlip(centerObject.gameObject, blipPlayer);
        DrawBlip(centerObject.gameObject, blipFOV);
        DrawBlipsForTargets();
    }
    void LateUpdate()
    {
        if (isSearchOn)
        {
            SearchObjects(targetTagFilter);
        }
    }
    #endregion updates

    public void StartSearch(float searchTime)
    {
        isSearchOn = true;
        // Keeps refreshing targets every frame for one second longer than searchTime; otherwise
        // the list stays as found at Start.
        Invoke("StopSearch", searchTime + 1);
    }

    void StopSearch()
    {
        isSearchOn = false;
    }

    #region methods for enabling radar on the screen
    void SearchObjects(string tagName)
    {
        targets = GameObject.FindGameObjectsWithTag(tagName);
    }

    void DrawBlipsForTargets()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            DrawBlip(targets[i], blipTargets);
        }
    }
    void DrawBlip(GameObject go, Texture aTexture)
    {

        centerPos = centerObject.position;      //here's how we set the center to appear on the menu
        extPos = go.transform.position;      //here's how we set the target to look for the screen
        dist = Vector3.Distance(centerPos, extPos);      //get the distance between the two objects
        dx = centerPos.x - extPos.x;     //the delta x is equal to the center x value less the x value of the target
        dz = centerPos.z - extPos.z;     //the delta z is equal to the center z value less the z value of the target
        // Converts the heading to the target into degrees, offsets it by 270 and subtracts the
        // player's yaw so the radar rotates with the player.
        deltay = Mathf.Atan2(dx, dz) * 180 / Mathf.PI - 270 - centerObject.eulerAngles.y;    //correct the angle for our radar display to revolve in the middle
        bX = dist * Mathf.Cos(deltay * Mathf.Deg2Rad);     //plot the x position of the blip
        bY = dist * Mathf.Sin(deltay * Mathf.Deg2Rad);     //plot the y position of the blip
        bXBoundary = radarMaxDistance * Mathf.Cos(deltay * Mathf.Deg2Rad);     //plot the x position of the blip
        bYBoundary = radarMaxDistance * Mathf.Sin(deltay * Mathf.Deg2Rad);     //plot the y position of the blip
        // All offsets scale by screen height over the 183 pixel reference background height, times
        // radarZoom.
        bX = bX * radarZoom * (radarUpdatedY / originalBGHeight);     //update the x value to reflect the button's size with respect to radar's size
        bY = bY * radarZoom * (radarUpdatedY / originalBGHeight);     //update the y value to reflect hte button's size with respect to the radar's size
        bXBoundary = bXBoundary * (radarZoom) * (radarUpdatedY / originalBGHeight);     //update the x value to reflect the button's size with respect to radar's size
        bYBoundary = bYBoundary * (radarZoom) * (radarUpdatedY / originalBGHeight);     //update the y value to reflect hte button's size with respect to the radar's size


        //if the distance between the two objects is less than the radarMaxDistance then proceed normally
        if (dist <= radarMaxDistance)
        {
            //if the texture assigned for the blip is not the blipFOV or blipPlayer then shift it towards the positive x and y axis
            if (!aTexture.Equals(blipFOV) && !aTexture.Equals(blipPlayer))
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + bX, radarY + radarUpdatedY / radarBlipPos + bY, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
            }
            #region resize and reposition blips
            //if the texture assigned for the blip is the blipFOV then resize and reposition it to an anticipated location
            if (aTexture.Equals(blipFOV))
            {
                // FOV icon size is screen width over 20 minus 10.8, roughly width over 9.2.
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / playerFOVBlipPosX + bX, radarY + radarUpdatedY / playerFOVBlipPosY + bY, screenWidth / (playerFOVBlipSize - (playerBlipSize * 1.2f)), Screen.width / (playerFOVBlipSize - (playerBlipSize * 1.2f))), aTexture);
            }
            //if the texture assigned for the blip is the blipPlayer then make it resize and reposition it to be accurate
            if (aTexture.Equals(blipPlayer))
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / playerBlipPos + bX, radarY + radarUpdatedY / playerBlipPos + bY, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
            }
            #endregion resize and reposition blips
        }
        //if the distance between the two objects is greater than the radarMaxDistance but less than the radarBoundaryDistance then reposition them inside the set farthest location of the radar
        else if (dist > radarMaxDistance && dist < radarBoundaryDistance && !aTexture.Equals(blipFOV) && !aTexture.Equals(blipPlayer))
        {
            GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + bXBoundary, radarY + radarUpdatedY / radarBlipPos + bYBoundary, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
        }
    }
    #endregion methods for enabling radar on the screen

    public void Pause()
    {
        // Moves the radar far off screen instead of stopping OnGUI; Resume recomputes the position
        // from the current screen size.
        radarX = -1220;
        radarY = -1220;
    }

    public void Resume()
    {
        radarX = Screen.width - (Screen.width / radarXAdjustRatio);
        radarY = Screen.height / radarYAdjustRatio;
    }
}
