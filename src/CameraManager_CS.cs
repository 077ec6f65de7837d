/*
 * Keeps the camera at a fixed offset from the player and widens the orthographic view while the
 * player's rigidbody moves fast, narrowing it again as the player slows. Motion blur is on only
 * while the player controller reports turbo.
 */
using UnityEngine;

public class CameraManager_CS : MonoBehaviour
{
   public Camera gameCamera;

   public Transform player;
   private Rigidbody playerRigidBody;

   public PlayerController_CS playerController;

   private float dist_x;
   private float dist_y;
   private float dist_z;

   private float startSize;
   private float cameraSize;
   private float thresholdSize=2.3f;
   private float maximumSize=2.0f;
    private float cameraSizeUpStep=0.005f;
    private float cameraSizeDownStep=0.005f;

    public UnityStandardAssets.ImageEffects.MotionBlur effectMotionBlur;
    
    // Use this for initialization
    void Start()
    {
        // The starting local position becomes the offset added to the player's local position
        // every frame. It therefore matches the opening view only if the player starts at the
        // local origin.
        dist_x=transform.localPosition.x;
        dist_z=transform.localPosition.z;
        dist_y=transform.localPosition.y;

        startSize=gameCamera.orthographicSize;
        cameraSize=startSize;
    }

    void Update()
    {

      if(player!=null)
      {
          transform.localPosition=new Vector3(player.localPosition.x+dist_x,player.localPosition.y+dist_y,player.localPosition.z+dist_z);
                      
                      // The rigidbody is fetched on the first frame that has a player, so size
                      // changes begin on the following frame.
                      if(playerRigidBody==null)
                      {
                        playerRigidBody=player.GetComponent<Rigidbody>();
                      }
                      else
                      {
                         float speed=player.GetComponent<Rigidbody>().velocity.magnitude;

                         // A frame at speed 2.3 or more adds 0.005 to the size, capped at
                         // maximumSize; a slower frame subtracts 0.005, floored at startSize. The
                         // step is per frame, so the zoom rate follows the frame rate.
                         if(speed>=thresholdSize)
                         {
                            cameraSize+=cameraSizeUpStep;
                            if(cameraSize>maximumSize)
                           {
                              cameraSize=maximumSize;
                           }
                         }
                         else if(speed<thresholdSize)
                         {
                            cameraSize-=cameraSizeUpStep;
                            if(cameraSize<startSize)
                           {
                              cameraSize=startSize;
                           }

                         }
                          gameCamera.orthographicSize=cameraSize;
                      }


                      if(playerController.IsTurbo())
                      {
                          effectMotionBlur.enabled=true;
                      }
                      else
                      {
                          effectMotionBlur.enabled=false;
                      }
      }

    } 

    

}
