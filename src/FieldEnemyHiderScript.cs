/*
 * Reacts to every scene load according to the active scene's name. In scenes whose name contains
 * Battle, it finds the objects tagged Enemy and Ally, resets their transforms, switches off their
 * renderers, colliders, navigation and movement scripts, and freezes their rigidbodies, so they
 * stay in place as inert objects. In any other scene it writes a battle background name to the ORK
 * variable BattleBG_Variable, chosen by keywords in the scene name. The handler is attached in
 * OnEnable and detached in OnDisable, so it only responds while this component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ORKFramework;

// disable enemy scripts (ex. Chase, Wander, etc.) in combat and cam
public class FieldEnemyHiderScript : MonoBehaviour {

	/// <summary>
	/// Both arrays are refilled by tag lookup on each battle load, which finds only objects that
	/// are active at that moment.
	/// </summary>
	GameObject[] fieldEnemies;
	GameObject[] fieldAllies;

	void OnEnable() {
		// Tell our 'OnLoad' function to start listening for a scene change as soon as this script is enabled.
		SceneManager.sceneLoaded += OnLoad;
	}

	/// <summary>
	/// sceneLoaded is a static event, so without this removal the handler would keep firing after
	/// the component is disabled or destroyed.
	/// </summary>
	void OnDisable() {
		SceneManager.sceneLoaded -= OnLoad;
	}

	void OnLoad (Scene scene, LoadSceneMode sceneMode) {
		// The name is read from the active scene rather than from the scene argument, so with
		// additive loading the check follows whichever scene is active.
		string sceneName = SceneManager.GetActiveScene().name;

		// This is a substring match, so any name containing Battle takes this branch.
		if (sceneName.Contains("Battle")){
			fieldEnemies = GameObject.FindGameObjectsWithTag("Enemy");
			fieldAllies = GameObject.FindGameObjectsWithTag("Ally");

			foreach (GameObject fieldEnemy in fieldEnemies){
				fieldEnemy.transform.position = new Vector3(0f, 0f, 0f);
				// Scale is reset on the root of the hierarchy, not on the tagged object itself.
				fieldEnemy.transform.root.localScale = new Vector3(1f, 1f, 1f);
				fieldEnemy.transform.rotation = Quaternion.identity;

				// set unneeded components to false and make non-solid
				if (fieldEnemy.GetComponent<Animator>()){
					fieldEnemy.GetComponent<Animator>().enabled = false;
				}

				if (fieldEnemy.GetComponent<SplineWalker>()){
					fieldEnemy.GetComponent<SplineWalker>().enabled = false;
				}					

				if (fieldEnemy.GetComponent<SpriteFacing_2D_VelocityBased>()){
					fieldEnemy.GetComponent<SpriteFacing_2D_VelocityBased>().enabled = false;
				}	

				if (fieldEnemy.GetComponent<Dungeon_SpriteFacingMecanim>()){
					fieldEnemy.GetComponent<Dungeon_SpriteFacingMecanim>().enabled = false;
				}		

				if (fieldEnemy.GetComponent<Dungeon_Sprite_Billboard>()){
					fieldEnemy.GetComponent<Dungeon_Sprite_Billboard>().enabled = false;
				}	

				// Components are switched off one at a time, and the GameObject itself stays
				// active.
				if (fieldEnemy.GetComponent<SpriteRenderer>()){
					fieldEnemy.GetComponent<SpriteRenderer>().enabled = false;
				}

				if (fieldEnemy.GetComponent<MeshRenderer>()){
					fieldEnemy.GetComponent<MeshRenderer>().enabled = false;
				}
	
				//Collider
	
				if (fieldEnemy.GetComponent<SphereCollider>()){
					fieldEnemy.GetComponent<SphereCollider>().enabled = false;
				}

				if (fieldEnemy.GetComponent<CapsuleCollider>()){
					fieldEnemy.GetComponent<CapsuleCollider>().enabled = false;
				}

				if (fieldEnemy.GetComponent<BoxCollider>()){
					fieldEnemy.GetComponent<BoxCollider>().enabled = false;
				}

				// All axes are frozen so that gravity and forces stop moving the body; otherwise
				// it would fall once its colliders are off.
				if (fieldEnemy.GetComponent<Rigidbody>()){
					fieldEnemy.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |
						RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ |
						RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
						RigidbodyConstraints.FreezeRotationZ;
				}

				if (fieldEnemy.GetComponent<UnityEngine.AI.NavMeshAgent>()){
					fieldEnemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
				}

				// scripts
				if (fieldEnemy.GetComponent<Navmesh_Chase>()){
					fieldEnemy.GetComponent<Navmesh_Chase>().enabled = false;
				}

				if (fieldEnemy.GetComponent<Enemy_Chase_Vertical>()){
					fieldEnemy.GetComponent<Enemy_Chase_Vertical>().enabled = false;
				}

				if (fieldEnemy.GetComponent<Enemy_Chase>()){
					fieldEnemy.GetComponent<Enemy_Chase>().enabled = false;
				}

				if (fieldEnemy.GetComponent<Navmesh_Chase_NoSightCone>()){
					fieldEnemy.GetComponent<Navmesh_Chase_NoSightCone>().enabled = false;
				}

				if (fieldEnemy.GetComponent<NodePatrolScript_SelfToggling>()){
					fieldEnemy.GetComponent<NodePatrolScript_SelfToggling>().enabled = false;
				}

				if (fieldEnemy.GetComponent<NodePatrolScript_SelfToggling>()){
					fieldEnemy.GetComponent<NodePatrolScript_SelfToggling>().enabled = false;
				}

				if (fieldEnemy.GetComponent<Navmesh_Wander_Script>()){
					fieldEnemy.GetComponent<Navmesh_Wander_Script>().enabled = false;
				}

				if (fieldEnemy.GetComponent<SelfToggling_Idling_Script>()){
					fieldEnemy.GetComponent<SelfToggling_Idling_Script>().enabled = false;
				}

				if (fieldEnemy.GetComponent<SelfToggling_Idling_Script>()){
					fieldEnemy.GetComponent<SelfToggling_Idling_Script>().enabled = false;
				}

				if (fieldEnemy.GetComponent<SightCone_RayCast>()){
					fieldEnemy.GetComponent<SightCone_RayCast>().enabled = false;
				}

				if (fieldEnemy.GetComponent<Navmesh_Chase_SetTarget>()){
					fieldEnemy.GetComponent<Navmesh_Chase_SetTarget>().enabled = false;
				}
	
				if (fieldEnemy.GetComponent<EnemyJumpScript>()){
					fieldEnemy.GetComponent<EnemyJumpScript>().enabled = false;
				}
			}

			foreach (GameObject fieldAlly in fieldAllies){
				// GetComponentInChildren checks the object and then its children, and only the
				// first match it finds is disabled.
				if (fieldAlly.GetComponentInChildren<Mover>()){
					fieldAlly.GetComponentInChildren<Mover>().enabled = false;
				}

				if (fieldAlly.GetComponentInChildren<DungeonWalk_Controller>()){
					fieldAlly.GetComponentInChildren<DungeonWalk_Controller>().enabled = false;
				}

				if (fieldAlly.GetComponentInChildren<SpriteRenderer>()){
					fieldAlly.GetComponentInChildren<SpriteRenderer>().enabled = false;
				}
	
				//Collider
	
				if (fieldAlly.GetComponentInChildren<SphereCollider>()){
					fieldAlly.GetComponentInChildren<SphereCollider>().enabled = false;
				}

				if (fieldAlly.GetComponent<CapsuleCollider>()){
					fieldAlly.GetComponent<CapsuleCollider>().enabled = false;
				}

				if (fieldAlly.GetComponent<Rigidbody>()){
					fieldAlly.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |
						RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ |
						RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
						RigidbodyConstraints.FreezeRotationZ;
				}


				// scripts
				if (fieldAlly.GetComponent<Follower_Chase_Flying>()){
					fieldAlly.GetComponent<Follower_Chase_Flying>().enabled = false;
				}

				if (fieldAlly.GetComponent<UnityEngine.AI.NavMeshAgent>()){
					fieldAlly.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
				}

				if (fieldAlly.GetComponent<Navmesh_Chase_Follower>()){
					fieldAlly.GetComponent<Navmesh_Chase_Follower>().enabled = false;
				}

				if (fieldAlly.GetComponent<Follower_CheckIfGrounded>()){
					fieldAlly.GetComponent<Follower_CheckIfGrounded>().enabled = false;
				}

				if (fieldAlly.GetComponent<CaterpillarFollowerScript>()){
					fieldAlly.GetComponent<CaterpillarFollowerScript>().enabled = false;
				}

				if (fieldAlly.GetComponent<TwinStickProjectile>()){
					fieldAlly.GetComponent<TwinStickProjectile>().enabled = false;
				}

				if (fieldAlly.GetComponentInChildren<landingIndicator_Script>()){
					fieldAlly.GetComponentInChildren<landingIndicator_Script>().enabled = false;
				}

				// Allies are placed at fixed battle spots by name. An ally matching neither name
				// keeps its position, but every ally's rotation is reset.
				if (fieldAlly.name.Contains("Fleam")){
					fieldAlly.transform.position = new Vector3(-1.91f, -0.4f, 0f);
				}
				if (fieldAlly.name.Contains("Instar")){
					fieldAlly.transform.position = new Vector3(0f, -0.4f, 0f);
				}

				fieldAlly.transform.rotation = Quaternion.identity;
			}
		}
		else {
			// Desert is the fallback. Each later match overwrites the value, so the last matching
			// check wins; for example, a name containing both Town and Maze ends on MazeBG.
			ORK.Game.Variables.Set("BattleBG_Variable", "Desert");

			if (sceneName.Contains("Town")){
				ORK.Game.Variables.Set("BattleBG_Variable", "Cave");
			}

			if (sceneName.Contains("Dungeon")){
				ORK.Game.Variables.Set("BattleBG_Variable", "FortressExterior");
			}

			if (sceneName.Contains("FoglastInterior")){
				ORK.Game.Variables.Set("BattleBG_Variable", "FortressInterior");
			}

			if (sceneName.Contains("Underground")){
				ORK.Game.Variables.Set("BattleBG_Variable", "CarBG");
			}

			if (sceneName.Contains("IslandAfter")){
				ORK.Game.Variables.Set("BattleBG_Variable", "IslandAfterBG");
			}

			if (sceneName.Contains("Maze")){
				ORK.Game.Variables.Set("BattleBG_Variable", "MazeBG");

				// In Maze scenes this needs a Rigidbody on this object; without one, GetComponent
				// returns null and the assignment throws.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |
					RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ |
					RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
					RigidbodyConstraints.FreezeRotationZ;
			}
		}			
	}		
}
