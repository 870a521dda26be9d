/*
 * Switches between an above-water and an underwater look by comparing this object's height with
 * underwaterLevel every frame. Below it, the first two children's particle systems play, and the
 * fog, skybox and camera background are changed. Above it, the particles stop and are cleared, and
 * the defaults captured in Start are put back. isUnderWaterFog makes the render changes happen
 * only when the side changes, not every frame.
 */
using UnityEngine;

public class UnderWater : MonoBehaviour
{

    public int underwaterLevel = 0;
  
    bool underSurface;

    ParticleSystem underWaterBubbles;
    ParticleSystem underWaterSpecs;

    Transform cameraTransform;

    bool defaultFog;
    Color defaultFogColor;
    float defaultFogDensity;
    Material defaultSkybox;
    /// <summary>
    /// noSkybox is not assigned anywhere here, so underwater the skybox is set to null.
    /// </summary>
    Material noSkybox;
    Color underWaterFog;
    Color defaultBackgroundColor;
    bool isUnderWaterFog;

    void Start()
    {
        underWaterBubbles = transform.GetChild(0).GetComponent<ParticleSystem>();
        underWaterSpecs = transform.GetChild(1).GetComponent<ParticleSystem>();

        underWaterFog = new Color(0.043f, 0.192f, 0.267f, 1f);
        defaultFog = RenderSettings.fog;
        defaultFogColor = RenderSettings.fogColor;
        // The scene's fog colour is saved on the line before this overwrite, so leaving the water
        // restores the original.
        RenderSettings.fogColor = underWaterFog;
        defaultFogDensity = RenderSettings.fogDensity;
        defaultSkybox = RenderSettings.skybox;
        defaultBackgroundColor = Camera.main.backgroundColor;
        // The height tested is that of this object.
        cameraTransform = transform;
        isUnderWaterFog = false;
    }
    void LateUpdate()
    {

        // Example: with an underwaterLevel of 0, a height of -0.5 takes the underwater branch.
        if (cameraTransform.position.y < underwaterLevel)
        {
            // Both systems start together, based on whether the bubbles alone are playing.
            if (!underWaterBubbles.isPlaying)
            {
                underWaterBubbles.Play();
                underWaterSpecs.Play();
            }
            if(!isUnderWaterFog)
            {
                isUnderWaterFog = true;
            RenderSettings.fog = true;
            RenderSettings.fogColor = underWaterFog;
            RenderSettings.fogDensity = 0.005f;
            RenderSettings.skybox = noSkybox;
            Camera.main.backgroundColor = underWaterFog;
            }
        }
        else
        {

            // Stop followed by Clear removes the particles already out, so none linger above the
            // surface.
            if (!underWaterBubbles.isStopped)
            {
                underWaterBubbles.Stop();
                underWaterBubbles.Clear();
                underWaterSpecs.Stop();
                underWaterSpecs.Clear();
            }
            if (isUnderWaterFog)
            {
                isUnderWaterFog = false;
                RenderSettings.fog = defaultFog;
                RenderSettings.fogColor = defaultFogColor;
                RenderSettings.fogDensity = defaultFogDensity;
                RenderSettings.skybox = defaultSkybox;
                Camera.main.backgroundColor = defaultBackgroundColor;
            }
        }
        
    }
}
