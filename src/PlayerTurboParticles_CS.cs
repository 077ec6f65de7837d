/*
 * Switches up to four turbo particle systems on and off as PlayerController_CS detects turbo
 * changes. The first system is required; the others may be left empty and are skipped when null.
 * Each system is only started when idle and stopped when playing, so repeated calls change
 * nothing.
 */
using UnityEngine;

public class PlayerTurboParticles_CS : MonoBehaviour 
{
    public ParticleSystem particles;
    public ParticleSystem particles_2;
    public ParticleSystem particles_3;
    public ParticleSystem particles_4;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SetTurboOn()
    {
        if (particles.isPlaying == false)
        {
            particles.Play();
        }

        if (particles_2 != null && particles_2.isPlaying == false)
        {
            particles_2.Play();
        }

        if (particles_3 != null && particles_3.isPlaying == false)
        {
            particles_3.Play();
        }
        if (particles_4 != null && particles_4.isPlaying == false)
        {
            particles_4.Play();
        }
    }

    public void SetTurboOff()
    {
        if (particles.isPlaying == true)
        {
            particles.Stop();
        }

        if (particles_2 != null && particles_2.isPlaying == true)
        {
            particles_2.Stop();
        }

        if (particles_3 != null && particles_3.isPlaying == true)
        {
            particles_3.Stop();
        }

        if (particles_4 != null && particles_4.isPlaying == true)
        {
            particles_4.Stop();
        }
    }
}
