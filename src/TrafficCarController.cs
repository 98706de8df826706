/*
 * Drives a traffic car around a looping list of waypoints on four WheelColliders. Each Update
 * casts a forward ray and two angled side rays, and some hits clear apply_gas so the car brakes
 * that frame instead of applying torque. apply_gas is set back to true at the end of every Update,
 * so braking lasts only while a ray keeps hitting. SteerTheCar turns the body toward the current
 * waypoint and moves to the next one when close. The left ray also switches colid between trigger
 * and solid.
 */
using UnityEngine;

public class TrafficCarController : MonoBehaviour
{

    /// <summary>
    /// Accessed as indices 0 to 3 by GetCollider; each entry needs a WheelCollider, and tyre must
    /// match the same order.
    /// </summary>
    public Transform[] wheels;              //wheel colliders


    public Transform[] frdisks;             //disks on tyres

    public Transform[] tyre;                //tyres meshes


    public float enginePower;
    public float power;                     // motor torque
    public float brake;                     // brake torque
    public float steer;                     //steer angle
    public bool isForwardGear;        // to set gear as viewed..
    private bool apply_gas;
    private bool apply_brakes;
    public Vector3 CenterOfMAss;

    public int waypoint;

    public Transform[] target;

    public Quaternion rotation;

    public Transform temp;

    private RaycastHit hit;

    /// <summary>
    /// Distance, measured in the car's local space, within which the current waypoint counts as
    /// reached.
    /// </summary>
    public float AreaforChangePAth;

    public float Rayheight;


    public float RightSensorlength;
    public float distancrFromBody;
    public float LeftSensorlength;

    public float RightAngle;
    public float LeftAngle;

    public BoxCollider colid;
    // Use this for initialization
    void Start()
    {
        // if ok then press gas..
        apply_gas = true;
        apply_brakes = false;
        // With the default "steer" value of 15 this gives 270 / 15 = 18.
        divider = 270f / PlayerPrefs.GetInt("steer", 15);

        GetComponent<Rigidbody>().centerOfMass = CenterOfMAss; //Setting the new center of mass.
    }
    public float maxSteer = 30f;
    public float divider = 30f;


    // Update is called once per frame
    void Update()
    {
        // The forward ray starts Rayheight above the pivot and is 5 units long, and it stops the
        // car only for "Player". Because of the else-if chain, the side rays are cast only when
        // this ray hits nothing.
        if (Physics.Raycast(transform.position + transform.up * Rayheight, transform.forward, out hit, 5))
        {
            Debug.DrawLine(transform.position + transform.up * Rayheight, hit.point, Color.yellow);
            if (hit.collider.tag == "Player")
            {
                apply_gas = false;
            }
        }
        else if (Physics.Raycast(transform.position + transform.right * RightSensorlength + transform.forward * distancrFromBody + transform.up * Rayheight, Quaternion.AngleAxis(RightAngle, transform.up) * transform.forward, out hit, 4))
        {

            Debug.DrawLine(transform.position + transform.right * RightSensorlength + transform.forward * distancrFromBody + transform.up * Rayheight, hit.point, Color.red);
            if (hit.collider.tag == "Player")
            {
                apply_gas = false;
            }
        }

        else if (Physics.Raycast(transform.position + -transform.right * LeftSensorlength + transform.forward * distancrFromBody + transform.up * Rayheight, Quaternion.AngleAxis(-LeftAngle, transform.up) * transform.forward, out hit, 4))
        {


            Debug.DrawLine(transform.position + -transform.right * LeftSensorlength + transform.forward * distancrFromBody + transform.up * Rayheight, hit.point, Color.red);

            // Unlike the other two rays, the left ray brakes for any tag except "SHurdle" and
            // "points".
            if (hit.collider.tag != "SHurdle" && hit.collider.tag != "points")
            {
                apply_gas = false;

            }
        }
        // This ray is cast again outside the chain so colid is updated on every frame the left ray
        // hits something; on a miss colid keeps its last setting.
        if (Physics.Raycast(transform.position + -transform.right * LeftSensorlength + transform.forward * distancrFromBody + transform.up * Rayheight, Quaternion.AngleAxis(-LeftAngle, transform.up) * transform.forward, out hit, 4))
        {


            Debug.DrawLine(transform.position + -transform.right * LeftSensorlength + transform.forward * distancrFromBody + transform.up * Rayheight, hit.point, Color.red);

            if (hit.collider.tag == "SHurdle" || hit.collider.tag == "hurdle")
            {
                colid.isTrigger = true;

            }
            else
            {
                colid.isTrigger = false;
            }
        }



        if (!apply_gas)
        {
            BrakesTheCAr();

        }



        if (apply_gas)
        {
            // Power is reset before CollidersPower multiplies it, or it would compound every
            // frame. With enginePower 500 each wheel gets 300 torque.
            power = 0.6f;

            CollidersPower();


            WheelRotation();

            temp = target[waypoint];
        }
        apply_gas = true;
        // Steering runs even while braking, so the car keeps turning toward its waypoint.
        SteerTheCar();


    }

