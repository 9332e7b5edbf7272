/*
 * Adds a random turn on the chosen axes each time the object is enabled.
 */
using System;
using UnityEngine;

public class randomParticleRotation : MonoBehaviour
{
	public bool x;
	public bool y;
	public bool z;
	
	private void OnEnable()
	{
        // Each offset is added to the current angles and does not replace them, so repeated
        // enables keep stacking random turns. Each axis gets 0 to 360 degrees, drawn on its own.
        if (this.x)
        {
            base.transform.localEulerAngles += new Vector3(UnityEngine.Random.value * 360f, 0f, 0f);
        }
        if (this.y)
        {
            base.transform.localEulerAngles += new Vector3(0f, UnityEngine.Random.value * 360f, 0f);
        }
        if (this.z)
        {
            base.transform.localEulerAngles += new Vector3(0f, 0f, UnityEngine.Random.value * 360f);
        }
    }
}
