/*
 * Holds three small helpers: an attribute with an empty constructor that takes a Type, a component
 * that counts down after being enabled and then stops its particle system, and a component that
 * picks a random rotation once at start. The countdown component also disables any
 * CFX_Demo_Translate on the same object, so the effect stops moving when it stops emitting.
 */
using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    private float timeLeft;

	private void OnEnable()
	{
		// The countdown restarts on every enable, so an effect that is deactivated and reused runs
		// for the full duration again.
		timeLeft = effectDuration;
	}
	
    private void Update()
    {
        if (timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0f)
            {
                // Stop(true) also stops child systems; particles already emitted live out their
                // lifetime.
                base.GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate translate = base.gameObject.GetComponent<CFX_Demo_Translate>();
                if (translate != null)
                {
                    translate.enabled = false;
                }
            }
        }
    }
}

public class CFX_Demo_RandomDir : MonoBehaviour
{
    public Vector3 min = new Vector3(0f, 0f, 0f);

    public Vector3 max = new Vector3(0f, 360f, 0f);

    private void Start()
    {
        // Each axis is drawn on its own within its min–max range, so the defaults spin only around
        // Y, from 0 to 360.
        base.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(this.min.x, this.max.x), UnityEngine.Random.Range(this.min.y, this.max.y), UnityEngine.Random.Range(this.min.z, this.max.z));
    }
}
