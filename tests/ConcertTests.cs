/*
 * Drives the band controller and the lyric writer with simulated keys. The results are read from
 * the objects that Wire puts into the band's public fields, and from an ORK game variable.
 */
using System.Reflection;
using ORKFramework;
using UnityEngine;
using Xunit;

// The band minigame of the concert, and its random lyric sentences.
public class ConcertTests : GameTest
{
    // Gives every object field of the script its own object, as the concert scene wires them.
    static void Wire(object script)
    {
        // Only public instance fields of the four listed types are filled. Each new object is
        // named after its field, which is what lets a clip name or a specific gong clip be matched
        // below.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, new GameObject(f.Name));
            else if (f.FieldType == typeof(Animator)) f.SetValue(script, new GameObject(f.Name).AddComponent<Animator>());
            else if (f.FieldType == typeof(AudioSource)) f.SetValue(script, new GameObject(f.Name).AddComponent<AudioSource>());
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
        }
    }

    [Fact]
    public void EachButtonPlaysItsInstrumentAndTheStickPicksTheNote()
    {
        Keys();
        var band = Add<ConcertControl_Script>(new GameObject("band"), Wire);
        Assert.True(band.guitArrowSprite.activeSelf);
        // Holding up and right while tapping return should load strum9_B on the second guitar
        // source, hide both prompt sprites and set the guitar animator's mode to 1.
        Input.Press("up");
        Input.Press("right");
        Tap("return");
        Assert.Equal("strum9_B", band.guitarSource2.clip.name);
        Assert.True(band.guitarSource2.isPlaying);
        Assert.False(band.returnSprite.activeSelf);
        Assert.False(band.guitArrowSprite.activeSelf);
        Assert.Equal(1f, band.guitarAnim.GetFloat("ModeNumber"));
        // With z held, x plays the gong animation and gongClip1. After z is released, space plays
        // the pong animation and the synth.
        Input.Press("z");
        Tap("x");
        Assert.True(band.dedusAnim.GetCurrentAnimatorStateInfo(0).IsName("ConcertDedus_Gong_Clip"));
        Assert.Same(band.gongClip1, band.gongSource.clip);
        Input.Release("z");
        Tap("space");
        Assert.True(band.pongAnim.GetCurrentAnimatorStateInfo(0).IsName("ConcertPongorma_Playing_Clip"));
        Assert.True(band.synthSource.isPlaying);
    }

    [Fact]
    public void EveryThirtyNotesAnotherListenerAppears()
    {
        Keys();
        var band = Add<ConcertControl_Script>(new GameObject("band"), Wire);
        band.dropletNPC_1.SetActive(false);
        band.dropletNPC_2.SetActive(false);
        // Twenty-nine notes leave the first listener hidden; the thirtieth shows it while the
        // second stays hidden.
        for (int i = 0; i < 29; i++) Tap("space");
        Assert.False(band.dropletNPC_1.activeSelf);
        Tap("space");
        Assert.True(band.dropletNPC_1.activeSelf);
        Assert.False(band.dropletNPC_2.activeSelf);
    }

    [Fact]
    public void DodgeMakesANewLyricSentence()
    {
        Keys();
        // With one special noun, tapping c must still leave a non-empty DialogueSentence.
        Add<Concert_Random_Text_Script>(new GameObject("lyrics"), l => l.specialNouns = new[] { "ドラム" });
        Tap("c");
        Assert.NotEqual("", ORK.Game.Variables.GetString("DialogueSentence"));
    }
}
