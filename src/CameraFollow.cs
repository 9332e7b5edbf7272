/*
 * Eases the camera toward the player on the x axis only, keeping its own y and z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public GameObject player;
	public float followSpeed = 2f;

	private void Update ()
	{
		Vector3 position = this.transform.position;
		// The lerp fraction is followSpeed times deltaTime. At 2 and 60 fps it is about 0.033, so
		// about 3% of the gap closes each frame.
		position.x = Mathf.Lerp(this.transform.position.x, this.player.transform.position.x, followSpeed * Time.deltaTime);
		this.transform.position = position;
	}
}
