/*
 * Orbits its object around rotationCenter about world up at speed degrees per second.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    public float speed = 30f;

    /// <summary>
    /// Static, so one assignment pauses or resumes every instance at once.
    /// </summary>
    public static bool rotating = true;

    public Transform rotationCenter;

	private void Update()
	{
		if (CFX_Demo_RotateCamera.rotating)
		{
			base.transform.RotateAround(this.rotationCenter.position, Vector3.up, this.speed * Time.deltaTime);
		}
	}
}
