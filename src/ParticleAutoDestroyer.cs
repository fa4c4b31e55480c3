/*
 * Destroys this object on the first frame none of its particle systems is alive, including
 * children; with none at all, it goes at once.
 */
using UnityEngine;

public class ParticleAutoDestroyer : MonoBehaviour
{
    private ParticleSystem[] Particles;

    void Start()
    {
        Particles = GetComponentsInChildren<ParticleSystem>();
    }
    // Update is called once per frame
    void Update()
    {
        foreach (ParticleSystem particle in Particles)
        {
            if (particle.IsAlive())
                return;
        }

        Destroy(gameObject);
    }
}
