using UnityEngine;

//attach to any poolman spawn point to make it work properly

public class ChibiPoolman_SpawnPoint_Behavior : MonoBehaviour {

	public int facing;
}
