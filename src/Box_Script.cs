/*
 * Keeps the animator frozen and disabled until a collider tagged PlayerProjectileTag stays inside
 * this object's 2D trigger. It then plays the clip named in myClip once, from its start.
 */
using UnityEngine;

// ################################################################################
public class Box_Script : MonoBehaviour {
    public string myClip; 
    // ################################################################################
    bool triggeredBool;
    // ################################################################################
    Animator anim;
    void Start () {
        anim = GetComponent<Animator>();
        anim.speed = 0;
        anim.enabled = false;
        
    }
    void Update () {
		
	}
    // ################################################################################
    private void OnTriggerStay2D(Collider2D col)
    {
         // triggeredBool is never cleared, so only the first projectile contact starts the clip
         // and later contacts are ignored.
         if(col.gameObject.CompareTag("PlayerProjectileTag") && !triggeredBool) {
             triggeredBool = true;
             anim.enabled = true;
             anim.Play(myClip, -1, 0f ); 
             anim.speed = 1;
         }
    }
    // ################################################################################

}
