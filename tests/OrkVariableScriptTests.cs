/*
 * Checks scripts that copy scene state into ORK game variables, or read variables to apply display
 * settings, animator controllers and tints. Each test seeds ORK.Game.Variables, adds the
 * component, steps a frame or a short run, and reads variables or engine settings back.
 * RandomTextTests checks that repeated entries into a trigger write varied, non-empty dialogue
 * sentences.
 */
using ORKFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scripts that write the game's state to ORK's variables or apply what is saved there.
public class OrkVariableScriptTests : GameTest
{
    /// <summary>
    /// The trigger scripts here are expected to react to a body with this name and the Player tag.
    /// </summary>
    static GameObject Interactor(Vector3 at) { return Body("Interactor", at, "Player"); }

    [Fact]
    public void SceneNamesAreRecordedForDisplayAndTheAfterlife()
    {
        SceneManager.Register("Forest");
        var display = new GameObject("display").AddComponent<GetSceneName>();
        new GameObject("afterlife").AddComponent<AfterlifeTargetSceneSetterScript>();
        // One frame is enough: the display script writes SceneNameForDisplay and disables itself,
        // and the afterlife script writes both afterlife targets from the active scene's name.
        PlayerLoop.Frames(1);
        Assert.Equal("Forest", ORK.Game.Variables.GetString("SceneNameForDisplay"));
        Assert.False(display.enabled);
        Assert.Equal("Forest", ORK.Game.Variables.GetString("AfterlifeTargetScene"));
        Assert.Equal("Forest", ORK.Game.Variables.GetString("Afterlife_WarpPoolTarget"));
    }

    [Fact]
    public void SavedDisplaySettingsAreApplied()
    {
        // Width, height and frame rate are stored as floats and come out as integers: 1280 by 720
        // at 30; VSync 0 gives vSyncCount 0 and shadows true gives HardOnly.
        ORK.Game.Variables.Set("ORK_ResolutionWidth", 1280f);
        ORK.Game.Variables.Set("ORK_ResolutionHeight", 720f);
        ORK.Game.Variables.Set("ORK_FullScreenGameVariable", true);
        ORK.Game.Variables.Set("ORK_ShadowsBool", true);
        ORK.Game.Variables.Set("ORK_VSyncFloat", 0f);
        ORK.Game.Variables.Set("ORK_TargetFrameRate", 30f);
        var res = new GameObject("res");
        res.AddComponent<SetResolution_Script>();
        new GameObject("shadows").AddComponent<ShadowToggleScript>();
        new GameObject("vsync").AddComponent<ToggleVSync_Script>();
        PlayerLoop.Frames(1);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.True(Screen.fullScreen);
        Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(30, Application.targetFrameRate);
        // The resolution object removes itself within 0.5 s.
        PlayerLoop.Run(0.5f);
        Assert.True(res == null);
        // A new toggler reading false sets shadows to Disable.
        ORK.Game.Variables.Set("ORK_ShadowsBool", false);
        new GameObject("shadows").AddComponent<ShadowToggleScript>();
        PlayerLoop.Frames(1);
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
    }

