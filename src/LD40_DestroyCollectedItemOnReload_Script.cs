/*
 * On start, destroys this pickup if the item named by itemType has already been acquired. The
 * flags are static, so they survive scene reloads and collected items stay gone. The comparison is
 * exact and case-sensitive, and an itemType matching none of the eight names leaves the object in
 * place.
 */
using UnityEngine;

public class LD40_DestroyCollectedItemOnReload_Script : MonoBehaviour {
    public string itemType;

	private void Start () {
		if (itemType == "Boot" && Mover_2D_Sidescroller.rollingJumpAcquired)
			Destroy (gameObject);
		if (itemType == "Sword" && Mover_2D_Sidescroller.swordAcquired)
			Destroy (gameObject);
		if (itemType == "Bomb" && Mover_2D_Sidescroller.bombAcquired)
			Destroy (gameObject);
		if (itemType == "Carpet" && Mover_2D_Sidescroller.carpetAcquired)
			Destroy (gameObject);
		if (itemType == "Potion1" && LD40_ItemCollectionScript.potion1Acquired)
			Destroy (gameObject);
		if (itemType == "Potion2" && LD40_ItemCollectionScript.potion2Acquired)
			Destroy (gameObject);
		if (itemType == "Potion3" && LD40_ItemCollectionScript.potion3Acquired)
			Destroy (gameObject);
		if (itemType == "Potion4" && LD40_ItemCollectionScript.potion4Acquired)
			Destroy (gameObject);
	}
}
