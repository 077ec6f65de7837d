/*
 * Swaps between two child models of a car. A counter advances each frame, and when it reaches 0.2
 * a ray from the main camera toward the car is cast. If the first collider hit is tagged Building,
 * the alternative model is shown instead of the normal one.
 */
using UnityEngine;

public class PlayerCar_CS : MonoBehaviour
{
    public GameObject model;
    public GameObject modelShape;
    float timeToChangeModel = 0.2f;
    float counter;
    float speed;
    Transform cameraTransform;

	void Start () 
    {
          
	}
	
	void Update () 
    {
        // The fixed 0.007 per frame sets a minimum rate: with speed at zero the check runs about
        // every 29 frames (0.2 / 0.007). With deltaTime 0.02 and speed 10 the counter gains 0.027
        // per frame, so it runs about every 8 frames.
        counter += Time.deltaTime * speed * 0.1f + 0.007f;
        if (counter >= timeToChangeModel)
        {
            counter = 0.0f;
            if (NeedShape() == false) 
            {
                model.SetActive(true);
                modelShape.SetActive(false);
            } 
            else 
            {
                model.SetActive(false);
                modelShape.SetActive(true);
            }
        }
	}

    /// <summary>
    /// The camera transform is looked up lazily and cached. The method returns false when there is
    /// no main camera, when the ray hits nothing within 1,000,000 units, or when the hit is not
    /// tagged Building.
    /// </summary>
    bool NeedShape()
    {
        if (cameraTransform == null && Camera.main != null)
        {
            cameraTransform = Camera.main.transform;
        }

        if (cameraTransform != null)
        {
            Vector3 heading = (transform.position - cameraTransform.position).normalized;
            RaycastHit hitcast;

            if (Physics.Raycast(cameraTransform.position, heading, out hitcast, 1000000.0f))
            {
                if (hitcast.collider.gameObject.tag == "Building")
                {
                    return true;
                } 
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

    }

}
