/*
 * Spins the object about its Y axis at movingSpeed full turns per second.
 */
using UnityEngine;

public class rotateAround_Y : MonoBehaviour
{
    public float movingSpeed;
	void Start ()
    {
		
	}
	void Update ()
    {
        transform.Rotate(0f, 360 * Time.deltaTime * movingSpeed, 0f);
    }
}
