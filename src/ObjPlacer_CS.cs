/*
 * Acts as a placeholder in the level that fetches a real object from Pooling_CS and shows it only
 * while the player is near. Awake hides the template child, and Start records its name, destroys
 * it and may swap in a random variant, then schedules Check to run repeatedly. Check fetches an
 * object through Replace when none is held, then toggles it by XZ distance to the transform given
 * through SetPlayerTransform. Reset hands reusable objects back to the pool, so the next Check
 * fetches a fresh one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjPlacer_CS : MonoBehaviour
{

    Vector2 playerPos;

    Transform playerTransform;

    /// <summary>
    /// Template child used only for its name, which becomes the pool key; it is destroyed in Start.
    /// </summary>
    public GameObject obj;

    //Reference to real object of the scene
    public GameObject objReal;

    public bool replace;

    /// <summary>
    /// reusable selects the pool calls in Replace and whether Reset returns the object. replaced
    /// records that Replace has run.
    /// </summary>
    public bool reusable;
    public bool replaced;

    //Distance to fire these script object
    float minDistance = 13f;

    /// <summary>
    /// Per-placer extension of the 13-unit activation radius.
    /// </summary>
    public float minDistanceAdd;

    float minDistancePush = 30f;

    //caricato da GameManager_CS e passato ad pooling_CS per dare un nome scena all'oggetto
    public string objName;

    /// <summary>
    /// Guards the template hiding so it happens only on the first Awake.
    /// </summary>
    bool inited;

    public bool notHidden;

    // Use this for initialization
    void Awake()
    {

        //Visualizzazione oggetto computata dal gameManager
        replace = true;

        if (!inited && obj != null)
            obj.SetActive(false);

        inited = true;

    }

    // Use this for initialization
    void Start()
    {

        if (obj != null)
        {

            // The name is captured before Destroy, because it is the key passed to the pool.
            objName = obj.name;

            Destroy(obj);

            obj = null;

        }

        if (objName == "Cars/Car_1")
        {

            // Range(0, 100) yields 0..99, and the test below accepts 6 of those values, so about
            // 6% of car placers become the TNT truck.
            int is_tnt = UnityEngine.Random.Range(0, 100);

            if (is_tnt <= 5)
            {
                objName = "Cars/TruckTnt";
            }
            else
            {

                int random_car = UnityEngine.Random.Range(1, 5); //returns 1 to 4

                // Only values 1..4 arrive here, so each of Car_1..Car_4 gets about a quarter of
                // the remaining placers.
                switch (random_car)
                {
                    case 1: objName = "Cars/Car_1"; break;
                    case 2: objName = "Cars/Car_2"; break;
                    case 3: objName = "Cars/Car_3"; break;
                    case 4: objName = "Cars/Car_4"; break;
                    case 5: objName = "Cars/Car_5"; break;
                    default: objName = "Cars/Car_1"; break;
                }

            }

        }
        else if (objName == "UrbanFurniture/Tree_1")
        {

            // Random.value lies in 0..1, so there is about a 2.5% chance of the Christmas variant.
            if (UnityEngine.Random.value < 0.025f)
            {

                objName = "UrbanFurniture/TreeChristmas_1";
            }
        }
        else if (objName == "UrbanFurniture/Tree_2")
        {

            if (UnityEngine.Random.value < 0.025f)
            {

                objName = "UrbanFurniture/TreeChristmas_2";
            }

        }

        // Random first delay and interval spread many placers' checks over different frames.
        float firstTime = UnityEngine.Random.Range(0.05f, 0.15f);
        float secondTime = UnityEngine.Random.Range(0.15f, 0.25f);

        InvokeRepeating("Check", firstTime, secondTime);

    }

    void Check()
    {

        // Fetches whenever nothing is held, including after Reset cleared objReal or after the
        // pooled object was destroyed.
        if (objReal == null)
        {

            Replace();

        }

        if (playerTransform != null && objReal != null)
        {

            playerPos = new Vector2(playerTransform.position.x, playerTransform.position.z);
            // Distance is measured on the XZ plane only, so height differences are ignored.
            Vector2 objPos = new Vector2(objReal.transform.position.x, objReal.transform.position.z);

            // For example, with minDistanceAdd 2 the object is active within 15 units of the
            // player on the XZ plane and hidden beyond.
            if (Mathf.Abs((objPos - playerPos).magnitude) < (minDistance + minDistanceAdd))
            {

                //Attivazione effettiva dell'oggetto
                SetObjActive();

            }
            else
            {

                //Disattivazione effettiva dell'oggetto
                SetObjInactive();

            }

        }

    }

    //Replace obj with another one
    void Replace()
    {
        // Set even when the pool returns null, so Reset still runs its pool step afterwards.
        replaced = true;

        if (objName == null && obj != null)
        {

            objName = obj.name;

            Destroy(obj);

            obj = null;

        }

        // Reusable objects come back from the pool in a used state, so the first matching
        // component type resets them. Objects with Enemy_CS get no reset call here.
        if (reusable)
        {
            objReal = Pooling_CS.Instance.GetReusableObj(objName);

            BuildingManager_CS building = objReal != null ? objReal.GetComponent<BuildingManager_CS>() : null;

            if (building != null)
                building.ResetObj();
            else if (objReal != null)
            {

                Car_CS car = objReal.GetComponent<Car_CS>();

                if (car == null)
                {

                    Car_Off_CS car_off = objReal.GetComponent<Car_Off_CS>();

                    if (car_off != null)
                        car_off.ResetObj();
                    else
                    {

                        Enemy_CS enemy = objReal.GetComponent<Enemy_CS>();

                        if (enemy == null)
                        {

                            PowerupManager_CS powerup = objReal.GetComponent<PowerupManager_CS>();

                            if (powerup != null)
                                powerup.ResetObj();
                            else
                            {

                                UrbanFurniture_CS urbanFurniture = objReal.GetComponent<UrbanFurniture_CS>();

                                if (urbanFurniture != null)
                                    urbanFurniture.ResetObj();
                                else
                                    objReal.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                            }

                        }


                    }


                }
                else
                    car.ResetObj();

            }

        }
        else
        {
            objReal = Pooling_CS.Instance.GetAnObj(objName);
        }

        // The fetched object is parented at the placer's origin with no rotation, so it appears
        // where the placeholder sits. SetPlayer is optional for the receiver.
        if (objReal != null)
        {

            objReal.transform.parent = transform;
            objReal.transform.localPosition = Vector3.zero;
            objReal.transform.localRotation = Quaternion.identity;

            objReal.SendMessage("SetPlayer", playerTransform, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // objReal stays null, so the next Check asks the pool again.
            Debug.Log("Null: " + objName);
        }

    }

    void SetObjActive()
    {

        if (objReal != null)
        {

            // Checking the state first avoids calling SetActive on every Check tick.
            if (!objReal.activeInHierarchy)
                objReal.SetActive(true);

        }

    }

    void SetObjInactive()
    {

        if (objReal != null)
        {

            if (objReal.activeInHierarchy)
                objReal.SetActive(false);

        }

    }

    public void SetPlayerTransform(Transform playerTransformRec)
    {
        playerTransform = playerTransformRec;
    }

    /// <summary>
    /// Acts only on reusable objects that were fetched. Clearing objReal makes the next Check call
    /// Replace, which fetches from the pool again and resets the object.
    /// </summary>
    public void Reset()
    {

        if (replaced)
        {

            if (reusable)
            {

                Pooling_CS.Instance.PushReusableObj(objReal);

                replaced = false;

                objReal = null;

            }

        }

    }

}
