/*
 * Records this object's world position into the next free slot of a shared static array and then
 * destroys the object. The shared counter in CoinPlacerScript goes up by one per object.
 */
using UnityEngine;

public class Inventory_Script : MonoBehaviour {
Vector3 myTransformPosition;

	void OnEnable () {
	myTransformPosition = transform.position;
	// Only x, y and z are written; w keeps whatever it held. The array needs a slot for every
	// object of this kind that gets enabled.
	StaticArrayDeclarer.inventoryVector4Array[CoinPlacerScript.inventoryNumber].x = myTransformPosition.x;
	StaticArrayDeclarer.inventoryVector4Array[CoinPlacerScript.inventoryNumber].y = myTransformPosition.y;
	StaticArrayDeclarer.inventoryVector4Array[CoinPlacerScript.inventoryNumber].z = myTransformPosition.z;
	CoinPlacerScript.inventoryNumber++;
	Destroy(gameObject);
	}
}
