/*
 * Gives a falling object a random spin and a start velocity along its up vector, scaled by the
 * shared score at the moment it spawns. It then waits for trigger contacts. Touching the ground
 * removes it quietly. Touching the swipe area spawns the destroy effect and sound prefabs at its
 * pose before removing it. The controller is looked up by tag at start and only logs a message
 * when it is missing.
 */
using System;
using UnityEngine;

public class EnemyLevel02 : MonoBehaviour
{
	/// <summary>
	/// Base speed along transform.up. The score tiers in Start multiply it.
	/// </summary>
	public float fallingSpeed;
	
	private Rigidbody rb;
    private Level02GameController gameController;

    public GameObject destroyEffect;
    /// <summary>
    /// Upper bound of the random spin speed. The lower bound is fixed at 2.
    /// </summary>
    public float tumble;
    public GameObject destroyAudio;
    public GameObject gameOverAudio;

    private void Start()
	{
		// The spin below points in a random direction from insideUnitSphere, scaled by a random
		// factor between 2 and tumble.
		rb = GetComponent<Rigidbody>();
		
		//random turbulence
		rb.angularVelocity = UnityEngine.Random.insideUnitSphere * UnityEngine.Random.Range(2.0f,tumble);
		
        //find controller
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");

        // The lookup uses the GameController tag, so the controller object must carry that tag.
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<Level02GameController>();
        }

        if (gameController == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }

        //enemies falling behavior
        if (Level02GameController.currentScoreForOtherScripts < 10)
        {
            // The score is read once here, so later score changes do not affect an object already
            // falling. Higher score tiers give larger multipliers, from 1× below 10 up to 2.5× at
            // 135 and above. For example, a score of 30 falls in the 27–34 tier, giving
            // fallingSpeed × 1.45.
            rb.velocity = transform.up * fallingSpeed;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 10 && Level02GameController.currentScoreForOtherScripts <= 19)
        {
            rb.velocity = transform.up * fallingSpeed * 1.25f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 20 && Level02GameController.currentScoreForOtherScripts <= 26)
        {
            rb.velocity = transform.up * fallingSpeed * 1.35f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 27 && Level02GameController.currentScoreForOtherScripts <= 34)
        {
            rb.velocity = transform.up * fallingSpeed * 1.45f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 35 && Level02GameController.currentScoreForOtherScripts <= 44)
        {
            rb.velocity = transform.up * fallingSpeed * 1.55f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 45 && Level02GameController.currentScoreForOtherScripts <= 54)
        {
            rb.velocity = transform.up * fallingSpeed * 1.65f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 55 && Level02GameController.currentScoreForOtherScripts <= 64)
        {
            rb.velocity = transform.up * fallingSpeed * 1.75f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 65 && Level02GameController.currentScoreForOtherScripts <= 74)
        {
            rb.velocity = transform.up * fallingSpeed * 1.85f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 75 && Level02GameController.currentScoreForOtherScripts <= 84)
        {
            rb.velocity = transform.up * fallingSpeed * 1.95f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 85 && Level02GameController.currentScoreForOtherScripts <= 94)
        {
            // The step here is only 0.05, from 1.95 to 2.0. The next tier jumps by 0.15.
            rb.velocity = transform.up * fallingSpeed * 2.0f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 95 && Level02GameController.currentScoreForOtherScripts <= 104)
        {
            rb.velocity = transform.up * fallingSpeed * 2.15f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 105 && Level02GameController.currentScoreForOtherScripts <= 114)
        {
            rb.velocity = transform.up * fallingSpeed * 2.25f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 115 && Level02GameController.currentScoreForOtherScripts <= 124)
        {
            rb.velocity = transform.up * fallingSpeed * 2.35f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 125 && Level02GameController.currentScoreForOtherScripts <= 134)
        {
            rb.velocity = transform.up * fallingSpeed * 2.45f;
        }
        if (Level02GameController.currentScoreForOtherScripts >= 135)
        {
            // No upper bound, so every score from 135 on uses the 2.5× cap.
            rb.velocity = transform.up * fallingSpeed * 2.5f;
        }
    }

	private void Update ()
	{
		
	}
	
	private void OnTriggerEnter(Collider other)
    {
        // Hitting the ground removes the object with no effect or sound.
        if (other.CompareTag("Ground"))
        {
            Destroy(this.gameObject);
        }
        
        if (other.CompareTag ("SwipeArea"))
		{
			// Effect and sound are separate prefab instances, so they outlive this object when it
			// is destroyed.
			Instantiate(destroyEffect, transform.position, transform.rotation); 
			Instantiate(destroyAudio, transform.position, transform.rotation); 
            Destroy(this.gameObject);
        }
		
	}
}
