/*
 * Tracks two active missions drawn from six fixed kinds, each with a target stored in PlayerPrefs.
 * Start loads or seeds every target and its display text, then restores which kinds fill the two
 * slots and whether each slot is passed. During a run, StartGame zeroes the counters, the Set
 * methods feed current totals, and CheckMissions compares them with the targets, saving any pass
 * at once. SetMission_N_GetCoins then reports a pass a single time, and ChooseNewMission raises
 * the finished kind's target and draws a different kind for that slot.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Missions_CS : MonoBehaviour
{

    /// <summary>
    /// Sizes every per-kind array and bounds the random draws. Kind indices 0..5 must match the
    /// order Start fills the arrays in and the cases in CheckMission.
    /// </summary>
    int missionsTot = 6;
    int mission;

    /// <summary>
    /// Parallel arrays indexed by mission kind: display text, PlayerPrefs key, current target, step
    /// added when the kind is completed, and levels.
    /// </summary>
    public string[] missionsNames;
    public string[] missionsSaveNames;
    public int[] missionsValues;
    public int[] missionsIncreaseValues;
    public int[] missionsLevels;

    int distance;
    int time; 
    int enemiesKilled;
    int buildingsDestroyed;

    /// <summary>
    /// Kind indices (0..5) currently held by slot 1 and slot 2, persisted under "mission_1" and
    /// "mission_2".
    /// </summary>
    int mission_1;
    int mission_2;

    /// <summary>
    /// Persisted as "mission_N_passed" (1 when passed), so a pass survives a restart.
    /// </summary>
    bool mission_1_passed;
    bool mission_2_passed;

    /// <summary>
    /// Kept only in memory; they stop the coin reward from being reported twice for one pass.
    /// </summary>
    bool mission_1_saved;
    bool mission_2_saved;

    /// <summary>
    /// Set at the end of Start, so IsMissionsSetted returns false until the arrays and slots are
    /// loaded.
    /// </summary>
    bool missions_setted;

    // Use this for initialization
    void Start()
    {

        missionsNames = new string[missionsTot];
        missionsSaveNames = new string[missionsTot];
        missionsValues = new int[missionsTot];
        missionsIncreaseValues = new int[missionsTot];
        missionsLevels = new int[missionsTot];

        int value = 0;

        // GetInt returns 0 for a missing key, so 0 is read as first launch and the default target
        // is written. A stored target of 0 would also be replaced by the default.
        value = PlayerPrefs.GetInt("Mission_RunForMeters");
        if (value == 0)
        {
            value = 100;
            PlayerPrefs.SetInt("Mission_RunForMeters", value);
        }

        missionsSaveNames[0] = "Mission_RunForMeters";
        missionsValues[0] = value;
        // The text is built once from the loaded target; with the default it reads "RUN FOR\n100
        // METERS". It is not rebuilt when the target changes later.
        missionsNames[0] = "RUN FOR\n" + value + " METERS";
        missionsIncreaseValues[0] = 100;

        value = 0;
        value = PlayerPrefs.GetInt("Mission_RunForSeconds");
        if (value == 0)
        {
            value = 30;
            PlayerPrefs.SetInt("Mission_RunForSeconds", value);
        }

        missionsSaveNames[1] = "Mission_RunForSeconds";
        missionsValues[1] = value;
        missionsNames[1] = "RUN FOR\n" + value + " SECONDS";
        missionsIncreaseValues[1] = 30;


        value = 0;
        value = PlayerPrefs.GetInt("Mission_RunForMetersNoKill");
        if (value == 0)
        {
            value = 100;
            PlayerPrefs.SetInt("Mission_RunForMetersNoKill", value);
        }

        missionsSaveNames[2] = "Mission_RunForMetersNoKill";
        missionsValues[2] = value;
        missionsNames[2] = "" + value + " METERS\nWITH NO KILL";
        missionsIncreaseValues[2] = 100;

        value = 0;
        value = PlayerPrefs.GetInt("Mission_RunForSecondsNoKill");
        if (value == 0)
        {
            value = 30;
            PlayerPrefs.SetInt("Mission_RunForSecondsNoKill", value);
        }

        missionsSaveNames[3] = "Mission_RunForSecondsNoKill";
        missionsValues[3] = value;
        missionsNames[3] = "" + value + " SECONDS\nWITH NO KILL";
        missionsIncreaseValues[3] = 30;

        value = 0;
        value = PlayerPrefs.GetInt("Mission_KillEnemies");
        if (value == 0)
        {
            value = 10;
            PlayerPrefs.SetInt("Mission_KillEnemies", value);
        }
        missionsSaveNames[4] = "Mission_KillEnemies";
        missionsValues[4] = value;
        missionsNames[4] = "KILL\n" + value + " ENEMIES";
        missionsIncreaseValues[4] = 10;

        value = 0;
        value = PlayerPrefs.GetInt("Mission_DestroyBuildings");
        if (value == 0)
        {
            value = 10;
            PlayerPrefs.SetInt("Mission_DestroyBuildings", value);
        }
        missionsSaveNames[5] = "Mission_DestroyBuildings";
        missionsValues[5] = value;
        missionsNames[5] = "DESTROY\n" + value + " BUILDINGS";
        missionsIncreaseValues[5] = 10;

        // Flushes any defaults seeded above in one write.
        PlayerPrefs.Save();

        mission_1 = PlayerPrefs.GetInt("mission_1");
        mission_2 = PlayerPrefs.GetInt("mission_2");

        // Both slots reading 0 means nothing was saved yet. Slot 1 keeps kind 0 (run meters)
        // through the missing key, and slot 2 becomes kind 1 (run seconds), so the two slots
        // differ as the draw loops require.
        if (mission_1 == 0 && mission_2 == 0)
        {
            mission_2 = 1;

            PlayerPrefs.SetInt("mission_2", mission_2);
            PlayerPrefs.Save();

        }
        else
        {

            // Pass flags are restored only here; on first launch they stay false.
            int passed = PlayerPrefs.GetInt("mission_1_passed");
            if (passed > 0)
                mission_1_passed = true;

            passed = PlayerPrefs.GetInt("mission_2_passed");
            if (passed > 0)
                mission_2_passed = true;


        }

        missions_setted = true;

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Swaps a slot's kind without raising the old kind's target and without touching the passed
    /// flags. Passing 1 picks slot 1; any other value picks slot 2.
    /// </summary>
    public void SkipMission(int missionToSkip)
    {
        int mission = 0;

        bool nuovoNumero = true;

        while (nuovoNumero)
        {
            // Random.Range with int bounds excludes the max, so this picks 0..5. The loop keeps
            // drawing until the value differs from both active missions.
            int valore = UnityEngine.Random.Range(0, missionsTot);
            // With two distinct active kinds, 4 of the 6 values are accepted, so each draw
            // succeeds with probability 2/3.
            if (valore == mission_1 || valore == mission_2)
            {
                nuovoNumero = true;
            }
            else
            {
                nuovoNumero = false;
                mission = valore;
            }
        }

        if (missionToSkip == 1)
        {
            mission_1 = mission;

            PlayerPrefs.SetInt("mission_1", mission_1);

        }
        else
        {

            mission_2 = mission;

            PlayerPrefs.SetInt("mission_2", mission_2);

        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Called after a slot's mission is done: raises that kind's stored target by its step, then
    /// puts a new kind in the slot. Passing 1 picks slot 1; any other value picks slot 2.
    /// </summary>
    public void ChooseNewMission(int missionToRemove)
    {

        int mission = 0;

        bool nuovoNumero = true;

        while (nuovoNumero)
        {
            int valore = UnityEngine.Random.Range(0, missionsTot);
            if (valore == mission_1 || valore == mission_2)
            {
                nuovoNumero = true;
            }
            else
            {
                nuovoNumero = false;
                mission = valore;
            }
        }

        if (missionToRemove == 1)
        {
            // For example, kind 0 at 100 with step 100 stores 200. missionsValues and
            // missionsNames keep the old figures, so the new target and text take effect the next
            // time Start runs.
            int mission_current = missionsValues[mission_1] + missionsIncreaseValues[mission_1];
            PlayerPrefs.SetInt(missionsSaveNames[mission_1], mission_current);

            mission_1 = mission;
            // Clearing both flags lets the new kind be checked by CheckMissions and rewarded once
            // again.
            mission_1_passed = false;
            mission_1_saved = false;

            PlayerPrefs.SetInt("mission_1", mission_1);
            PlayerPrefs.SetInt("mission_1_passed", 0);

        }
        else
        {

            int mission_current = missionsValues[mission_2] + missionsIncreaseValues[mission_2];
            PlayerPrefs.SetInt(missionsSaveNames[mission_2], mission_current);

            mission_2 = mission;
            mission_2_passed = false;
            mission_2_saved = false;

            PlayerPrefs.SetInt("mission_2", mission_2);
            PlayerPrefs.SetInt("mission_2_passed", 0);

        }

        PlayerPrefs.Save();

    }

    public bool IsMissionsSetted()
    {
        return missions_setted;
    }

    public bool IsMission_1_Passed()
    {
        return mission_1_passed;
    }

    public bool IsMission_2_Passed()
    {
        return mission_2_passed;
    }

    /// <summary>
    /// Returns true at most once per passed mission, so a reward is granted once. The saved flag is
    /// not persisted; ChooseNewMission clears it for the mission that replaces it.
    /// </summary>
    public bool SetMission_1_GetCoins()
    {
        if (mission_1_passed && !mission_1_saved)
        {
            mission_1_saved = true;

            return true;

        }

        return false;

    }

    /// <summary>
    /// Same once-only reward rule as slot 1, using the slot 2 flags.
    /// </summary>
    public bool SetMission_2_GetCoins()
    {
        if (mission_2_passed && !mission_2_saved)
        {
            mission_2_saved = true;

            return true;

        }

        return false;

    }


    public string GetMission_1_Name()
    {

        // Returns an empty string until Start has allocated the arrays.
        string missionName = string.Empty;

        if (missionsNames != null)
        {

            missionName = missionsNames[mission_1];

        }

        return missionName;


    }

    public string GetMission_2_Name()
    {

        string missionName = string.Empty;

        if (missionsNames != null)
        {

            missionName = missionsNames[mission_2];

        }

        return missionName;

    }

    /// <summary>
    /// Zeroes the counters so a CheckMissions call before any Set call cannot pass on the previous
    /// run's totals.
    /// </summary>
    public void StartGame()
    {
        distance = 0;
        time = 0;
        enemiesKilled = 0;
        buildingsDestroyed = 0;
    }

    /// <summary>
    /// Writes the in-memory target for a kind index (0..5) without calling PlayerPrefs.Save, so the
    /// write is flushed by a later Save.
    /// </summary>
    public void SaveMission(int missionToSave)
    {

        PlayerPrefs.SetInt(missionsSaveNames[missionToSave], missionsValues[missionToSave]);

    }

    /// <summary>
    /// Each slot is checked on its own. Once passed, a slot is not checked again until
    /// ChooseNewMission clears it, and the pass is saved right away.
    /// </summary>
    public void CheckMissions()
    {

        //Check mission_1
        if (!mission_1_passed)
        {

            mission_1_passed = CheckMission(mission_1);

            if (mission_1_passed)
            {
                PlayerPrefs.SetInt("mission_1_passed", 1);
                PlayerPrefs.Save();
            }

        }

        //Check mission_2
        if (!mission_2_passed)
        {

            mission_2_passed = CheckMission(mission_2);

            if (mission_2_passed)
            {
                PlayerPrefs.SetInt("mission_2_passed", 1);
                PlayerPrefs.Save();
            }

        }

    }

    bool CheckMission(int missionToCheck)
    {

        bool missionPassed = false;

        // The no-kill kinds (2 and 3) are judged on the counters at the moment of the call. Any
        // index outside 0..5 falls to default and counts as not passed.
        switch (missionToCheck)
        {

            case 0:
                if (distance >= missionsValues[0])
                {
                    missionPassed = true;
                }

                break;

            case 1:
                if (time >= missionsValues[1])
                {
                    missionPassed = true;
                }
                break;

            case 2:
                // For example, distance 150 against a target of 100 with one kill does not pass.
                if (distance >= missionsValues[2] && enemiesKilled == 0)
                {
                    missionPassed = true;
                }
                break;

            case 3:
                if (time >= missionsValues[3] && enemiesKilled == 0)
                {
                    missionPassed = true;
                }
                break;

            case 4:
                if (enemiesKilled >= missionsValues[4])
                {
                    missionPassed = true;
                }
                break;
            case 5:
                if (buildingsDestroyed >= missionsValues[5])
                {
                    missionPassed = true;
                }
                break;

            default:

                break;


        }

        return missionPassed;



    }

    /// <summary>
    /// The setters overwrite with running totals rather than adding to them.
    /// </summary>
    public void SetDistance(int val)
    {

        distance = val;

    }

    public void SetTime(int val)
    {

        time = val;

    }

    public void SetEnemiesKilled(int val)
    {

        enemiesKilled = val;

    }

    public void SetBuildingsDestroyed(int val)
    {

        buildingsDestroyed = val;

    }


}
