/*
 * Removes its game object two seconds after the object starts.
 */
using UnityEngine;

public class Boundary : MonoBehaviour
{
    void Start()
    {
       Destroy(gameObject,2f); 
    }
}
