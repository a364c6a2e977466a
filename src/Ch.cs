/*
 * Spins about the vertical axis at 120 degrees per second and destroys itself after 3 seconds.
 */
using UnityEngine;

public class Ch : MonoBehaviour

{
    Vector3 angle = new Vector3(0, 120, 0);
    float cht = 3f;
    void Update()
    {
        transform.Rotate(angle * Time.deltaTime);
        if (cht > 0)
        {
            cht -= Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
