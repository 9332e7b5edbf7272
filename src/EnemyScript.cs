/*
 * Drives an enemy that walks between patrol points chosen by the level controller, casts spells on
 * a timer, and reacts to player spells. Update advances patrol unless the enemy is stunned, then
 * always calls the firing routine. Each cast picks attack, stun or shield at random and stretches
 * the next interval by the type chosen. Trigger hits lower hpEnemy and remove the enemy at zero,
 * or start a timed stun. Hits count only while the controller reports the game is not over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyScript : MonoBehaviour
{
    private Rigidbody rb;
    private Level01GameController gameController;

    public GameObject hitEffect;
    public GameObject stunHitEffect;
    public GameObject hitAudio;
    public GameObject hitStunAudio;
    public GameObject destroyEffect;
    public GameObject destroyAudio;

    /// <summary>
    /// Hit points. Each player attack spell removes one, and the enemy is destroyed once it reaches
    /// zero or below.
    /// </summary>
    public int hpEnemy;

    //patrol variables
    private int destPoint;
    private NavMeshAgent nav;
    private Transform nextPatrolPoint;
    /// <summary>
    /// True while stunned. Update then keeps the agent stopped and skips patrol selection.
    /// </summary>
    private bool moveBool;
    public float stunWait;

    //attack variables
    public float timeBetweenBullets;
    /// <summary>
    /// Base firing interval saved at start, because timeBetweenBullets is overwritten after every
    /// cast.
    /// </summary>
    private float attackTimeBetween;
    private float timer = 0.0f;
    public float forceAmount;
    public GameObject launchObject;
    public GameObject launchStunObject;
    public GameObject wandTopPosition;
    public GameObject shootEffectEnemy;
    public AudioSource[] attackSpellAudio;
    public GameObject shootEffectEnemyStun;

    //animation variables
    private Animator anim;

    //shield variables
    public GameObject shieldObject;
    public float shieldWait;
    /// <summary>
    /// True while the shield is up, which blocks a second shield from starting.
    /// </summary>
    private bool shieldBool;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();

        moveBool = false;
        // Saved before any cast changes timeBetweenBullets, so the 1.25× and 1.5× intervals are
        // always taken from the base value and never compound.
        attackTimeBetween = timeBetweenBullets;

        GameObject gameControllerObject = GameObject.FindWithTag("GameController");

        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Level01GameController>();
        }

        if (gameController == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }

        nav = GetComponent<NavMeshAgent>();
        // Auto braking slows the agent as it nears a point, which helps the 0.5 arrival check in
        // Update trigger.
        nav.autoBraking = true;
    }

    // Update is called once per frame
    void Update()
    {
        //movement behavior
        if (moveBool == false)
        {
             // A new point is chosen only when no path is being computed and the agent is within
             // 0.5 units of its current target.
             if (!nav.pathPending && nav.remainingDistance < 0.5f)
             {
                nav.isStopped = false;
                anim.SetBool("EnemyWalking", true);
                GoPatrolPoint();
             }
        }
        else
        {
            // Applied every frame while stunned, so the agent stays put even if something resumes
            // it.
            nav.isStopped = true;
            
        }

        // Called even while stunned, so a stunned enemy still casts.
        FireSpellEnemy();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerAttackSpell"))
        {
            if(gameController.gameOver == false)
            {
                Instantiate(hitAudio, transform.position, transform.rotation);
                Instantiate(hitEffect, transform.position, transform.rotation);
                // Damage is applied before the death check below, so the hit that brings hpEnemy
                // to zero also destroys the enemy in the same call.
                hpEnemy -= 1;
                anim.SetTrigger("EnemyDamage");
            }
            //enemy death behavior
            if (hpEnemy <= 0 && gameController.gameOver == false)
            {
                // Passes -1 to the controller's enemy counter before the object is destroyed.
                gameController.MinusEnemyAmount(-1);
                anim.SetTrigger("EnemyGameOver");
                Instantiate(destroyEffect, transform.position, transform.rotation);
                Instantiate(destroyAudio, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }

           //player's stun spell collide
            if (other.CompareTag("PlayerStunSpell"))
            {
                if (gameController.gameOver == false)
                {
                    anim.SetTrigger("EnemyDamage");
                    Instantiate(hitStunAudio, transform.position, transform.rotation);
                    Instantiate(stunHitEffect, transform.position, transform.rotation);
                    // Each stun hit restarts the stun, so moveBool clears stunWait after the
                    // last one.
                    StopCoroutine("StartStun");
                    StartCoroutine("StartStun");
                }
        }
        
    }

    void GoPatrolPoint()
    {
        // The controller decides the next point. This script only sends the agent there.
        nextPatrolPoint = gameController.PatrolPointManager();
        nav.destination = nextPatrolPoint.position;
        
    }

    //fire spellEnemy
    private void FireSpellEnemy()
    {
        
        //fire behavior
        timer += Time.deltaTime;
        // The timer keeps counting every frame, but a cast happens only when the interval has
        // passed, time is not paused and the game is not over.
        if (timer >= timeBetweenBullets && Time.timeScale != 0 && gameController.gameOver == false)
        {
            timer = 0.0f;

            anim.SetTrigger("EnemyAttack");

            // The integer Range excludes 3, so attack, stun and shield each have a one-in-three
            // chance.
            int spellIndexEnemy = UnityEngine.Random.Range(0, 3);
            if (spellIndexEnemy == 0)
            {
                Instantiate(launchObject, wandTopPosition.transform.position, Quaternion.identity);
                Instantiate(shootEffectEnemy, wandTopPosition.transform.position, wandTopPosition.transform.rotation);
                // With a base of 2 s, the next cast comes after 2 s for an attack, 2.5 s for a
                // stun and 3 s for a shield.
                timeBetweenBullets = attackTimeBetween;
                // attackSpellAudio needs at least three entries, one for each spell type.
                attackSpellAudio[0].Play();
            }
            if(spellIndexEnemy == 1)
            {
                Instantiate(launchStunObject, wandTopPosition.transform.position, Quaternion.identity);
                Instantiate(shootEffectEnemyStun, wandTopPosition.transform.position, wandTopPosition.transform.rotation);
                timeBetweenBullets = attackTimeBetween * 1.25f;
                attackSpellAudio[1].Play();
            }
            // If the roll is shield while one is already up, nothing is cast. The timer was still
            // reset, so that turn is skipped at the current interval.
            if(spellIndexEnemy == 2 && shieldBool == false)
            {
                    StartCoroutine(StartShield());
                    timeBetweenBullets = attackTimeBetween * 1.5f;
                    attackSpellAudio[2].Play();
            }
        }

       
       
    }

    //stun behavior
    IEnumerator StartStun()
    {
        

        moveBool = true;
        // After stunWait the agent resumes and heads to a fresh patrol point before moveBool
        // clears.
        yield return new WaitForSeconds(stunWait);
        nav.isStopped = false;
        GoPatrolPoint();
        moveBool = false;

        
    }

    //shield behavior
    IEnumerator StartShield()
    {
        shieldObject.SetActive(true);
        shieldBool = true;
        // The shield object stays active for shieldWait seconds.
        yield return new WaitForSeconds(shieldWait);
        shieldBool = false;
        shieldObject.SetActive(false);
    }
}
