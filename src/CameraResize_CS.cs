using UnityEngine;

/// <summary>
/// Setting resize only clears the flag on the next frame; it has no other effect.
/// </summary>
public class CameraResize_CS : MonoBehaviour 
{
    public bool resize;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(resize)
        {
            resize = false;
        }
    }
}
