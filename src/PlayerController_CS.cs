/*
 * Drives the player vehicle. Input methods set one-frame flags that Update turns into forces and
 * torques on the Rigidbody and then clears. Start spawns the character prefab chosen through
 * PlayerPrefs and scales base tuning by its multipliers; SetCharacter swaps it later. Turbo builds
 * heat that breaks it, staying in enemy triggers fills a death counter reported to the game
 * controller, and touching TNT kills at once; a jalapeno pickup forces turbo and blocks both kinds
 * of death for a while. SetPlayer must supply the game controller before Update runs.
 */
using UnityEngine;

public class PlayerController_CS : MonoBehaviour
{
    Rigidbody rigidBody;
    Block_CS actualBlock;

    public GameObject playerModel;

    float defaultForce = 20;
    /// <summary>
    /// Each ...Base value is the tuning for a multiplier of 1.0. Start and SetCharacter overwrite
    /// the paired working field with the base times the current character's multiplier.
    /// </summary>
    float turboForce = 30.0f;
    float turboForceBase = 30.0f;
    float forwardForce = 15.0f;
    float forwardForceBase = 15.0f;
    float retroForce = -10.0f;
    float retroForceBase = -10.0f;
     float rotationForce = 1.25f;
    float rotationForceBase = 1.25f;
    float bouncingForce = -10.0f;
    float bouncingForceBase = -10.0f;
    float rigidBodyMassBase = 60.0f;
    float maxEnemyCollisionTime = 0.7f;
    float maxEnemyCollisionTimeBase = 0.7f;
    float maxZombifiedTime = 15.0f;
    float turboTime = 1.5f;
    float turboTimeBase = 1.5f;
    float afterTurboSlowTime = 3.0f;


    float metersTime = 1.0f;
    float meterMultiplier = 0.1f;

    public GameObject explosion;

    /// <summary>
    /// Set by MoveOn, MoveReverse, TurnLeft and TurnRight, read once by Update and then cleared, so
    /// input must be re-sent every frame.
    /// </summary>
    bool moveOnFlag;
    bool moveReverseFlag;
    bool turnLeftFlag;
    bool turnRightFlag;
    /// <summary>
    /// turboFlag is set by TurboOn or forced by the jalapeno. turboFlagExt keeps the turbo state of
    /// the latest Update for IsTurbo and enemy ramming.
    /// </summary>
    bool turboFlag;
    bool turboFlagExt;
    /// <summary>
    /// Edge detection so that turbo particles and sound events fire only once per on/off change,
    /// not every frame.
    /// </summary>
    bool turboOnFlagExecuted;
    bool turboOffFlagExecuted;
    bool jalapenoFlag;
    /// <summary>
    /// Set by OnTriggerStay while an enemy trigger overlaps, and consumed by DeathCounter.
    /// </summary>
    bool enemyCollisionFlag;
    float enemyCollisionCounter;
    bool deathFlag;

    GameController_CS gameController;

    bool zombified;
    float zombifiedCounter;

    /// <summary>
    /// turboBroken forces slow forward motion until afterTurboSlowTimeCounter reaches
    /// afterTurboSlowTime. turboTimeCounter is the heat that breaks the turbo when it reaches
    /// turboTime.
    /// </summary>
    bool turboBroken;
    float turboTimeCounter;
    float afterTurboSlowTimeCounter;
    float afterTurboSlowTimeBase = 3.0f;

    float metersInMatch;
    float metersCounter = 0.0f;

    public GameObject turboBrokenParticlesPrefab;
    GameObject turboBrokenParticles;

    PlayerGeneric_CS playerGeneric;
    public PlayerGeneric_CS[] playerGenericPrefabs;

    bool playing;

    PlayerTurboParticles_CS playerTurboParticles;

    public PlayerBrokenParticles_CS playerBrokenParticles;
    public PlayerExplosionParticles_CS playerExplosionParticles;

    float skidMax;
    float speedMax;

    float speedTurboMax;
    float speedTurboNormalizer;

    float speedNormalizer;

    WwiseController_CS wwiseController;

    /// <summary>
    /// Gates death by enemies or TNT and jalapeno pickup; SetPlaying sets it.
    /// </summary>
    bool isPlaying; 

