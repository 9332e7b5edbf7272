/*
 * Controls a bouncing object whose bounce count, set at start from the active scene name, decides
 * both its material and when the game ends. Start maps the scene to one of three clamping boxes
 * and a bounce count, then picks a material. FixedUpdate keeps the rigidbody inside the chosen
 * box. Each Ground trigger contact uses up a bounce, recolors the object and pushes it upward.
 * Update calls the Level01GameController's GameOver and destroys the object once no bounces
 * remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FallingMovement : MonoBehaviour
{
    private Rigidbody rb;
    private Level01GameController gameController;
    
    string currentLevel;
    bool level01Bool;
    bool level02Bool;
    bool level03Bool;

    /// <summary>
    /// Bounces left before the game ends; this is 3 unless the scene sets otherwise.
    /// </summary>
    int bounceCount;
    public float forceAddNumber;

    public Material[] materialColors;

    public float xMinLevel01;
    public float xMaxLevel01;
    public float yMinLevel01;
    public float yMaxLevel01;
    public float zMinLevel01;
    public float zMaxLevel01;

    public float xMinLevel02;
    public float xMaxLevel02;
    public float yMinLevel02;
    public float yMaxLevel02;
    public float zMinLevel02;
    public float zMaxLevel02;

    public float xMinLevel03;
    public float xMaxLevel03;
    public float yMinLevel03;
    public float yMaxLevel03;
    public float zMinLevel03;
    public float zMaxLevel03;

    public GameObject bounceEffect;
    public AudioSource bounceSound;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        bounceCount = 3;

        currentLevel = SceneManager.GetActiveScene().name;

        // The nine scenes are grouped in threes, one clamping box per group. A scene outside these
        // sets no flag, so FixedUpdate leaves its position unclamped.
        if (currentLevel == "Level01" || currentLevel == "Level04" || currentLevel == "Level07")
        {
            level01Bool = true;
        }
        else if (currentLevel == "Level02" || currentLevel == "Level05" || currentLevel == "Level08")
        {
            level02Bool = true;
        }
        else if (currentLevel == "Level03" || currentLevel == "Level06" || currentLevel == "Level09")
        {
            level03Bool = true;
        }

        // The integer upper bound is exclusive, so Level04 and Level05 get 2 or 3 bounces, Level06
        // to Level08 get 1 or 2, and Level09 always gets 1. Other scenes keep 3.
        if (currentLevel == "Level04" || currentLevel == "Level05")
        {
            bounceCount = UnityEngine.Random.Range(2,4);
        }
        else if (currentLevel == "Level06" || currentLevel == "Level07" || currentLevel == "Level08")
        {
            bounceCount = UnityEngine.Random.Range(1,3);
        }
        else if (currentLevel == "Level09")
        {
            bounceCount = UnityEngine.Random.Range(1,2);
        }

        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Level01GameController>();
        }
        if (gameController == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }

        // A count of 3 uses material entry 0, a count of 2 uses entry 1, and anything lower uses
        // entry 2.
        if (bounceCount == 3)
        {
            GetComponent<MeshRenderer>().gameObject.GetComponent<Renderer>().material =
            materialColors[0];
        }
        else if (bounceCount == 2)
        {
            GetComponent<MeshRenderer>().gameObject.GetComponent<Renderer>().material =
            materialColors[1];
        }
        else
        {
            GetComponent<MeshRenderer>().gameObject.GetComponent<Renderer>().material =
            materialColors[2];
        }
    }

    void Update()
    {
        // Checked on each frame, so game over happens in the first Update after the last ground
        // contact.
        if (bounceCount <= 0)
        {
            gameController.GameOver();
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        // Start sets at most one of the flags, so only one box applies. Writing rb.position on
        // each physics step snaps the body back inside that box.
        if (level01Bool)
        {
            rb.position = new Vector3
            (
                Mathf.Clamp(rb.position.x,xMinLevel01,xMaxLevel01),
                Mathf.Clamp(rb.position.y,yMinLevel01,yMaxLevel01),
                Mathf.Clamp(rb.position.z,zMinLevel01,zMaxLevel01)
            );
        }
        if (level02Bool)
        {
            rb.position = new Vector3
            (
                Mathf.Clamp(rb.position.x,xMinLevel02,xMaxLevel02),
                Mathf.Clamp(rb.position.y,yMinLevel02,yMaxLevel02),
                Mathf.Clamp(rb.position.z,zMinLevel02,zMaxLevel02)
            );
        }
        if (level03Bool)
        {
            rb.position = new Vector3
            (
                Mathf.Clamp(rb.position.x,xMinLevel03,xMaxLevel03),
                Mathf.Clamp(rb.position.y,yMinLevel03,yMaxLevel03),
                Mathf.Clamp(rb.position.z,zMinLevel03,zMaxLevel03)
            );
        }     
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ground") && !gameController.gameOver)
        {
            // For example, starting at 2, the first contact leaves 1 and switches to entry 2. The
            // second contact leaves 0, which Update turns into game over. Only a count that drops
            // to exactly 2 uses entry 1.
            bounceCount--;
            if (bounceCount == 2)
            {
                Instantiate(bounceEffect, transform.position, transform.rotation);
                bounceSound.Play();
                GetComponent<MeshRenderer>().gameObject.GetComponent<Renderer>().material =
                materialColors[1];
            }
            else
            {
                Instantiate(bounceEffect, transform.position, transform.rotation);
                bounceSound.Play();
                GetComponent<MeshRenderer>().gameObject.GetComponent<Renderer>().material =
                materialColors[2];
            }
            // The upward push is applied on every ground contact, including the last one.
            rb.AddForce(Vector3.up * forceAddNumber);
        }
    }
}
