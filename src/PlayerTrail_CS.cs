using UnityEngine;

public class PlayerTrail_CS : MonoBehaviour 
{
    public ParticleSystem trail;

    void Start()
    {
		
    }

    /// <summary>
    /// The trail plays only while the trigger touches terrain and stops on any other collider or
    /// when it leaves the terrain.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        if (collision.tag == "Terrain")
        {
            if (trail.isPlaying == false)
            {
                trail.Play();
            }
        } 
        else
        {
            if (trail.isPlaying == true)
            {
                trail.Stop();
            }
        }
    }

    void OnTriggerExit(Collider collision)
    {
        if (collision.tag == "Terrain")
        {
            trail.Stop();
        }
    }
}
