/*
 * Moves this object forward along its own facing at 30 units per second, destroying it past 150
 * units from its spawn on x or z, or after 10 seconds.
 */
using UnityEngine;

public class Bul : MonoBehaviour
{
    Vector3 startPs;
    int speed = 30;
    float lT = 10f;

    void Start()
    {
        startPs = transform.position;
    }

    void Update()
    {
        // The early return also pauses the lifetime countdown while any Player flag is set.
        if (Player.ready || Player.isWate || Player.tar || Player.cle)
        {
            return;
        }

        float distanceToMove = speed * Time.smoothDeltaTime;

        transform.Translate(Vector3.forward * distanceToMove);

        if (startPs.z + 150 < transform.position.z || startPs.z - 150 > transform.position.z || startPs.x + 150 < transform.position.x || startPs.x - 150 > transform.position.x)
        {
            Destroy(this.gameObject);
        }

        if (lT > 0)
        {
            lT -= Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
