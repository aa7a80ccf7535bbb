using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;

	// When enabled, particle systems will erroneously create huge chunks of particles for 1frame. This stops that 'flash'
	void OnEnable ()
	{
		systems = GetComponentsInChildren<ParticleSystem> ();
		foreach (var system in systems)
			system.enableEmission = false;
		StartCoroutine ("WaitFrame");
	}

	/// <summary>
	/// Emission stays off for exactly one frame, then every collected system is re-enabled and
	/// played with its children. Systems added after OnEnable are not touched.
	/// </summary>
	IEnumerator WaitFrame ()
	{
		yield return null;
		foreach (var system in systems)
		{
			system.enableEmission = true;
			system.Play (true);
		}
	}
}
