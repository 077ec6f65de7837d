/*
 * Drives a car straight along its starting heading at a random speed of 1 to 2 while the player is
 * within 6 units, a distance checked every 0.2 seconds. Crossing a CrossTrigger, hitting a car or
 * building, or queuing behind a stopped car stops it; otherwise it copies the speed of the car
 * ahead. A hit by the player or an enemy breaks the car, and two seconds later it explodes back
 * into the pool. ResetObj readies it for reuse.
 */
using UnityEngine;

public class Car_CS : MonoBehaviour
{
    private Rigidbody rigidBody;
    private bool crossFlag=false;
    private bool otherCarFlag=false;

    private Vector3 startAngle;
    private float startMass;
    private Color startColor;
    private Transform myTransform;

    private float speed;
    private string soundName="car_impact";
    public MeshRenderer bodyRenderer;
    public ParticleSystem smokeParticle;
	private float destroyTime=2.0f;
	private bool brokenFlag=false;
	private float destroyTimer;
	private bool onCollisionStay;
	private bool exploded;
    /// <summary>
    /// Set through SetPlayer. Until then CheckPos never sets move, so the car stays still.
    /// </summary>
    private Transform playerTransform;
    private float minDistance=6f;
    private bool move;
    public bool tnt;


	// Use this for initialization
	void Start()
    {
        rigidBody=GetComponent<Rigidbody>();
        myTransform=transform;
        startAngle=myTransform.eulerAngles;
        startMass=rigidBody.mass;
        startColor=bodyRenderer.material.color;

        // Float Random.Range includes both ends, so the speed lies in [1, 2].
        speed=Random.Range(1f,2f);
	}

	void OnEnable () 
	{
        if(!IsInvoking("CheckPos"))
            InvokeRepeating("CheckPos",0.1f,0.2f);
	}

	void OnDisable () 
	{

        if(IsInvoking("CheckPos"))
            CancelInvoke("CheckPos");
	}

    public void SetPlayer(Transform playerTransformRec)
    {
        playerTransform=playerTransformRec;
    }
   
    void FixedUpdate()
    {
        // While the car moves, its heading is forced back to the start angle and its spin cleared
        // on every physics step, so a bump cannot turn it. A stopped car only has its velocity
        // zeroed.
        if(!crossFlag && move)
        {
            myTransform.eulerAngles=startAngle;
            rigidBody.velocity=transform.forward*speed;
            rigidBody.angularVelocity=Vector3.zero;
        }
        else
        {
            rigidBody.velocity=Vector3.zero;
        }
    }
	// Update is called once per frame
	void Update()
    {
        // Once broken, the car explodes into the pool destroyTime seconds later.
        if(brokenFlag && !exploded)
        {
            destroyTimer+=Time.deltaTime;
            if(destroyTimer>=destroyTime)
            {
                exploded=true;
                Explode();
            }
        }
	}

	void CheckPos()
	{
        if(playerTransform!=null)
       {
	       Vector2 playerPos=new Vector2(playerTransform.position.x,playerTransform.position.z);
	       Vector2 carPos=new Vector2(transform.position.x,transform.position.z);

          // Distance is measured on the x-z plane, ignoring height.
          if(Mathf.Abs((carPos-playerPos).magnitude)<minDistance)
          {
            move=true;
          }
          else
          {
            move=false;
          }
       }
       else
       {

       }
	}

     void Explode()
     {
 
        GameObject particle=Pooling_CS.Instance.GetReusableObj("Enemies/EnemyParticlesExplosion_1");
        particle.transform.position=transform.position;
        particle.transform.localRotation=Quaternion.identity;
        // Parented to the car's parent rather than the car, so the effect stays in the scene after
        // the car returns to the pool.
        particle.transform.parent=transform.parent;

        BuildingsPartilesCollision_CS partilesCollisions_CS=particle.GetComponent<BuildingsPartilesCollision_CS>();

        particle.SetActive(true);
        partilesCollisions_CS.Set();

       Pooling_CS.Instance.PushReusableObj(gameObject);
     }

    void OnTriggerEnter(Collider other) 
    {
        if(other.tag=="CrossTrigger")
        {
            // crossFlag is cleared only by ResetObj, when a pooled car is reused.
            crossFlag=true;
        }
        else if(other.tag=="CarBackTrigger")
        {
           // Entering the back trigger of a car ahead copies that car's speed, so queued cars
           // travel together.
           speed=other.GetComponentInParent<Car_CS>().GetSpeed();
        }
    }

    void OnTriggerStay(Collider other) 
    {
        if(other.tag=="CarBackTrigger")
        {
           // While this car is inside that trigger, a stopped car ahead stops it too, so a stop
           // spreads back along a queue.
           if(other.GetComponentInParent<Car_CS>().GetCrossFlag())
           {
            crossFlag=true;
           }
           else
           {
            speed=other.GetComponentInParent<Car_CS>().GetSpeed();
           }
        }
    }

    public void OnCollisionStay(Collision collision)
    {
        if(collision.collider.tag=="Player")
        {
            onCollisionStay=true;
        }

    }

    void OnCollisionEnter(Collision collision) 
    {
        if(collision.collider.tag=="Car" || collision.collider.tag=="Building")
        {
            crossFlag=true;
        }
        else if(collision.collider.tag=="Player" || collision.collider.tag=="Enemy")
        {
            // brokenFlag lets the break happen only once; Update starts counting destroyTime from
            // this point.
            if(!brokenFlag)
            {
              crossFlag=true;
              brokenFlag=true;

              bodyRenderer.material.color=Color.black;
              smokeParticle.Play();

              WwiseController_CS.Instance.PostEvent(soundName,gameObject);

                if(tnt)
                {
                  TntManager_CS tntManager_CS=gameObject.GetComponent<TntManager_CS>();
                  if(tntManager_CS!=null)
                  {
                    tntManager_CS.MyOnCollisionEnter(collision);
                  }
                }
                  // The mass drops to 1 once the car breaks; ResetObj restores it from startMass.
                  rigidBody.mass=1f;
            }
         
        }
    }



    /// <summary>
    /// Recaptures the heading, rolls a new speed and undoes a stop or a hit for reuse.
    /// </summary>
    public void ResetObj()
    {
        rigidBody=GetComponent<Rigidbody>();
        myTransform=transform;
        // The heading is read again from the current rotation, so a reused car drives along
        // whatever rotation it was given before this call.
        startAngle=myTransform.eulerAngles;

        speed=Random.Range(1f,2f);

        crossFlag=false;
        move=false;
        // Mass, colour and smoke are restored only for a broken car, since only breaking changes
        // them.
        if(brokenFlag)
        {
            rigidBody.mass=startMass;
            bodyRenderer.material.color=startColor;
            smokeParticle.Stop();
        }
        brokenFlag=false;
        exploded=false;
        destroyTimer=0;
    }

    public float GetSpeed()
    {
        return speed;
    }
     public bool GetCrossFlag()
    {
        return crossFlag;
    }
}
