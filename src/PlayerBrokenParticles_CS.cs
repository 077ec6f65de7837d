/*
 * Starts and stops three particle systems together for the broken-turbo effect; only the first
 * system's playing state is checked, so repeated Start or Stop calls do nothing.
 */
using UnityEngine;

public class PlayerBrokenParticles_CS : MonoBehaviour
{

    public ParticleSystem particles;
    public ParticleSystem explosion_1;
    public ParticleSystem explosion_2;

    void Start()
    {
    }

    public void StartParticles()
    {
        if (particles.isPlaying == false)
        {
            particles.Play();
            explosion_1.Play();
            explosion_2.Play();
        }
    }

    public void StopParticles()
    {
        if (particles.isPlaying == true)
        {
            particles.Stop();
            explosion_1.Stop();
            explosion_2.Stop();
        }
    }
}
