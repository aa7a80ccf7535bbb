/*
 * Spins the object about its Z axis at turnSpeed full turns per second.
 */
using UnityEngine;

public class rotate_Z_Script : MonoBehaviour {

    public float turnSpeed;
	
	void Start ()
    {
		
	}
	
	void Update ()
    {
        transform.Rotate(0f, 0f, 360 * Time.deltaTime * turnSpeed);
    }
}
