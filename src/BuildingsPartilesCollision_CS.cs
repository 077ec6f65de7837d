/*
 * Plays two particle systems and a sound event as a one-shot effect, then after 1.5 seconds
 * deactivates itself, unparents and returns to the pool. Set starts each use.
 */
using UnityEngine;

public class BuildingsPartilesCollision_CS : MonoBehaviour
{
    public ParticleSystem particles_1;
    public ParticleSystem particles_2;
    /// <summary>
    /// Event posted by Set; it keeps this initial value unless SetSoundName is called first.
    /// </summary>
    private string soundExplosionName="deafult";
    // Use this for initialization
    void Start()
    {
    
    }

    public void SetSoundName(string soundExplosionNameRec)
    {
        soundExplosionName=soundExplosionNameRec;
    }

    public void Set()
    {
        particles_1.Play();
        particles_2.Play();

        Invoke("ResetLocal",1.5f);

        WwiseController_CS.Instance.PostEvent(soundExplosionName,gameObject);
    }

    public void ResetLocal()
    {
          gameObject.SetActive(false);
          transform.parent=null;

          Pooling_CS.Instance.PushReusableObj(gameObject);
    }
}
