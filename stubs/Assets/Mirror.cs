// Mirror renderer stand-in: the mirror component and the camera that renders its reflection. Nothing
// is drawn; the camera counts the reflections it was asked to render.
using UnityEngine;

public class MirrorScript : MonoBehaviour { }

public class MirrorCameraScript : MonoBehaviour
{
    public int renders;

    public void RenderMirror() { renders++; }
}
