/*
 * Manages one breakable scenery object. Player hits tint its model redder step by step until it
 * breaks, while a single turbo hit breaks it at once. Breaking swaps the intact model for pooled
 * debris and frees the listed rigidbodies from their constraints and forces. Depending on the
 * object's tag, it then drops a safe powerup, a fixed ring of coins, or a random mix of coins, a
 * TNT box and enemies around the spot. Start records the parts' local pose and constraints once,
 * and ResetObj puts that pose, the white tint and the hit count back so the same object can be
 * reused. Collisions arrive through MyOnCollisionEnter, which is not a Unity callback, so it runs
 * only when called from elsewhere.
 */
using UnityEngine;

public class BuildingManager_CS : MonoBehaviour
{
   /// <summary>
   /// Intact model root. Its active state is what Broken and BrokenExt test, so each break happens
   /// once until ResetObj activates it again.
   /// </summary>
   public GameObject building; 
   /// <summary>
   /// Pool path of the debris object shown where the building stood once it breaks.
   /// </summary>
   public string debrisName="Buildings/BuildingsDebris_1";
   /// <summary>
   /// Renderer whose colour shows damage. Reading .material gives this renderer its own material
   /// instance, so the tint does not spread to other objects sharing the asset.
   /// </summary>
   public MeshRenderer modelMeshRender; 

   /// <summary>
   /// Loose parts held by constraints and a ConstantForce while the building stands, and released
   /// to fall when it breaks. Each part must have a ConstantForce component and a parent transform,
   /// because breaking and resetting use both directly.
   /// </summary>
   public Rigidbody[] rotationObjs;
   /// <summary>
   /// Snapshots indexed like rotationObjs: constraints, local positions and local Euler angles,
   /// captured once and written back by ResetObj.
   /// </summary>
   private RigidbodyConstraints[] rotationObjsConstraints;
   private Vector3[] rotationObjsPos;
   private Vector3[] rotationObjsRot;
   private ConstantForce[] rotationObjsRotForce;

   /// <summary>
   /// Number of normal (non-turbo) hits that breaks the building; with 5, the fifth hit breaks it.
   /// </summary>
   private int collisionMax=5;
   private int collisionNum;
   /// <summary>
   /// Per-hit drop of the green and blue channels, equal to 1/collisionMax, so the tint reaches
   /// full red as the count reaches the limit.
   /// </summary>
   private float redAddStep;
   /// <summary>
   /// Sound event posted on every player hit, whether or not it breaks the building.
   /// </summary>
   public string soundCollision="building_impact";
   public Scrape_CS scrape;

   /// <summary>
   /// Pool paths of enemy types that may appear after a break.
   /// </summary>
   private string[] enemiesName;


    void Start()
    {
      // Derived from collisionMax at run time; with 5 it is 0.2.
      redAddStep=1.0f/collisionMax;
      // The nine enemy paths are filled only here, so SpawnAfterDestroy relies on Start having run
      // first.
      enemiesName=new string[9];

      enemiesName[0]="Enemies/Enemies_2/EnemyGinger_1";
      enemiesName[1]="Enemies/Enemies_2/EnemySnowman_1";
      enemiesName[2]="Enemies/Enemies_2/EnemyZombie_1";
      enemiesName[3]="Enemies/Enemies_2/EnemyMummy_1";
      enemiesName[4]="Enemies/Enemies_2/EnemyZombie_2";
      enemiesName[5]="Enemies/Enemies_2/EnemyZombie_3";
      enemiesName[6]="Enemies/Enemies_2/EnemyZombie_4";
      enemiesName[7]="Enemies/Enemies_2/EnemyZombie_5";
      enemiesName[8]="Enemies/Enemies_2/EnemyMummy_2";

      // The capture runs only while the snapshot arrays are still empty, so a later call can never
      // overwrite the standing pose with a displaced one.
      if(rotationObjs.Length>0)
      {
        if((rotationObjsPos==null)||(rotationObjsPos.Length==0))
        {
          rotationObjsConstraints=new RigidbodyConstraints[rotationObjs.Length];
          rotationObjsPos=new Vector3[rotationObjs.Length];
          rotationObjsRot=new Vector3[rotationObjs.Length];
          rotationObjsRotForce=new ConstantForce[rotationObjs.Length];

          for(int i=0;i<rotationObjs.Length;i++)
          {
            rotationObjsConstraints[i]=rotationObjs[i].constraints;
            rotationObjsPos[i]=rotationObjs[i].transform.localPosition;
            rotationObjsRot[i]=rotationObjs[i].transform.localEulerAngles;
            // DontRequireReceiver makes this a no-op, with no error, for parts that have no
            // StartSound method.
            rotationObjs[i].gameObject.SendMessage("StartSound", SendMessageOptions.DontRequireReceiver);
          }
        } 
      }

    }

