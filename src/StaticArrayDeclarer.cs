/*
 * Keeps this object alive across scene loads and holds one shared 100-entry Vector4 array.
 */
using UnityEngine;

public class StaticArrayDeclarer : MonoBehaviour 
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    
    public static Vector4[] inventoryVector4Array = new Vector4[100];
}
