using ORKFramework;
using Rewired.Integration.UnityUI;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The game's input front end over Rewired player 0.
public class InputFrontEndTests : GameTest
{
    [Fact]
    public void LanvaNexReadsAxesAndButtonsThroughRewired()
    {
        Keys();
        Input.Press("left");
        Input.Press("space");
        PlayerLoop.Frames(1);
        // Left alone gives −1 from both the float and the int axis reads.
        Assert.Equal(-1f, LanvaNex.GetAxis("HorizontalAxis"));
        Assert.Equal(-1, LanvaNex.GetAxisInt("HorizontalAxis"));
        Assert.True(LanvaNex.GetButtonDown("Jump"));
        Assert.True(LanvaNex.GetButton("Jump"));
        Assert.True(LanvaNex.GetAnyButton());
        Input.Release("space");
        PlayerLoop.Frames(1);
        // On the frame after release, ButtonUp is true and Button is false.
        Assert.True(LanvaNex.GetButtonUp("Jump"));
        Assert.False(LanvaNex.GetButton("Jump"));
    }

    [Fact]
    public void FullTiltCountsAsRunOnlyWithTheSwitchOn()
    {
        Keys();
        Input.Press("up");
        PlayerLoop.Frames(1);
        // A full up tilt is not Run until the ORK switch variable is on;
        // GetRunButton_NoJoystickCheck still ignores the tilt.
        Assert.False(LanvaNex.GetButton("Run"));
        ORK.Game.Variables.Set("ORK_JoystickRunSwitchBool", true);
        Assert.True(LanvaNex.GetButton("Run"));
        Assert.False(LanvaNex.GetRunButton_NoJoystickCheck());
        Input.Release("up");
        PlayerLoop.Frames(1);
        Assert.False(LanvaNex.GetButton("Run"));
    }

    [Fact]
    public void BattleCursorRepeatsAtMostEveryQuarterSecond()
    {
        Keys();
        ORK.Battle.InBattle = true;
        // Starts the right-cursor repeat timer from a known value before the key is held.
        LanvaNex.cursorTimeSinceLastTrue_Right = -1f;
        Input.Press("right");
        int repeats = 0;
        for (int i = 0; i < 60; i++)
        {
            PlayerLoop.Frames(1);
            if (LanvaNex.GetButton("Right")) repeats++;
        }
        // Held for 60 frames, at most one true read per quarter second gives exactly four.
        Assert.Equal(4, repeats);
    }

    [Fact]
    public void RewiredOrkBridgeAnswersForPlayerZero()
    {
        FieldKeys();
        new GameObject("bridge").AddComponent<Rewired_ORK_Script>();
        Input.Press("x");
        Input.Press("right");
        PlayerLoop.Frames(1);
        Assert.True(Rewired_ORK_Script.RW_GetButton("Slap"));
        Assert.True(Rewired_ORK_Script.RW_GetButtonDown("Slap"));
        // The bridge reports both the Slap button and the axis for player 0.
        Assert.Equal(1f, Rewired_ORK_Script.RW_GetAxis("HorizontalAxis"));
    }

    [Fact]
    public void BoundKeysAreWrittenToOrkForThePrompts()
    {
        FieldKeys();
        var go = new GameObject("prompts");
        go.AddComponent<Rewired_ActionsToORKVariables>();
        PlayerLoop.Frames(1);
        Assert.Equal("space", ORK.Game.Variables.GetString("ORK_Key_Jump"));
        Assert.Equal("return", ORK.Game.Variables.GetString("ORK_Key_Accept"));
        Assert.Equal("[", ORK.Game.Variables.GetString("ORK_Key_ZoomOut"));
        // After writing the bound key names into ORK variables, the prompts object destroys
        // itself.
        Assert.True(go == null);
    }

    [Fact]
    public void ControlMapperSetupSwitchesTheEventSystemToRewired()
    {
        var events = new GameObject("EventSystem");
        var baseInput = events.AddComponent<BaseInput>();
        var ui = new GameObject("ControlMapper");
        var mapper = ui.AddComponent<ControlMapper>();
        // The mapper starts disabled, so the setup script has to enable it, after turning
        // BaseInput off and adding the Rewired input module.
        mapper.enabled = false;
        ui.AddComponent<ControlMapper_UI_Setup_Script>();
        PlayerLoop.Frames(1);
        Assert.False(baseInput.enabled);
        Assert.NotNull(events.GetComponent<RewiredStandaloneInputModule>());
        Assert.True(mapper.enabled);
    }
}
