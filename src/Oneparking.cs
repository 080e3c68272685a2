/*
 * Ends a one-stop level. At start it points the follow camera and minimap at the Player-tagged
 * vehicle. While this vehicle stays inside a trigger tagged OnePark, it freezes the player's body
 * and reports the level complete to the game controller.
 */
using UnityEngine;
using EVP;
public class Oneparking : MonoBehaviour
{
    Rigidbody rb;
    GameController gc;
    // Start is called before the first frame update
    VehicleCameraController vcc;
    bl_MiniMap blmap;
    void Start()
    {
        blmap = GameObject.Find("MiniMap").GetComponent<bl_MiniMap>();

        vcc = GameObject.Find("Main Camera").GetComponent<VehicleCameraController>();

        gc = GameObject.Find("GameController").GetComponent<GameController>();
        Camera.main.GetComponent<VehicleCameraController>().target = this.gameObject.transform;
        // When an object named TruckBackPart exists, the camera follows it instead of this
        // vehicle. The distance and height set after this block still overwrite 15 and 9.
        if (GameObject.Find("TruckBackPart"))
        {
            vcc.target = GameObject.Find("TruckBackPart").transform;
            vcc.smoothFollowSettings.distance = 15;
            vcc.smoothFollowSettings.height = 9;
        }
        blmap.m_Target = GameObject.FindWithTag("Player");
        vcc.smoothFollowSettings.distance = 12;
        vcc.smoothFollowSettings.height = 12;
        rb = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerStay(Collider col)
    {

        // This runs on every physics step spent inside the trigger, so levelComplete can be called
        // repeatedly while the vehicle stays there.
        if (col.gameObject.tag == "OnePark")
        {
            rb.isKinematic = true;
            gc.levelComplete();

        }
    }
}
