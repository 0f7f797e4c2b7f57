/*
 * Runs material, texture, enemy and ground-check scripts through the simulated player loop and
 * checks the renderer state, spawned objects and static flags they leave. Each script is
 * configured through Add before its first frame. The tests then step time and change positions or
 * flags between runs to reach each branch. Random choices are checked by membership or by range
 * rather than by exact value.
 */
using UnityEngine;
using Xunit;

// Scripts that change materials and textures, enemy health, growing forms and the Jetman ground check.
public class SurfaceScriptTests : GameTest
{
    [Fact]
    public void TextureSwapperPicksOneOfItsMaterials()
    {
        var sign = new GameObject("sign");
        var rend = sign.AddComponent<MeshRenderer>();
        var mats = new Material[6];
        // Six named materials with no shader, so the assertion can check that the chosen
        // sharedMaterial is one of these.
        for (int i = 0; i < 6; i++) mats[i] = new Material((Shader)null) { name = "m" + i };
        Add<Texture_Swapper_Script>(sign, t =>
        {
            t.mat_1 = mats[0]; t.mat_2 = mats[1]; t.mat_3 = mats[2]; t.mat_4 = mats[3]; t.mat_5 = mats[4]; t.mat_6 = mats[5];
        });
        PlayerLoop.Frames(1);
        Assert.Contains(rend.sharedMaterial, mats);
    }

    [Fact]
    public void TilingLerpPingPongsTheTiling()
    {
        var go = new GameObject("tiles");
        var rend = go.AddComponent<MeshRenderer>();
        Add<TilingLerpScript>(go, t => { t.InitialTilingX = 1; t.InitialTilingY = 1; t.targetRandomizationAmount = 1; t.frequency = 1; t.speed = 0.5f; });
        // With initial tiling 1 x 1 and frequency 1, the tiling is expected back at 1 x 1 after
        // one second. TargetTilingX is then forced to 3 and CancelInvoke stops any newly scheduled
        // target, so one frame later x is expected near 2.
        PlayerLoop.Run(1f);
        Assert.Equal(new Vector2(1, 1), rend.material.mainTextureScale);
        go.GetComponent<TilingLerpScript>().TargetTilingX = 3;
        go.GetComponent<TilingLerpScript>().CancelInvoke();
        PlayerLoop.Frames(1);
        Assert.InRange(rend.material.mainTextureScale.x, 1.9f, 2.1f);
    }

