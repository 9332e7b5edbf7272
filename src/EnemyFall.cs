/*
 * An enemy that patrols with a NavMeshAgent toward points supplied by the level controller, casts
 * one of three random actions on a timer, and reacts to player spells and a boundary wall through
 * trigger collisions. Update steers the patrol unless a stun is active, then runs the attack timer
 * every frame. The stun and shield coroutines set flags that Update and FireSpellEnemy read. Start
 * caches the components and the controller that every other method uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class EnemyFall : MonoBehaviour
{
    private Rigidbody rb;
    private Level03GameController gameController;
    private WandController wandController;

    public GameObject hitEffect;
    public GameObject stunHitEffect;
    public GameObject hitAudio;
    public GameObject stunHitAudio;
    public GameObject destroyEffect;
    public GameObject destroyAudio;
    public int hpEnemy;
    private int destPoint = 0;
    private NavMeshAgent nav;
    private Transform nextPatrolPoint;
    /// <summary>
    /// True while a stun coroutine runs; Update then keeps the agent stopped.
    /// </summary>
    private bool moveBool;
    public float stunWait;
    public float timeBetweenBullets;
    /// <summary>
    /// Base interval cached in Start, because timeBetweenBullets is overwritten after each cast.
    /// </summary>
    private float attackTimeBetween;
    private float timer;
    public float forceAmount;

    public GameObject launchObject;
    public GameObject launchStunObject;
    public GameObject wandTopPosition;

    public GameObject shootEffectEnemy;
    public AudioSource[] attackSpellAudio;

    public GameObject shootEffectEnemyStun;

    private Animator anim;

    public GameObject shieldObject;
    public float shieldWait;
    private bool shieldBool;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();

        var playerObject = GameObject.FindWithTag("Player");
        wandController = playerObject.GetComponent<WandController>();

        moveBool = false;
        attackTimeBetween = timeBetweenBullets;

        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Level03GameController>();
        }

        if (gameController == null) { Debug.Log("Cannot find 'GameController' script"); }

        nav = GetComponent<NavMeshAgent>();
        nav.autoBraking = true;
    }

    private void Update()
    {
        if (moveBool)
        {
            // Reapplied every frame during the stun, so patrol logic cannot restart the agent.
            nav.isStopped = true;
        }
        else
        {
            // Choose the next destination point when the agent gets
            // close to the current one.
            if (!nav.pathPending && nav.remainingDistance < 0.5f)
            {
                nav.isStopped = false;
                anim.SetBool("EnemyWalking", true);
                GoPatrolPoint();
            }
        }

        FireSpellEnemy();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerAttackSpell"))
        {
            if (!gameController.gameOver)
            {
                Instantiate(hitAudio, transform.position, transform.rotation);
                Instantiate(hitEffect, transform.position, transform.rotation);
                // Each attack spell hit costs one hp while the game is running.
                hpEnemy--;
                anim.SetTrigger("EnemyDamage");
            }

            // Checked after the decrement, so an enemy at 1 hp is destroyed by the hit that takes
            // it to 0, scoring one point.
            if (hpEnemy <= 0 && !gameController.gameOver)
            {
                anim.SetTrigger("EnemyGameOver");
                Instantiate(destroyEffect, transform.position, transform.rotation);
                Instantiate(destroyAudio, transform.position, transform.rotation);
                gameController.AddScore(1);
                Destroy(gameObject);
            }
        }

        if (other.CompareTag("PlayerStunSpell") && !gameController.gameOver)
        {
            anim.SetTrigger("EnemyDamage");
            Instantiate(stunHitAudio, transform.position, transform.rotation);
            Instantiate(stunHitEffect, transform.position, transform.rotation);
            // Stopping by name only affects coroutines started by name, which is why StartStun is
            // started with the string overload. A repeated stun restarts the full stunWait instead
            // of overlapping.
            StopCoroutine("StartStun");
            StartCoroutine("StartStun");
        }

        // Reaching the wall costs the player one hp and removes the enemy without scoring. The
        // removal still happens after game over.
        if (other.CompareTag("GameOverWall"))
        {
            if (!gameController.gameOver)
            {
                Instantiate(hitAudio, transform.position, transform.rotation);
                wandController.hpPlayer--;
            }

            Destroy(gameObject);
        }
    }

    void GoPatrolPoint()
    {
        nextPatrolPoint = gameController.PatrolPointManager();
        nav.destination = nextPatrolPoint.position;
    }

    void FireSpellEnemy()
    {
        timer += Time.deltaTime;

        // A timeScale of 0 blocks casting while the game is paused.
        if (timer >= timeBetweenBullets && Time.timeScale != 0f && !gameController.gameOver)
        {
            timer = 0f;
            anim.SetTrigger("EnemyAttack");

            // The integer overload excludes the upper bound, so the roll is 0, 1 or 2.
            var spellIndexEnemy = Random.Range(0, 3);

            if (spellIndexEnemy == 0)
            {
                Instantiate(launchObject, wandTopPosition.transform.position, Quaternion.identity);
                Instantiate(shootEffectEnemy, wandTopPosition.transform.position, wandTopPosition.transform.rotation);
                timeBetweenBullets = attackTimeBetween;
                attackSpellAudio[0].Play();
            }
            else if (spellIndexEnemy == 1)
            {
                Instantiate(launchStunObject, wandTopPosition.transform.position, Quaternion.identity);
                Instantiate(shootEffectEnemyStun, wandTopPosition.transform.position, wandTopPosition.transform.rotation);
                // The next interval depends on the cast. With a base of 2 seconds, a stun spell
                // waits 2.5 seconds and a shield waits 3.
                timeBetweenBullets = attackTimeBetween * 1.25f;
                attackSpellAudio[1].Play();
            }
            else if (spellIndexEnemy == 2 && !shieldBool)
            {
                StartCoroutine(StartShield());
                timeBetweenBullets = attackTimeBetween * 1.5f;
                attackSpellAudio[2].Play();
            }
        }
    }

    IEnumerator StartStun()
    {
        moveBool = true;
        yield return new WaitForSeconds(stunWait);
        // The stun ends by resuming the agent toward a fresh patrol point. moveBool is cleared
        // last, so Update does not stop the agent again.
        nav.isStopped = false;
        GoPatrolPoint();
        moveBool = false;
    }


    IEnumerator StartShield()
    {
        shieldObject.SetActive(true);
        // The flag blocks another shield until this one expires.
        shieldBool = true;
        yield return new WaitForSeconds(shieldWait);
        shieldBool = false;
        shieldObject.SetActive(false);
    }
}
