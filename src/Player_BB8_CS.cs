/*
 * Spins the child sphere each frame by the parent Rigidbody's velocity times five.
 */
using UnityEngine;

public class Player_BB8_CS : MonoBehaviour 
{
    Transform sphere;
	void Start () 
    {
        sphere = GetComponentInChildren<Player_BB8_Sphere_CS>().transform;
	}
	
	void Update () 
    {
        sphere.Rotate(GetComponentInParent<Rigidbody>().velocity * 5.0f);
	}
}
