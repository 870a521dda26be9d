/*
 * Destroys its own GameObject as soon as its ParticleSystem has no live particles left.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour {

    void LateUpdate()
    {

        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
