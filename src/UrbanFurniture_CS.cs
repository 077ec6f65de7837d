using UnityEngine;

public class UrbanFurniture_CS : MonoBehaviour
{
    /// <summary>
    /// Brings a pooled object to rest before it is reused.
    /// </summary>
    public void ResetObj()
    {
        Rigidbody rigidBody = GetComponent<Rigidbody>();
        rigidBody.velocity = Vector3.zero;
        rigidBody.angularVelocity = Vector3.zero;
    }
}
