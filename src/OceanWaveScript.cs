/*
 * Animates a wave sprite. Start picks one of four clips at random and scales animation and bob
 * speed by a random 0.8–1.2 factor. Player trigger entries step the colour from black through
 * three set colours. While any camera sees the sprite, Update moves it up by travelSpeed each
 * frame until it passes initialY plus travelDistance, then down until below initialY, and repeats.
 */
using UnityEngine;

public class OceanWaveScript : MonoBehaviour
{
    Animator anim;
    float initialY;
    float targetY;
    public float travelDistance = 2.0f; // Maximum travel distance
    public float travelSpeed = 0.1f; // Travel speed
    int travelDirection = 1; // 1 for up, -1 for down

    public Color color1;
    public Color color2;
    public Color color3;
    private int colorStage;


    void Start()
    {
        anim = GetComponent<Animator>();
        initialY = transform.position.y;
        targetY = initialY + travelDistance;

        ChooseClip();
        anim.speed = Random.Range(0.8f, 1.2f);
        travelSpeed = travelSpeed * Random.Range(0.8f, 1.2f);
    }

    void ChooseClip()
    {
        // Int Random.Range excludes the maximum, so randomInt is 1 to 4 and one branch always
        // plays.
        int randomInt = Random.Range(1, 5);

        if (randomInt == 1)
        {
            anim.Play("OceanWaveClipA");
        }
        else if (randomInt == 2)
        {
            anim.Play("OceanWaveClipB");
        }
        else if (randomInt == 3)
        {
            anim.Play("OceanWaveClipC");
        }
        else if (randomInt == 4)
        {
            anim.Play("OceanWaveClipD");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && colorStage < 3)
        {
            colorStage++;
        }
    }

    void Update()
    {
        if (colorStage == 0)
        {
            GetComponent<SpriteRenderer>().color = Color.black;
        }
        if (colorStage == 1)
        {
            GetComponent<SpriteRenderer>().color = color1;
        }
        if (colorStage == 2)
        {
            GetComponent<SpriteRenderer>().color = color2;
        }
        if (colorStage == 3)
        {
            GetComponent<SpriteRenderer>().color = color3;
        }

        // Bobbing pauses while off-screen; the step is per frame, not scaled by deltaTime, so
        // speed follows frame rate.
        if (GetComponent<SpriteRenderer>().isVisible)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + (travelSpeed * travelDirection), transform.position.z);

            if (transform.position.y > targetY && travelDirection == 1)
            {
                // Direction flips only on overshoot, so the wave travels slightly past each bound
                // before turning.
                travelDirection = travelDirection * -1;
            }
            else if (transform.position.y < initialY && travelDirection == -1)
            {
                travelDirection = travelDirection * -1;
            }
        }
    }
}
