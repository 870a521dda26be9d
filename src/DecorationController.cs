/*
 * Places a decoration prop in its home spot once unlocked. The unlock state is kept under the
 * object's name in UserPrefs.decorationPropsUnlockArray. In Start, a prop that is already unlocked
 * is moved into place and its "Sparkle" child hidden. Otherwise, the first contact with the player
 * shows a popup, moves the prop, records and saves the unlock, hides the sparkle and its
 * silhouette, and disables the component.
 */
using UnityEngine;

using eAdventure.Common;

public class DecorationController : MonoBehaviour
{
    public Transform positionInHome;

    void Start()
    {

        if ((bool)UserPrefs.decorationPropsUnlockArray[name])
        {
            transform.position = positionInHome.position;
            transform.rotation = positionInHome.rotation; 
            // Unity still sends trigger messages to a disabled MonoBehaviour, which is why
            // OnTriggerEnter also checks enabled.
            enabled = false;
            transform.FindChild("Sparkle").gameObject.SetActive(false);

            if(name.Equals("MermaidBed"))
            {
                setProps();
            }

        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag.Equals("Player") && enabled)
        {
            Instantiate(Resources.Load("uGUIMenus/DecorateHomePopup"));
            transform.position = positionInHome.position;
            transform.rotation = positionInHome.rotation;
         

            // The unlock is recorded before UserPrefs.Save, so the saved state includes it.
            UserPrefs.decorationPropsUnlockArray[name] = true;

            if (name.Equals("MermaidBed"))
            {
                // Runs setSleepFunctionalty by name 3 seconds later.
                Invoke("setSleepFunctionalty", 3f);
            }

            UserPrefs.Save();
            

            enabled = false;

            transform.FindChild("Sparkle").gameObject.SetActive(false);
            setProps();
        }

    }


	/// <summary>
	/// GameObject.Find only returns active objects. If the silhouette is missing or already hidden,
	/// Find gives null and SetActive throws. The names are case-sensitive, so "piano" must match
	/// exactly.
	/// </summary>
	void setProps(){
		if (name.Equals ("Mirror")) {
			GameObject.Find ("MirrorSilhoutte").SetActive (false);
		} else if (name.Equals ("piano")) {
			GameObject.Find ("PianoSilhoutte").SetActive (false);
		} else if (name.Equals ("linen_cabinet")) {
			GameObject.Find ("LinenCabinetSilhoutte").SetActive (false);
		} else if (name.Equals ("linen_cabinet1")) {
			GameObject.Find ("LinenCabinetSilhoutte1").SetActive (false);
		} else if (name.Equals ("Settee")) {
			GameObject.Find ("SetteeSilhoutte").SetActive (false);
		} else if (name.Equals ("MermaidBed")) {
			GameObject.Find ("MermaidBedSilhoutte").SetActive (false);
		} 
	}

    void setSleepFunctionalty()
    {

    }

   
}
