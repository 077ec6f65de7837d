using UnityEngine;

/// <summary>
/// The game's one way to the Wwise sound engine.
/// </summary>
public class WwiseController_CS : MonoBehaviour
{
    public static WwiseController_CS Instance;

    void Awake()
    {
        Instance = this;
    }

    public void PostEvent(string eventNameRec, GameObject gameObjectRec)
    {
        AkSoundEngine.PostEvent(eventNameRec, gameObjectRec);
    }

    public void SetRTPCValue(string rtpcNameRec, float valueRec, GameObject gameObjectRec)
    {
        AkSoundEngine.SetRTPCValue(rtpcNameRec, valueRec, gameObjectRec);
    }
}
