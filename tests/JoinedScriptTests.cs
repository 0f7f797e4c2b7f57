/*
 * Builds the smallest object sets that a group of scene scripts read: spline tools, screen fading,
 * summoning seeds, LD40 enemies, colour and visibility effects, dithering and billboarding. Each
 * test then steps the player loop and checks positions, tags, enabled flags or spawned clones.
 * Several scripts read or write statics such as portal coordinates, the summoned-man count and the
 * airship flag. Some tests put those statics back at the end so later tests start from known
 * values.
 */
using Picturesque.Darkbringer;
using UnityEngine;
using Xunit;

// Scripts that needed a class the first commit held under another name or not at all.
public class JoinedScriptTests : GameTest
{
    /// <summary>
    /// Seven points evenly spaced on the x axis from 0 to 6, so a point on the curve should equal
    /// its x coordinate, and x = 3 is expected at parameter 0.5.
    /// </summary>
    static BezierSpline Spline(bool loop)
    {
        var spline = new GameObject("spline").AddComponent<BezierSpline>();
        spline.points = new[]
        {
            new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0),
            new Vector3(4, 0, 0), new Vector3(5, 0, 0), new Vector3(6, 0, 0)
        };
        spline.Loop = loop;
        return spline;
    }

    [Fact]
    public void SplineGivesPointsAndDirectionsOverItsSegments()
    {
        var spline = Spline(false);
        // Moving the spline to z = 10 shows that points come back in world space.
        spline.transform.position = new Vector3(0, 0, 10);
        Assert.Equal(new Vector3(0, 0, 10), spline.GetPoint(0f));
        Assert.Equal(new Vector3(3, 0, 10), spline.GetPoint(0.5f));
        Assert.Equal(new Vector3(6, 0, 10), spline.GetPoint(1f));
        // A parameter past 1 is held at the end point instead of running past it.
        Assert.Equal(new Vector3(6, 0, 10), spline.GetPoint(3f));
        Assert.Equal(Vector3.right, spline.GetDirection(0.75f));
    }

    [Fact]
    public void SplineWalkerWalksOnceLoopsOrPingPongs()
    {
        var spline = Spline(false);
        // Both walkers take 1 s for the whole spline; the first turns to face along the curve and
        // the second uses ping-pong mode.
        var once = Add<SplineWalker>(new GameObject("once"), w => { w.spline = spline; w.duration = 1f; w.lookForward = true; });
        var pong = Add<SplineWalker>(new GameObject("pong"), w => { w.spline = spline; w.duration = 1f; w.mode = SplineWalkerMode.PingPong; });
        PlayerLoop.Run(0.5f);
        Assert.Equal(3f, once.transform.position.x, 1);
        Assert.Equal(Vector3.right, once.transform.forward);
        // At 1.5 s the one-shot walker stays at the end, x = 6. The ping-pong walker reached the
        // end at 1 s and has come back half a duration, to parameter 1 - 0.5 = 0.5, which is x =
        // 3.
        PlayerLoop.Run(1f);
        Assert.Equal(6f, once.transform.position.x, 3);
        Assert.Equal(3f, pong.transform.position.x, 1);
        // A walker without a spline is expected to be destroyed after one frame; Unity's
        // overloaded == reports destroyed objects as null.
        var lost = Add<SplineWalker>(new GameObject("lost"), w => w.duration = 1f);
        PlayerLoop.Frames(1);
        Assert.True(lost == null);
    }

    [Fact]
    public void SplineDecoratorLinesItemsAlongTheSpline()
    {
        var spline = Spline(false);
        var post = PlayerLoop.Prefab("post").transform;
        // The children are checked right after Add. Three items on the open spline sit at
        // parameters 0, 0.5 and 1, which puts the second at x = 3 and the third at x = 6.
        var deco = Add<SplineDecorator>(new GameObject("fence"), d => { d.spline = spline; d.frequency = 3; d.items = new[] { post }; });
        Assert.Equal(3, deco.transform.childCount);
        Assert.Equal(new Vector3(3, 0, 0), deco.transform.GetChild(1).position);
        Assert.Equal(new Vector3(6, 0, 0), deco.transform.GetChild(2).position);
        // On a looped spline two items sit at parameters 0 and 0.5, so the second is at x = 3
        // rather than at the end.
        var loop = Add<SplineDecorator>(new GameObject("ring"), d => { d.spline = Spline(true); d.frequency = 2; d.items = new[] { post }; });
        Assert.Equal(new Vector3(3, 0, 0), loop.transform.GetChild(1).position);
    }

    [Fact]
    public void FadingFadesInAndPlacesThePlayerAtThePortalCoordinates()
    {
        // The player is found by this name and moved to the static portal coordinates as soon as
        // the fader is added.
        var player = new GameObject("Cyclops_Controller");
        Scene_Portal_Trigger_Script.playerCoordinatesStatic = new Vector3(7, 0, 3);
        var screen = new GameObject("fader");
        var rend = screen.AddComponent<MeshRenderer>();
        screen.AddComponent<Fading>();
        Assert.Equal(new Vector3(7, 0, 3), player.transform.position);
        Assert.Equal(Color.black, rend.material.color);
        // Forty frames fade the black screen to full transparency; setting the static beginFade
        // flag turns it back to black over another forty.
        PlayerLoop.Frames(40);
        Assert.Equal(0f, rend.material.color.a);
        Fading.beginFade = true;
        PlayerLoop.Frames(40);
        Assert.Equal(Color.black, rend.material.color);
        // Static, so it is reset for later tests.
        Scene_Portal_Trigger_Script.playerCoordinatesStatic = Vector3.zero;
    }

    [Fact]
    public void SeedsSummonPokedMenUpToTheCap()
    {
        var pokedMan = PlayerLoop.Prefab("PokedMan");
        // The prefab carries the health script that keeps the static count of summoned men.
        pokedMan.AddComponent<PokedManHealthScript>();
        int before = PokedManHealthScript.PokedManQuantity;
        // The ground is tagged LevelGeometry and the seed has a trigger sphere. Within 0.05 s the
        // seed is gone and one man stands at (0, 6.5, 0), raising the count by one.
        Ground(0f).tag = "LevelGeometry";
        var seed = Body("seed", Vector3.zero, "Untagged");
        Trigger<SphereCollider>(seed);
        Add<SummonerSeedScript>(seed, s => s.SpawnedObject = pokedMan);
        PlayerLoop.Run(0.05f);
        Assert.True(seed == null);
        var man = GameObject.Find("PokedMan(Clone)");
        Assert.Equal(new Vector3(0, 6.5f, 0), man.transform.position);
        Assert.Equal(before + 1, PokedManHealthScript.PokedManQuantity);
        // With the count forced to 33 the next seed summons nothing, so only one clone exists.
        // Destroying that clone lowers the count by one, to 32.
        PokedManHealthScript.PokedManQuantity = 33;
        var late = Body("seed", Vector3.zero, "Untagged");
        Trigger<SphereCollider>(late);
        Add<SummonerSeedScript>(late, s => s.SpawnedObject = pokedMan);
        PlayerLoop.Run(0.05f);
        Assert.Single(Named("PokedMan(Clone)"));
        Object.Destroy(man);
        PlayerLoop.Frames(1);
        Assert.Equal(32, PokedManHealthScript.PokedManQuantity);
        PokedManHealthScript.PokedManQuantity = before;
    }

    [Fact]
    public void LD40BossDiesIntoBloodWhenItsHealthRunsOut()
    {
        var boss = Make("boss", new Vector3(2, 1, 0));
        boss.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(boss);
        // Health 10 and a blood prefab offset 0.5 above the boss; the death-events component is
        // present but disabled.
        var health = Add<LD40_Enemy_Health>(boss, e => { e.isBoss = true; e.health = 10; e.blood = PlayerLoop.Prefab("blood"); e.bloodYOffset = 0.5f; });
        Add<LD40_Boss_Death_Events>(boss, d => d.enabled = false);
        // A bomb-tagged body overlapping the boss's trigger takes all 10 health within 0.1 s. The
        // boss is destroyed and blood appears at (2, 1 + 0.5, 0).
        Body2D("bomb", new Vector3(2, 1, 0), "BombTag");
        PlayerLoop.Run(0.1f);
        Assert.Equal(0, health.health);
        Assert.True(boss == null);
        Assert.Equal(new Vector3(2, 1.5f, 0), GameObject.Find("blood(Clone)").transform.position);
    }

    [Fact]
    public void ColourLerpsFadeInSpawnsAndMazeCoins()
    {
        var prefab = PlayerLoop.Prefab("spawned");
        prefab.AddComponent<SpriteRenderer>();
        var fade = prefab.AddComponent<ColorLerpScript>();
        // The prefab's colour lerp starts disabled, going from clear to white, with its initial
        // colour applied.
        fade.enabled = false; fade.setInitialColor = true; fade.CustomInitialColor = Color.clear; fade.TargetColor = Color.white;
        prefab.AddComponent<Chibi_Enemy_FadeInOnSpawn>();
        // Instantiating enables the copy's lerp at once while the copy stays untagged.
        var enemy = Object.Instantiate(prefab);
        Assert.True(enemy.GetComponent<ColorLerpScript>().enabled);
        Assert.Equal("Untagged", enemy.tag);
        // Half a second in, alpha is near one half; about 1.05 s in, the copy is tagged Enemy.
        PlayerLoop.Run(0.5f);
        Assert.InRange(enemy.GetComponent<SpriteRenderer>().material.color.a, 0.4f, 0.6f);
        PlayerLoop.Run(0.55f);
        Assert.Equal("Enemy", enemy.tag);

        var parent = Make("coins", Vector3.zero);
        Trigger<BoxCollider2D>(parent);
        // A coin child's disabled lerp is expected to be enabled once a Player-tagged body
        // overlaps the parent's trigger box.
        parent.AddComponent<CoinParent_2DMaze_Script>();
        var coin = new GameObject("coin");
        coin.AddComponent<SpriteRenderer>();
        var coinLerp = coin.AddComponent<ColorLerpScript>();
        coinLerp.enabled = false;
        coin.transform.SetParent(parent.transform);
        Body2D("player", Vector3.zero, "Player");
        PlayerLoop.Run(0.05f);
        Assert.True(coinLerp.enabled);
    }

    [Fact]
    public void StardustShowsOnlyWhileThePlayerIsIn()
    {
        var dust = Make("dust", Vector3.zero);
        Trigger<BoxCollider2D>(dust);
        var speck = new GameObject("speck").AddComponent<SpriteRenderer>();
        speck.transform.SetParent(dust.transform);
        dust.AddComponent<StardustParentScript>();
        // The speck is hidden after the first frame and shown while a Player-tagged body overlaps
        // the trigger. It is hidden again once that body moves to x = 9.
        PlayerLoop.Frames(1);
        Assert.False(speck.enabled);
        var player = Body2D("player", Vector3.zero, "Player");
        PlayerLoop.Run(0.05f);
        Assert.True(speck.enabled);
        player.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.False(speck.enabled);
    }

    [Fact]
    public void DitherEffectIsTurnedOffOnTheWorldMapAndItsBleedOnEnable()
    {
        var player = new GameObject("player");
        player.tag = "Player";
        var cam = new GameObject("cam");
        cam.transform.SetParent(player.transform);
        var effect = cam.AddComponent<DarkbringerEffect>();
        // The camera sits under the Player-tagged object. Adding the bleed disabler zeroes
        // ColorBleed at once, and the world-map component turns the whole effect off within 0.15
        // s.
        cam.AddComponent<DisableDitherBleedOnEnable>();
        Assert.Equal(0f, effect.ColorBleed);
        new GameObject("map").AddComponent<DisablePlayerDitherOnWorldMap>();
        PlayerLoop.Run(0.15f);
        Assert.False(effect.enabled);
    }

    [Fact]
    public void WitchBodyPuffsGasWhenItLands()
    {
        var body = Make("witch body", Vector3.zero);
        body.AddComponent<Rigidbody>();
        body.AddComponent<CapsuleCollider>();
        var jumper = body.AddComponent<EnemyJumpScript>();
        jumper.animated = false;
        Add<CloakedWitchBodyScript>(body, w => { w.Gas = Shot("gas"); w.gasLifetime = 0.5f; w.gasForce = 1f; w.gasHeight = 1f; });
        // No gas comes on the first frame. Once the jumper's bottomHit flag is set, one frame
        // spawns eight puffs, the first at gasHeight 1 above the body.
        PlayerLoop.Frames(1);
        Assert.Empty(Named("gas(Clone)"));
        jumper.bottomHit = true;
        PlayerLoop.Frames(1);
        Assert.Equal(8, Named("gas(Clone)").Length);
        Assert.Equal(new Vector3(0, 1, 0), Named("gas(Clone)")[0].position);
    }

    [Fact]
    public void BillboardStandsUprightAndFacesTheAirshipCamera()
    {
        var board = new GameObject("board");
        var billboard = Add<CameraFacingBillboard>(board, b => b.airshipBillboard = true);
        // Outside the airship a tilted board is set to identity rotation and y scale 1.414213,
        // with x and z scale left at 1.
        board.transform.rotation = Quaternion.Euler(10, 20, 30);
        Airship_Controller_Script.inAirship = false;
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(1, 1.414213f, 1), board.transform.localScale);
        Assert.True(board.transform.rotation == Quaternion.identity);
        // The camera under Airship_Root faces yaw 90, so once inAirship is set the board's forward
        // becomes world right.
        var ship = new GameObject("Airship_Root");
        var cam = new GameObject("Camera").AddComponent<Camera>();
        cam.transform.SetParent(ship.transform);
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        Airship_Controller_Script.inAirship = true;
        PlayerLoop.Frames(1);
        Assert.Equal(Vector3.right, board.transform.forward);
        // Leaving and re-entering the airship still yields the same facing, which the last
        // assertion checks.
        Airship_Controller_Script.inAirship = false;
        PlayerLoop.Frames(1);
        Airship_Controller_Script.inAirship = true;
        PlayerLoop.Frames(1);
        Assert.Equal(Vector3.right, board.transform.forward);
        Airship_Controller_Script.inAirship = false;
    }
}
