using UnityEngine;

public class LD40_Boss_Death_Events : MonoBehaviour
{
}
