/*
 * Moves its object every frame in a direction chosen once at start, with optional downward drift
 * from the physics gravity setting.
 */
using System;
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30f;

    public bool gravity;

    public Vector3 baseDir = Vector3.zero;

    public Vector3 axis = Vector3.forward;

    private Vector3 dir;

    private void Start()
    {
        // Three random numbers from 0 to 360 form a vector with all positive parts. After
        // normalizing, each part lies between 0 and 1, and Scale multiplies it part by part by
        // axis. With the default forward axis only z remains, then baseDir is added.
        this.dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
        this.dir.Normalize();
        this.dir.Scale(this.axis);
        this.dir += this.baseDir;
    }

    private void Update()
    {
        base.transform.Translate(this.dir * this.speed * Time.deltaTime);
        if (this.gravity)
        {
            // Gravity is applied as a fixed step per second in local space and is not built up as
            // velocity, so the drift never speeds up.
            base.transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
