using UnityEngine;

/// <summary>
/// Sits on "Main". Each sale and resale calls play1, which plays the particles on this object.
/// </summary>
public class s0_particles : MonoBehaviour
{
	public void play1 ()
	{
		GetComponent<ParticleSystem> ().Play ();
	}
}
