/*
 * Flies the flock in a straight line from startPoint to endPoint each time it is enabled, using a
 * linear DOTween move over flightDuration. It also plays random clips at random gaps of up to
 * maxRandomWait seconds.
 */
using UnityEngine;
using DG.Tweening;

public class JUGBirdFlock : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] clips;
    public Transform startPoint;
    public Transform endPoint;
    public float maxRandomWait = 2f;
    public float flightDuration = 3f;

    float newWait;

    void OnEnable()
    {
        transform.position = startPoint.transform.position;
        transform.DOMove(endPoint.position, flightDuration).SetEase(Ease.Linear);
        Invoke("PlayAudio", Random.value * maxRandomWait);
    }

    void Update()
    {
    }

    void PlayAudio()
    {
        // clips must not be empty, because Random.Range(0, 0) returns 0, which is out of range for
        // an empty array.
        audioSource.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        if (gameObject.activeSelf)
        {
            // The next clip is scheduled only while the object is active.
            Invoke("PlayAudio", Random.value * maxRandomWait);
        }
    }
}
