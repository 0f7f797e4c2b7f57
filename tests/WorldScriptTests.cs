/*
 * Checks the field and maze scripts by setting up objects, triggers, bodies and animators through
 * the GameTest helpers, running the PlayerLoop, and asserting on transforms, animator states,
 * static flags, spawned clones and the active scene. Some scripts keep their state in static
 * fields, so those tests reset the flags first to avoid carrying over values from earlier tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scripts of the field and maze world: cameras, critters, grass, items, sounds and dungeon nodes.
public class WorldScriptTests : GameTest
{
    /// <summary>
    /// Returns the existing Animator or adds one, so repeated calls on the same object share a
    /// single animator.
    /// </summary>
    static Animator Anim(GameObject go) { return go.GetComponent<Animator>() ?? go.AddComponent<Animator>(); }

    /// <summary>
    /// Looks only at layer 0 of the animator.
    /// </summary>
    static bool Playing(GameObject go, string state) { return Anim(go).GetCurrentAnimatorStateInfo(0).IsName(state); }

    [Fact]
    public void CameraFollowRotationPitchesTenDegreesAndLooksDownWhenLanding()
    {
        var ship = Make("ship", new Vector3(0, 0, 10));
        var cam = Add<CameraFollowRotation>(Make("cam", Vector3.zero), c => c.target = ship.transform);
        PlayerLoop.Run(2f);
        // With the target straight ahead on z, the camera settles at a 10 degree pitch within two
        // seconds.
        Assert.Equal(10f, cam.transform.eulerAngles.x, 1);
        cam.landingMode = true;
        PlayerLoop.Run(10f);
        // Landing mode tips the camera to look almost straight down (80 to 90 degrees) and lifts
        // it to a height of about 30.
        Assert.InRange(cam.transform.eulerAngles.x, 80f, 90.1f);
        Assert.InRange(cam.transform.position.y, 29f, 31f);
    }

    [Fact]
    public void BugPicksItsWalkClipFromItsYaw()
    {
        var bug = new GameObject("bug");
        var sprite = new GameObject("sprite");
        sprite.transform.SetParent(bug.transform);
        // The sprite starts in a "None" state, so a later match on S or W can only come from the
        // script.
        Anim(sprite).Play("None", 0, 2f);
        bug.transform.rotation = Quaternion.Euler(0, 180, 0);
        Add<Bug_Script>(bug, b => { b.northClip = "N"; b.eastClip = "E"; b.southClip = "S"; b.westClip = "W"; });
        PlayerLoop.Run(0.15f);
        Assert.True(Playing(sprite, "S"));
        // A yaw of 180 picks the south clip, and the sprite child is lifted to a local height of
        // 0.25.
        Assert.Equal(new Vector3(0, 0.25f, 0), sprite.transform.localPosition);
        bug.transform.rotation = Quaternion.Euler(0, 270, 0);
        PlayerLoop.Run(1.1f);
        // Turning the yaw to 270 switches the clip to west within 1.1 s.
        Assert.True(Playing(sprite, "W"));
    }

    [Fact]
    public void TextureScrollMovesTheOffsetAlongTheChosenAxis()
    {
        var river = new GameObject("river");
        var rend = river.AddComponent<MeshRenderer>();
        Add<Texture_Scroll_Script>(river, t => { t.rotateAxis = true; t.triplanarTexture = true; });
        PlayerLoop.Run(1f);
        Assert.Equal(0f, rend.material.GetTextureOffset("_MainTex").x);
        // With rotateAxis set, the main texture's x offset stays 0, and the triplanar top texture
        // scrolls on y to 0.5 after one second.
        Assert.Equal(0.5f, rend.material.GetTextureOffset("_TopMainTex").y, 2);
    }

    [Fact]
    public void ItemCollectionTakesPotionsAndTheCarpetReloads()
    {
        SceneManager.Register("LD40_Level");
        // Both acquisition flags are static, so they are cleared first to stop earlier tests
        // affecting this one.
        LD40_ItemCollectionScript.potion3Acquired = false;
        Mover_2D_Sidescroller.carpetAcquired = false;
        var fader = new GameObject("fader");
        Anim(fader);
        fader.SetActive(false);
        var player = Body2D("player", Vector3.zero, "Player");
        Add<LD40_ItemCollectionScript>(player, i => i.myItemFader = fader);
        var potion = Make("LD40_Potion3", Vector3.zero);
        Trigger<BoxCollider2D>(potion);
        PlayerLoop.Run(0.05f);
        Assert.True(LD40_ItemCollectionScript.potion3Acquired);
        // Touching the potion sets its static flag and destroys the pickup.
        Assert.True(potion == null);
        var carpet = Make("LD40_CarpetSpin_Prefab", Vector3.zero);
        Trigger<BoxCollider2D>(carpet);
        PlayerLoop.Run(0.05f);
        Assert.True(Mover_2D_Sidescroller.carpetAcquired);
        Assert.True(fader.activeSelf);
        // The carpet pickup switches on the inactive fader and starts its fade-out clip.
        Assert.True(Playing(fader, "LD40_ItemFadeOut_Clip"));
        PlayerLoop.Run(1.1f);
        Assert.True(player == null);
        // About a second later the player is gone and the LD40_Level scene is the active one
        // again, which shows a reload.
        Assert.Equal("LD40_Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GreenGrassSwaysAtDoubleSpeedAndRestartsOnThePlayer()
    {
        var grass = Make("grass", new Vector3(2, 0, 0));
        Trigger<BoxCollider>(grass);
        Anim(grass);
        Add<GreenGrassScript>(grass, g => g.clipName = "Sway");
        PlayerLoop.Frames(1);
        // After one frame the animator runs at double speed and is playing the chosen Sway clip.
        Assert.Equal(2f, Anim(grass).speed);
        Assert.True(Playing(grass, "Sway"));
        PlayerLoop.Run(1f);
        // A normalized time above 1 means the clip has played past its first full cycle.
        Assert.True(Anim(grass).GetCurrentAnimatorStateInfo(0).normalizedTime > 1f);
        Body("player", new Vector3(2, 0, 0), "Player");
        PlayerLoop.Run(0.05f);
        // A Player body entering the grass trigger sends the clip back close to its start.
        Assert.InRange(Anim(grass).GetCurrentAnimatorStateInfo(0).normalizedTime, 0f, 0.2f);
    }

    [Fact]
    public void MazeSoundsPlayOncePerRaisedFlag()
    {
        var path = new AudioClip();
        var up = new AudioClip();
        var source = new GameObject("audio").AddComponent<AudioSource>();
        Add<AudioManagerScript>(source.gameObject, a =>
        {
            a.mazePathAudioClips = new[] { path }; a.mazeGF_Up_audioClips = new[] { up }; a.mazeGF_Down_audioClips = new[] { up };
        });
        AudioManagerScript.mazePathSoundBool = true;
        AudioManagerScript.mazeGF_Up_SoundBool = true;
        // The path and up flags are raised and the down flag is lowered. All three are static, so
        // they are set here directly.
        AudioManagerScript.mazeGF_Down_SoundBool = false;
        PlayerLoop.Frames(2);
        Assert.Equal(new[] { path }, source.played);
        // The path clip plays only once over two frames. The up flag stays raised because
        // ground-feature sounds are still turned off.
        Assert.True(AudioManagerScript.mazeGF_Up_SoundBool);
        source.GetComponent<AudioManagerScript>().enableGF_Sounds = true;
        PlayerLoop.Frames(1);
        Assert.Equal(new[] { path, up }, source.played);
        // Once enableGF_Sounds is on, the up clip plays a single time and its flag is lowered.
        Assert.False(AudioManagerScript.mazeGF_Up_SoundBool);
    }

    [Fact]
    public void GrowingFormGrowsAfterTheDelayAndShrinksWhenLeft()
    {
        var form = new GameObject("form");
        var sr = form.AddComponent<SpriteRenderer>();
        Anim(form);
        Trigger<BoxCollider2D>(form);
        Add<Unused_GrowingForm_Script>(form, u => { u.upClipName = "Up"; u.downClipName = "Down"; });
        var player = Body2D("player", Vector3.zero, "Player");
        PlayerLoop.Run(2.1f);
        Assert.True(sr.enabled);
        // The player stays inside the trigger for 2.1 s, after which the sprite is shown and the
        // Up clip plays.
        Assert.True(Playing(form, "Up"));
        player.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.True(Playing(form, "Down"));
        PlayerLoop.Run(2.1f);
        // Once the player leaves, Down plays at once, and the sprite is hidden again after a
        // further 2.1 s.
        Assert.False(sr.enabled);
    }

    [Fact]
    public void ClusterBombBouncesThenSplitsIntoEight()
    {
        var part = Shot("part");
        var bomb = Body("bomb", Vector3.zero, "Untagged");
        Add<ClusterBombScript>(bomb, c => { c.ClusterPart = part; c.clusterPartDiagonalForce = 1f; c.verticalForce = 2; });
        PlayerLoop.Frames(1);
        var ground = Make("ground", new Vector3(0, -0.9f, 0));
        ground.AddComponent<BoxCollider>();
        PlayerLoop.Run(0.05f);
        // The first frame runs before the ground exists. Landing on it gives the bomb an upward
        // velocity of 5.
        Assert.Equal(5f, bomb.GetComponent<Rigidbody>().velocity.y);
        PlayerLoop.Run(0.5f);
        Assert.True(bomb == null);
        var parts = Named("part(Clone)");
        Assert.Equal(8, parts.Length);
        // The bomb destroys itself and leaves eight parts. One of them moves at (√2, 2, 0), and
        // its y of 2 matches verticalForce.
        Assert.Contains(new Vector3(Mathf.Sqrt(2f), 2, 0), System.Array.ConvertAll(parts, p => p.GetComponent<Rigidbody>().velocity));
    }

    [Fact]
    public void DungeonNodesSpawnWallsAndFloors()
    {
        var wall = PlayerLoop.Prefab("wall");
        var floor = PlayerLoop.Prefab("floor");
        var wallNode = Make("wallNode", new Vector3(4, 0, 0));
        wallNode.AddComponent<MeshRenderer>();
        Add<DungeonNode_Data>(wallNode, d => { d.nodeMode = 1; d.objectToSpawn = wall; d.floorToSpawn = floor; });
        var floorNode = Make("floorNode", new Vector3(0, 0, 4));
        floorNode.AddComponent<MeshRenderer>();
        Add<DungeonNode_Data>(floorNode, d => { d.nodeMode = 0; d.objectToSpawn = wall; d.floorToSpawn = floor; });
        var high = Make("high", new Vector3(0, 8, 0));
        high.AddComponent<MeshRenderer>();
        Add<DungeonNode_Data>(high, d => { d.nodeMode = 0; d.floorToSpawn = floor; });
        PlayerLoop.Frames(1);
        var w = GameObject.Find("wall(Clone)").transform;
        // Mode 1 spawns a wall 6 units above the node at (4,0,0), and the wall is left with no
        // parent.
        Assert.Equal(new Vector3(4, 6, 0), w.position);
        Assert.Null(w.parent);
        // The high node at y 8 spawns no floor even in mode 0, so only the floor node at (0,0,4)
        // yields one.
        Assert.Single(Named("floor(Clone)"));
        Assert.Equal(new Vector3(0, 0, 4), Named("floor(Clone)")[0].position);
        // The node's own renderer is switched off once it has spawned.
        Assert.False(wallNode.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void MaggotWandersWithinItsRangeAndIdlesWhenAsleep()
    {
        var maggot = Body("maggot", Vector3.zero, "Untagged");
        Anim(maggot);
        Add<MaggotScript>(maggot, m => { m.awakeMode = true; m.maxRange = 1f; m.speedNumber = 0.01f; });
        for (int i = 0; i < 300; i++)
        {
            PlayerLoop.Frames(1);
            Assert.InRange(maggot.transform.position.x, -1.1f, 1.1f);
            // While awake, the maggot stays within maxRange 1, with 0.1 of slack, and never moves
            // faster on x than its speed of 0.01.
            Assert.InRange(maggot.GetComponent<Rigidbody>().velocity.x, -0.01f, 0.01f);
        }
        maggot.GetComponent<MaggotScript>().awakeMode = false;
        maggot.transform.position = Vector3.zero;
        maggot.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerLoop.Run(0.05f);
        // Asleep, it sets the Idle float to 1 and holds its velocity at zero.
        Assert.Equal(1f, Anim(maggot).GetFloat("Idle"));
        Assert.Equal(Vector3.zero, maggot.GetComponent<Rigidbody>().velocity);
    }
}
