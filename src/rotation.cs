/*
 * Adds a fixed Euler step to the local rotation on a repeating timer, which can be switched on and
 * off from outside.
 */
using UnityEngine;

public class rotation : MonoBehaviour
{
	public float xRotation;
	public float yRotation;
	public float zRotation;
	
	private void OnEnable()
	{
		// Runs about 60 times a second. Each call adds the full x/y/z values, so the speed is in
		// degrees per tick and does not depend on frame rate.
		InvokeRepeating("rotate",0.0f,0.0167f);
	}
	
	private void OnDisable()
	{
		// CancelInvoke with no argument stops every pending Invoke on this behaviour, not just
		// rotate.
		CancelInvoke();
	}
	
	public void clickOn()
	{
		CancelInvoke();
		InvokeRepeating("rotate",0.0f,0.0167f);
	}

	public void clickOff()
	{
		CancelInvoke();
	}

    private void rotate()
    {
        base.transform.localEulerAngles += new Vector3(this.xRotation, this.yRotation, this.zRotation);
    }
}