   /// <summary>
   /// Returns the building to its standing state: hit count zero, white tint, parts back in their
   /// recorded pose with constraints and force restored, and the model shown again. It repeats
   /// Start's capture when the snapshot is empty, which covers a call made before Start; in that
   /// case the current pose becomes the one later restored.
   /// </summary>
   public void ResetObj()
   {
       collisionNum=0;
       modelMeshRender.material.color=Color.white; 

      if(rotationObjs.Length>0)
      {
        if((rotationObjsPos==null)||(rotationObjsPos.Length==0))
        {
          rotationObjsConstraints=new RigidbodyConstraints[rotationObjs.Length];
          rotationObjsPos=new Vector3[rotationObjs.Length];
          rotationObjsRot=new Vector3[rotationObjs.Length];
          rotationObjsRotForce=new ConstantForce[rotationObjs.Length];

          for(int i=0;i<rotationObjs.Length;i++)
          {
            rotationObjsConstraints[i]=rotationObjs[i].constraints;
            rotationObjsPos[i]=rotationObjs[i].transform.localPosition;
            rotationObjsRot[i]=rotationObjs[i].transform.localEulerAngles;
          }
        } 
      }  

      // Each part's parent receives ResetObj and the part receives StartSound, undoing the SetObj
      // and StopSound messages sent when the building broke.
      for(int i=0;i<rotationObjs.Length;i++)
      {
        rotationObjs[i].constraints=rotationObjsConstraints[i];
        rotationObjs[i].transform.localPosition=rotationObjsPos[i];
        rotationObjs[i].transform.localEulerAngles=rotationObjsRot[i];
        // Re-enabled because breaking turns each part's ConstantForce off.
        rotationObjs[i].GetComponent<ConstantForce>().enabled=true;
        rotationObjs[i].transform.parent.gameObject.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
        rotationObjs[i].gameObject.SendMessage("StartSound", SendMessageOptions.DontRequireReceiver);
      }  


       // Activated last. This also re-arms Broken and BrokenExt, which act only while the model is
       // active in the hierarchy.
       building.SetActive(true);
   }

   /// <summary>
   /// Breaks the building exactly as Broken does, using the same debris and the same part release,
   /// but spawns no safe, coins or enemies. The activeInHierarchy check turns a second call into a
   /// no-op. It is also false whenever any parent is inactive, in which case nothing breaks.
   /// </summary>
   public void BrokenExt()
   {
            if(building.activeInHierarchy)
            {
              building.SetActive(false);

              // Parented here with an identity local transform, so the debris appears exactly
              // where the building stood and at its scale.
              GameObject debris=Pooling_CS.Instance.GetReusableObj(debrisName);
              debris.transform.parent=transform;
              debris.transform.localPosition=Vector3.zero;
              debris.transform.localRotation=Quaternion.identity;
              debris.transform.localScale=Vector3.one;

              Debris_CS ds=debris.GetComponent<Debris_CS>();
              debris.SetActive(true);
              ds.Set();

              for(int i=0;i<rotationObjs.Length;i++)
              {
                // Parts lose their force and all constraints so physics lets them fall freely.
                // Their parents then receive SetObj and the parts receive StopSound.
                rotationObjs[i].GetComponent<ConstantForce>().enabled=false;
                rotationObjs[i].constraints=RigidbodyConstraints.None;
                rotationObjs[i].transform.parent.gameObject.SendMessage("SetObj", SendMessageOptions.DontRequireReceiver);
                rotationObjs[i].gameObject.SendMessage("StopSound", SendMessageOptions.DontRequireReceiver);
              } 
            }   
   }

