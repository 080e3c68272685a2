/*
 * Keeps forward and reverse sprites and a gear flag, but its methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class Gear : MonoBehaviour {
    public Sprite forward, reverse;

    public bool gear_Check;    
	
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void forward_gear()
    {
        

    }
}
