/*
 * Destroys its GameObject once accumulated scaled frame time reaches lifetime seconds, two by
 * default.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    float timer = 0;
    public float lifetime = 2f;

    void Update()
    {

        timer += Time.deltaTime;

        if (timer >= lifetime)
        {

            Destroy(gameObject);

        }

    }
}
