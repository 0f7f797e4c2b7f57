/*
 * Raises the first child's sprite by a fixed step each frame while the player is inside the
 * trigger, up to targetYPosition above its start. It lowers the sprite back to the start once the
 * player leaves.
 */
using UnityEngine;

public class WarpWaterScript : MonoBehaviour
{
    bool inWater = false;
    public float movementSpeed = 0.1f;
    float initialYPosition;
    public float targetYPosition;
    float derivedTargetYPosition;
    Transform warpWaterSprite;
    // Start is called before the first frame update
    void Start()
    {
        warpWaterSprite = transform.GetChild(0);
        initialYPosition = warpWaterSprite.position.y;
        // targetYPosition is a rise measured from the sprite's start, not an absolute height.
        derivedTargetYPosition = warpWaterSprite.position.y + targetYPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Movement stops only after the sprite passes a bound, so it can overshoot: a start of 0,
        // a target of 1 and a step of 0.3 end at 1.2.
        if((inWater == true) && (warpWaterSprite.position.y < derivedTargetYPosition))
        {
            warpWaterSprite.position = new Vector3(warpWaterSprite.position.x, warpWaterSprite.position.y + movementSpeed, warpWaterSprite.position.z);
        }
        else if((inWater == false) && (warpWaterSprite.position.y > initialYPosition))
        {
            warpWaterSprite.position = new Vector3(warpWaterSprite.position.x, warpWaterSprite.position.y - movementSpeed, warpWaterSprite.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            inWater = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            inWater = false;
        }
    }
}
