/*
 * Lets the player pull a lever once to enable a scene-change object, unless the ORK bool
 * BigAirshipActive is already set. A pull counts only when Accept is pressed inside the trigger
 * while the player stands on the push spot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Dungeon_Switch_AirshipRise : MonoBehaviour
{
    public GameObject lever1;
    private Animator lever1Anim;
    public GameObject playerPosition_1; 
    private bool playerIsAtPosition_1 = false;

    private bool playerInRange;
    public bool airshipTriggered = false;
    private GameObject myDungeonWalker;
    public GameObject mySceneChanger;
	
	void Start()
	{   
		lever1Anim = lever1.GetComponent<Animator>();
		myDungeonWalker = GameObject.Find("DungeonWalker");
        airshipTriggered = false;
	}
    void BeginLeverAnim()
    {
        lever1Anim.Play("New State", -1, 0f);
        lever1Anim.SetFloat("AnimNumber", 1);

    }
    void UpDownLeverAnim()
    {
        lever1Anim.Play("New State", -1, 0f);
        lever1Anim.SetFloat("AnimNumber", 2);

    }

    void Update()
    {
        // airshipTriggered blocks further presses after the first successful pull. While
        // BigAirshipActive is true, presses only play the AnimNumber 2 animation and can be
        // repeated.
        if (LanvaNex.GetButtonDown("Accept") & airshipTriggered == false && playerInRange == true && playerPosition_1.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition == true)

        {
            if (!ORKFramework.ORK.Game.Variables.GetBool("BigAirshipActive"))
            {
                BeginLeverAnim();
                airshipTriggered = true;
                mySceneChanger.SetActive(true);
            }
            else
            {
                UpDownLeverAnim();
            
            }
 
 
            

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
