using UnityEngine;

public class Enemy_CS : MonoBehaviour
{
    /// <summary>
    /// Sent by the player when it hits this enemy in turbo.
    /// </summary>
    void DestroyByPlayer()
    {
        Pooling_CS.Instance.SpawnParticles("Enemies/EnemyParticlesExplosion_1", transform);
        Pooling_CS.Instance.PushReusableObj(gameObject);
    }
}
