/*
 * Tests field interactions that tie scene physics to ORK Framework state: item pickup, starting a
 * battle from a stunned enemy, gunner bullets and the LD40 respawn position. Each test sets ORK
 * values and static flags such as Mover.isDodging before stepping, because the scripts read them
 * during the steps.
 */
using ORKFramework;
using ORKFramework.Behaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Field interactions: items, stunned enemies, gunner bullets and the LD40 respawn point.
public class FieldInteractionTests : GameTest
{
    [Fact]
    public void AcceptCollectsTheItemThePlayerStandsAt()
    {
        Keys();
        var item = Make("potion", Vector3.zero);
        Trigger<BoxCollider>(item);
        var collector = item.AddComponent<ItemCollector>();
        item.AddComponent<Force_ItemCollector_Script>();
        // Return with no player nearby must not collect the item.
        Input.Press("return");
        PlayerLoop.Frames(1);
        Input.Release("return");
        Assert.False(collector.collected);
        // The player starts far away and is then moved onto the item, so it enters the trigger
        // during a real step.
        var player = Body("player", new Vector3(9, 0, 0), "Player");
        player.transform.position = Vector3.zero;
        PlayerLoop.Run(0.05f);
        Input.Press("return");
        PlayerLoop.Frames(1);
        Assert.True(collector.collected);
        Assert.True(item == null);
    }

    [Fact]
    public void ReturnNextToAStunnedEnemyStartsItsBattle()
    {
        Mover.isDodging = false;
        ORK.Game.Player = new Combatant(new GameObject("hero"));
        var indicator = new GameObject("indicator");
        indicator.SetActive(false);
        var player = Body("player", Vector3.zero, "Player");
        // A trigger sphere of radius 2 on the player reaches the enemy at 1.5 units.
        Trigger<SphereCollider>(player).radius = 2f;
        Add<BattleStunnedEnemy_Script>(player, b => b.myInteractionIndicator = indicator);
        var enemy = Make("enemy", new Vector3(1.5f, 0, 0));
        enemy.tag = "Enemy";
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<SpriteRenderer>();
        var battle = enemy.AddComponent<BattleComponent>();
        var stun = enemy.AddComponent<EnemyStunScript>();
        PlayerLoop.Run(0.05f);
        // The enemy is not stunned yet, so no indicator is shown.
        Assert.False(indicator.activeSelf);
        stun.stunBool = true;
        PlayerLoop.Run(0.05f);
        Assert.True(indicator.activeSelf);
        Input.Press(KeyCode.Return);
        PlayerLoop.Run(0.05f);
        // Return starts the battle and records player initiative in an ORK variable.
        Assert.True(ORK.Battle.InBattle);
        Assert.True(ORK.Game.Variables.GetBool("StartBattleWithPlayerInitiative"));
        // Moving the enemy out of range hides the indicator again.
        enemy.transform.position = new Vector3(20, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.False(indicator.activeSelf);
    }

    [Fact]
    public void GunnerBulletsStopAtWhatTheyHitButNotAtADodgingPlayer()
    {
        var bullet = Body("bullet", Vector3.zero, "Untagged");
        Trigger<SphereCollider>(bullet);
        Add<GunnerBulletScript>(bullet, g => g.destroyOnCollision = true);
        // A dodging player standing on the bullet does not stop it.
        Mover.isDodging = true;
        var player = Make("player", Vector3.zero);
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        PlayerLoop.Run(0.05f);
        Assert.True(bullet != null);
        Mover.isDodging = false;
        // Leaving and re-entering while not dodging makes the bullet destroy itself.
        player.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        player.transform.position = Vector3.zero;
        PlayerLoop.Run(0.05f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void ChibiRespawnsAtTheSavedPointOfItsLevel()
    {
        SceneManager.Register("LD40_CarpetLevel");
        // The per-level key for the carpet level takes precedence over the generic
        // ChibiSpawnPosition.
        ORK.Game.Variables.Set("ORKVariable_spawnPositionHasBeenSet_CarpetLevel", true);
        ORK.Game.Variables.Set("ORKVariable_ChibiSpawnPosition_CarpetLevel", new Vector3(12, 3, 0));
        ORK.Game.Variables.Set("ORKVariable_ChibiSpawnPosition", new Vector3(99, 0, 0));
        ChibiCaldavel_Health.chibiHurtBool = true;
        var chibi = new GameObject("chibi");
        chibi.AddComponent<LD40_RespawnEvents_Script>();
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(12, 3, 0), chibi.transform.position);
        // Respawning clears the static hurt flag.
        Assert.False(ChibiCaldavel_Health.chibiHurtBool);
    }
}
