/*
 * Pooled pickup. ResetObj restores the visible child and schedules a return to Pooling_CS after a
 * random 5 to 8 s. A player contact through either public handler hides the child, plays the
 * particles and posts the collect sound, and brokenFlag blocks repeats until the next reset.
 */
using UnityEngine;
using DG.Tweening;

public class PowerupManager_CS : MonoBehaviour 
{
    public GameObject childObj;
    public ParticleSystem particles;

    bool brokenFlag;

    float scaleOriginal;

    string soundName = "coin_collect";

	// Use this for initialization
	void Start () 
    {
        scaleOriginal = childObj.transform.localScale.x;
	}
	
    public void ResetObj()
    {
        particles.Stop();
        childObj.SetActive(true);
        childObj.transform.localPosition = Vector3.zero;
        childObj.transform.localRotation = Quaternion.identity;

        // Zero means Start has not yet recorded the scale, so the current scale is captured
        // instead of being overwritten with zero.
        if (scaleOriginal == 0.0f)
        {
            scaleOriginal = childObj.transform.localScale.x;
        }
        else
        {
            childObj.transform.localScale = new Vector3(scaleOriginal, scaleOriginal, scaleOriginal);
        }

        brokenFlag = false;

        if (IsInvoking("AutoRemoveObj") == true)
        {
            CancelInvoke("AutoRemoveObj");
        }

        // Any earlier schedule is cancelled first, so only one pending return exists per reset.
        Invoke("AutoRemoveObj", Random.Range(5.0f, 8.0f));

        if (IsInvoking("AnimationEnd") == true)
        {
            CancelInvoke("AnimationEnd");
        }
    }

    void AutoRemoveObj()
    {
        Pooling_CS.Instance.PushReusableObj(this.gameObject);
    }

    public void MyOnCollisionEnter(Collision collision)
    {
        // Tag and brokenFlag together make pickup fire once per reset.
        if (collision.collider.tag == "Player" && brokenFlag == false)
        {
            childObj.SetActive(false);
            brokenFlag = true;
            particles.Play();
            WwiseController_CS.Instance.PostEvent(soundName, this.gameObject);
        }
    }

    public void MyOnTriggerEnter(Collider collision)
    {

        if (collision.tag == "Player" && brokenFlag == false)
        {
            childObj.SetActive(false); 
            brokenFlag = true;
            particles.Play();
            WwiseController_CS.Instance.PostEvent(soundName, this.gameObject);
        }
    }

    void AnimationEnd()
    {
        // Moves the child to the world origin, restores its scale and hides it; ResetObj cancels
        // any pending call.
        childObj.transform.position = Vector3.zero;
        childObj.transform.localScale = new Vector3(scaleOriginal, scaleOriginal, scaleOriginal);
        childObj.SetActive(false);
    }
}
