/*
 * Flies forward along its own facing at 800 units per second and destroys itself once it is more
 * than 1000 units from its start on x or z; height is never checked.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    Vector3 startPs;
    int speed = 800;

    void Start()
    {
        startPs = transform.position;
    }

    void Update()
    {
        float distanceToMove = speed * Time.smoothDeltaTime;

        transform.Translate(Vector3.forward * distanceToMove);

        if (startPs.z + 1000 < transform.position.z || startPs.z - 1000 > transform.position.z || startPs.x + 1000 < transform.position.x || startPs.x - 1000 > transform.position.x)
        {
            Destroy(this.gameObject);
        }
    }
}
