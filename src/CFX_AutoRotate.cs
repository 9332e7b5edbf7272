/*
 * Spins its object every frame by rotation degrees per second, about local or world axes.
 */
using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
    public Vector3 rotation;

    public Space space = Space.Self;

    private void Update()
    {
        base.transform.Rotate(this.rotation * Time.deltaTime, this.space);
    }
}
