/*
 * Sends a spell projectile in a straight line along its facing at travelSpeed. It is removed after
 * destroyTime seconds, or on its first trigger contact with a player, enemy or boundary, where it
 * plays a sound and spawns destroyObject.
 */
using UnityEngine;

public class VFXTravel : MonoBehaviour
{
    public float travelSpeed;
    private Rigidbody rb;

    public AudioSource destroyAudio;

    public float destroyTime;

    public GameObject destroyObject;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Velocity is set only once here, and the Rigidbody keeps it from then on.
        rb.velocity = transform.forward * travelSpeed;

        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            destroyAudio.Play();
            Instantiate(destroyObject, transform.position, transform.rotation);
            Destroy(gameObject);
        }   

        if (other.CompareTag("Enemy"))
        {
            destroyAudio.Play();
            Instantiate(destroyObject, transform.position, transform.rotation);
            Destroy(gameObject);
        }
            
        if (other.CompareTag("Boundary"))
        {
            destroyAudio.Play();
            Instantiate(destroyObject, transform.position, transform.rotation);
            Destroy(gameObject);
        }
        // An enemy shield removes the projectile without any sound or impact effect.
        if (other.CompareTag("EnemyShield"))
        {
            Destroy(gameObject);
        }
    }
}
