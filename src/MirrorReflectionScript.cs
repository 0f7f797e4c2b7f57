/*
 * Asks a MirrorCameraScript found under this object's parent to render the mirror whenever a
 * camera is about to draw this object.
 */
using UnityEngine;

// ################################################################################
public class MirrorReflectionScript : MonoBehaviour {
    // ################################################################################
    private MirrorCameraScript childScript;
    // ################################################################################
    void Start () {
        // The search covers the parent and all its descendants, so the component can sit on a
        // sibling; if none is found, only an error is logged.
        childScript = transform.parent.gameObject.GetComponentInChildren<MirrorCameraScript>();
        if (childScript == null)
        {
           Debug.LogError("Child script (MirrorCameraScript) should be in sibling object");
        }
        
    }
	// ################################################################################

    // ################################################################################
    private void OnWillRenderObject()
    {
        // Unity calls this once for each camera that will render this object while it is visible.
        childScript.RenderMirror();
    }
}
