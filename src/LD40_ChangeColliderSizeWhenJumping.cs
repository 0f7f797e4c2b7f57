/*
 * Each frame resizes the cached capsule collider: 0.8 tall at offset 0.65 while grounded, and 0.5
 * tall at offset 0.5 while in the air.
 */
using UnityEngine;

public class LD40_ChangeColliderSizeWhenJumping : MonoBehaviour {
    CapsuleCollider2D caps;

	private void Start () {
        caps = GetComponent<CapsuleCollider2D>();
	}
		
	private void Update () {

        if (Check_If_Grounded_Sidescroller.isGrounded_Sidescroller) {
            caps.offset = new Vector2(0f, 0.65f);
            caps.size = new Vector2(0.3f, 0.8f);
        }
        else {
            caps.offset = new Vector2(0f, 0.5f);
            caps.size = new Vector2(0.3f, 0.5f);
        }


	}
}
