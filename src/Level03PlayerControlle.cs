using UnityEngine;
using System.Collections;
using TMPro;

public class Level03PlayerControlle : MonoBehaviour                 // This class is needed to move the player around, it also has several properties to enable the player to bump the cube and bounce it away in an angel.
{

    //From unity tutorial project
    private Rigidbody rb;

    public GameObject playerObject;

    //Need this for the player movemements
    public float speed;
    public float xPostion;
    public float zPosition;
    public float yMin;
    public float yMax;
    public float speedFalling;
    private bool downBool;
    

    //Test for colorChecking
    private Level03GameController gameController;
    public Material[] materialColors;
    private int maxColorRange;
    private string playerMaterial;
    private string cubeMaterial;
    public int scoreValue;
    //For material check end

    //Explosion

    public GameObject explosion;
    public GameObject playerExplosion;

    public AudioSource bumpSource;

    //Color change within time
    private float timeBetweenColorChanging;
    public float startTimeBetweenChangeColor;
    public float decreaseOverTime;
    public float minDecreaseOverTime = 5.5f;
    public TextMeshPro noticeTimeCubeText;
    public AudioSource changeColorCountSound;
    private bool playSoundBool;

    public Rigidbody rightRigidbody;

    //*********************Start**********
    // Start is called before the first frame update
    void Start()
    {
        //From Unity tutorial project
        rb = GetComponent<Rigidbody>();


        //for color change of obstacles
        GameObject gameControllerObject = GameObject.FindWithTag("GameController"); // controller
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Level03GameController>();
        }

        if (gameController == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }

        maxColorRange = gameController.maxColorPosition;

        //player color change
        playerObject.GetComponent<MeshRenderer>().material = materialColors[Random.Range(0, maxColorRange)];
        playerMaterial = playerObject.GetComponent<MeshRenderer>().material + "";

        downBool = false;

        //Starttime sets number of values for checker.
        timeBetweenColorChanging = startTimeBetweenChangeColor;
    }

    //*********************Update methode********


    void Update()
    {
        //Kill player when color time is up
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
            //Count down
            timeBetweenColorChanging -= Time.deltaTime;
            noticeTimeCubeText.text = "";

            //show number
            if (timeBetweenColorChanging <= 5)
            {
                noticeTimeCubeText.text = timeBetweenColorChanging.ToString("F0");
            }

            //play sound
            if (timeBetweenColorChanging <= 2d && timeBetweenColorChanging + Time.deltaTime > 2d)
            {
                playSoundBool = true;
            }
        }

        if (playSoundBool)
        {
            StartCoroutine(PlaySoundChanger());
            playSoundBool = false;

        }

        maxColorRange = gameController.maxColorPosition;
        //Color check end


        //For faster falling down
        if (Input.GetKeyDown("s"))
        {
            rb.velocity = -transform.up * speedFalling;
        }

        //Touch Controll
        if (Input.touchCount > 0)
        {
            for(int i = 0; i < Input.touchCount; i++)
            {
                Vector2 touchPosition = Input.GetTouch(i).position;
                double halfScreenWidth = Screen.width / 2;

                if (touchPosition.x < halfScreenWidth)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        rb.velocity = -transform.up * speedFalling;
                    }

                }

                if(touchPosition.x > halfScreenWidth)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        rightRigidbody.velocity = -transform.up * speedFalling;
                    }
                }
            }

        }


    }

    //*********************FixedUpdate methode********
    void FixedUpdate()
    {
        //movement of the player, Clamp is used so the player can not leave the camera
        rb.position = new Vector3
            (
                xPostion,
                Mathf.Clamp(rb.position.y, yMin, yMax),
                zPosition
            );
    }

    //*********************Collider methode********
    private void OnTriggerEnter(Collider other)
    {
        //If player collides with bouncecube
        if (other.CompareTag("BounceCube"))
        {

            cubeMaterial = other.gameObject.GetComponent<MeshRenderer>().material + "";

            if (playerMaterial != cubeMaterial)
            {
                Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
                gameController.GameOver();
                Destroy(other.gameObject);
                Destroy(gameObject);
                //destroy player and instanciate a explosion at playerposition


            }
            else
            {
                rb.velocity = transform.up * speedFalling;
                timeBetweenColorChanging = startTimeBetweenChangeColor;
                if (startTimeBetweenChangeColor > minDecreaseOverTime)
                {
                    startTimeBetweenChangeColor -= decreaseOverTime;
                }
                changeColorCountSound.Stop();

                Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
                bumpSource.Play();
                playerObject.GetComponent<MeshRenderer>().material = materialColors[Random.Range(0, maxColorRange)];
                playerMaterial = playerObject.GetComponent<MeshRenderer>().material + "";
            }

        }

        //If player collides with the side walls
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
        yield return new WaitForSeconds(2f);

        changeColorCountSound.Stop();
    }
}
