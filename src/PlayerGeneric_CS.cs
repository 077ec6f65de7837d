/*
 * Holds per-character tuning that PlayerController_CS reads after spawning the prefab: multipliers
 * for its base forces, times and mass, an explosion scale, maximum speeds and the name of the
 * engine sound event. Every multiplier defaults to 1.0, so an unset value keeps the controller's
 * base tuning.
 */
using UnityEngine;

public class PlayerGeneric_CS : MonoBehaviour 
{
    /// <summary>
    /// SetSpeed forwards to this object through SendMessage, and a missing handler is ignored.
    /// </summary>
    public GameObject playerChild;
    public string soundName;
    //Multiplicadores
    public float speedMultiplier = 1.0f;
    public float turnForceMultiplier = 1.0f;
    public float massMultiplier = 1.0f;
    /// <summary>
    /// Read through GetRetroSpeedMultiplier and applied to the negative reverse force.
    /// </summary>
    public float restroSpeedMultiplier = 1.0f;
    public float bouncingForceMultiplier = 1.0f;
    public float turboTimeMultiplier = 1.0f;
    public float afterTurboSlowTimeMultiplier = 1.0f;
    public float turboForceMultiplier = 1.0f;
    public float lifeMultiplier = 1.0f;

    /// <summary>
    /// Passed to the explosion particles' SetScale when the player dies.
    /// </summary>
    public float explosionDimScale = 1.0f;

    /// <summary>
    /// Both speeds divide the audio normalizers, so they must be non-zero; the default 40 gives a
    /// turbo factor of 25.
    /// </summary>
    public float maxSpeed = 20.0f;
    public float maxTurboSpeed = 40.0f;

    void Start()
    {
    }

    void Update()
    {
    }

    public float GetLifeMultiplier()
    {
        return lifeMultiplier;
    }

    public void SetSpeed(float speedRec)
    {
        playerChild.SendMessage("SetSpeed", speedRec, SendMessageOptions.DontRequireReceiver);
    }

    public float GetSpeedMultiplier()
    {
        return speedMultiplier;
    }

    public float GetTurnForceMultiplier()
    {
        return turnForceMultiplier;
    }

    public float GetMassMultiplier()
    {
        return massMultiplier;
    }

    public float GetRetroSpeedMultiplier()
    {
        return restroSpeedMultiplier;
    }

    public float GetBouncingForceMultiplier()
    {
        return bouncingForceMultiplier;
    }

    public float GetTurboTimeMultiplier()
    {
        return turboTimeMultiplier;
    }

    public float GetAfterTurboSlowTimeMultiplier()
    {
        return afterTurboSlowTimeMultiplier;
    }

    public float GetTurboForceMultiplier()
    {
        return turboForceMultiplier;
    }

    public float GetMaxSpeed()
    {
        return maxSpeed;
    }

    public float GetMaxTurboSpeed()
    {
        return maxTurboSpeed;
    }

}
