/*
 * Turns the pickup one degree about its negative x axis every physics step.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{
    void FixedUpdate()
    {
        gameObject.GetComponent<Transform>().Rotate(Vector3.left); //旋转
    }
}
