/*
 * Runs the jeep's part of a two-vehicle level. Start makes the camera and minimap follow the jeep,
 * flags the second vehicle to the game controller and turns on three cameras. Parking in a Parking
 * trigger happens once and needs the Player-tagged vehicle's speed to be 8 or less. It freezes the
 * jeep, starts the passenger's walk animation, hides a minimap marker and the first parking spot,
 * and shows the destination. A Destination trigger then completes the level.
 */
using UnityEngine;
using EVP;

public class Parking : MonoBehaviour
{
    VehicleController vc;
    Rigidbody rb;
    Animator anim;
    public GameObject Destination_Parking;

    bool ispark;
    public GameObject first_parking;
    public bool charachter_Transform;

    GameController gc;
    VehicleCameraController vcc;
    bl_MiniMap blmap;
    public GameObject[] map_parking;
    public GameObject[] cameras;
    void Start()
    {
        vcc = GameObject.Find("Main Camera").GetComponent<VehicleCameraController>();

        vcc.target = this.gameObject.transform;

        blmap = GameObject.Find("MiniMap").GetComponent<bl_MiniMap>();
        blmap.m_Target = GameObject.Find("Off Road Transporter Jeep");
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        anim = GameObject.Find("Civilian Character_01").GetComponent<Animator>();
        rb = GameObject.Find("Off Road Transporter Jeep").GetComponent<Rigidbody>();

        vc = GameObject.FindWithTag("Player").GetComponent<VehicleController>();
        vcc.smoothFollowSettings.distance = 7;
        vcc.smoothFollowSettings.height = 5;
        
        // Gates the parking branch. It is cleared inside that branch, so the branch runs only
        // once.
        ispark = true;

        gc.second_Vehicle = true;

        // A fresh one-slot array that holds the marker found by name at parking time.
        map_parking = new GameObject[1];


        cameras[0].SetActive(true);
        cameras[1].SetActive(true);
        cameras[2].SetActive(true);
        gc.jeep_check = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider col)
    {
        // vc belongs to the Player-tagged vehicle, so its speed decides whether parking counts.
        // For example, a speed of 8 passes and 8.1 does not.
        if (col.gameObject.tag == "Parking" && ispark == true && vc.speed <= 8f)
        {
            rb.isKinematic = true;
            charachter_Transform = true;


            anim.SetFloat("speed",0.1f);
            map_parking[0] = GameObject.Find("Item[Button](Clone)");
            map_parking[0].SetActive(false);
            Destination_Parking.SetActive(true);
            ispark = false;
            first_parking.SetActive(false);
           
        }
        // Checked separately rather than as an else, and it does not depend on ispark, so reaching
        // the destination completes the level on any step.
        if (col.CompareTag("Destination"))
        {
            rb.isKinematic = true;
            gc.levelComplete();
          
        }
    }
}
