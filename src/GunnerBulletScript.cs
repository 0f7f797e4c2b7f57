/*
 * With destroyOnCollision set, the bullet destroys itself on any trigger contact, except a
 * Player-tagged one while Mover.isDodging is true.
 */
using UnityEngine;

public class GunnerBulletScript : MonoBehaviour {
    public bool destroyOnCollision;

    private void OnTriggerEnter(Collider target) {
        if (destroyOnCollision) {
            if (target.tag == "Player") {
                if(Mover.isDodging) {
                    return;
                }
            }
            Destroy(this.gameObject);
        }
    }

}
