/*
 * Makes one autosave attempt shortly after a scene loads. FixedUpdate waits until more than 3
 * seconds have passed since level load and a static grounded flag is set, then calls Saver once
 * and removes this component whether or not a save happened. Saver saves only when ORK reports no
 * scene change and no battle, a specific named object exists, and the active scene is in a fixed
 * list, or is the world map while not in the airship. Saves alternate between two autosave slots.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using ORKFramework;

public class ORK_AutosaveScript : MonoBehaviour
{

    private void FixedUpdate()
    {
        if (Time.timeSinceLevelLoad > 3f && Check_If_Grounded.isGrounded == true)
        {
            Saver();
            Destroy(this);
        }
    }


    void Saver()
    {
        if (ORK.Control.ChangingScene == false && ORK.Battle.InBattle == false)
        {
            if (GameObject.Find("Caldavel"))
            {
                if (SceneManager.GetActiveScene().name == "StartHouse_Room1" || SceneManager.GetActiveScene().name == "Town_Scene_WithAdditions" || SceneManager.GetActiveScene().name == "Airship_Scene"
                || SceneManager.GetActiveScene().name == "BanditFort_Scene" || SceneManager.GetActiveScene().name == "Afterlife_Island" || SceneManager.GetActiveScene().name == "SomsnosaHouse_Scene"
                || SceneManager.GetActiveScene().name == "MazeScene1" || SceneManager.GetActiveScene().name == "Foglast_Exterior_Dry" || SceneManager.GetActiveScene().name == "FlyingPalaceDungeon_Scene"
                || SceneManager.GetActiveScene().name == "SecondArcade_Scene" || SceneManager.GetActiveScene().name == "WormRoom_Scene" || SceneManager.GetActiveScene().name == "DrillCastle"
                || SceneManager.GetActiveScene().name == "Town_VaultOnly" || SceneManager.GetActiveScene().name == "Foglast_SageRoom_Scene" || SceneManager.GetActiveScene().name == "BigAirship_Scene"
                || SceneManager.GetActiveScene().name == "ThirdSageBeach_Scene" || (SceneManager.GetActiveScene().name == "World_Map_Scene" && ORK.Game.Variables.GetBool("InAirship") == false))
                {

                    // The UseAutoSaveSlotOne variable flips on every save, so slots go 0, then 1,
                    // then 0 in turn.
                    if (ORK.Game.Variables.GetBool("UseAutoSaveSlotOne") == false)
                    {
                        ORK.Game.AutoSaveSlot = 0;
                        ORK.Game.Variables.Set("UseAutoSaveSlotOne", true);
                    }
                    else
                    {
                        ORK.Game.AutoSaveSlot = 1;
                        ORK.Game.Variables.Set("UseAutoSaveSlotOne", false);
                    }

                    // Slot 0 writes to AUTOSAVE_INDEX and slot 1 to AUTOSAVE_INDEX minus 1.
                    ORK.SaveGame.Save(SaveGameHandler.AUTOSAVE_INDEX - ORK.Game.AutoSaveSlot);
                    ORK.SaveGame.CreateInfos();
                }
            }
        }
    }
}
