/*
 * Walks this object toward target1 every frame until it enters any trigger. Then it stops its own
 * animation, plays the door animation and lets the Rhino start walking. It also parents itself to
 * the animal truck and disables its CharacterController so it rides along with the truck.
 */
using EVP;
using UnityEngine;

public class GorillaMovement : MonoBehaviour {
	public Transform target1;
	Animation anim;
	bool gorilla_walk;
	Animation anim2;
	RhinoMovement rh;
	VehicleCameraController vcc;
	// Use this for initialization
	void Start () {
		anim = GameObject.Find ("door004").GetComponent<Animation> ();
		gorilla_walk = true;
		anim2 = GetComponent<Animation> ();
		rh = GameObject.Find ("Rhino").GetComponent<RhinoMovement> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (gorilla_walk) {
			gameObject.transform.LookAt (target1);
			// Moves one unit per second along its facing after turning toward the target.
			gameObject.transform.Translate (Vector3.forward * Time.deltaTime);
		}
	}
	void OnTriggerEnter(Collider col){
		Debug.Log ("Enter");
		Debug.Log ("Enter2");
		anim2.Stop ();
		anim.Play ();
		gorilla_walk = false;
		rh.rhino_walk = true;
		transform.parent = GameObject.Find ("Animal truck").transform;
		gameObject.GetComponent<CharacterController>().enabled = false;
	}
}
