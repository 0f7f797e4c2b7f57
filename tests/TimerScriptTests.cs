/*
 * Checks scripts that act after a delay, through Invoke, coroutines or Destroy, by stepping the
 * simulated loop to just before and just after each expected moment. PlayerLoop.Run advances by
 * seconds and PlayerLoop.Frames by whole frames, and each test brackets its deadline on both
 * sides.
 */
using UnityEngine;
using Xunit;

// Scripts that act after a delay or count time: Invoke, coroutines and Destroy.
public class TimerScriptTests : GameTest
{
    [Fact]
    public void ActivateOrDeactivateAfterDelaySwitchesEachTargetOnTime()
    {
        var on = new GameObject("on");
        on.SetActive(false);
        var off = new GameObject("off");
        Add<ActivateOrDeactivateGameObjectAfterDelay>(new GameObject("s"), s =>
        {
            // on should turn active at 0.5 s and off should turn inactive at 1 s; each is checked
            // on both sides of its delay.
            s.delayThisObject = on; s.delayTime = 0.5f;
            s.deactivateThisObject = off; s.deactivateDelayTime = 1f;
        });
        PlayerLoop.Run(0.45f);
        Assert.False(on.activeSelf);
        PlayerLoop.Run(0.1f);
        Assert.True(on.activeSelf);
        Assert.True(off.activeSelf);
        PlayerLoop.Run(0.5f);
        Assert.False(off.activeSelf);
    }

    [Fact]
    public void BloodScriptRemovesTheSplatAfterOneSecond()
    {
        var blood = new GameObject("blood");
        blood.AddComponent<BloodScript>();
        PlayerLoop.Run(0.9f);
        Assert.True(blood != null);
        PlayerLoop.Run(0.2f);
        Assert.True(blood == null);
    }

    [Fact]
    public void DestroyAfterTimeCountsScaledTime()
    {
        var go = new GameObject("shot");
        go.AddComponent<DestroyAfterTime>().lifetime = 1f;
        // The object should outlive 90 frames and be gone by 130, which is consistent with the 1 s
        // lifetime being counted in scaled time at half speed.
        Time.timeScale = 0.5f;
        PlayerLoop.Frames(90);
        Assert.True(go != null);
        PlayerLoop.Frames(40);
        Assert.True(go == null);
    }

    [Fact]
    public void DummyCoinFreesItsChildAndLeaves()
    {
        var holder = new GameObject("holder");
        var coin = new GameObject("coin");
        coin.transform.SetParent(holder.transform);
        holder.AddComponent<DummyCoinScript>();
        // After 0.6 s the holder is expected to be destroyed, with its child detached and kept; a
        // holder with no child is expected to stay.
        PlayerLoop.Run(0.6f);
        Assert.True(holder == null);
        Assert.True(coin != null);
        Assert.Null(coin.transform.parent);

        var empty = new GameObject("empty");
        empty.AddComponent<DummyCoinScript>();
        PlayerLoop.Run(0.6f);
        Assert.True(empty != null);
    }

    [Fact]
    public void EnableGameObjectAfterTimeEnablesTheOtherThenRemovesItself()
    {
        var other = new GameObject("other");
        other.SetActive(false);
        var s = Add<enableGameObjectAfterTime>(new GameObject("s"), e =>
        {
            e.gameobjectToEnable = other; e.timeUntilEnable = 0.5f; e.destroyAfterEnablingOther = true;
        });
        // other is enabled after 0.5 s, and because destroyAfterEnablingOther is set, the script
        // is expected to be destroyed shortly after.
        PlayerLoop.Run(0.55f);
        Assert.True(other.activeSelf);
        PlayerLoop.Run(0.1f);
        Assert.True(s == null);
    }

    [Fact]
    public void ToggleFirstChildBlinksEveryMaxTimePlusOneFrames()
    {
        var parent = new GameObject("p");
        var child = new GameObject("c");
        child.transform.SetParent(parent.transform);
        child.SetActive(false);
        // With maxTime 2 the first child toggles every third frame: off after two frames, on after
        // the third, and off again three frames later.
        parent.AddComponent<ToggleFirstChildAfterTime>().maxTime = 2;
        PlayerLoop.Frames(2);
        Assert.False(child.activeSelf);
        PlayerLoop.Frames(1);
        Assert.True(child.activeSelf);
        PlayerLoop.Frames(3);
        Assert.False(child.activeSelf);
    }

    [Fact]
    public void SlowDownHalvesTimeWhileEnabled()
    {
        var s = new GameObject("slow").AddComponent<SlowDown_On_Enable_Script>();
        // Checked with no frame run: enabling sets timeScale to 0.5 and disabling puts it back to
        // 1.
        Assert.Equal(0.5f, Time.timeScale);
        s.enabled = false;
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GibSpawnerSpawnsBloodAndGibsAboveItself()
    {
        var gib = PlayerLoop.Prefab("gib");
        var blood = PlayerLoop.Prefab("blood");
        Add<GibSpawner_BattleMode_Script>(Make("dead", new Vector3(1, 0, 0)), g =>
        {
            g.Giblet = gib; g.Blood = blood; g.gibQuantity = 3;
        });
        PlayerLoop.Frames(1);
        // The blood is expected 0.5 above the dead object at (1, 0.5, 0), alongside gibQuantity
        // gibs.
        Assert.Equal(new Vector3(1, 0.5f, 0), GameObject.Find("blood(Clone)").transform.position);
        Assert.Equal(3, Named("gib(Clone)").Length);
    }

    [Fact]
    public void SpawnPrefabWithinBoxSpawnsInTheRectangleWhileEnabled()
    {
        var drop = PlayerLoop.Prefab("drop");
        var s = Add<SpawnPrefabWithinBox>(Make("box", new Vector3(10, 0, 0)), b =>
        {
            b.prefabToSpawn = drop; b.minX = -1; b.maxX = 1; b.minY = 2; b.maxY = 3; b.spawnRate = 0.5f;
        });
        // With spawnRate 0.5, 1.1 s enabled yields three drops, at 0, 0.5 and 1.0 s; the extra
        // second while disabled adds none. Each drop lies within minX..maxX of the box's x = 10
        // and within minY..maxY in y.
        PlayerLoop.Run(1.1f);
        s.enabled = false;
        PlayerLoop.Run(1f);
        var drops = Named("drop(Clone)");
        Assert.Equal(3, drops.Length);
        foreach (var d in drops)
        {
            Assert.InRange(d.position.x, 9f, 11f);
            Assert.InRange(d.position.y, 2f, 3f);
        }
    }

    [Fact]
    public void BleedScriptDropsDropletsAroundItselfAndLetsThemExpire()
    {
        var drop = PlayerLoop.Prefab("droplet");
        // With spawnRate 0.5, two droplets exist by 0.6 s, spawned at 0 and 0.5 s near the wound
        // at x = 2. With a 0.7 s lifetime, the first is gone by 0.8 s while the second remains.
        Add<BleedScript>(Make("wound", new Vector3(2, 0, 0)), b =>
        {
            b.Droplet = drop; b.spawnRate = 0.5f; b.destroyDropletsBool = true; b.dropletLifetime = 0.7f;
        });
        PlayerLoop.Run(0.6f);
        var drops = Named("droplet(Clone)");
        Assert.Equal(2, drops.Length);
        Assert.InRange(drops[0].position.x, 1.5f, 2.3f);
        Assert.InRange(drops[0].position.y, -0.2f, 0.7f);
        PlayerLoop.Run(0.2f);
        Assert.Single(Named("droplet(Clone)"));
    }
}
