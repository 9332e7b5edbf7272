/*
 * Gives its object a random starting roll, then moves it along a local axis at a steady speed.
 */
using System;
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public float speed = 30f;

    public Vector3 rotation = Vector3.forward;

    public Vector3 axis = Vector3.forward;
    
    public bool gravity;

    private Vector3 dir;

    private void Start()
    {
        // Random angles are multiplied part by part by rotation, so only the axes set to non-zero
        // get randomized. The default forward value randomizes only Z.
        this.dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
        this.dir.Scale(this.rotation);
        base.transform.localEulerAngles = this.dir;
    }

    private void Update()
    {
        // Space.Self means the object travels along its own rotated axis, so the random start
        // angle changes the world direction.
        base.transform.Translate(this.axis * this.speed * Time.deltaTime, Space.Self);
    }
}
