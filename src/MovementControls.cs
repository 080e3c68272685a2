/*
 * Turns button presses, and when chosen a steering wheel or device tilt, into inputs on the
 * Player's VehicleController. The vehicle is looked up half a second after start, and until then
 * update_check stays false and Update does nothing. After that, GameController's wheelcheck or
 * tilt_check decides each frame whether steering comes from SteeringWheel or the accelerometer.
 * That value overrides the left and right buttons.
 */
using EVP;
using UnityEngine;

public class MovementControls : MonoBehaviour {
    public VehicleController vc;
	SteeringWheel sw;
	GameController gc;
    LevelManager lv;
    bool update_check;
    public GameObject jeep_light, jeep_light_2;
    public GameObject truck_light,truck_light_2;
    public GameObject jeep_light_3, jeep_light_4;
    public GameObject truck_light_3, truck_light_4;
    // Use this for initialization
    void Start () {
        lv = GameObject.Find("Levels").GetComponent<LevelManager>();
        // Deferred so the Player-tagged vehicle exists when controller runs; controller also sets
        // update_check.
        Invoke("controller", (.5f));
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
		sw = GameObject.Find ("GameController").GetComponent<SteeringWheel> ();
    }
	// Update is called once per frame
	void Update () {
		if (update_check) {
			if (gc.wheelcheck) {
				vc.steerInput = sw.GetClampedValue ();
			}
            if (gc.tilt_check)
            {
                // Tilt x is clamped to −1..1, so tilting past the limit gives full lock; for
                // example, 1.4 becomes 1.
                vc.steerInput = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
             }
		}
	}
    public void controller()
    {
        vc = GameObject.FindWithTag("Player").GetComponent<VehicleController>();
        update_check = true;
    }
    //Setting position for brake lights//
	public void brakelight_on()
	{
        // Brake lights exist only for certain levels: jeep lights for 2 and 8, truck lights for 6
        // and 9, and other levels change nothing. The jeep is checked first, so a scene with both
        // objects uses the jeep lights.
        if (GameObject.Find("Off Road Transporter Jeep"))
        {
            if(LevelManager.level == 2)
            {
                jeep_light.SetActive(true);
                jeep_light_2.SetActive(true);
            }
           else if(LevelManager.level == 8)
            {
                jeep_light_3.SetActive(true);
                jeep_light_4.SetActive(true);
            }
           
        }
        else
            if (GameObject.Find("TruckBackPart"))
        {
            if(LevelManager.level == 6)
            {
                truck_light.SetActive(true);
                truck_light_2.SetActive(true);
            }
            else if(LevelManager.level == 9)
            {
                truck_light_3.SetActive(true);
                truck_light_4.SetActive(true);
            }
            
        }
    }
    public void brakelight_off()
    {
        if (GameObject.Find("Off Road Transporter Jeep"))
        {
            if (LevelManager.level == 2)
            {
                jeep_light.SetActive(false);
                jeep_light_2.SetActive(false);
            }
            else if (LevelManager.level == 8)
            {
                jeep_light_3.SetActive(false);
                jeep_light_4.SetActive(false);
            }

        }
        else
            if (GameObject.Find("TruckBackPart"))
        {
            if (LevelManager.level == 6)
            {
                truck_light.SetActive(false);
                truck_light_2.SetActive(false);
            }
            else if (LevelManager.level == 9)
            {
                truck_light_3.SetActive(false);
                truck_light_4.SetActive(false);
            }

        }
    }
	//For Forward and reverse//
	public void forward(){
		// gear_Check sets the direction, so the same button drives forward at +1 or in reverse at
		// −1.
		if (gc.gear_Check) {
            vc.throttleInput = 1f;
        }
        else {
            vc.throttleInput = -1f;
        }
    }
	//For controlling forward buttons//
	public void forward_up(){
		// Releasing the button zeroes the throttle in either gear.
		vc.throttleInput = 0f;
	}
	//For Brake.//
	public void brake(){
        vc.brakeInput = 1f;	       
	}
	//For controlling brake button//
	public void brake_up(){
		vc.brakeInput = 0f;
    }
    //For Controlling Left and Right Buttons//
	public void left(){
		// The buttons set full lock and middle_steer centres the wheels on release; in wheel or
		// tilt mode Update overwrites these every frame.
		vc.steerInput = -1f;
	}
	public void middle_steer(){
		vc.steerInput = 0f;
	}
	public void right(){
        vc.steerInput = 1f;
	}
}
