/*
 * Fir spawns the fire prefab here, then destroys this object.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    public Transform fire;
    Vector3 pos;
    void Fir()
    {
        Instantiate(fire, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
