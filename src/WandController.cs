/*
 * Drives the player's wand. Each frame it shows health as icons, moves the body by device tilt or
 * the A and D keys, and turns swipes reported by SwipeManager into spells. Every spell is gated by
 * a bool flag that a coroutine holds true for a fixed time, which works as a cooldown. Trigger
 * hits from enemy spells lower hpPlayer, which Update then reads back to refresh the icons. A stun
 * hit also blocks movement for a while, and FixedUpdate keeps the body inside the xMin to xMax
 * range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WandController : MonoBehaviour
{
    public GameObject swipeEffectRightElectro;
    public GameObject swipeEffectLeftShield;
    public GameObject swipeEffectUpFireLaser;
    public GameObject swipeEffectUpFireball;
    public GameObject swipeEffectUpIce;
    public GameObject swipeEffectUpPosion;

    /// <summary>
    /// Unlock values read from PlayerPrefs in Start, and only the value 1 enables the matching
    /// fireball, ice or poison swipe. PlayerPrefs.GetInt returns 0 for a missing key, so these
    /// swipes start locked.
    /// </summary>
    private int swipeUpFireballNumber;
    private int swipeUpIceballNumber;
    private int swipeUpPosionballNumber;

    public GameObject launchObject;
    public GameObject launchStunObject;
    public GameObject wandTopPosition;
    public float forceAmount;

    public GameObject hitEffect;
    public GameObject hitEffectStun;
    public GameObject hearthEffect;
    public AudioSource hitAudio;

    public GameObject shootFromPositionParticle;

    public GameObject shieldObject;
    public float shieldWait;
    private bool shieldBool = false;

    private bool attackBool = false;
    /// <summary>
    /// Seconds that attackBool stays true after any attack swipe, so at most one attack fires per
    /// 0.45 s.
    /// </summary>
    private float attackWait = 0.45f;

    private bool stunBool = false;
    /// <summary>
    /// Used both as the stun spell's cooldown and as how long an enemy stun freezes movement and
    /// shakes the camera.
    /// </summary>
    private float stunWait = 1.5f;

    private Animator anim;

    /// <summary>
    /// Health that Update reads for the icons, and each enemy spell hit subtracts one. Icons are
    /// only set for values 0 to 5.
    /// </summary>
    public int hpPlayer;

    public GameObject spellImage01;
    public GameObject spellImage02;
    public GameObject spellImage03;
    public GameObject spellImage04;
    public GameObject spellImage05;

    public Level01GameController gameController;

    public float speed;
    private Rigidbody rb;
    private float directionX;
    public float xMin, xMax;
    /// <summary>
    /// True while PlayerStun runs. It blocks tilt and key movement but not swiping.
    /// </summary>
    private bool stunPlayer = false;

    public AudioSource spellLeftAudio;
    public AudioSource stunnedAudio;

    //Camera shake
    CameraShake cameraShake;

    private void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();

        // The main camera must carry a CameraShake, because both hit handlers start its coroutine.
        cameraShake = Camera.main.GetComponent<CameraShake>();

        swipeUpFireballNumber = PlayerPrefs.GetInt("SwipeUpFireballNumber");
        swipeUpIceballNumber = PlayerPrefs.GetInt("SwipeUpIceballNumber");
        swipeUpPosionballNumber = PlayerPrefs.GetInt("SwipeUpPosionballNumber");
    }

    private void Update()
    {
        // Each point below 5 hides one more icon, starting from spellImage01. For example, hp 3
        // hides 01 and 02 and keeps 03 to 05. Any value outside 0 to 5 matches no branch, so the
        // icons keep their last state.
        if (hpPlayer == 5)
        {
            spellImage01.SetActive(true);
            spellImage02.SetActive(true);
            spellImage03.SetActive(true);
            spellImage04.SetActive(true);
            spellImage05.SetActive(true);
        }
        else if (hpPlayer == 4)
        {
            spellImage01.SetActive(false);
            spellImage02.SetActive(true);
            spellImage03.SetActive(true);
            spellImage04.SetActive(true);
            spellImage05.SetActive(true);
        }
        else if (hpPlayer == 3)
        {
            spellImage01.SetActive(false);
            spellImage02.SetActive(false);
            spellImage03.SetActive(true);
            spellImage04.SetActive(true);
            spellImage05.SetActive(true);
        }
        else if (hpPlayer == 2)
        {
            spellImage01.SetActive(false);
            spellImage02.SetActive(false);
            spellImage03.SetActive(false);
            spellImage04.SetActive(true);
            spellImage05.SetActive(true);
        }
        else if (hpPlayer == 1)
        {
            spellImage01.SetActive(false);
            spellImage02.SetActive(false);
            spellImage03.SetActive(false);
            spellImage04.SetActive(false);
            spellImage05.SetActive(true);
        }
        else if (hpPlayer == 0)
        {
            spellImage01.SetActive(false);
            spellImage02.SetActive(false);
            spellImage03.SetActive(false);
            spellImage04.SetActive(false);
            spellImage05.SetActive(false);
        }

        if (!stunPlayer)
        {
            // Tilt gives a per-frame offset along the wand's right axis. With tilt 0.5, speed 10
            // and deltaTime 0.02, the offset is 0.1 units.
            directionX = Input.acceleration.x * speed * Time.deltaTime;
            rb.MovePosition(transform.position + transform.right * directionX);

            // Each key moves at the full speed factor in one direction, without any tilt scaling.
            if (Input.GetKey("a"))
            {
                rb.MovePosition(transform.position + (-transform.right) * speed * Time.deltaTime);
            }
            if (Input.GetKey("d"))
            {
                rb.MovePosition(transform.position + (transform.right) * speed * Time.deltaTime);
            }
        }
        // Swipes are read even while the player is stunned.
        SwipeController();
    }

    private void FixedUpdate()
    {
        // Clamping here bounds whatever movement Update requested, and y and z are copied from the
        // transform. With xMin -2 and xMax 2, an x of 2.3 becomes 2.
        rb.position = new Vector3(Mathf.Clamp(rb.position.x, xMin, xMax), transform.position.y, transform.position.z);
    }

    //Damage player & stun player
    private void OnTriggerEnter(Collider other)
    {
        // An attack hit spawns effects at the wand tip, starts a short 0.1 s shake and costs one
        // health point.
        if (other.CompareTag("EnemyAttackSpell"))
        {
            Instantiate(hitEffect, wandTopPosition.transform.position, Quaternion.identity);
            Instantiate(hearthEffect, wandTopPosition.transform.position, Quaternion.identity);

            StartCoroutine(cameraShake.ShakeCameraFromScript(0.1f, 0.1f));

            hitAudio.Play();

            hpPlayer = hpPlayer - 1;
        }
        // A stun hit also costs one point and starts PlayerStun, which runs its own longer shake.
        if (other.CompareTag("EnemyStunSpell"))
        {
            StopCoroutine("PlayerStun");
            StartCoroutine("PlayerStun");
            Instantiate(hitEffectStun, wandTopPosition.transform.position, Quaternion.identity);
            Instantiate(hearthEffect, wandTopPosition.transform.position, Quaternion.identity);

            hitAudio.Play();

            hpPlayer = hpPlayer - 1;
        }
    }

    /// <summary>
    /// Every gesture is tested on its own each frame. Each branch needs its cooldown flag clear and
    /// then starts the coroutine that sets it, so repeated swipes within the cooldown do nothing.
    /// </summary>
    private void SwipeController()
    {
        if (SwipeManager.IsSwipingRight() && !stunBool)
        {
            //### SWIPE RIGHT ### //STUN
            anim.SetTrigger("UpAnimTrigger");
            StartCoroutine(WaitStun());
            Instantiate(launchStunObject, wandTopPosition.transform.position,
                Quaternion.identity);
            Instantiate(swipeEffectRightElectro, wandTopPosition.transform.position, Quaternion.identity);
        }

        // Down-right casts the same stun as right and shares stunBool with it.
        if (SwipeManager.IsSwipingDownRight() && !stunBool)
        {
            //### SWIPE DOWN RIGHT ### //STUN
            anim.SetTrigger("UpAnimTrigger");
            StartCoroutine(WaitStun());
            Instantiate(launchStunObject, wandTopPosition.transform.position,
                Quaternion.identity);
            Instantiate(swipeEffectRightElectro, wandTopPosition.transform.position, Quaternion.identity);
        }

        // Left and down-left both raise the shield. This effect spawns at
        // shootFromPositionParticle with that object's rotation, while the other effects spawn at
        // the wand tip unrotated.
        if (SwipeManager.IsSwipingLeft() && !shieldBool)
        {
            //### SWIPE LEFT ### //SHIELD
            spellLeftAudio.Play();
            anim.SetTrigger("UpAnimTrigger");
            StartCoroutine(StartShield());
            Instantiate(swipeEffectLeftShield, shootFromPositionParticle.transform.position, shootFromPositionParticle.transform.rotation);
        }

        if (SwipeManager.IsSwipingDownLeft() && !shieldBool)
        {
            //### SWIPE DOWN LEFT ### //SHIELD
            spellLeftAudio.Play();
            anim.SetTrigger("UpAnimTrigger");
            StartCoroutine(StartShield());
            Instantiate(swipeEffectLeftShield, shootFromPositionParticle.transform.position, shootFromPositionParticle.transform.rotation);
        }

        // Plain up always casts the laser attack. Up-left, up-right and down also fire
        // launchObject, but they need their unlock value.
        if (SwipeManager.IsSwipingUp() && !attackBool)
        {
            //### SWIPE UP ### //ATTACK
            anim.SetTrigger("UpAnimTrigger");
            StartCoroutine(WaitAttack());
            Instantiate(launchObject, wandTopPosition.transform.position,
                Quaternion.identity);
            Instantiate(swipeEffectUpFireLaser, wandTopPosition.transform.position, Quaternion.identity);
        }


        // This fires when the fireball is unlocked and attack is ready. Otherwise it falls back to
        // the shield if that is ready, and this includes the case where the fireball is unlocked
        // but attack is still cooling down.
        if (SwipeManager.IsSwipingUpLeft())
        {
            if (!attackBool && swipeUpFireballNumber == 1)
            {
                //### SWIPE UP LEFT ### //ATTACK
                anim.SetTrigger("UpAnimTrigger");
                StartCoroutine(WaitAttack());
                Instantiate(launchObject, wandTopPosition.transform.position,
                    Quaternion.identity);
                Instantiate(swipeEffectUpFireball, wandTopPosition.transform.position, Quaternion.identity);
            }

            else if (!shieldBool)
            {
                //### SWIPE UP LEFT ### //SHIELD        
                spellLeftAudio.Play();
                anim.SetTrigger("UpAnimTrigger");
                StartCoroutine(StartShield());
                Instantiate(swipeEffectLeftShield, shootFromPositionParticle.transform.position, shootFromPositionParticle.transform.rotation);
            }
        }

        if (SwipeManager.IsSwipingUpRight())
        {
            // This uses the same fallback as up-left, except that the ice attack falls back to the
            // stun spell.
            if (!attackBool && swipeUpIceballNumber == 1)
            {
                //### SWIPE UP RIGHT ### //ATTACK
                anim.SetTrigger("UpAnimTrigger");
                StartCoroutine(WaitAttack());
                Instantiate(launchObject, wandTopPosition.transform.position,
                    Quaternion.identity);
                Instantiate(swipeEffectUpIce, wandTopPosition.transform.position, Quaternion.identity);
            }

            else if (!stunBool)
            {
                //### SWIPE UP RIGHT ### //STUN
                anim.SetTrigger("UpAnimTrigger");
                StartCoroutine(WaitStun());
                Instantiate(launchStunObject, wandTopPosition.transform.position,
                    Quaternion.identity);
                Instantiate(swipeEffectRightElectro, wandTopPosition.transform.position, Quaternion.identity);
            }
        }

        // Down casts only when the poison value is 1, and it has no fallback.
        if (SwipeManager.IsSwipingDown() && !attackBool && swipeUpPosionballNumber == 1)
        {
            //### SWIPE DOWN ### //SPELL
            anim.SetTrigger("UpAnimTrigger");
            StartCoroutine(WaitAttack());
            Instantiate(launchObject, wandTopPosition.transform.position,
                Quaternion.identity);
            Instantiate(swipeEffectUpPosion, wandTopPosition.transform.position, Quaternion.identity);
        }
    }

    //Shield ennumerator - start timer - to player protect from enemie attack
    private IEnumerator StartShield()
    {
        // shieldBool covers both the shield's active time and its cooldown, so a new shield only
        // starts after the old one has turned off.
        shieldObject.SetActive(true);
        shieldBool = true;
        yield return new WaitForSeconds(shieldWait);
        shieldBool = false;
        shieldObject.SetActive(false);
    }

    //Wait ennumerator - cooldown timer - between attacks
    private IEnumerator WaitAttack()
    {
        attackBool = true;
        yield return new WaitForSeconds(attackWait);
        attackBool = false;
    }

    //Stun ennumerator - start timer - to launch the stun object
    private IEnumerator WaitStun()
    {
        stunBool = true;
        yield return new WaitForSeconds(stunWait);
        stunBool = false;
    }

    //PLayer Stun ennumerator - try to stun player
    private IEnumerator PlayerStun()
    {
        // The camera shake and the movement freeze both last stunWait seconds.
        stunPlayer = true;

        stunnedAudio.Play();

        StartCoroutine(cameraShake.ShakeCameraFromScript(stunWait, 0.1f));

        yield return new WaitForSeconds(stunWait);
        stunPlayer = false;
    }
}
