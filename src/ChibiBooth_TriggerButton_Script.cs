using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiBooth_TriggerButton_Script : MonoBehaviour {

	public Chibi_Booth_Script CBS;
	public Chibi_BoothSage_Script CBSS;
	private Animator CBSAnim;

	void Start() {
		if(CBS) { //Testing Sprite
			CBSAnim = CBS.gameObject.GetComponent<Animator>();
		}

		if(CBSS) { //stuff connected to the Chibi Sage Sprite
			CBSAnim = CBSS.gameObject.GetComponent<Animator>();
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if(other.gameObject.tag == "Player") {

			if(CBS) { //Testing Sprite
				//Wait until the sprite outro'd before allowing bone spawns
				if(CBSAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !CBSAnim.IsInTransition(0)) {
					CBS.boothActivationBool = true;
					Destroy (this.gameObject);
				}
			}

			if(CBSS) { //stuff connected to the Chibi Sage Sprite
				//Wait until the sprite outro'd before allowing bone spawns
				if(CBSAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !CBSAnim.IsInTransition(0)) {
					CBSS.boothActivationBool = true;
					Destroy (this.gameObject);
				}
			}
		}
	}

}
