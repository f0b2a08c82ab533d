/*
 * Plays the child Animation after a random delay of up to randomAnimDelay seconds, so instances
 * start out of step. Stop before Play restarts the clip from its beginning.
 */
using UnityEngine;

public class JUGBird : MonoBehaviour
{
    public float randomAnimDelay;
    Animation cmpAnimation;
    float delay;

    void Start()
    {
        cmpAnimation = GetComponentInChildren<Animation>();
        delay = Random.value * randomAnimDelay;
        Invoke("StartAnimation", delay);
    }

    void Update()
    {

    }

    void StartAnimation()
    {
        cmpAnimation.Stop();
        cmpAnimation.Play();
    }
}
