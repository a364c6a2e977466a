/*
 * Moves forward at 30 units per second while no Player state flag is set, and destroys itself past
 * 150 units from its spawn on x or z.
 */
using UnityEngine;

public class Coconut : MonoBehaviour
{
    Vector3 startPs;
    public AudioClip sd;
    int speed = 30;
    void Start()
    {
        startPs = transform.position;
    }

    void Update()
    {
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
    }

    void Sd()
    {
        // Plays the clip at the spawn position, not where the object is now.
        AudioSource.PlayClipAtPoint(sd, startPs);
    }
}
