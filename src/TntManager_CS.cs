using UnityEngine;

/// <summary>
/// TNT on the truck and on the box: the first hit explodes it and breaks the buildings around it,
/// with no drops.
/// </summary>
public class TntManager_CS : MonoBehaviour
{
    public float explosionRadius = 3.0f;

    bool exploded;

    public void MyOnCollisionEnter(Collision collision)
    {
        if (!exploded)
        {
            exploded = true;

            Pooling_CS.Instance.SpawnParticles("Enemies/EnemyParticlesExplosion_1", transform);

            BuildingManager_CS[] buildings = FindObjectsOfType<BuildingManager_CS>();
            for (int i = 0; i < buildings.Length; i++)
            {
                if (Vector3.Distance(buildings[i].transform.position, transform.position) <= explosionRadius)
                {
                    buildings[i].BrokenExt();
                }
            }
        }
    }
}