    [Fact]
    public void InteractorSetsTheCrystalTargetAndTheLearnedAbility()
    {
        var crystal = Make("crystal", Vector3.zero);
        Trigger<BoxCollider>(crystal);
        Add<SetCrystalSceneChangeTarget>(crystal, c => c.targetScene = "Cave");
        var tome = Make("tome", new Vector3(10, 0, 0));
        Trigger<BoxCollider>(tome);
        Add<SetLearnedAbility>(tome, t => t.theLearnedAbility = "Glide");
        var who = Interactor(Vector3.zero);
        // Each trigger writes its value only while the interactor is inside it: the tome at x 10
        // leaves LearnedAbility empty until the interactor moves there.
        PlayerLoop.Run(0.05f);
        Assert.Equal("Cave", ORK.Game.Variables.GetString("CrystalSceneChangeTarget"));
        Assert.Equal("", ORK.Game.Variables.GetString("LearnedAbility"));
        who.transform.position = new Vector3(10, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.Equal("Glide", ORK.Game.Variables.GetString("LearnedAbility"));
    }

    [Fact]
    public void MenuFlagsAreClearedOnEnableAndAfterTheReopenTimer()
    {
        ORK.Game.Variables.Set("MenuBlocked", true);
        ORK.Game.Variables.Set("ORKMenuTimerBool", true);
        new GameObject("unblock").AddComponent<UnblockMenuOnEnable>();
        // Cleared during AddComponent, as the object is active and OnEnable runs there.
        Assert.False(ORK.Game.Variables.GetBool("MenuBlocked"));
        var timer = new GameObject("timer");
        timer.AddComponent<ORK_MenuReopenTimer>();
        // The reopen timer clears ORKMenuTimerBool between 0.7 and 0.9 s and then destroys its
        // object.
        PlayerLoop.Run(0.7f);
        Assert.True(ORK.Game.Variables.GetBool("ORKMenuTimerBool"));
        PlayerLoop.Run(0.2f);
        Assert.False(ORK.Game.Variables.GetBool("ORKMenuTimerBool"));
        Assert.True(timer == null);
    }

    [Fact]
    public void PositionsAreStoredForTheWhistleAndTheMazeAvatar()
    {
        Make("whistle", new Vector3(1, 2, 3)).AddComponent<WhistlePositionSetter>();
        var avatar = Body2D("avatar", new Vector3(5, 5, 0), "Player");
        avatar.AddComponent<Maze2D_Avatar_SavedPositionSetter>();
        PlayerLoop.Frames(1);
        // The whistle position is stored on start; the avatar's is stored only once Menu is
        // pressed.
        Assert.Equal(new Vector3(1, 2, 3), ORK.Game.Variables.GetVector3("WhistlePosition"));
        Input.Press("Menu");
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(5, 5, 0), ORK.Game.Variables.GetVector3("Maze2D_AvatarPosition_GameVariable"));
        // Touching an Enemy-tagged 2D trigger stores the avatar position again, now (7,5,0).
        avatar.transform.position = new Vector3(7, 5, 0);
        var ghost = Make("ghost", new Vector3(7, 5, 0));
        ghost.tag = "Enemy";
        Trigger<BoxCollider2D>(ghost);
        PlayerLoop.Run(0.05f);
        Assert.Equal(new Vector3(7, 5, 0), ORK.Game.Variables.GetVector3("Maze2D_AvatarPosition_GameVariable"));
    }

