/*
 * Hands control from the player's vehicle to the jeep. Start points the camera and minimap at this
 * vehicle and caches the Player and SecondPlayer vehicles plus the jeep's Parking component. On
 * the first stay in a SingleParking trigger, it freezes and disables the player vehicle. It moves
 * control, camera and minimap to the jeep, enables Parking, hides three cameras and a marker,
 * shows the next objective and pauses the game.
 */
using UnityEngine;
using EVP;
public class SingleParking : MonoBehaviour
{
    Rigidbody rb;

    LevelManager lv;
    Rigidbody rb1;
    VehicleController vc;
    public GameObject parking;
    VehicleController vc1;

    /// <summary>
    /// Makes the handoff run once. Start sets it true and the end of the handoff clears it.
    /// </summary>
    bool triggerCheck;

    VehicleCameraController vcc;
    public GameObject OffRoad_Jeep;

    Parking pr;
    MovementControls mc;
    bl_MiniMap blmap;
    public GameObject[] map_Parking;
    public GameObject[] cameras;
    GameController gc;
    void Start()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        mc = GameObject.Find("GameController").GetComponent<MovementControls>();
        vcc = GameObject.Find("Main Camera").GetComponent<VehicleCameraController>();
        vcc.target = this.gameObject.transform;
        vcc.smoothFollowSettings.distance = 15;
        vcc.smoothFollowSettings.height = 10;

        blmap = GameObject.Find("MiniMap").GetComponent<bl_MiniMap>();
        blmap.m_Target = this.gameObject;
        triggerCheck = true;
        
        vc = GameObject.FindWithTag("Player").GetComponent<VehicleController>();

        rb1 = GameObject.FindWithTag("SecondPlayer").GetComponent<Rigidbody>();

        lv = GameObject.Find("Levels").GetComponent<LevelManager>();
        rb = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
        vc1 = GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleController>();
        pr = GameObject.Find("Off Road Transporter Jeep").GetComponent<Parking>();
        map_Parking = new GameObject[1];
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerStay(Collider col)
    {
        // col is the other collider, so the tag identifies the trigger zone, not this vehicle.
        if (triggerCheck && col.gameObject.tag == "SingleParking")
        {
            rb.isKinematic = true;
            // Points MovementControls at the SecondPlayer vehicle's controller in place of the
            // first vehicle's.
            mc.vc = GameObject.FindWithTag("SecondPlayer").GetComponent<VehicleController>();
            pr.enabled = true;
            vc.enabled = false;
            vcc.target = OffRoad_Jeep.transform;
            map_Parking[0] = GameObject.Find("Item[Button] 2(Clone)");
            map_Parking[0].SetActive(false);
            blmap.m_Target = OffRoad_Jeep;
            Debug.Log("Enter");
            cameras[0].SetActive(false);
            cameras[1].SetActive(false);
            cameras[2].SetActive(false);

            gc.camera_check = true;
            vc1.enabled = true;
            // The jeep's body is made non-kinematic only here, at the same moment its controller
            // is enabled.
            rb1.isKinematic = false;
            parking.SetActive(true);

            // Hides the first active object tagged SingleParking, which removes the trigger zone.
            GameObject.FindWithTag("SingleParking").SetActive(false);

            vc.enabled = false;
            triggerCheck = false;
            gc.objective_dialogue_3.SetActive(true);
            // A timeScale of 0 stops physics and scaled time, so the game stays frozen while the
            // objective dialogue is shown.
            Time.timeScale = 0f;
        }
    }
}
