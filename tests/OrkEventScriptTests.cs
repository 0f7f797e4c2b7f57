/*
 * Checks scripts that start ORK events and battles from the field, and LoadWrapper's scene
 * switching. Each test sets ORK's static state or the registered scenes, steps the loop, and reads
 * back event start counts, battle flags, global event calls, variables, the active scene or a
 * sprite's tint.
 */
using ORKFramework;
using ORKFramework.Behaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scripts that start ORK events and battles, and the scene-load helper.
public class OrkEventScriptTests : GameTest
{
    [Fact]
    public void OrkEventsStartOnEnableAndOnceAfterTheBattleEnds()
    {
        var npc = new GameObject("npc");
        var evt = npc.AddComponent<EventInteraction>();
        npc.AddComponent<ActivateOrkEvent_Script>();
        var after = new GameObject("after");
        var afterEvt = after.AddComponent<EventInteraction>();
        after.AddComponent<ActivateOrkEventAfterBattle>();
        PlayerLoop.Run(0.3f);
        // Within 0.3 s the plain script has started its event once, with its own object as the
        // starter, while the after-battle script waits.
        Assert.Equal(1, evt.starts);
        Assert.Same(npc, evt.startedBy);
        Assert.Equal(0, afterEvt.starts);
        // Once BattleEnd is set, the plain event starts a second time and the after-battle event
        // starts once; a further 2 s leaves that count at 1.
        ORK.Battle.BattleEnd = true;
        PlayerLoop.Run(1.1f);
        Assert.Equal(2, evt.starts);
        Assert.Equal(1, afterEvt.starts);
        PlayerLoop.Run(2f);
        Assert.Equal(1, afterEvt.starts);
        Assert.Contains("activated the event after battle", Debug.history);
    }

    [Fact]
    public void SlappingAFieldEnemyStartsABattleWithPlayerInitiative()
    {
        var player = new GameObject("player");
        // The battle's starter is expected to resolve to this player's object.
        ORK.Game.Player = new Combatant(player);
        var enemy = Body("enemy", Vector3.zero, "Enemy");
        var battle = enemy.AddComponent<BattleComponent>();
        var slap = Make("slap", Vector3.zero);
        Trigger<BoxCollider>(slap);
        slap.AddComponent<GloveSlapScript>();
        PlayerLoop.Run(0.05f);
        // A slap overlapping an Enemy-tagged body with a BattleComponent starts a battle started
        // by the player, sets StartBattleWithPlayerInitiative, and destroys the slap; Unity's
        // overloaded == makes a destroyed object equal null.
        Assert.True(ORK.Battle.InBattle);
        Assert.Same(player, battle.startedBy.GameObject);
        Assert.True(ORK.Game.Variables.GetBool("StartBattleWithPlayerInitiative"));
        Assert.True(slap == null);
    }

    [Fact]
    public void SlappingAnInsectOrABipedKillsItWithAGlobalEvent()
    {
        // The slap's root object is what each global event call is expected to carry.
        var root = new GameObject("Caldavel");
        var slap = Make("slap", Vector3.zero);
        slap.transform.SetParent(root.transform);
        Trigger<BoxCollider>(slap);
        Add<GloveSlapScript>(slap, g => { g.insectBloodPrefab = PlayerLoop.Prefab("ichor"); g.bipedBloodPrefab = PlayerLoop.Prefab("blood"); });
        var bug = Body("bug", Vector3.zero, "Insect");
        PlayerLoop.Run(0.05f);
        // An Insect-tagged body is removed at once, a clone of the insect blood prefab appears,
        // and global event 6 is called with the root.
        Assert.True(bug == null);
        Assert.NotNull(GameObject.Find("ichor(Clone)"));
        Assert.Equal(6, ORK.GlobalEvents.calls[0].Key);
        Assert.Same(root, ORK.GlobalEvents.calls[0].Value);
        // A SurrealBiped is not removed at once: its VibratorX is enabled, its tag becomes
        // Untagged, global event 7 is called, and it is gone within a further 0.5 s.
        var biped = Body("biped", Vector3.zero, "SurrealBiped");
        var shake = biped.AddComponent<VibratorX>();
        shake.enabled = false;
        PlayerLoop.Run(0.05f);
        Assert.True(shake.enabled);
        Assert.Equal("Untagged", biped.tag);
        Assert.Equal(7, ORK.GlobalEvents.calls[1].Key);
        PlayerLoop.Run(0.5f);
        Assert.True(biped == null);
    }