    [Fact]
    public void Parallax2DTextureScrollFollowsTheTarget()
    {
        var target = Make("player", Vector3.zero);
        var sky = Make("sky", new Vector3(0, 5, 0));
        var rend = sky.AddComponent<MeshRenderer>();
        // The target moves by (4, 2). The expected values match a texture offset x of 4 x 0.5 = 2,
        // and the sky's y dropping from 5 by 2 x 0.5 to 4.
        Add<Parallax2D_TextureScroll>(sky, p => { p.targetPosition = target.transform; p.parallaxFactor_X = 0.5f; p.parallaxFactor_Y_ChangeTransformPosition = 0.5f; });
        PlayerLoop.Frames(1);
        target.transform.position = new Vector3(4, 2, 0);
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector2(2, 0), rend.material.GetTextureOffset("_MainTex"));
        Assert.Equal(4f, sky.transform.position.y, 3);
    }

    [Fact]
    public void EnemyHealthFlashesYellowAndDiesWhenSpent()
    {
        var enemy = Make("enemy", Vector3.zero);
        var sr = enemy.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider>(enemy);
        Add<EnemyHealthScript>(enemy, e => { e.health = 1; e.Blood = PlayerLoop.Prefab("blood"); e.Giblet = PlayerLoop.Prefab("gib"); e.gibQuantity = 3; });
        // The shot carries PlayerProjectileTag, the tag the enemy counts as a hit.
        var shot = Body("shot", Vector3.zero, "PlayerProjectileTag");
        PlayerLoop.Run(0.05f);
        // With health 1, the first hit flashes yellow for about 0.1 s without killing. The hit
        // taken while invulnerable is ignored, and the next hit kills and spawns gibQuantity 3
        // gibs.
        Assert.Equal(new Color(1, 1, 0, 1), sr.color);
        PlayerLoop.Run(0.1f);
        Assert.Equal(Color.white, sr.color);
        // Moving the shot away and back gives a fresh trigger entry for each hit.
        shot.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        enemy.GetComponent<EnemyHealthScript>().invulnerable = true;
        shot.transform.position = Vector3.zero;
        PlayerLoop.Run(0.05f);
        Assert.True(enemy != null);
        enemy.GetComponent<EnemyHealthScript>().invulnerable = false;
        shot.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        shot.transform.position = Vector3.zero;
        PlayerLoop.Run(0.05f);
        Assert.True(enemy == null);
        Assert.Equal(3, Named("gib(Clone)").Length);
    }

    [Fact]
    public void EnemyHealthCanDieAtOnce()
    {
        var enemy = new GameObject("corpse");
        // dieImmediately kills in the first frame; with gibQuantity left unset, the gib count is
        // expected to fall between 4 and 11.
        Add<EnemyHealthScript>(enemy, e => { e.dieImmediately = true; e.Blood = PlayerLoop.Prefab("blood"); e.Giblet = PlayerLoop.Prefab("gib"); });
        PlayerLoop.Frames(1);
        Assert.True(enemy == null);
        Assert.InRange(Named("gib(Clone)").Length, 4, 11);
    }

    [Fact]
    public void GrowingFormRisesWhileThePlayerStaysAndSinksAfter()
    {
        var form = new GameObject("form");
        var sr = form.AddComponent<SpriteRenderer>();
        var anim = form.AddComponent<Animator>();
        // The form starts in Idle at normalized time 2 with its renderer off. The player's arrival
        // is expected to show the sprite, play Up and set the up-sound flag. Over a second after
        // the player leaves, it is expected to play Down.
        anim.Play("Idle", 0, 2f);
        Trigger<BoxCollider2D>(form);
        Add<Growing_Form_Script>(form, g => { g.upClipName = "Up"; g.downClipName = "Down"; });
        Assert.False(sr.enabled);
        var player = Body2D("player", Vector3.zero, "Player");
        PlayerLoop.Run(0.1f);
        Assert.True(sr.enabled);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Up"));
        Assert.True(AudioManagerScript.mazeGF_Up_SoundBool);
        player.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(1.1f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Down"));
        Assert.True(AudioManagerScript.mazeGF_Down_SoundBool);
    }

    [Fact]
    public void BattleBackAssignerVariesTheBackground()
    {
        var mesh = new GameObject("mesh");
        var rend = mesh.AddComponent<MeshRenderer>();
        var tex = new Texture();
        var distorters = new[] { new GameObject("d0"), new GameObject("d1") };
        foreach (var d in distorters) d.SetActive(false);
        Add<BattleBackAssigner_Script>(new GameObject("back"), b =>
        {
            b.battleBackMainMesh = mesh; b.textureArray = new[] { tex }; b.distorterArray = distorters;
            b.mainColorPresets = new[] { Color.red }; b.emissionColorPresets = new[] { Color.blue };
        });
        Assert.Same(tex, rend.material.mainTexture);
        Assert.Equal(Color.red, rend.material.GetColor("_Color"));
        Assert.Equal(Color.blue, rend.material.GetColor("_EmissionColor"));
        Assert.Equal(1, (distorters[0].activeSelf ? 1 : 0) + (distorters[1].activeSelf ? 1 : 0));
    }

    [Fact]
    public void ChibiCoutureWalksItsBoxFacingItsWay()
    {
        var go = Make("couture", new Vector3(10, 0, 0));
        go.AddComponent<Animator>();
        Add<ChibiCoutureBehaviorScript>(go, c => { c.xLength = 2; c.yHeight = 1; c.speed = 0.4f; });
        float min, max;
        // Sweep records the lowest and highest x over 200 steps; an xLength of 2 either side of
        // the start x = 10 gives the expected range of 8 to 12.
        Sweep(200, () => go.transform.position.x, out min, out max);
        Assert.Equal(8f, min, 1);
        Assert.Equal(12f, max, 1);
    }

    [Fact]
    public void JetmanGroundCheckFindsGroundAndWalls()
    {
        var jetman = Make("jetman", new Vector3(0, 0, 0));
        jetman.layer = LayerMask.NameToLayer("Player");
        jetman.AddComponent<CapsuleCollider2D>().size = new Vector2(0.5f, 1.5f);
        // A mask of 1 covers layer 0, the default layer that new objects get, so the ground and
        // wall are seen while the jetman sits on the Player layer.
        Add<Check_If_Grounded_Jetman>(jetman, c => c.myLayerMask = 1);
        PlayerLoop.Frames(1);
        Assert.False(Check_If_Grounded_Jetman.isGrounded_Jetman);
        var ground = Make("ground", new Vector3(0, -0.5f, 0));
        ground.AddComponent<BoxCollider2D>();
        PlayerLoop.Frames(1);
        Assert.True(Check_If_Grounded_Jetman.isGrounded_Jetman);
        ground.SetActive(false);
        // The wall at x = 0.7, y = 1 lies to the right of the 0.5-wide capsule, so only the east
        // side check is expected to hit.
        var wall = Make("wall", new Vector3(0.7f, 1, 0));
        wall.AddComponent<BoxCollider2D>();
        PlayerLoop.Frames(1);
        Assert.True(Check_If_Grounded_Jetman.eastSideHit2D);
        Assert.False(Check_If_Grounded_Jetman.westSideHit2D);
    }
}