	void Start () 
    {
        rigidBody = GetComponent<Rigidbody>();

        // A missing key yields 0, the first prefab.
        int characterIndex = PlayerPrefs.GetInt("characterIndex");

        // The character is parented at this object's origin so its model and child effects move
        // with the Rigidbody.
        playerGeneric = Instantiate(playerGenericPrefabs[characterIndex], Vector3.zero, Quaternion.identity);
        playerGeneric.transform.parent = transform;
        playerGeneric.transform.localPosition = Vector3.zero;
        playerGeneric.gameObject.SetActive(true);



        rotationForce = rotationForceBase * playerGeneric.GetTurnForceMultiplier();
        forwardForce = forwardForceBase * playerGeneric.GetSpeedMultiplier();
        rigidBody.mass = rigidBodyMassBase * playerGeneric.GetMassMultiplier();
        retroForce = retroForceBase * playerGeneric.GetRetroSpeedMultiplier();
        bouncingForce = bouncingForceBase * playerGeneric.GetBouncingForceMultiplier();
        maxEnemyCollisionTime = maxEnemyCollisionTimeBase * playerGeneric.GetLifeMultiplier();
        turboTime = turboTimeBase * playerGeneric.GetTurboTimeMultiplier();
        afterTurboSlowTime = afterTurboSlowTimeBase * playerGeneric.GetAfterTurboSlowTimeMultiplier();
        turboForce = turboForceBase * playerGeneric.GetTurboForceMultiplier();

        // Starts the character's engine event, then posts turbo off so the audio begins in the
        // non-turbo state.
        WwiseController_CS.Instance.PostEvent(playerGeneric.soundName, this.gameObject);
        WwiseController_CS.Instance.PostEvent("player_start", this.gameObject);
        WwiseController_CS.Instance.PostEvent("player_turbo_off", this.gameObject);

        // Scales squared speed onto the audio range. With maxTurboSpeed 40 the factor is 25, so a
        // squared speed of 40 already reaches 1000. A zero maxSpeed would make the factor
        // infinite.
        speedTurboNormalizer = 1000.0f / playerGeneric.maxTurboSpeed;
        speedNormalizer = 500.0f / playerGeneric.maxSpeed;

        // Clears all constraints, then freezes X and Z rotation so physics can only yaw the
        // vehicle.
        rigidBody.constraints = RigidbodyConstraints.None;
        rigidBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

	}

    public void SetPlayer(GameController_CS gameControllerRec)
    {
        gameController = gameControllerRec;
    }

    public void SetCharacter(int characterIndexRec)
    {
        // Requires Start to have created playerGeneric; the old character is destroyed before the
        // new one is spawned.
        Destroy(playerGeneric.gameObject);
        
        // An index at or beyond the array length picks a random character. With 4 prefabs, index 4
        // gives Random.Range(0, 4), which is 0 to 3 because the integer maximum is exclusive.
        if (characterIndexRec >= playerGenericPrefabs.Length) 
        {
            characterIndexRec = Random.Range(0, playerGenericPrefabs.Length);
        }

        playerGeneric = Instantiate(playerGenericPrefabs[characterIndexRec], Vector3.zero, Quaternion.identity);
        playerGeneric.transform.parent = transform;
        playerGeneric.transform.localPosition = Vector3.zero;
        playerGeneric.gameObject.SetActive(true);


        rotationForce = rotationForceBase * playerGeneric.GetTurnForceMultiplier();
        forwardForce = forwardForceBase * playerGeneric.GetSpeedMultiplier();
        rigidBody.mass = rigidBodyMassBase * playerGeneric.GetMassMultiplier();
        retroForce = retroForceBase * playerGeneric.GetRetroSpeedMultiplier();
        bouncingForce = bouncingForceBase * playerGeneric.GetBouncingForceMultiplier();
        maxEnemyCollisionTime = maxEnemyCollisionTimeBase * playerGeneric.GetLifeMultiplier();
        turboTime = turboTimeBase * playerGeneric.GetTurboTimeMultiplier();
        afterTurboSlowTime = afterTurboSlowTimeBase * playerGeneric.GetAfterTurboSlowTimeMultiplier();
        turboForce = turboForceBase * playerGeneric.GetTurboForceMultiplier();

        // Ends turbo audio and the old engine sound before starting the new character's engine
        // event.
        if (turboFlag == true)
        {
            WwiseController_CS.Instance.PostEvent("player_turbo_off", this.gameObject);
        }
        WwiseController_CS.Instance.PostEvent("player_stop", this.gameObject);
        WwiseController_CS.Instance.PostEvent(playerGeneric.soundName, this.gameObject);
        WwiseController_CS.Instance.PostEvent("player_start", this.gameObject);

        speedTurboNormalizer = 1000.0f / playerGeneric.maxTurboSpeed;
        speedNormalizer = 500.0f / playerGeneric.maxSpeed;
    }

