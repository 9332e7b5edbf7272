/*
 * Destroys or deactivates a particle object once its particles have all died, checking twice a
 * second after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

	private void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	private IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		
		while(ps != null)
		{
			// Polling every half second instead of every frame costs less, but removal can lag by
			// up to 0.5 s.
			yield return new WaitForSeconds(0.5f);
			// IsAlive(true) also counts child systems.
			if(!ps.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					gameObject.SetActive(false);
					break;
				}
				else
				{	
					GameObject.Destroy(gameObject);
					break;
				}
			}
		}
	}
}
