/*
 * Turns this object about its vertical axis at ten degrees per second.
 */
using UnityEngine;

public class CoSt : MonoBehaviour
{
    Vector3 angle = new Vector3(0, 10, 0);
    void Update()
    {
        transform.Rotate(angle * Time.deltaTime);
    }
}
