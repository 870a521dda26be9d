/*
 * Once this object's ParticleSystem has no live particles, destroys the parent GameObject, and
 * this object with it.
 */
using UnityEngine;

public class DestroyChildParticles : MonoBehaviour {


    void LateUpdate()
    {

        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
