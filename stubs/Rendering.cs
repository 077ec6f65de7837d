// Stand-in for the Unity engine's rendering parts, its UI, Standard Assets' MotionBlur and the
// namespaces the scripts import (SceneManagement, EventSystems, DOTween's DG.Tweening): no picture is
// drawn; each keeps the state that the scripts set and read.
using System.Linq;

namespace UnityEngine
{
    public struct Material
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material { color = Color.white };
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera")?.GetComponent<Camera>();
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    // A namespace is seen from another assembly only where it holds a type.
    internal class Imported
    {
    }
}

namespace UnityEngine.EventSystems
{
    internal class Imported
    {
    }
}

namespace DG.Tweening
{
    internal class Imported
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : UnityEngine.MonoBehaviour
    {
    }
}