    [Fact]
    public void LoadWrapperUsesTheLoaderExceptForItsListedScenes()
    {
        SceneManager.Register("Title", "Battle Scene", "Field");
        // Battle Scene is one of the scenes loaded directly, active after one frame.
        LoadWrapper.LoadScene("Battle Scene", LoadSceneMode.Single);
        PlayerLoop.Frames(1);
        Assert.Equal("Battle Scene", SceneManager.GetActiveScene().name);
        // The loader needs a child named LoadingScreenLogo with an Image; Field then goes through
        // it and becomes active only after its delay, by 1.5 s.
        var loader = new GameObject("loader");
        new GameObject("LoadingScreenLogo").AddComponent<Image>().transform.SetParent(loader.transform);
        loader.AddComponent<NordeNex.BrirotraLoader>().logoSprites = new Sprite[0];
        LoadWrapper.LoadScene("Field", LoadSceneMode.Single);
        PlayerLoop.Frames(1);
        Assert.Equal("Battle Scene", SceneManager.GetActiveScene().name);
        Assert.True(loader != null);
        PlayerLoop.Run(1.5f);
        Assert.Equal("Field", SceneManager.GetActiveScene().name);
        // Title is loaded directly again.
        LoadWrapper.LoadScene("Title", LoadSceneMode.Single);
        PlayerLoop.Frames(1);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        var kept = new GameObject("kept");
        // An additive load keeps existing objects and leaves the active scene as it was.
        LoadWrapper.LoadScene("Battle Scene", LoadSceneMode.Additive);
        PlayerLoop.Frames(1);
        Assert.True(kept != null);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void IgnoreBattleBlinksBlueThenSwitchesOff()
    {
        var hero = new GameObject("hero");
        var sprite = new GameObject("MainSprite");
        sprite.transform.SetParent(hero.transform);
        var sr = sprite.AddComponent<SpriteRenderer>();
        ORK.Game.Variables.Set("IgnoreBattle", true);
        hero.AddComponent<IgnoreBattleComponent>();
        PlayerLoop.Frames(1);
        // While IgnoreBattle is set, the child named MainSprite is tinted this blue.
        Assert.Equal((Color)new Color32(96, 118, 199, 255), sr.color);
        // After 2.7 s the flag is cleared and the sprite is white again.
        PlayerLoop.Run(2.7f);
        Assert.False(ORK.Game.Variables.GetBool("IgnoreBattle"));
        Assert.Equal(Color.white, sr.color);
    }

    [Fact]
    public void StunnedEnemyLosesItsBattleTriggerForFiveSeconds()
    {
        var enemy = Make("enemy", Vector3.zero);
        enemy.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider>(enemy);
        var battle = enemy.AddComponent<BattleComponent>();
        // With health 0 the first projectile hit stuns: stunBool is set, the BattleComponent is
        // disabled and the icon is spawned iconHeight 2 above the enemy; 5 s later both revert.
        var stun = Add<EnemyStunScript>(enemy, s => { s.health = 0; s.stunIcon = PlayerLoop.Prefab("stars"); s.iconHeight = 2f; });
        Body("shot", Vector3.zero, "PlayerProjectileTag");
        PlayerLoop.Run(0.05f);
        Assert.True(stun.stunBool);
        Assert.False(battle.enabled);
        Assert.Equal(new Vector3(0, 2, 0), GameObject.Find("stars(Clone)").transform.position);
        PlayerLoop.Run(5f);
        Assert.False(stun.stunBool);
        Assert.True(battle.enabled);
    }
}
