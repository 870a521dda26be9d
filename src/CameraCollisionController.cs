/*
 * Blends the camera body between its starting local pose and the pose of cameraBodyUpTranform when
 * it enters or leaves a "Terrain" trigger. The shared lerpPercentage records how far along the
 * blend is, from 0 to 100. Entering runs a coroutine that raises it toward 100, and leaving runs
 * one that lowers it toward 0. Each side stops the other first, so a blend reverses from wherever
 * it stands instead of jumping. Only the local position and the X rotation are blended; the Y and
 * Z rotation are kept as they are.
 */
using UnityEngine;
using System.Collections;

using eAdventure.Common;

public class CameraCollisionController : MonoBehaviour {
    /// <summary>
    /// Captured once in Awake, so the base pose is the camera body's local pose when it loads.
    /// </summary>
    Vector3 cameraOriginalPosition;
    Vector3 cameraOriginalRotation;

    public Transform cameraBodyTransform;
    public Transform cameraBodyUpTranform;
    public Transform cameraBodyCloseUpTransform;

    Transform playerTransform;
    /// <summary>
    /// Percentage points per second. Example: a step with a deltaTime of 0.02 advances the blend by
    /// 6 points, so about 17 steps cover 0 to 100.
    /// </summary>
    int cameraSwitchSpeed;
    float positionX;
    float positionChangeX;
    float positionY;
    float positionChangeY;
    float positionZ;
    float positionChangeZ;
    float rotationX;
    float rotationChangeX;
    /// <summary>
    /// The final step can overshoot past 100 or below 0. Mathf.Lerp clamps its t to the range 0 to
    /// 1, so the pose lands exactly on the end, but the overshot value is where the reverse blend
    /// starts.
    /// </summary>
    float lerpPercentage;
    void Awake()
    {
        cameraOriginalPosition = cameraBodyTransform.localPosition;
        cameraOriginalRotation = cameraBodyTransform.localEulerAngles;
        cameraSwitchSpeed = 300;
        lerpPercentage = 0;
    }

    IEnumerator OnCollisionCameraSwitch()
    {
        while (lerpPercentage < 100)
        {
            lerpPercentage += Time.deltaTime * cameraSwitchSpeed;
            positionX = Mathf.Lerp(cameraOriginalPosition.x, cameraOriginalPosition.x + positionChangeX, lerpPercentage / 100);
            positionY = Mathf.Lerp(cameraOriginalPosition.y, cameraOriginalPosition.y + positionChangeY, lerpPercentage / 100);
            positionZ = Mathf.Lerp(cameraOriginalPosition.z, cameraOriginalPosition.z + positionChangeZ, lerpPercentage / 100);
            rotationX = Mathf.Lerp(cameraOriginalRotation.x, cameraOriginalRotation.x + rotationChangeX, lerpPercentage / 100);
            cameraBodyTransform.localPosition = new Vector3(positionX, positionY, positionZ);
            cameraBodyTransform.localEulerAngles = new Vector3(rotationX, cameraBodyTransform.localEulerAngles.y, cameraBodyTransform.localEulerAngles.z);
            // Waiting for the fixed update places each step on the physics step rather than on the
            // render frame.
            yield return new WaitForFixedUpdate();
        }

    }

    IEnumerator OnNoCollisionCameraSwitch()
    {

        // Runs until the blend is back at the original pose, when lerpPercentage is 0 or less.
        while (lerpPercentage > 0)
        {
            lerpPercentage -= Time.deltaTime * cameraSwitchSpeed;
            positionX = Mathf.Lerp(cameraOriginalPosition.x, cameraOriginalPosition.x + positionChangeX, lerpPercentage / 100);
            positionY = Mathf.Lerp(cameraOriginalPosition.y, cameraOriginalPosition.y + positionChangeY, lerpPercentage / 100);
            positionZ = Mathf.Lerp(cameraOriginalPosition.z, cameraOriginalPosition.z + positionChangeZ, lerpPercentage / 100);
            rotationX = Mathf.Lerp(cameraOriginalRotation.x, cameraOriginalRotation.x + rotationChangeX, lerpPercentage / 100);
            cameraBodyTransform.localPosition = new Vector3(positionX, positionY, positionZ);
            cameraBodyTransform.localEulerAngles = new Vector3(rotationX, cameraBodyTransform.localEulerAngles.y, cameraBodyTransform.localEulerAngles.z);
            yield return new WaitForFixedUpdate();
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        
        if (obj.CompareTag("Terrain"))
        {
            // The offsets are taken from cameraBodyUpTranform on every entry, so moving that
            // transform at runtime changes the raised pose.
            positionChangeX = cameraBodyUpTranform.localPosition.x - cameraOriginalPosition.x;
            positionChangeY = cameraBodyUpTranform.localPosition.y - cameraOriginalPosition.y;
            positionChangeZ = cameraBodyUpTranform.localPosition.z - cameraOriginalPosition.z;
            rotationChangeX = cameraBodyUpTranform.localEulerAngles.x - cameraOriginalRotation.x;
            // Stops a return blend that may still be running, so the two coroutines don't fight
            // over lerpPercentage.
            StopAllCoroutines();
            StartCoroutine(OnCollisionCameraSwitch());
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.CompareTag("Terrain"))
        {
            // The same offsets as on entry, so the way back retraces the way up.
            positionChangeX = cameraBodyUpTranform.localPosition.x - cameraOriginalPosition.x;
            positionChangeY = cameraBodyUpTranform.localPosition.y - cameraOriginalPosition.y;
            positionChangeZ = cameraBodyUpTranform.localPosition.z - cameraOriginalPosition.z;
            rotationChangeX = cameraBodyUpTranform.localEulerAngles.x - cameraOriginalRotation.x;
            // The blend still running in the other direction stops first.
            StopAllCoroutines();
            StartCoroutine(OnNoCollisionCameraSwitch());
        }
    }
}