   /// <summary>
   /// Full break used by the hit path. It swaps in debris, spawns a reward chosen by this object's
   /// tag, then releases the parts.
   /// </summary>
   public void Broken()
   {
            if(building.activeInHierarchy)
            {
              building.SetActive(false);

              GameObject debris=Pooling_CS.Instance.GetReusableObj(debrisName);
              debris.transform.parent=transform;
              debris.transform.localPosition=Vector3.zero;
              debris.transform.localRotation=Quaternion.identity;
              debris.transform.localScale=Vector3.one;

              Debris_CS ds=debris.GetComponent<Debris_CS>();
              debris.SetActive(true);
              ds.Set();
              // An object tagged Bellagio drops a single BellagioSafe, parented here at the
              // building's origin. Every other tag goes through SpawnAfterDestroy instead.
              if(gameObject.tag=="Bellagio")
              {
                  GameObject powerup=Pooling_CS.Instance.GetReusableObj("Powerups/BellagioSafe");
                  powerup.transform.parent=transform;
                  powerup.transform.localPosition=Vector3.zero;
                  powerup.transform.localRotation=Quaternion.identity;
                  powerup.transform.localScale=Vector3.one;

                  // The safe's own manager is reset so a reused safe shows again and is taken away.
                  PowerupManager_CS manager_CS=powerup.GetComponent<PowerupManager_CS>();
                  if(manager_CS!=null)
                  {
                    manager_CS.ResetObj();
                  }

                  powerup.SetActive(true);
              }
              else
              {
                SpawnAfterDestroy();
              }


              for(int i=0;i<rotationObjs.Length;i++)
              {
                rotationObjs[i].GetComponent<ConstantForce>().enabled=false;
                rotationObjs[i].constraints=RigidbodyConstraints.None;
                rotationObjs[i].transform.parent.gameObject.SendMessage("SetObj", SendMessageOptions.DontRequireReceiver);
                rotationObjs[i].gameObject.SendMessage("StopSound", SendMessageOptions.DontRequireReceiver);
              } 
            }   
   }

   /// <summary>
   /// Sends StartSound to every part whenever this component is disabled, undoing a StopSound left
   /// over from a break.
   /// </summary>
   void OnDisable()
   {
       for(int i=0;i<rotationObjs.Length;i++)
      {
        rotationObjs[i].gameObject.SendMessage("StartSound", SendMessageOptions.DontRequireReceiver);
      }
   }

