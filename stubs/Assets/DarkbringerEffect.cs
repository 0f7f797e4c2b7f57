// Image effect stand-in: the dither effect on a camera, with its colour bleed setting; nothing is drawn.
using UnityEngine;

namespace Picturesque.Darkbringer
{
    public class DarkbringerEffect : MonoBehaviour
    {
        public float ColorBleed = 1f;
    }
}
