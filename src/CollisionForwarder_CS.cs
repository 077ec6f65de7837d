using UnityEngine;

/// <summary>
/// On the object that holds the collider: hands its collisions and triggers up to the managers that
/// take them (MyOnCollisionEnter, MyOnTriggerEnter).
/// </summary>
public class CollisionForwarder_CS : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        SendMessageUpwards("MyOnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerEnter(Collider other)
    {
        SendMessageUpwards("MyOnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
    }
}