    void MetersCounter()
    {
        // Distance credit grows with squared speed. At speed 10 and deltaTime 0.016, each frame
        // adds 0.16, so a meter is credited about every 7 frames; any excess over 1 is discarded
        // on reset.
        metersCounter += Time.deltaTime * meterMultiplier * rigidBody.velocity.sqrMagnitude;

        if (metersCounter >= metersTime)
        {
            gameController.AddMeters(1);
            metersCounter = 0.0f;
        }
    }
    
	void Update () 
    {

        // Once deathFlag is set, no movement, audio or death logic runs.
        if (deathFlag == false)
        {
            MetersCounter();

            // A broken turbo overrides input by cancelling turbo and forcing the forward branch,
            // which handles the slow-down period.
            if (turboBroken == true)
            {
                turboFlag = false;
                moveOnFlag = true;
            }

            // Jalapeno takes priority over every movement branch and only pushes below speed 10.
            // Acceleration mode ignores mass, so the applied acceleration is turboForce × mass ×
            // deltaTime.
            if (jalapenoFlag == true)
            {
                turboFlag = true;

                if (rigidBody.velocity.magnitude < 10)
                {
                    rigidBody.AddRelativeForce(new Vector3(turboForce, 0, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Acceleration);
                }
            }
            else if (moveOnFlag == true)
            {
                if (turboBroken == false)
                {
                    // Forward input only accelerates below speed 5; above it the vehicle coasts.
                    if (rigidBody.velocity.magnitude < 5)
                    {
                        rigidBody.AddRelativeForce(new Vector3(forwardForce, 0, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Acceleration);
                    }
                    
                    // Driving normally cools turbo heat at 0.35 of real time, clamped at zero, so
                    // a full 1.5 heat takes about 4.3 s to clear.
                    if (turboTimeCounter > 0.0f)
                    {
                        turboTimeCounter -= Time.deltaTime * 0.35f;

                        if (turboTimeCounter < 0.0f)
                        {
                            turboTimeCounter = 0.0f;
                        }
                    }
                
                }
                else
                {
                    // When the slow period ends, the broken state and its particles are cleared.
                    // Until then, forward push is limited to below speed 2.5.
                    afterTurboSlowTimeCounter += Time.deltaTime;

                    if (afterTurboSlowTimeCounter >= afterTurboSlowTime)
                    {
                        turboBroken = false;
                        afterTurboSlowTimeCounter = 0.0f;
                        playerBrokenParticles.StopParticles();
                    }

                    if (rigidBody.velocity.magnitude < 2.5)
                    {
                        rigidBody.AddRelativeForce(new Vector3(forwardForce, 0, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Acceleration);
                    }

                }

            } 
            else if (moveReverseFlag == true)
            {
                // Reverse has no speed cap.
                rigidBody.AddRelativeForce(new Vector3(retroForce, 0, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Acceleration);
            }
            else if (turboFlag == true && turboBroken == false)
            {
                // With the base turboTime of 1.5, about 1.5 s of continuous turbo breaks it. The
                // broken particles are reparented to the player's origin before playing.
                if (turboTimeCounter >= turboTime)
                {
                    turboBroken = true;
                    turboTimeCounter = 0.0f;

                    playerBrokenParticles.transform.parent = transform;
                    playerBrokenParticles.transform.localPosition = Vector3.zero;
                    playerBrokenParticles.StartParticles();
                    WwiseController_CS.Instance.PostEvent("player_turbo_explosion", this.gameObject);
                    gameController.SoundPlayTurboExplosion();
                }
                else
                {
                    turboTimeCounter += Time.deltaTime;

                    if (rigidBody.velocity.magnitude < 10)
                    {
                        rigidBody.AddRelativeForce(new Vector3(turboForce, 0, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Acceleration);
                    }
                }
            }

            // Left wins if both turn flags are set; the torque is an impulse scaled by mass and
            // deltaTime.
            if (turnLeftFlag == true)
            {
                rigidBody.AddRelativeTorque(new Vector3(0, -rotationForce, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Impulse);

            }
            else if (turnRightFlag == true)
            {
                rigidBody.AddRelativeTorque(new Vector3(0, rotationForce, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Impulse);

            }

            moveOnFlag = false;
            moveReverseFlag = false;
            turnLeftFlag = false;
            turnRightFlag = false;

            // turboFlagExt mirrors this frame's turbo. Particles are looked up among children on
            // first need, and the null check allows a character without them.
            if (turboFlag == true)
            {
                turboFlagExt = true;
                if (turboOnFlagExecuted == false)
                {
                    turboOnFlagExecuted = true;
                    turboOffFlagExecuted = false;

                    if (null == playerTurboParticles)
                    {
                        playerTurboParticles = transform.GetComponentInChildren<PlayerTurboParticles_CS>();
                    }

                    if (null != playerTurboParticles)
                    {
                        playerTurboParticles.SetTurboOn();
                    }

                    WwiseController_CS.Instance.PostEvent("player_turbo_on", this.gameObject);
                }

                // The speed parameter is clamped to 1000 in turbo and to 500 otherwise.
                float speedNormalizerWwise = (speedTurboNormalizer * rigidBody.velocity.sqrMagnitude);
                if (speedNormalizerWwise > 1000.0f)
                {
                    speedNormalizerWwise = 1000.0f;
                }
                WwiseController_CS.Instance.SetRTPCValue("player_speed", speedNormalizerWwise, this.gameObject);
            }
            else
            {
                turboFlagExt = false;
                if (turboOffFlagExecuted == false)
                {
                    turboOnFlagExecuted = false;
                    turboOffFlagExecuted = true;

                    if (null == playerTurboParticles)
                    {
                        playerTurboParticles = transform.GetComponentInChildren<PlayerTurboParticles_CS>();
                    }

                    if (null != playerTurboParticles)
                    {
                        playerTurboParticles.SetTurboOff();
                    }
                    
                    WwiseController_CS.Instance.PostEvent("player_turbo_off", this.gameObject);
                }


                float speedNormalizerWwise = (speedNormalizer * rigidBody.velocity.sqrMagnitude);
                if (speedNormalizerWwise > 500.0f)
                {
                    speedNormalizerWwise = 500.0f;
                }

                WwiseController_CS.Instance.SetRTPCValue("player_speed", speedNormalizerWwise, this.gameObject);

            }

            // Without a jalapeno, turbo lasts one frame, so TurboOn must be called every frame.
            if (jalapenoFlag == false)
            {
                turboFlag = false;
            }

            // Searched among children every frame; the speed is passed on only if a Goat_CS is
            // present.
            Goat_CS goat = transform.GetComponentInChildren<Goat_CS>();

            if (null != goat)
            {
                goat.SetSpeed(rigidBody.velocity.magnitude);
            }
            

            // Squared angular speed times 2, capped at 100. For example, 25 gives 50.
            float skidRTPC = rigidBody.angularVelocity.sqrMagnitude / 50.0f * 100.0f;

            if (skidRTPC < 0.0f)
            {
                skidRTPC = 0.0f;
            }

            if (skidRTPC > 100.0f)
            {
                skidRTPC = 100.0f;
            }

            WwiseController_CS.Instance.SetRTPCValue("skid_value", skidRTPC, this.gameObject);

            DeathCounter();

            // Zeroes the x component of the world, then the local, rotation quaternion.
            if (transform.rotation.x != 0)
            {

                transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
            }

            if (transform.localRotation.x != 0)
            {

                transform.localRotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
            }

            // Above height 0.75 an extra downward push pulls the vehicle back, for example after a
            // spring jump.
            if (transform.position.y > 0.75f)
            {

                rigidBody.AddForce(new Vector3(0, -6, 0) * rigidBody.mass * Time.deltaTime, ForceMode.Acceleration);
            }
        }
	}

    void DeathCounter()
    {


        if (deathFlag == false)
        {
            // Each frame with contact adds deltaTime and clears the flag, so contact must be
            // reported again by the next OnTriggerStay.
            if (enemyCollisionFlag == true && jalapenoFlag == false && isPlaying == true)
            {
                enemyCollisionCounter += Time.deltaTime;
                enemyCollisionFlag = false;

                // With the base 0.7 and a life multiplier of 2, death comes after 1.4 s of
                // accumulated contact.
                if (enemyCollisionCounter >= maxEnemyCollisionTime)
                {
                    enemyCollisionCounter = 0;
                    Death();
                }
            }
            else if (enemyCollisionCounter > 0.0f)
            {
                // Without contact the counter drains at a quarter rate: 0.7 takes 2.8 s to empty,
                // and any negative overshoot snaps to zero on a later frame.
                enemyCollisionCounter -= Time.deltaTime * 0.25f;
            }
            else
            {
                enemyCollisionCounter = 0.0f;
            }

            float percentageDeath = 0.0f;

            // A ratio from 0 to 1 is sent every frame. For example, 0.35 / 0.7 gives 0.5.
            percentageDeath = enemyCollisionCounter / maxEnemyCollisionTime;

            gameController.SetDeathPercentage(percentageDeath);
        }
    }

    /// <summary>
    /// Stops the engine, then detaches the explosion from the vehicle so it stays in the world,
    /// sizes it for the character and plays it before telling the controller.
    /// </summary>
    void Death()
    {
        WwiseController_CS.Instance.PostEvent("player_stop", this.gameObject);
        gameController.SoundPlayTurboExplosion();

        playerExplosionParticles.transform.parent = null;
        playerExplosionParticles.SetScale(playerGeneric.explosionDimScale);
        playerExplosionParticles.gameObject.SetActive(true);
        playerExplosionParticles.StartParticles();
        gameController.Death();
    }

    public bool IsZombified()
    {
        return zombified;
    }

    /// <summary>
    /// Enables death by enemies or TNT and jalapeno pickup, and reapplies the rotation constraints.
    /// </summary>
    public void SetPlaying()
    { 
        playing = true; 
        isPlaying = true;
        rigidBody.constraints = RigidbodyConstraints.None;
        rigidBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
    }

    public void SetPlayerModel()
    {

    }

    /// <summary>
    /// The input methods below only raise flags; Update applies them on its next run.
    /// </summary>
    public void MoveOn()
    {
        moveOnFlag = true;

    }

    public void MoveReverse()
    {
        moveReverseFlag = true;
    }

    public void TurboOn()
    {
        turboFlag = true;
    }

    public bool IsTurbo()
    {
        return turboFlagExt;
    }

    public void TurnLeft()
    {
        turnLeftFlag = true;
    }

    public void TurnRight()
    {
        turnRightFlag = true;
    }

    /// <summary>
    /// Returns local x and z as a 2D position, dropping height.
    /// </summary>
    public Vector2 GetPlayerPos()
    {
        return new Vector2(transform.localPosition.x, transform.localPosition.z);
    }

    public void BuildingBroken()
    {
        gameController.BuildingBroken();
    }

    /// <summary>
    /// A repeat pickup restarts the timer, which runs for turboTime × 5 (7.5 s at the base value).
    /// </summary>
    void GetJalapeno()
    {
        if (isPlaying == true)
        {
            jalapenoFlag = true;
            Debug.Log("JALAPENO");
            CancelInvoke("SetJalapenoOff");
            Invoke("SetJalapenoOff", turboTime * 5.0f);
            gameController.SoundPlayTurboOn();
        }
    }

    void SetJalapenoOff()
    {
        jalapenoFlag = false;
        gameController.SoundPlayTurboOff();
    }

    public void SpringJump()
    {
        Debug.Log("Jump");
        // Impulse mode divides by mass, so this is an upward velocity change of 20 for every
        // character.
        rigidBody.AddRelativeForce(new Vector3(0, 20, 0) * rigidBody.mass, ForceMode.Impulse);
    }

    void OnCollisionEnter(Collision collision)
    {
        
        if (deathFlag == false)
        {
            if (collision.collider.tag == "Building")
            {
                // bouncingForce is negative (base −10), so the impulse changes velocity backward
                // along the local X axis by that amount.
                rigidBody.AddRelativeForce(new Vector3(bouncingForce, 0, 0) * rigidBody.mass, ForceMode.Impulse);
            }
            else if (collision.collider.tag == "Enemy")
            {
                // Ramming kills an enemy only if turbo was active in the latest Update; a receiver
                // without DestroyByPlayer is ignored.
                if (turboFlagExt == true)
                {
                    gameController.EnemyKilled();
                    collision.gameObject.SendMessage("DestroyByPlayer", SendMessageOptions.DontRequireReceiver);
                }
            } 
            else if(collision.collider.tag == "Tnt" || collision.collider.tag == "TruckTnt")
            {
                // TNT kills immediately unless a jalapeno is active or play has not started.
                if (jalapenoFlag == false && isPlaying == true)
                {
                    Death();
                }
            }
        }
    }

    void OnCollisionStay(Collision collision)
    {
    }

    void OnCollisionExit(Collision collision)
    {

    }

    /// <summary>
    /// Called every physics step while an enemy overlaps; this feeds DeathCounter.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (deathFlag == false)
        {
            if (other.tag == "Enemy")
            {
                enemyCollisionFlag = true;
            }
        }
    }

    /// <summary>
    /// Coins add 1, the safe-tagged pickup adds 5, a spring launches the vehicle, and a jalapeno
    /// starts forced turbo.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Coin")
        {
            gameController.AddCoins(1);
            Debug.Log("COINS");
        }
        else if (other.tag == "BellagioSafe") 
        {
            gameController.AddCoins(5);   
        }
        else if(other.tag == "SpringTrigger")
        {
            SpringJump();
        }
        else if (other.tag == "Jalapeno")
        {
            GetJalapeno();
        }
    }

}
