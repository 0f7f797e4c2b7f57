/*
 * Each time this object is enabled, it waits timeUntilEnable seconds, activates
 * gameobjectToEnable, and can then destroy its own GameObject 0.01 seconds later.
 */
using UnityEngine;

public class enableGameObjectAfterTime : MonoBehaviour
{
    public GameObject gameobjectToEnable;
    public float timeUntilEnable;
    public bool destroyAfterEnablingOther;


    private void OnEnable()
    {
        Invoke("EnableGameObject", timeUntilEnable);

    }

    void EnableGameObject()
    {
        gameobjectToEnable.SetActive(true);
        if (destroyAfterEnablingOther)
        {
            Destroy(this.gameObject, 0.01f);
        }
    }

}
