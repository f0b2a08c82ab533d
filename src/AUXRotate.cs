/*
 * Spins the object about its own x axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class AUXRotate : MonoBehaviour
{
    public float rotationSpeed = 720f;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(Vector3.right, rotationSpeed * Time.deltaTime);
    }
}
