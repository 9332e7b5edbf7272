/*
 * Moves a player object only up and down, bouncing it off colored cubes that must match its color.
 * Start finds the Level04GameController by the GameController tag and picks a random color. Update
 * counts down to a forced loss, shows the last seconds, cues a warning sound and turns taps or the
 * S key into a fall. OnTriggerEnter scores a matching bounce and recolors the player; a mismatch,
 * a border hit or an expired countdown ends the game through the controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Level04PlayerController : MonoBehaviour
{
    private Rigidbody rb;
    public GameObject playerObject;
    public float speed;
    public float xPostion;
    public float zPosition;
    public float yMin;
    public float yMax;
    public float speedFalling;
    private bool downBool;
    private Level04GameController gameController;
    public Material[] materialColors;
    private int maxColorRange;
    /// <summary>
    /// Player and cube colors are compared by the string form of their materials, cached here after
    /// each recolor.
    /// </summary>
    private string playerMaterial;
    private string cubeMaterial;
    public int scoreValue;
    public GameObject explosion;
    public GameObject playerExplosion;
    public AudioSource bumpSource;
    /// <summary>
    /// Seconds left before the player loses; it is reset to startTimeBetweenChangeColor on each
    /// matching bounce.
    /// </summary>
    private float timeBetweenColorChanging;
    public float startTimeBetweenChangeColor;
    public float decreaseOverTime;
    public float minDecreaseOverTime = 5.5f;

    public TextMeshPro noticeTimeCubeText;

    public AudioSource changeColorCountSound;

    bool playSoundBool;


    void Start ()
    {
        rb = GetComponent<Rigidbody>();

        GameObject gameControllerObject = GameObject.FindWithTag("GameController");

        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Level04GameController>();
        }

        if (gameController == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }

        maxColorRange = gameController.maxColorPosition;

        // Random.Range with ints excludes the upper bound, so with maxColorPosition 3 the index is
        // 0, 1 or 2.
        playerObject.GetComponent<MeshRenderer>().material = materialColors[Random.Range(0, maxColorRange)];

        playerMaterial = playerObject.GetComponent<MeshRenderer>().material.ToString();

        downBool = false;

        timeBetweenColorChanging = startTimeBetweenChangeColor;
    }

    void Update ()
    {
        // When the countdown runs out, the player explodes in place and the game ends, the same as
        // after hitting a wrong cube.
        if (timeBetweenColorChanging <= 0)
        {
            Instantiate(playerExplosion, transform.position, transform.rotation);

            gameController.GameOver();

            Destroy(gameObject);

            timeBetweenColorChanging = startTimeBetweenChangeColor;

            if (startTimeBetweenChangeColor > minDecreaseOverTime)
            {
                startTimeBetweenChangeColor -= decreaseOverTime;
            }
        }

        else
        {
            timeBetweenColorChanging -= Time.deltaTime;

            noticeTimeCubeText.text = "";

            // The countdown is shown only in the last five seconds and is rounded by F0, so 4.6
            // displays as 5.
            if (timeBetweenColorChanging <= 5)
            {
                noticeTimeCubeText.text = timeBetweenColorChanging.ToString("F0");
            }

            // This is true only on the frame the timer crosses 2 from above: 2.01 minus a 0.02
            // step gives 1.99, and 1.99 + 0.02 > 2, so the warning starts once.
            if (timeBetweenColorChanging <= 2 && timeBetweenColorChanging + Time.deltaTime > 2)
            {
                playSoundBool = true;
            }

        }

        if (playSoundBool)
        {
            // The coroutine plays the warning for two seconds; clearing the flag keeps it from
            // restarting every frame.
            StartCoroutine(PlaySoundChanger());

            playSoundBool = false;
        }

        maxColorRange = gameController.maxColorPosition;

        if (Input.GetKeyDown("s"))
        {
            rb.velocity = -transform.up * speedFalling;
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Touch touch = Input.GetTouch(0);

            Vector2 touchPositon = touch.position;

            double screenHalf = Screen.width / 2;

            // A new first touch on either side of the screen's midpoint sends the player down at
            // speedFalling.
            if (touchPositon.x < screenHalf)
            {
                rb.velocity = -transform.up * speedFalling;
            }

            else if (touchPositon.x > screenHalf)
            {
                rb.velocity = -transform.up * speedFalling;
            }
        }
    }

    void FixedUpdate ()
    {
        // Every physics step forces x and z to the set lane and clamps y into yMin..yMax, so only
        // vertical motion remains.
        rb.position = new Vector3(xPostion, Mathf.Clamp(rb.position.y, yMin, yMax), zPosition);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("BounceCube"))
        {
            cubeMaterial = other.gameObject.GetComponent<MeshRenderer>().material.ToString();

            if (playerMaterial != cubeMaterial)
            {
                Instantiate(playerExplosion, other.transform.position, other.transform.rotation);

                gameController.GameOver();

                Destroy(other.gameObject);

                Destroy(gameObject);
            }

            else
            {
                rb.velocity = transform.up * speedFalling;

                timeBetweenColorChanging = startTimeBetweenChangeColor;

                // Shortens the next countdown while it is above the floor; with 10, 1 and 5.5 it
                // runs 10, 9, 8, 7, 6, 5 and then stays at 5.
                if (startTimeBetweenChangeColor > minDecreaseOverTime)
                {
                    startTimeBetweenChangeColor -= decreaseOverTime;
                }

                changeColorCountSound.Stop();

                Instantiate(playerExplosion, other.transform.position, other.transform.rotation);

                bumpSource.Play();

                gameController.AddScore(scoreValue);

                // The new color is drawn at random and may repeat the previous one.
                playerObject.GetComponent<MeshRenderer>().material = materialColors[Random.Range(0, maxColorRange)];

                playerMaterial = playerObject.GetComponent<MeshRenderer>().material.ToString();
            }
                
        }

        if (other.CompareTag("Border"))
        {
            Instantiate(playerExplosion, other.transform.position, other.transform.rotation);

            gameController.GameOver();

            Destroy(other.gameObject);

            Destroy(gameObject);
        }

    }

    IEnumerator PlaySoundChanger()
    {
        changeColorCountSound.Play();

        yield return new WaitForSeconds(2);

        changeColorCountSound.Stop();

    }

}
