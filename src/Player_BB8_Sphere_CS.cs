/*
 * Empty marker component; Player_BB8_CS finds the sphere by this type.
 */
using UnityEngine;

public class Player_BB8_Sphere_CS : MonoBehaviour 
{
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}
}
