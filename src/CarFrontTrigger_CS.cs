/*
 * A MonoBehaviour that checks whether a trigger it enters is tagged CrossTrigger.
 */
using UnityEngine;

public class CarFrontTrigger_CS : MonoBehaviour
{
    private Car_CS car;
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other) 
    {
        if(other.tag=="CrossTrigger")
        {

        }
    }
}
