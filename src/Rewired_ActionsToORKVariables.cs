/*
 * Runs once at Start: takes Rewired player 0 and, for each of nine action names, writes the
 * identifier name of the first element map bound to that action into the matching ORK_Key_ string
 * variable, then destroys its own GameObject. The four direction variables are not written here.
 */
using UnityEngine;
using Rewired;
using ORKFramework;

public class Rewired_ActionsToORKVariables : MonoBehaviour
{
    private Player rewired_Player;

    /// <summary>
    /// Passed to every GetFirstElementMapWithAction call to control whether maps that are turned
    /// off are skipped.
    /// </summary>
    private bool skipDisabledMaps = true;

    void Start()
    {
        rewired_Player = ReInput.players.GetPlayer(0);
        ConvertButtonKeysToORK_Keys();
    }

    void ConvertButtonKeysToORK_Keys()
    {
        ORK.Game.Variables.Set("ORK_Key_Run", rewired_Player.controllers.maps.GetFirstElementMapWithAction("Run", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_Jump", rewired_Player.controllers.maps.GetFirstElementMapWithAction("Jump", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_Dodge", rewired_Player.controllers.maps.GetFirstElementMapWithAction("Dodge", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_Slap", rewired_Player.controllers.maps.GetFirstElementMapWithAction("Slap", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_ZoomOut", rewired_Player.controllers.maps.GetFirstElementMapWithAction("ZoomOut", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_ZoomIn", rewired_Player.controllers.maps.GetFirstElementMapWithAction("ZoomIn", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_Accept", rewired_Player.controllers.maps.GetFirstElementMapWithAction("Accept", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_Menu", rewired_Player.controllers.maps.GetFirstElementMapWithAction("Menu", skipDisabledMaps).elementIdentifierName);
        ORK.Game.Variables.Set("ORK_Key_Cancel", rewired_Player.controllers.maps.GetFirstElementMapWithAction("Cancel", skipDisabledMaps).elementIdentifierName);

        // Destroying the object after one pass means the variables are written only once for each
        // instance that starts.
        Destroy(gameObject);
    }
}
