/*
 * Spins the object every frame by speed degrees per second.
 */
using UnityEngine;

public class CFX2_AutoRotate : MonoBehaviour
{
	public Vector3 speed = new Vector3(0, 40, 0);

	void Update ()
	{
		transform.Rotate(speed * Time.deltaTime);
	}
}