   /// <summary>
   /// Spawns pickups, and for most tags enemies, around the building's world position. Each spawned
   /// object is unparented, placed at y 0, activated and then sent ResetObj. Pattern offsets use
   /// dist 0.55, plus a random jitter of up to ±0.15 on x and z.
   /// </summary>
   private void SpawnAfterDestroy()
   {
        // TreeChristmas always yields exactly five coins and no enemies: one at each corner of a
        // square offset by dist on both axes, and one in the centre.
        if(gameObject.tag=="TreeChristmas")
        {
             float chance=UnityEngine.Random.value;

              float dist=0.55f;
              float randDist=0.15f;

              float randX=0;
              float randZ=0;
            

              string coinName="Powerups/Coin_1";
                    GameObject coin=Pooling_CS.Instance.GetReusableObj(coinName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    // Example: a tree at x 10, z 4, with jitter 0.1 on x and -0.05 on z, puts this
                    // coin at (10.65, 0, 4.50).
                    coin.transform.position=new Vector3(transform.position.x+dist+randX,0,transform.position.z+dist+randZ);
                    // With the parent cleared, the coin stays in world space independent of the
                    // building.
                    coin.transform.parent=null;
                    coin.SetActive(true);
                    coin.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject coin1=Pooling_CS.Instance.GetReusableObj(coinName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    coin1.transform.position=new Vector3(transform.position.x-dist+randX,0,transform.position.z-dist+randZ);
                    coin1.transform.parent=null;
                    coin1.SetActive(true);
                    coin1.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
                    

                    GameObject coin2=Pooling_CS.Instance.GetReusableObj(coinName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    coin2.transform.position=new Vector3(transform.position.x+dist+randX,0,transform.position.z-dist+randZ);
                    coin2.transform.parent=null;
                    coin2.SetActive(true);
                    coin2.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
                    

                    GameObject coin3=Pooling_CS.Instance.GetReusableObj(coinName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    coin3.transform.position=new Vector3(transform.position.x-dist+randX,0,transform.position.z+dist+randZ);
                    coin3.transform.parent=null;
                    coin3.SetActive(true);
                    coin3.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
                    
                    GameObject coin4=Pooling_CS.Instance.GetReusableObj(coinName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    coin4.transform.position=new Vector3(transform.position.x+randX,0,transform.position.z+randZ);
                    coin4.transform.parent=null;
                    coin4.SetActive(true);
                    coin4.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
          // One roll in [0,1] picks the reward band. Below 0.15 gives a TNT box (15%), below 0.7
          // one coin (55%), below 0.85 two coins (15%), below 0.95 four coins (10%), and anything
          // else five coins (5%).
          float chance=UnityEngine.Random.value;

              float dist=0.55f;
              float randDist=0.15f;

              float randX=0;
              float randZ=0;
            
              if(chance<0.15f)
              {
                    string powerupName="Powerups/TntBox_1";
                    GameObject powerup=Pooling_CS.Instance.GetReusableObj(powerupName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    powerup.transform.position=new Vector3(transform.position.x+randX,0,transform.position.z+randZ);
                    powerup.transform.parent=null;
                    powerup.SetActive(true);
                    powerup.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
              }
              else if(chance<0.7f)
              {
                    string powerupName="Powerups/Coin_1";
                    GameObject powerup=Pooling_CS.Instance.GetReusableObj(powerupName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    powerup.transform.position=new Vector3(transform.position.x+randX,0,transform.position.z+randZ);
                    powerup.transform.parent=null;
                    powerup.SetActive(true);
                    powerup.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
              }
              else if(chance<0.85f)
              {
                    string comboName="Powerups/Coin_1";
                    GameObject comboPowerup1=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    // The two coins straddle the building along x at +dist and -dist, with z only
                    // jittered.
                    comboPowerup1.transform.position=new Vector3(transform.position.x+dist+randX,0,transform.position.z+randZ);
                    comboPowerup1.transform.parent=null;
                    comboPowerup1.SetActive(true);
                    comboPowerup1.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup2=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup2.transform.position=new Vector3(transform.position.x-dist+randX,0,transform.position.z+randZ);
                    comboPowerup2.transform.parent=null;
                    comboPowerup2.SetActive(true);
                    comboPowerup2.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
                    
              }
              else if(chance<0.95f)
              {
                    string comboName="Powerups/Coin_1";

                    GameObject comboPowerup1=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    // The four coins sit on the square's corners, in the same layout as the tree's
                    // outer coins.
                    comboPowerup1.transform.position=new Vector3(transform.position.x+dist+randX,0,transform.position.z+dist+randZ);
                    comboPowerup1.transform.parent=null;
                    comboPowerup1.SetActive(true);
                    comboPowerup1.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup2=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup2.transform.position=new Vector3(transform.position.x-dist+randX,0,transform.position.z-dist+randZ);
                    comboPowerup2.transform.parent=null;
                    comboPowerup2.SetActive(true);
                    comboPowerup2.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup3=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup3.transform.position=new Vector3(transform.position.x+dist+randX,0,transform.position.z-dist+randZ);
                    comboPowerup3.transform.parent=null;
                    comboPowerup3.SetActive(true);
                    comboPowerup3.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup4=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup4.transform.position=new Vector3(transform.position.x-dist+randX,0,transform.position.z+dist+randZ);
                    comboPowerup4.transform.parent=null;
                    comboPowerup4.SetActive(true);
                    comboPowerup4.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
              }
              else
              {
                    string comboName="Powerups/Coin_1";
                    GameObject comboPowerup1=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup1.transform.position=new Vector3(transform.position.x+dist+randX,0,transform.position.z+dist+randZ);
                    comboPowerup1.transform.parent=null;
                    comboPowerup1.SetActive(true);
                    comboPowerup1.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup2=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup2.transform.position=new Vector3(transform.position.x-dist+randX,0,transform.position.z-dist+randZ);
                    comboPowerup2.transform.parent=null;
                    comboPowerup2.SetActive(true);
                    comboPowerup2.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup3=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup3.transform.position=new Vector3(transform.position.x+dist+randX,0,transform.position.z-dist+randZ);
                    comboPowerup3.transform.parent=null;
                    comboPowerup3.SetActive(true);
                    comboPowerup3.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup4=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    comboPowerup4.transform.position=new Vector3(transform.position.x-dist+randX,0,transform.position.z+dist+randZ);
                    comboPowerup4.transform.parent=null;
                    comboPowerup4.SetActive(true);
                    comboPowerup4.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

                    GameObject comboPowerup5=Pooling_CS.Instance.GetReusableObj(comboName);
                    randX=UnityEngine.Random.Range(-randDist,randDist);
                    randZ=UnityEngine.Random.Range(-randDist,randDist);
                    // This centre coin completes the five-coin layout of the top band.
                    comboPowerup5.transform.position=new Vector3(transform.position.x+randX,0,transform.position.z+randZ);
                    comboPowerup5.transform.parent=null;
                    comboPowerup5.SetActive(true);
                    comboPowerup5.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
              }

            // Integer Random.Range excludes its upper bound, so 0 to 3 enemies appear, each count
            // equally likely.
            int max=UnityEngine.Random.Range(0,4);
            for(int n=0;n<max;n++)
            {
              // Also exclusive at the top, so each of the nine paths has equal odds and the same
              // type can repeat.
              int index=UnityEngine.Random.Range(0,enemiesName.Length);
              string enemyName=enemiesName[index];
               GameObject enemy=Pooling_CS.Instance.GetReusableObj(enemyName);
               // Enemies scatter within ±1.5 of the building on x and z, a wider area than the
               // coins use.
               enemy.transform.position=new Vector3(transform.position.x+UnityEngine.Random.Range(-1.5f,1.5f),0,transform.position.z+UnityEngine.Random.Range(-1.5f,1.5f));
               enemy.transform.parent=null;
               enemy.SetActive(true);
               enemy.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);
            }
        }
   }


   /// <summary>
   /// Handles contact with a collider tagged Player. It posts the impact sound, then either breaks
   /// the building at once in turbo or counts the hit. The controller is looked up by the object
   /// name Player on every hit, so only the sound plays if no such object exists or it lacks
   /// PlayerController_CS.
   /// </summary>
   public void MyOnCollisionEnter(Collision collision)
   {
      if(collision.collider.tag=="Player")
      {
          WwiseController_CS.Instance.PostEvent(soundCollision,gameObject);

           PlayerController_CS playerController;
                GameObject playerObj=GameObject.Find("Player");
                if(playerObj!=null)
                {
                  playerController=playerObj.GetComponent<PlayerController_CS>();
                  if(playerController!=null)
                  {
                      // A turbo hit ignores the count. BuildingBroken is called on the player
                      // before Broken runs.
                      if(playerController.IsTurbo())
                      {
                          playerController.BuildingBroken();
                          Broken();
                      }
                      else
                      {
                          collisionNum++;
                          // The collisionMax-th hit breaks the building just like a turbo hit. The
                          // count itself is cleared only by ResetObj.
                          if(collisionNum>=collisionMax)
                          {
                              playerController.BuildingBroken();
                              Broken();
                          }
                          else
                          {
                              // Red stays 1 while green and blue drop by redAddStep per hit. For
                              // example, with collisionMax 5, the second hit gives 1-0.4 = 0.6, so
                              // the colour is (1, 0.6, 0.6).
                              float addAmmout=1.0f-(redAddStep*collisionNum);
                                modelMeshRender.material.color=new Color(1.0f,addAmmout,addAmmout); 

                                      // The spark effect needs a contact point, so it is skipped
                                      // when the collision reports none.
                                      if(collision.contacts.Length>0)
                                      {
                                          Vector3 hitPoint=collision.contacts[0].point;

                                          GameObject particle=Pooling_CS.Instance.GetReusableObj("Buildings/BuildingsPartilesCollision_1");
                                          // Parented to the building but placed at the world hit
                                          // point. Set then plays the effect and returns it to the
                                          // pool after 1.5 seconds.
                                          particle.transform.parent=transform;
                                          particle.transform.position=hitPoint;
                                          particle.transform.localRotation=Quaternion.identity;
                                          particle.transform.localScale=Vector3.one;

                                          BuildingsPartilesCollision_CS partilesCollisions_CS=particle.GetComponent<BuildingsPartilesCollision_CS>();

                                          particle.SetActive(true);
                                          partilesCollisions_CS.Set();
                                      }
                          }
                      }
                  }
                }



      }
   }
    


}
