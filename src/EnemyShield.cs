/*
 * Acts as a barrier that absorbs player spells. On contact it spawns a destroy effect at
 * destroyPosition, plays its sound and removes the spell object, while the shield itself stays.
 */
using UnityEngine;

public class EnemyShield : MonoBehaviour
{
    public GameObject destroyEffect;
    public AudioSource destroyAudio;
    public GameObject enemyPosition;
    public GameObject destroyPosition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        //player's attack spell collide
        if(other.CompareTag("PlayerAttackSpell"))
        {
            //spawn destroy effect
            Instantiate(destroyEffect, destroyPosition.transform.position, destroyPosition.transform.rotation);
            // Play on an AudioSource that is already playing restarts it, so quick hits cut off
            // the previous sound.
            destroyAudio.Play();
            // Only the incoming spell is destroyed, so the enemy behind takes no hit from it.
            Destroy(other.gameObject); 
        }

        //player's stun spell collide
        if (other.CompareTag("PlayerStunSpell"))
        {
            //spawn destroy effect
            Instantiate(destroyEffect, destroyPosition.transform.position, destroyPosition.transform.rotation);
            // Stun spells get the same treatment as attack spells, so a raised shield also blocks
            // stuns.
            destroyAudio.Play();
            Destroy(other.gameObject);
        }
    }
}
