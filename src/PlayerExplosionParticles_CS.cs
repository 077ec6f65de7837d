/*
 * Plays two death-explosion particle systems, posting the kill sound only when the first is not
 * already playing; SetScale resizes only the first system's transform.
 */
using UnityEngine;

public class PlayerExplosionParticles_CS : MonoBehaviour 
{
    public ParticleSystem particles_1;
    public ParticleSystem particles_2;

    void Start()
    {
    }

    public void SetScale(float scaleRec)
    {
        particles_1.transform.localScale = new Vector3(scaleRec, scaleRec, scaleRec);
    }

    public void StartParticles()
    {
        if (particles_1.isPlaying == false)
        {
            WwiseController_CS.Instance.PostEvent("player_kill", this.gameObject);
            particles_1.Play();
            particles_2.Play();
        }
    }
}
