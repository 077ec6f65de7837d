using UnityEngine;

/// <summary>
/// Starts the game: hands itself to the player and the player to every placer, starts the missions,
/// drives the player from the held keys and keeps the run's counters.
/// </summary>
public class GameController_CS : MonoBehaviour
{
    public PlayerController_CS player;
    public Missions_CS missions;

    public int meters;
    public int coins;
    public int enemiesKilled;
    public int buildingsBroken;
    public float seconds;
    public float deathPercentage;

    public int missionCoins = 50;

    bool started;
    bool playing;

    void Start()
    {
        player.SetPlayer(this);

        ObjPlacer_CS[] placers = FindObjectsOfType<ObjPlacer_CS>();
        for (int i = 0; i < placers.Length; i++)
        {
            placers[i].SetPlayerTransform(player.transform);
        }

        missions.StartGame();
    }

    /// <summary>
    /// The player is set playing on the first frame, once its own Start has fetched its Rigidbody.
    /// </summary>
    void Update()
    {
        if (!started)
        {
            started = true;
            playing = true;
            player.SetPlaying();
        }

        if (playing)
        {
            if (Input.GetKey(KeyCode.UpArrow))
                player.MoveOn();
            if (Input.GetKey(KeyCode.DownArrow))
                player.MoveReverse();
            if (Input.GetKey(KeyCode.LeftArrow))
                player.TurnLeft();
            if (Input.GetKey(KeyCode.RightArrow))
                player.TurnRight();
            if (Input.GetKey(KeyCode.Space))
                player.TurboOn();

            seconds += Time.deltaTime;
            missions.SetTime((int)seconds);
            missions.CheckMissions();
        }
    }

    public void AddMeters(int metersRec)
    {
        meters += metersRec;
        missions.SetDistance(meters);
    }

    public void AddCoins(int coinsRec)
    {
        coins += coinsRec;
    }

    public void EnemyKilled()
    {
        enemiesKilled++;
        missions.SetEnemiesKilled(enemiesKilled);
    }

    public void BuildingBroken()
    {
        buildingsBroken++;
        missions.SetBuildingsDestroyed(buildingsBroken);
    }

    public void SetDeathPercentage(float deathPercentageRec)
    {
        deathPercentage = deathPercentageRec;
    }

    /// <summary>
    /// Ends play, takes the car away and rewards each passed mission once, replacing it.
    /// </summary>
    public void Death()
    {
        playing = false;
        player.gameObject.SetActive(false);

        if (missions.SetMission_1_GetCoins())
        {
            AddCoins(missionCoins);
            missions.ChooseNewMission(1);
        }

        if (missions.SetMission_2_GetCoins())
        {
            AddCoins(missionCoins);
            missions.ChooseNewMission(2);
        }
    }

    public void SoundPlayTurboExplosion()
    {
        WwiseController_CS.Instance.PostEvent("turbo_explosion", gameObject);
    }

    public void SoundPlayTurboOn()
    {
        WwiseController_CS.Instance.PostEvent("turbo_on", gameObject);
    }

    public void SoundPlayTurboOff()
    {
        WwiseController_CS.Instance.PostEvent("turbo_off", gameObject);
    }
}