    WheelCollider GetCollider(int n)
    {


        return wheels[n].gameObject.GetComponent<WheelCollider>();

    }

    void SteerTheCar()
    {
        Vector3 lookpoint;
        Vector3 relative;


        // The car's own height replaces the target's y, so a height difference does not count
        // toward the arrival distance.
        lookpoint = new Vector3(target[waypoint].transform.position.x, transform.position.y, target[waypoint].transform.position.z);
        relative = transform.InverseTransformPoint(lookpoint);



        // Wrapping at target.Length keeps the index valid for the line after this block: with 4
        // targets, waypoint 3 becomes 4 and then 0.
        if (relative.magnitude < AreaforChangePAth)
        {
            if (waypoint < target.Length)
            {
                waypoint++;
            }
            if (waypoint == target.Length)
            {
                waypoint = 0;
            }
        }

        // This rotation uses the target's real height, unlike lookpoint. The Slerp factor
        // deltaTime*2 covers about 3.3% of the remaining angle per frame at 60 fps.
        Quaternion rot = Quaternion.LookRotation(target[waypoint].transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 2);
    }

    void CollidersPower()
    {
        power = power * enginePower;

        GetCollider(0).brakeTorque = 0;     // during acceleration or speed..brake.=0       
        GetCollider(1).brakeTorque = 0;
        GetCollider(2).brakeTorque = 0;
        GetCollider(3).brakeTorque = 0;

        GetCollider(0).motorTorque = power; // acceleration or speed increaeses..
        GetCollider(1).motorTorque = power;
        GetCollider(2).motorTorque = power;
        GetCollider(3).motorTorque = power;

    }
    void BrakesTheCAr()
    {

        GetCollider(0).motorTorque = 0;     // acceleration zero...
        GetCollider(1).motorTorque = 0;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;

        // Brake torque scales with the body's mass: a mass of 1500 gives 750 per wheel.
        GetCollider(0).brakeTorque = GetComponent<Rigidbody>().mass * .5f;// slowly apply brakes
        GetCollider(1).brakeTorque = GetComponent<Rigidbody>().mass * .5f;
        GetCollider(2).brakeTorque = GetComponent<Rigidbody>().mass * .5f;
        GetCollider(3).brakeTorque = GetComponent<Rigidbody>().mass * .5f;



    }


    void WheelRotation()
    {
        // Spins each mesh about its local x axis: 300 rpm at deltaTime 0.02 gives 24 degrees. This
        // runs only while gas is applied, so the meshes stop turning during braking.
        tyre[0].Rotate(GetCollider(0).rpm * 4 * Time.deltaTime, 0f, 0f);                // tyres movement on forward , reverse , brake..
        tyre[1].Rotate(GetCollider(1).rpm * 4 * Time.deltaTime, 0f, 0f);
        tyre[2].Rotate(GetCollider(2).rpm * 4 * Time.deltaTime, 0f, 0f);
        tyre[3].Rotate(GetCollider(3).rpm * 4 * Time.deltaTime, 0f, 0f);


    }
}
