/*
 * Jitters its object's local position for a set time, then puts it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	/// <summary>
	/// A coroutine, so the caller must pass it to StartCoroutine. It runs one random offset per
	/// frame until shakeDuration seconds of frame time have passed.
	/// </summary>
	public IEnumerator ShakeCameraFromScript (float shakeDuration, float shakeStrength)
	{
		Vector3 startPosCamera = this.transform.localPosition;
		float hasShakeTime = 0f;
		while (hasShakeTime < shakeDuration)
		{
			float x = UnityEngine.Random.Range(-1f, 1f) * shakeStrength;
			float y = UnityEngine.Random.Range(-1f, 1f) * shakeStrength;
			// x and y are set to offsets around zero, not around the starting x and y, and only z
			// is kept.
			this.transform.localPosition = new Vector3(x, y, startPosCamera.z);
			hasShakeTime += Time.deltaTime;
			yield return null;
		}
		// Restores the exact start position once the loop ends.
		this.transform.localPosition = startPosCamera;
	}
}
