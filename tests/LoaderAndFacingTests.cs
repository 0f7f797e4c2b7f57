/*
 * Follows the loading-screen loader from activation through fade, scene load and self-removal, and
 * checks its report on a missing build index. It also tests the post-processing material cache's
 * reuse and disposal and the eight-direction clip picker. The loader's hierarchy is built by hand,
 * with a LoadingScreenLogo child holding the Image that receives a logo sprite.
 */
using NordeNex;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The loading-screen prefab, the post-processing material cache and the eight-direction clip picker.
public class LoaderAndFacingTests : GameTest
{
    [Fact]
    public void BrirotraLoaderFadesInLoadsTheSceneAndLeaves()
    {
        SceneManager.Register("Title", "Field");
        var loader = new GameObject("loader prefab");
        var logo = new GameObject("LoadingScreenLogo");
        logo.transform.SetParent(loader.transform);
        logo.AddComponent<Image>();
        // Configured while inactive; on activation the loader renames itself BrirotraLoader and
        // starts at alpha 0.
        loader.SetActive(false);
        var brirotra = loader.AddComponent<BrirotraLoader>();
        brirotra.loadingScreenCanvasGroup = loader.AddComponent<CanvasGroup>();
        brirotra.logoSprites = new[] { new Sprite(), new Sprite() };
        loader.SetActive(true);
        Assert.Equal("BrirotraLoader", loader.name);
        Assert.Equal(0f, brirotra.loadingScreenCanvasGroup.alpha);
        // An object in Title that is expected to be gone once Field loads.
        var other = new GameObject("title thing");
        brirotra.LoadSceneByName("Field");
        // At 0.25 s the canvas is part-way faded in and the logo has a sprite. By 1.5 s Field is
        // active, and 0.2 s later the loader is gone.
        PlayerLoop.Run(0.25f);
        Assert.InRange(brirotra.loadingScreenCanvasGroup.alpha, 0.3f, 0.7f);
        Assert.NotNull(logo.GetComponent<Image>().sprite);
        PlayerLoop.Run(1.25f);
        Assert.Equal("Field", SceneManager.GetActiveScene().name);
        Assert.True(other == null);
        PlayerLoop.Run(0.2f);
        Assert.True(loader == null);
    }

    [Fact]
    public void BrirotraLoaderReportsAMissingScene()
    {
        SceneManager.Register("Title");
        var loader = new GameObject("loader");
        new GameObject("LoadingScreenLogo").AddComponent<Image>().transform.SetParent(loader.transform);
        var brirotra = loader.AddComponent<BrirotraLoader>();
        brirotra.logoSprites = new Sprite[0];
        // Only Title is registered, so index 4 is absent; a "does not exist in the build" message
        // is logged and the loader stays.
        brirotra.LoadSceneByBuildIndex(4);
        PlayerLoop.Run(0.1f);
        Assert.Contains(Debug.history, h => h.Contains("does not exist in the build"));
        Assert.True(loader != null);
    }

    [Fact]
    public void MaterialFactoryReusesOneMaterialPerShaderUntilDisposed()
    {
        Shader.Register("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        // An unregistered shader name throws ArgumentException. A registered one returns the same
        // material on each call, named "PostFX - Bloom" and flagged DontSave, until Dispose
        // destroys it and the next Get makes a new one.
        Assert.Throws<System.ArgumentException>(() => factory.Get("Hidden/Post FX/Blur"));
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        factory.Dispose();
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void EightDirectionFacingPlaysTheSectorsClipFromTheModesSet()
    {
        var npc = new GameObject("npc");
        var anim = npc.AddComponent<Animator>();
        anim.Play("Start", 0, 2f);
        var facing = Add<SpriteFacing8Direction_Script>(npc, f =>
        {
            f.n_Clip = "N"; f.e_Clip = "E"; f.s_Clip = "S"; f.w_Clip = "W"; f.nE_Clip = "NE"; f.sE_Clip = "SE"; f.sW_Clip = "SW"; f.nW_Clip = "NW";
            f.n_Clip2 = "N2"; f.e_Clip2 = "E2"; f.s_Clip2 = "S2"; f.w_Clip2 = "W2"; f.nE_Clip2 = "NE2"; f.sE_Clip2 = "SE2"; f.sW_Clip2 = "SW2"; f.nW_Clip2 = "NW2";
        });
        // Yaw 135 plays SE from the first clip set; mode 2 switches to the second set, where yaw
        // 270 plays W2.
        npc.transform.rotation = Quaternion.Euler(0, 135, 0);
        PlayerLoop.Run(1.1f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("SE"));
        facing.mode = 2;
        npc.transform.rotation = Quaternion.Euler(0, 270, 0);
        PlayerLoop.Run(1.2f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("W2"));
    }
}
