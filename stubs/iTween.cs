// Stand-in for iTween, a third-party tween library: RotateTo turns an object linearly over "time" seconds to
// the world Euler angles in "rotation", then sends the "oncomplete" message to that object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Vector3 from;
    Vector3 to;
    float duration;
    float elapsed;
    string onComplete;

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.eulerAngles;
        Vector3 rotation = (Vector3)args["rotation"];
        // each angle takes the shorter way round
        tween.to = new Vector3(tween.from.x + Mathf.DeltaAngle(tween.from.x, rotation.x),
                               tween.from.y + Mathf.DeltaAngle(tween.from.y, rotation.y),
                               tween.from.z + Mathf.DeltaAngle(tween.from.z, rotation.z));
        tween.duration = args.ContainsKey("time") ? (float)args["time"] : 1f;
        tween.onComplete = (string)args["oncomplete"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        transform.eulerAngles = from + (to - from) * t;
        if (t < 1f) return;
        Destroy(this);
        if (onComplete != null) gameObject.SendMessage(onComplete);
    }
}
