using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test plays on a fresh copy of the example's scene, with the rolls fixed.
public abstract class SceneTest
{
    protected static readonly Vector3 Far = new Vector3(0, 0, -40);
    protected readonly GameController_CS game;

    protected SceneTest()
    {
        Engine.Clear();
        UnityEngine.Random.InitState(1);
        game = Scene.Build();
    }

    protected PlayerController_CS player => game.player;
    protected Rigidbody body => player.GetComponent<Rigidbody>();

    protected void Run(int frames, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
            Engine.Hold(key, true);
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        foreach (KeyCode key in keys)
            Engine.Hold(key, false);
    }

    protected void MoveTo(Vector3 position)
    {
        player.transform.position = position;
        body.velocity = Vector3.zero;
    }

    // Puts the car against the object for one frame, then a step back; the velocity right after the contact.
    protected Vector3 Touch(GameObject target, float gap)
    {
        MoveTo(target.transform.position - new Vector3(gap, 0, 0));
        Run(1);
        Vector3 velocity = body.velocity;
        MoveTo(target.transform.position - new Vector3(gap + 2, 0, 0));
        Run(1);
        return velocity;
    }

    // The object that the placeholder of that prefab was replaced by.
    protected static GameObject Placed(string prefab) => Object.FindObjectsOfType<ObjPlacer_CS>().First(p => p.objName == prefab).objReal;

    protected static GameObject Spawn(string prefab, Vector3 position)
    {
        GameObject obj = Pooling_CS.Instance.GetReusableObj(prefab);
        obj.transform.position = position;
        obj.SetActive(true);
        obj.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
        return obj;
    }

    protected static GameObject[] Near(string name, Vector3 at, float distance) =>
        Object.FindObjectsOfType<Transform>().Where(t => t.name == name && Vector3.Distance(t.position, at) < distance).Select(t => t.gameObject).ToArray();

    // Puts that mission in the first slot before the game starts, with another in the second.
    protected static void SetMission_1(int mission)
    {
        PlayerPrefs.SetInt("mission_1", mission);
        PlayerPrefs.SetInt("mission_2", mission == 5 ? 4 : 5);
    }

    protected static int Posted(string eventName) => AkSoundEngine.events.Count(e => e == eventName);

    protected static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
}
