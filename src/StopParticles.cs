/*
 * Stops its ParticleSystem 3 seconds after Awake, through an Invoke of stopParticles by name.
 */
using UnityEngine;

public class StopParticles : MonoBehaviour {

    const float stopTime = 3.0f;
    ParticleSystem successEffect;
    void Awake()
    {
        successEffect = GetComponent<ParticleSystem>();
        Invoke("stopParticles", stopTime); 
    }

    void stopParticles()
    {
        successEffect.Stop();
    }
}
