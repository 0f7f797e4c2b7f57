/*
 * Drives the two older input managers through key presses, axes and scene loads. Results are read
 * from the manager's axis fields and from ORK's global variables and input keys. The ORK_Key_*
 * variables hold the current bindings. A rebind is requested by writing the action name to
 * ORK_KeyToRebind before tapping a key.
 */
using ORKFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The older keyboard and Unity-joystick input managers, which mirror their keys in ORK.
public class LanvaNexBackupTests : GameTest
{
    /// <summary>
    /// Puts the manager on an object tagged LanvaNexGO_Tag.
    /// </summary>
    static GameObject Manager<T>() where T : Component
    {
        var go = new GameObject("LanvaNex");
        go.tag = "LanvaNexGO_Tag";
        go.AddComponent<T>();
        return go;
    }

    [Fact]
    public void BackupMirrorsItsKeysInOrkAndFeedsOrkInputKeys()
    {
        // Of two managers, the earlier is destroyed after a frame and the later kept. The default
        // bindings then appear in ORK as Space for Jump and W for Up.
        var old = Manager<LanvaNex_Backup>();
        var lanva = Manager<LanvaNex_Backup>();
        PlayerLoop.Frames(1);
        Assert.True(old == null);
        Assert.Equal("Space", ORK.Game.Variables.GetString("ORK_Key_Jump"));
        Assert.Equal("W", ORK.Game.Variables.GetString("ORK_Key_Up"));
        // Holding d and space raises HorizontalAxisInt to 1 and sets the two matching ORK input
        // keys to 1.
        Input.Press("d");
        Input.Press("space");
        PlayerLoop.Frames(1);
        var manager = lanva.GetComponent<LanvaNex_Backup>();
        Assert.Equal(1, manager.HorizontalAxisInt);
        Assert.Equal(1f, ORK.InputKeys.Get(8).Axis);
        Assert.Equal(1f, ORK.InputKeys.Get(11).Axis);
        Input.Release("d");
        // A joystick y of -1 gives VerticalAxisInt +1, so the sign is inverted, and it sets
        // joystickRunBool.
        Input.SetAxis("JoyAxisY", -1f);
        PlayerLoop.Frames(1);
        Assert.Equal(1, manager.VerticalAxisInt);
        Assert.True(manager.joystickRunBool);
    }

    // In battle a cursor press, once its timer has run, reaches both the ORK key and the axis of that frame.
    [Fact]
    public void BackupPassesABattleCursorPressToEveryReaderOfItsFrame()
    {
        SceneManager.Register("Battle Scene");
        var lanva = Manager<LanvaNex_Backup>();
        ORK.Battle.InBattle = true;
        // 0.2 s run in battle before the press so that the cursor timer has run.
        PlayerLoop.Run(0.2f);
        Input.Press("s");
        PlayerLoop.Frames(1);
        Assert.Equal(1f, ORK.InputKeys.Get(9).Axis);
        Assert.Equal(-1, lanva.GetComponent<LanvaNex_Backup>().VerticalAxisInt);
    }

    [Fact]
    public void BackupPlacedUnderAnotherObjectOutlivesASceneLoad()
    {
        SceneManager.Register("Title", "Field");
        var holder = new GameObject("holder");
        var lanva = new GameObject("LanvaNex");
        // Added while inactive under the holder. After Field loads, the manager survives while the
        // holder is destroyed.
        lanva.SetActive(false);
        lanva.transform.SetParent(holder.transform);
        lanva.AddComponent<LanvaNex_Backup>();
        lanva.SetActive(true);
        SceneManager.LoadScene("Field");
        PlayerLoop.Frames(1);
        Assert.True(lanva != null);
        Assert.True(holder == null);
    }

    [Fact]
    public void BackupRebindsAKeyButNotTheReservedOnes()
    {
        var lanva = Manager<LanvaNex_Backup>();
        PlayerLoop.Frames(1);
        ORK.Game.Variables.Set("ORK_KeyToRebind", "Jump");
        // "5" is refused with Failed_Defaults. x succeeds, becomes the Jump binding and clears the
        // request; while held it then answers GetButton("Jump").
        Tap("5");
        Assert.Equal("Failed_Defaults", ORK.Game.Variables.GetString("ORK_KeybindingStatusVariable"));
        Tap("x");
        Assert.Equal("Success", ORK.Game.Variables.GetString("ORK_KeybindingStatusVariable"));
        Assert.Equal("X", ORK.Game.Variables.GetString("ORK_Key_Jump"));
        Assert.Equal("", ORK.Game.Variables.GetString("ORK_KeyToRebind"));
        Input.Press("x");
        PlayerLoop.Frames(1);
        Assert.True(lanva.GetComponent<LanvaNex_Backup>().GetButton("Jump"));
    }

    [Fact]
    public void Backup2UsesArrowKeysAndHonoursACancelledRebind()
    {
        var lanva = Manager<LanvaNex_Backup2>();
        // Backup2 binds Accept to Return and reads the arrow keys: left gives -1 and sets its ORK
        // key to 1.
        PlayerLoop.Frames(2);
        Assert.Equal("Return", ORK.Game.Variables.GetString("ORK_Key_Accept"));
        Input.Press("left");
        PlayerLoop.Frames(1);
        Assert.Equal(-1, lanva.GetComponent<LanvaNex_Backup2>().HorizontalAxisInt);
        Assert.Equal(1f, ORK.InputKeys.Get(7).Axis);
        Input.Release("left");
        ORK.Game.Variables.Set("ORK_KeyToRebind", "Slap");
        // While ORK_BindingFailed is true a tap leaves Slap at X; once it is false, the same
        // request binds V.
        ORK.Game.Variables.Set("ORK_BindingFailed", true);
        Tap("v");
        Assert.Equal("X", ORK.Game.Variables.GetString("ORK_Key_Slap"));
        ORK.Game.Variables.Set("ORK_BindingFailed", false);
        ORK.Game.Variables.Set("ORK_KeyToRebind", "Slap");
        Tap("v");
        Assert.Equal("V", ORK.Game.Variables.GetString("ORK_Key_Slap"));
    }

    // A new scene's copy finds the keys already in ORK and still rebinds (Default_* keys set up too).
    [Fact]
    public void Backup2RebindsOverKeysAlreadyInOrk()
    {
        Manager<LanvaNex_Backup2>();
        PlayerLoop.Frames(2);
        Manager<LanvaNex_Backup2>();
        PlayerLoop.Frames(2);
        ORK.Game.Variables.Set("ORK_KeyToRebind", "Dodge");
        Tap("v");
        Assert.Equal("Success", ORK.Game.Variables.GetString("ORK_KeybindingStatusVariable"));
        Assert.Equal("V", ORK.Game.Variables.GetString("ORK_Key_Dodge"));
    }
}
