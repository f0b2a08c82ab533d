/*
 * Plays the juggler music on entry. While the Animator is in this state, it eases the whole
 * juggler toward targetPosition.
 */
using UnityEngine;

public class JUGJuggler03WaitForFire : JUGJugglerAnimBase
{
    public Transform targetPosition;

    public override void StartAnim()
    {
        cmpJuggler.cmpMusicManager.PlayJugglerMusic();
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (IsInState())
        {
            // Each frame closes 5% of the remaining gap, so 10 units shrink to 9.5 and then 9.025.
            // The speed therefore depends on frame rate.
            transform.root.position = Vector3.Lerp(transform.root.position, targetPosition.position, 0.05f);
            transform.root.rotation = Quaternion.Lerp(transform.root.rotation, targetPosition.rotation, 0.05f);
        }
    }
}
