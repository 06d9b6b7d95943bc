/*
 * Spins its object about the vertical axis at speed degrees per second.
 */
using UnityEngine;

public class rotator : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
