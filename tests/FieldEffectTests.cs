/*
 * Tests field player effects that read static flags such as Check_If_Grounded.isGrounded and
 * Mover.isAirDashingProne, along with keys and ORK game state. Each test sets those statics before
 * stepping, because the scripts read them during the steps. It then asserts on sprites, particles,
 * save files and audio. The autosave tests point Application.persistentDataPath at a fresh
 * temporary folder, so one run's saves cannot be seen by another.
 */
using System.IO;
using ORKFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The field player's landing indicator, airship dust, autosave and glide and dash sounds.
public class FieldEffectTests : GameTest
{
    [Fact]
    public void LandingIndicatorShowsWhereTheAirbornePlayerWillLand()
    {
        Check_If_Grounded.isGrounded = false;
        var marker = new GameObject("marker");
        var markerSprite = marker.AddComponent<SpriteRenderer>();
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        var player = Make("player", new Vector3(0, 3, 0));
        player.AddComponent<Rigidbody>();
        var mover = player.AddComponent<Mover>();
        Add<landingIndicator_Script>(player, l => { l.landingIndicatorObject = marker; l.indicatorSprites = sprites; l.myLayerMask = 1; l.myMover = mover; });
        Ground(0f);
        PlayerLoop.Run(0.2f);
        Assert.True(markerSprite.enabled);
        // The marker sits half a unit above the ground top at y 0 and is offset -0.35 on z.
        Assert.Equal(new Vector3(0, 0.5f, -0.35f), marker.transform.position);
        // The last of the six sprites is expected for a fall from y 3.
        Assert.Same(sprites[5], markerSprite.sprite);
        Check_If_Grounded.isGrounded = true;
        PlayerLoop.Run(0.05f);
        Assert.False(markerSprite.enabled);
    }

    [Fact]
    public void AirshipDustBlowsWhileFlyingLow()
    {
        Keys();
        var dust = Make("dust", Vector3.zero);
        var particles = dust.AddComponent<ParticleSystem>();
        var emission = particles.emission;
        emission.enabled = false;
        // A 4-unit trigger box surrounds the emitter and the ship.
        Trigger<BoxCollider>(dust).size = new Vector3(4, 4, 4);
        Add<AirshipDustCreatorScript>(dust, d => d.myTag = "Airship");
        var ship = Body("ship", Vector3.zero, "Airship");
        // Holding space while the ship overlaps turns emission on; releasing it turns emission
        // off.
        Input.Press("space");
        PlayerLoop.Run(0.1f);
        Assert.True(particles.emission.enabled);
        Input.Release("space");
        PlayerLoop.Run(0.1f);
        Assert.False(particles.emission.enabled);
        Input.Press("x");
        PlayerLoop.Run(0.1f);
        // With x pressed and the ship fifty units away, emission stays off.
        ship.transform.position = new Vector3(50, 0, 0);
        PlayerLoop.Run(0.1f);
        Assert.False(particles.emission.enabled);
    }

    [Fact]
    public void AutosaveAlternatesItsSlotsOnceGrounded()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "autosave-test-" + System.Guid.NewGuid().ToString("N"));
        SceneManager.Register("Town_Scene_WithAdditions");
        new GameObject("Caldavel");
        ORK.Game.Variables.Set("Gold", 120f);
        Check_If_Grounded.isGrounded = true;
        var saver = new GameObject("autosave").AddComponent<ORK_AutosaveScript>();
        // No save at 2.9 s but one by 3.1 s: the autosave waits about three seconds, saves, then
        // destroys itself.
        PlayerLoop.Run(2.9f);
        Assert.False(File.Exists(ORK.SaveGame.PathOf(SaveGameHandler.AUTOSAVE_INDEX)));
        PlayerLoop.Run(0.2f);
        Assert.True(saver == null);
        Assert.True(File.Exists(ORK.SaveGame.PathOf(SaveGameHandler.AUTOSAVE_INDEX)));
        Assert.Equal(120f, ORK.SaveGame.Infos[SaveGameHandler.AUTOSAVE_INDEX].GetFloat("Gold"));
        // The first save sets UseAutoSaveSlotOne, so the next save goes to the other slot.
        Assert.True(ORK.Game.Variables.GetBool("UseAutoSaveSlotOne"));
        PlayerLoop.Reset();
        SceneManager.Register("Town_Scene_WithAdditions");
        new GameObject("Caldavel");
        new GameObject("autosave").AddComponent<ORK_AutosaveScript>();
        // After the reset, the second save uses slot 1, stored under AUTOSAVE_INDEX - 1.
        PlayerLoop.Run(3.1f);
        Assert.Equal(1, ORK.Game.AutoSaveSlot);
        Assert.True(ORK.SaveGame.Infos.ContainsKey(SaveGameHandler.AUTOSAVE_INDEX - 1));
        Directory.Delete(Application.persistentDataPath, true);
    }

    [Fact]
    public void AutosaveWaitsOutBattlesAndOtherScenes()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "autosave-test-" + System.Guid.NewGuid().ToString("N"));
        // In the battle scene no save is written, so the folder is never created.
        SceneManager.Register("Battle Scene");
        new GameObject("Caldavel");
        Check_If_Grounded.isGrounded = true;
        new GameObject("autosave").AddComponent<ORK_AutosaveScript>();
        PlayerLoop.Run(3.1f);
        Assert.False(Directory.Exists(Application.persistentDataPath));
    }

    // A sound prefab as Mover spawns it: an AudioSource and its script.
    static GameObject Sound<T>(string name, System.Action<T> setup) where T : Component
    {
        var prefab = PlayerLoop.Prefab(name);
        prefab.AddComponent<AudioSource>();
        setup(prefab.AddComponent<T>());
        // Instantiating from the prefab starts the script as it would when spawned.
        return Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
    }

    [Fact]
    public void GlideAndDashSoundsFadeInThenOutAndLeave()
    {
        Keys();
        Check_If_Grounded.isGrounded = false;
        Mover.isAirDashingProne = false;
        var clip = new AudioClip();
        Input.Press("space");
        // While space is held, the glide sound plays its clip once and fades in to about 0.25 in
        // 0.3 s.
        var glide = Sound<GlideSoundPrefabScript>("glide", g => { g.glideSoundClip = clip; g.maxVolume = 1f; });
        var glideSource = glide.GetComponent<AudioSource>();
        PlayerLoop.Run(0.3f);
        Assert.Equal(new[] { clip }, glideSource.played);
        Assert.InRange(glideSource.volume, 0.2f, 0.3f);
        Input.Release("space");
        // After release it fades out and destroys itself within 0.6 s.
        PlayerLoop.Run(0.6f);
        Assert.True(glide == null);

        Mover.isAirDashingProne = true;
        var dash = Sound<ProneAirDashSoundPrefabScript1>("dash", d => { d.mySoundClip = clip; d.maxVolume = 1f; });
        PlayerLoop.Run(0.5f);
        Assert.True(dash != null);
        Assert.Equal(new[] { clip }, dash.GetComponent<AudioSource>().played);
        // Clearing the dash flag starts the same fade-out and removal.
        Mover.isAirDashingProne = false;
        PlayerLoop.Run(0.6f);
        Assert.True(dash == null);
    }
}
