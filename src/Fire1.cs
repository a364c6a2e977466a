/*
 * Fir spawns fire at the start position lowered to y 0; Start sets the static auto flag true, and
 * Fir sets it false.
 */
using UnityEngine;

public class Fire1: MonoBehaviour
{
    public Transform fire;
    public static bool auto;
    Vector3 pos;
    void Start()
    {
        auto = true;
        pos = transform.position;
        pos.y = 0;
    }
    void Fir()
    {
        auto = false;
        Instantiate(fire, pos, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
