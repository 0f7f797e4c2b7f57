/*
 * Checks how the drill follows the DrillMode game variable and how it hands over to a shake at its
 * low point. Also covers the shake's pull on object and camera, and LD41 enemy health under player
 * projectiles. Destroyed objects are detected by comparing them with null.
 */
using ORKFramework;
using UnityEngine;
using Xunit;

// The drill and its shake, and the LD41 enemy health.
public class DrillAndLD41Tests : GameTest
{
    [Fact]
    public void DrillRunsOnlyWhileActiveAndGoesWhenComplete()
    {
        var drill = new GameObject("drill");
        var rend = drill.AddComponent<MeshRenderer>();
        drill.AddComponent<DrillScript>();
        var bit = new GameObject("bit");
        bit.AddComponent<MeshRenderer>();
        // The bit copy survives while the mode is not Active and is destroyed once it is. At that
        // point the main drill's renderer shows and its texture offset starts moving.
        bit.AddComponent<DrillScript>().drillBit = true;
        PlayerLoop.Run(0.1f);
        Assert.False(rend.enabled);
        Assert.True(bit != null);
        ORK.Game.Variables.Set("DrillMode", "Active");
        PlayerLoop.Run(0.1f);
        Assert.True(rend.enabled);
        Assert.True(bit == null);
        Assert.NotEqual(0f, rend.material.GetTextureOffset("_MainTex").y);
        // Complete destroys the drill itself within 0.1 s.
        ORK.Game.Variables.Set("DrillMode", "Complete");
        PlayerLoop.Run(0.1f);
        Assert.True(drill == null);
    }

    [Fact]
    public void DrillShakesAtTheBottomOfItsCycleAndResumesAfter()
    {
        var drill = Make("drill", new Vector3(1, 0, 0));
        drill.AddComponent<MeshRenderer>();
        var shake = drill.AddComponent<VibratorVariableSpeed>();
        shake.enabled = false;
        // ignoreVariables lets the drill run without DrillMode. The shake starts disabled, so only
        // the drill can switch it on.
        var script = Add<DrillScript>(drill, d => d.ignoreVariables = true);
        shake.randomizeVibrationAmount = false;
        shake.vibeDuration = 0.4f;
        // After 1 s the drill has handed over to the shake. With vibeDuration 0.4, 0.5 s later the
        // drill is back and the position is restored to x 1.
        PlayerLoop.Run(1f);
        Assert.True(shake.enabled);
        Assert.False(script.enabled);
        PlayerLoop.Run(0.5f);
        Assert.False(shake.enabled);
        Assert.True(script.enabled);
        Assert.Equal(new Vector3(1, 0, 0), drill.transform.position);
    }

    [Fact]
    public void VibratorVariableSpeedJoltsAndDragsTheCamera()
    {
        var cam = new GameObject("FollowingCamera");
        var thing = Make("thing", new Vector3(2, 0, 0));
        // With randomising off, the swing is exactly maxMoveAmountX, so x ranges from 2 - 0.1 =
        // 1.9 to 2.1 over the samples.
        var v = Add<VibratorVariableSpeed>(thing, s => { s.shakeCam = true; s.randomizeVibrationAmount = false; s.randomSpeedBool = false; s.maxMoveAmountX = 0.1f; });
        float min, max;
        Sweep(30, () => thing.transform.position.x, out min, out max);
        Assert.Equal(1.9f, min, 3);
        Assert.Equal(2.1f, max, 3);
        Assert.NotEqual(0f, cam.transform.localPosition.x);
        // Disabling the shake returns the object to x 2 and the camera to zero local x at once.
        v.enabled = false;
        Assert.Equal(new Vector3(2, 0, 0), thing.transform.position);
        Assert.Equal(0f, cam.transform.localPosition.x);
    }

    [Fact]
    public void LD41EnemyTakesHitsDiesIntoBloodAndDropsItsCoin()
    {
        var coin = new GameObject("coin");
        coin.SetActive(false);
        var enemy = Make("enemy", new Vector3(3, 0, 0));
        // Its sprite sits on a child, which is let go of at death.
        var sprite = new GameObject("sprite");
        sprite.transform.SetParent(enemy.transform, false);
        var sr = sprite.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(enemy);
        coin.transform.SetParent(enemy.transform);
        // The coin starts inactive and parented to the enemy, so its release and appearance at
        // death can be seen.
        var health = Add<LD41_Enemy_Health>(enemy, h => { h.health = 5; h.myCoin = coin; h.detachChildrenUponDeath = true; h.swordExplosion = PlayerLoop.Prefab("spark"); h.blood = PlayerLoop.Prefab("blood"); });
        Body2D("BigShot", new Vector3(3, 0, 0), "PlayerProjectileTag");
        // Within 0.05 s the projectile takes health from 5 to 1 and the sprite shows white. Within
        // 0.3 s more the enemy is destroyed, the sprite and coin are unparented, the coin shows
        // and blood spawns.
        PlayerLoop.Run(0.05f);
        Assert.Equal(1, health.health);
        Assert.Equal(Color.white, sr.color);
        PlayerLoop.Run(0.3f);
        Assert.True(enemy == null);
        Assert.Null(sprite.transform.parent);
        Assert.True(coin.activeSelf);
        Assert.Null(coin.transform.parent);
        Assert.NotNull(GameObject.Find("blood(Clone)"));
    }

    [Fact]
    public void InvincibleLD41EnemyDeflectsUnlessVeryEasy()
    {
        var deflect = PlayerLoop.Prefab("deflect");
        // The deflect effect is loaded by this resource name, so it is registered before any hit.
        Resources.Register("Chibi_Deflect_Sheet_Prefab", deflect);
        var enemy = Make("knight", Vector3.zero);
        enemy.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(enemy);
        var health = Add<LD41_Enemy_Health>(enemy, h => { h.health = 3; h.invincible = true; h.blood = PlayerLoop.Prefab("blood"); h.swordExplosion = PlayerLoop.Prefab("spark"); });
        Body2D("sword", Vector3.zero, "PlayerProjectileTag");
        PlayerLoop.Run(0.1f);
        Assert.Equal(3, health.health);
        Assert.NotNull(GameObject.Find("deflect(Clone)"));
        // Invincible, the enemy keeps health 3 and spawns the deflect effect. The VeryEasy
        // variable lets the same hits destroy it.
        ORK.Game.Variables.Set("ORK_SidescrollerDifficulty_VeryEasy", true);
        PlayerLoop.Run(0.3f);
        Assert.True(enemy == null);
    }
}
