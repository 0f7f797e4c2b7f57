/*
 * Turns a wall into a one-time secret door. When the player is in its trigger and pushes up, the
 * door starts the attached ORK event and then runs a timed sequence through Invoke. Start sets the
 * linked node's nodeMode to 5 after a short delay, and Melt later sets it to 0.
 */
using UnityEngine;

public class Dungeon_SecretDoor_Script : MonoBehaviour
{
	public GameObject myNode;
	private int xRaw;
	private int yRaw;
	private bool playerInRange;
	private bool wallTriggered; 
	public GameObject enemyToActivate;
	private Animator anim;





	
	public static bool dungeonWallMeltingBool = false;


	void Start()
	{
		Invoke("InitializeNode", .05f);
		anim = this.GetComponent<Animator>();
		
	}
	
	void OnDisable()
	{
		
		// Cancels the pending node setup and any sequence steps that are still waiting.
		CancelInvoke();
	}	
	
	void InitializeNode()
	{
		myNode.GetComponent<DungeonNode_Data>().nodeMode = 5;
	}
	
	
	void Update ()
	{
		if(playerInRange==true & wallTriggered == false){
			
			xRaw = LanvaNex.GetAxisInt("HorizontalAxis");
			yRaw = LanvaNex.GetAxisInt("VerticalAxis");		
			// Only straight up with no sideways input triggers the door, and wallTriggered stops
			// it from firing again.
			if(xRaw==0 && yRaw==1)
			{   
				
				wallTriggered = true;
				
				this.GetComponent<ORKFramework.Behaviours.EventInteraction>().StartEvent(this.gameObject);
				
				// The static flag is toggled at 0.2 s and again at 1.5 s, so starting from false
				// it is true while the melt at 0.5 s and the enemy activation at 1 s take place.
				Invoke("toggleMeltingBool",.2f);
				Invoke("Melt", .5f);
				Invoke("activateEnemy", 1f);
				Invoke("toggleMeltingBool",1.5f);			
				
			}	
			
		}    	
	}
	void Melt()
	{
		anim.Play("New State", -1, 0f);
        anim.SetFloat("ModeNumber", 1);
		myNode.GetComponent<DungeonNode_Data>().nodeMode = 0;	
		
	}
	
	void activateEnemy()
	{
		if(enemyToActivate != null){
			
			enemyToActivate.SetActive(true);				
		}
	}
	
	void toggleMeltingBool(){   
		if(dungeonWallMeltingBool)
		{
			dungeonWallMeltingBool = false;  
			Debug.Log("meltBoolReset");
		}
		else 
		{
			dungeonWallMeltingBool = true;  
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "FrontRayCastOrigin")
		{
			playerInRange= true;	
		}	
	}  
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "FrontRayCastOrigin")
		{
			playerInRange= false;	
		}	
	}	
}
