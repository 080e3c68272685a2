/*
 * Loads an animal into a truck. At start the camera follows an AnimalCamera point. While
 * rhino_walk is on, the animal plays its animation, faces target2 and moves forward. On entering
 * any trigger it stops, opens the truck door, parents itself to the truck, frees the player body
 * and enables the truck's Oneparking so the level can finish.
 */
using UnityEngine;
using EVP;

public class RhinoMovement : MonoBehaviour
{
    public Transform target2;
    Animation anim;
    public bool rhino_walk;
    Animation anim2;
    Rigidbody rb;
    Oneparking opr;
    VehicleCameraController vcc;
    void Start()
    {
        vcc = GameObject.Find("Main Camera").GetComponent<VehicleCameraController>();
        opr = GameObject.Find("Animal truck").GetComponent<Oneparking>();

        rb = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
        anim = GameObject.Find("door003").GetComponent<Animation>();
        anim2 = GetComponent<Animation>();


        vcc.target = GameObject.Find("AnimalCamera").transform;
        vcc.smoothFollowSettings.distance = 5;
        vcc.smoothFollowSettings.height = 5;
       

    }

    // Update is called once per frame
    void Update()
    {
        

        // rhino_walk is public and this class never sets it to true; OnTriggerEnter turns it off.
        if (rhino_walk)
        {
            anim2.Play();
            this.gameObject.transform.LookAt(target2);
            // After LookAt, local forward scaled by deltaTime moves the animal one unit per second
            // toward target2.
            this.gameObject.transform.Translate(Vector3.forward * Time.deltaTime);

        }
    }

    private void OnTriggerEnter(Collider col)
    {
        rhino_walk = false;
        anim.Play();
        // The CharacterController is disabled before reparenting, after which the animal follows
        // the truck's transform.
        this.gameObject.GetComponent<CharacterController>().enabled = false;
        this.transform.parent = GameObject.Find("Animal truck").transform;
        rb.isKinematic = false;
        anim2.Stop("Take 0010");
        anim2.Play("Take 0011");
        opr.enabled = true;

    }
}
