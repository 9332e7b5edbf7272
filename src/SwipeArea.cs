/*
 * Sizes a swipe area from the saved upgrade level and launches it forward once at start.
 */
using UnityEngine;

public class SwipeArea : MonoBehaviour
{
    private Rigidbody rb;

    public float speedFalling;


    void Start ()
    {
        rb = GetComponent<Rigidbody>();

        // Upgrade levels 1 to 12 give a uniform scale of 1 plus 0.1 per level, so level 5 gives
        // 1.5 and level 12 gives 2.2; 0, a missing key or any other value leaves the scale as
        // placed in the scene.
        int swipeAreaCurrentBought = PlayerPrefs.GetInt("UpgradeSwipeArea");

        if (swipeAreaCurrentBought == 1)
        {
            gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }

        else if (swipeAreaCurrentBought == 2)
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        else if (swipeAreaCurrentBought == 3)
        {
            gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        }

        else if (swipeAreaCurrentBought == 4)
        {
            gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }

        else if (swipeAreaCurrentBought == 5)
        {
            gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

        else if (swipeAreaCurrentBought == 6)
        {
            gameObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        }

        else if (swipeAreaCurrentBought == 7)
        {
            gameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        }

        else if (swipeAreaCurrentBought == 8)
        {
            gameObject.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        }

        else if (swipeAreaCurrentBought == 9)
        {
            gameObject.transform.localScale = new Vector3(1.9f, 1.9f, 1.9f);
        }

        else if (swipeAreaCurrentBought == 10)
        {
            gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
        }

        else if (swipeAreaCurrentBought == 11)
        {
            gameObject.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
        }

        else if (swipeAreaCurrentBought == 12)
        {
            gameObject.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
        }

        // Velocity is set once along the object's forward axis, after scaling, and this script
        // never changes it again.
        rb.velocity = transform.forward * speedFalling;

    }
}
