/*
 * Each time this object is enabled, sets ColorBleed to zero on its DarkbringerEffect.
 */
namespace Picturesque.Darkbringer
{
    using UnityEngine;

    public class DisableDitherBleedOnEnable : MonoBehaviour
    {

        void OnEnable()
        {
            GetComponent<DarkbringerEffect>().ColorBleed = 0;
        }
    }
}
