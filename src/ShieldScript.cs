/*
 * Keeps a shield lined up with the player horizontally and destroys enemy attack and stun spells
 * that touch it, with an effect and a sound.
 */
using UnityEngine;

public class ShieldScript : MonoBehaviour
{
    public GameObject destroyEffect;
    public AudioSource destroyAudio;
    public GameObject playerPosition;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Only x follows the player; the shield keeps its own y and z every frame.
        Vector3 shieldPosition = new Vector3(playerPosition.transform.position.x, transform.position.y, transform.position.z);
        transform.position = shieldPosition;
    }

    private void OnTriggerEnter(Collider other)
    {
        //ATTACK - BLOCK
        if (other.CompareTag("EnemyAttackSpell"))
        {
            // The effect spawns at the player's position, not at the spell's.
            Instantiate(destroyEffect, playerPosition.transform.position, playerPosition.transform.rotation);
            destroyAudio.Play();
            Destroy(other.gameObject);
        }

        //STUN - BLOCK
        if (other.CompareTag("EnemyStunSpell"))
        {
            Instantiate(destroyEffect, playerPosition.transform.position, playerPosition.transform.rotation);
            destroyAudio.Play();
            Destroy(other.gameObject);
        }
    }
}
