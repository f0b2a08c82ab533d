/*
 * Drives the Animator from the NavMeshAgent every frame: it feeds the desired speed into a float
 * parameter, stops the agent and its turning within stopping distance, and freezes turning while
 * the Animator's backward flag is set.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]
public class CKMecanimNavMeshAgent : MonoBehaviour {
    
    public string velocityParam = "velocity";

    private Animator cmpAnimator;
    private NavMeshAgent cmpNavMeshAgent;
    private float baseAngularSpeed;

    private void Awake()
    {
        cmpAnimator = GetComponent<Animator>();
        cmpNavMeshAgent = GetComponent<NavMeshAgent>();
        // This is captured once so angularSpeed can be restored after the backward flag clears.
        baseAngularSpeed = cmpNavMeshAgent.angularSpeed;
    }

	private void Start ()
    {

	}
	
	private void Update ()
    {
        cmpAnimator.SetFloat(velocityParam, cmpNavMeshAgent.desiredVelocity.magnitude);

        // This runs every frame, so the agent resumes as soon as the remaining distance grows past
        // stoppingDistance.
        if (cmpNavMeshAgent.remainingDistance < cmpNavMeshAgent.stoppingDistance)
        {
            cmpNavMeshAgent.updateRotation = false;
            cmpNavMeshAgent.Stop();
        }
        else
        {
            cmpNavMeshAgent.updateRotation = true;
            cmpNavMeshAgent.Resume();
        }

        if (cmpAnimator.GetBool("backward"))
        {
            cmpNavMeshAgent.angularSpeed = 0f;
        }
        else
        {
            cmpNavMeshAgent.angularSpeed = baseAngularSpeed;
        }
	}
}