    [Fact]
    public void TheFloppyAtTheSavedSpawnShowsPink()
    {
        SceneManager.Register("LD40_CarpetLevel");
        ORK.Game.Variables.Set("ORKVariable_ChibiSpawnPosition_CarpetLevel", new Vector3(3, 0, 0));
        var saved = Make("floppy", new Vector3(3, 0, 0));
        saved.AddComponent<SpriteRenderer>();
        saved.AddComponent<LD40_Individual_Floppy_Script>();
        var other = Make("floppy", new Vector3(9, 0, 0));
        other.AddComponent<SpriteRenderer>();
        other.AddComponent<LD40_Individual_Floppy_Script>();
        PlayerLoop.Frames(1);
        // In the registered carpet level, the floppy at the saved spawn turns this pink while the
        // one at x 9 stays white.
        Assert.Equal((Color)new Color32(255, 170, 192, 255), saved.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.white, other.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void DebugKeysToggleBattlesAndPrintVariables()
    {
        new GameObject("toggle").AddComponent<IgnoreBattleToggleScript>();
        Add<PrintGameVariable>(new GameObject("print"), p => p.variableToPrint = "LearnedAbility");
        ORK.Game.Variables.Set("LearnedAbility", "Dash");
        // Pressing k sets IgnoreBattle and V prints the named variable's value, Dash, to the log.
        Input.Press("k");
        Input.Press(KeyCode.V);
        PlayerLoop.Frames(1);
        Assert.True(ORK.Game.Variables.GetBool("IgnoreBattle"));
        Assert.Contains("Dash", Debug.history);
        // Released and pressed again, k clears the flag: each fresh press toggles it.
        Input.Release("k");
        PlayerLoop.Frames(1);
        Input.Press("k");
        PlayerLoop.Frames(1);
        Assert.False(ORK.Game.Variables.GetBool("IgnoreBattle"));
    }

    [Fact]
    public void CaldavelAnimatorFollowsTheFemaleFlag()
    {
        var female = new RuntimeAnimatorController();
        var male = new AnimatorOverrideController();
        ORK.Game.Variables.Set("ORK_femCaldavelAnimatorBool", true);
        var a = new GameObject("caldavel").AddComponent<Animator>();
        var changer = Add<Caldavel_AnimatorChanger_Script>(a.gameObject, c => { c.myAnimator = a; c.femCaldavel_AnimCon = female; c.caldavel_AnimOverCon = male; });
        // The changer applies the female controller during AddComponent, before any frame, and
        // disables itself.
        Assert.Same(female, a.runtimeAnimatorController);
        Assert.False(changer.enabled);
        ORK.Game.Variables.Set("ORK_femCaldavelAnimatorBool", false);
        var b = new GameObject("concert").AddComponent<Animator>();
        var concertMale = new RuntimeAnimatorController();
        Add<Caldavel_Concert_AnimatorChangerScript>(b.gameObject, c => { c.myAnimator = b; c.caldavel_AnimCon = concertMale; c.femCaldavel_AnimOverCon = new AnimatorOverrideController(); });
        // With the flag false, the concert script applies the plain controller.
        Assert.Same(concertMale, b.runtimeAnimatorController);
    }

    [Fact]
    public void ShotIsGoneAfterHittingALivingLD41Enemy()
    {
        var enemy = Make("enemy", Vector3.zero);
        enemy.tag = "Enemy";
        enemy.AddComponent<BoxCollider2D>();
        var health = enemy.AddComponent<LD41_Enemy_Health>();
        health.health = 2;
        var shot = Body2D("shot", Vector3.zero, "PlayerProjectileTag");
        Trigger<BoxCollider2D>(shot);
        shot.AddComponent<DestroyOnCollision>();
        // A player shot hitting an Enemy-tagged LD41 enemy with health 2 is gone within 0.2 s.
        PlayerLoop.Run(0.2f);
        Assert.True(shot == null);
    }
}

/// <summary>
/// Checks the random dialogue text written when the interactor enters a statue trigger, with no
/// special nouns.
/// </summary>
public class RandomTextTests : GameTest
{
    [Fact]
    public void InteractorGetsANewRandomSentenceForTheDialogue()
    {
        var statue = Make("statue", Vector3.zero);
        Trigger<BoxCollider>(statue);
        Add<Random_Text_Script>(statue, r => r.specialNouns = new string[0]);
        var stranger = Body("Stranger", Vector3.zero, "Untagged");
        PlayerLoop.Run(0.05f);
        // A body not yet named Interactor gets no sentence.
        Assert.Equal("", ORK.Game.Variables.GetString("DialogueSentence"));
        stranger.name = "Interactor";
        stranger.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        var sentences = new System.Collections.Generic.HashSet<string>();
        // Each pass moves the interactor in and out, so every entry draws a sentence; five entries
        // must give no empty one and at least two different ones.
        for (int i = 0; i < 5; i++)
        {
            stranger.transform.position = Vector3.zero;
            PlayerLoop.Run(0.05f);
            sentences.Add(ORK.Game.Variables.GetString("DialogueSentence"));
            stranger.transform.position = new Vector3(9, 0, 0);
            PlayerLoop.Run(0.05f);
        }
        Assert.DoesNotContain("", sentences);
        Assert.True(sentences.Count > 1);
    }
}
