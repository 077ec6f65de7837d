using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive objects under their names for reuse and copies a prefab from Resources when none is
/// free.
/// </summary>
public class Pooling_CS : MonoBehaviour
{
    public static Pooling_CS Instance;

    Dictionary<string, List<GameObject>> reusableObjs = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetReusableObj(string objNameRec)
    {
        List<GameObject> objs;
        if (reusableObjs.TryGetValue(objNameRec, out objs))
        {
            for (int i = 0; i < objs.Count; i++)
            {
                GameObject obj = objs[i];
                // An object pushed back but shown again by its placer is not free.
                if (obj != null && !obj.activeSelf)
                {
                    objs.RemoveAt(i);
                    return obj;
                }
            }
        }

        return GetAnObj(objNameRec);
    }

    public void PushReusableObj(GameObject objRec)
    {
        objRec.SetActive(false);

        List<GameObject> objs;
        if (!reusableObjs.TryGetValue(objRec.name, out objs))
        {
            objs = new List<GameObject>();
            reusableObjs[objRec.name] = objs;
        }

        if (!objs.Contains(objRec))
            objs.Add(objRec);
    }

    /// <summary>
    /// A fresh inactive copy of the prefab, or null where there is none.
    /// </summary>
    public GameObject GetAnObj(string objNameRec)
    {
        GameObject prefab = Resources.Load(objNameRec) as GameObject;
        if (prefab == null)
            return null;

        GameObject obj = Instantiate(prefab);
        obj.name = objNameRec;
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// Plays a pooled one-shot effect where placeRec stands, beside it in the hierarchy.
    /// </summary>
    public void SpawnParticles(string particlesNameRec, Transform placeRec)
    {
        GameObject particle = GetReusableObj(particlesNameRec);
        particle.transform.position = placeRec.position;
        particle.transform.localRotation = Quaternion.identity;
        particle.transform.parent = placeRec.parent;

        BuildingsPartilesCollision_CS partilesCollisions_CS = particle.GetComponent<BuildingsPartilesCollision_CS>();

        particle.SetActive(true);
        partilesCollisions_CS.Set();
    }
}
