/*
 * Builds a flyable airship scene in one shared helper and checks three things through it. Entering
 * the airship rewires the world (shadows, ocean material, mirror, fog), and disabling the
 * controller undoes it. Keyboard input drives velocity, turning and an altitude clamp. The landing
 * check approves a descent over ground that ends in a spawned landing event. Each test calls
 * Airship first, which fills the fields, and then advances time with PlayerLoop.
 */
using UnityEngine;
using Xunit;

// The player's airship: flight, altitude ceiling, landing, and the mirror ocean it switches on.
public class AirshipTests : GameTest
{
    /// <summary>
    /// Filled by Airship; the assertions read the sun, ocean and mirror to see the controller's
    /// changes to the world and their undoing.
    /// </summary>
    GameObject ship, sun, ocean, mirror, prompt;
    Material transparent;

    /// <summary>
    /// Sets up the world objects first and then the ship at the given point; the mirror's scripts
    /// all start disabled, which is the state the first test's enabled checks compare against.
    /// </summary>
    void Airship(Vector3 at)
    {
        Keys();
        sun = new GameObject("Sun");
        sun.AddComponent<Light>().shadows = LightShadows.Soft;
        ocean = new GameObject("Ocean");
        ocean.AddComponent<MeshRenderer>();
        mirror = new GameObject("Mirror");
        mirror.AddComponent<MirrorScript>().enabled = false;
        var surface = new GameObject("surface");
        surface.AddComponent<MeshRenderer>();
        surface.AddComponent<MirrorReflectionScript>().enabled = false;
        surface.transform.SetParent(mirror.transform);
        var mirrorCam = new GameObject("mirror camera");
        mirrorCam.AddComponent<MirrorCameraScript>().enabled = false;
        mirrorCam.transform.SetParent(mirror.transform);
        // A material with no shader, kept in a field so the test can check by reference that the
        // ocean gets exactly this one and later loses it.
        transparent = new Material((Shader)null) { name = "transparent" };
        prompt = new GameObject("prompt");

        ship = Make("ship", at);
        // The ship stays inactive while children and components are added and wired, so Unity runs
        // its scripts' Awake and OnEnable only at SetActive(true), with every field already set.
        ship.SetActive(false);
        ship.AddComponent<Rigidbody>();
        // Child order matters: the model is child 0 and the camera child 3, and the tests reach
        // them by those indices.
        var model = new GameObject("model");
        model.AddComponent<Non_RB_PositionOscillate>();
        model.transform.SetParent(ship.transform, false);
        var a = new GameObject("a"); a.transform.SetParent(ship.transform, false);
        var b = new GameObject("b"); b.transform.SetParent(ship.transform, false); b.transform.localPosition = new Vector3(1, 0, 0);
        var cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollowRotation>().target = ship.transform;
        cam.transform.SetParent(ship.transform, false);
        cam.transform.localPosition = new Vector3(0, 3, -5);
        var c = new GameObject("c"); c.transform.SetParent(ship.transform, false); c.transform.localPosition = new Vector3(0, 0, 1);
        var check = ship.AddComponent<Airship_LandingCheck_Script>();
        // A layer mask of 1 selects only layer 0.
        check.originA = a.transform; check.originB = b.transform; check.originC = c.transform; check.myLandingText = prompt; check.myLayerMask = 1;
        var controller = ship.AddComponent<Airship_Controller_Script>();
        controller.transparentOceanMat = transparent;
        controller.maxAltitudeText = new GameObject("max altitude");
        controller.landingEventStarter = PlayerLoop.Prefab("landing event");
        ship.SetActive(true);
        // One frame passes so the scripts have updated once before any test checks anything.
        PlayerLoop.Frames(1);
    }

    [Fact]
    public void AirshipTakesOverTheWorldWhileFlownAndGivesItBack()
    {
        Airship(new Vector3(0, 20, 0));
        // Entering the airship renames the root and sets the static inAirship flag.
        Assert.Equal("Airship_Root", ship.name);
        Assert.True(Airship_Controller_Script.inAirship);
        Assert.Equal(LightShadows.None, sun.GetComponent<Light>().shadows);
        Assert.Same(transparent, ocean.GetComponent<Renderer>().sharedMaterial);
        Assert.True(mirror.GetComponent<MirrorScript>().enabled);
        Assert.True(RenderSettings.fog);
        // Two more frames give the mirror camera time to render at least once.
        PlayerLoop.Frames(2);
        Assert.True(mirror.GetComponentInChildren<MirrorCameraScript>().renders > 0);
        // Disabling the controller alone, without deactivating the ship, undoes every change
        // checked above.
        ship.GetComponent<Airship_Controller_Script>().enabled = false;
        Assert.False(Airship_Controller_Script.inAirship);
        Assert.Equal(LightShadows.Soft, sun.GetComponent<Light>().shadows);
        Assert.False(mirror.GetComponent<MirrorScript>().enabled);
        Assert.NotSame(transparent, ocean.GetComponent<Renderer>().sharedMaterial);
    }

    [Fact]
    public void AirshipFliesTurnsClimbsAndStopsAtTheCeiling()
    {
        Airship(new Vector3(0, 20, 0));
        var rb = ship.GetComponent<Rigidbody>();
        Input.Press("space");
        PlayerLoop.Run(0.5f);
        // Half a second of thrust gives a flat forward velocity of exactly (0, 0, 2), and the
        // model's bobbing stops while moving.
        Assert.Equal(new Vector3(0, 0, 2), rb.velocity);
        Assert.False(ship.transform.GetChild(0).GetComponent<Non_RB_PositionOscillate>().enabled);
        Input.Press("left");
        PlayerLoop.Run(0.2f);
        // Turning left shows up as negative angular velocity around y.
        Assert.True(rb.angularVelocity.y < 0);
        Input.Release("left");
        Input.Release("space");
        Input.Press("down");
        // With thrust released, a single frame of the down key already gives (0, 1, 0).
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(0, 1, 0), rb.velocity);
        Input.Release("down");
        // Placed above the ceiling, the ship is pulled down to y = 90 within one frame and the
        // max-altitude text appears; 1.1 s later the text has been hidden again.
        ship.transform.position = new Vector3(0, 95, 0);
        PlayerLoop.Frames(1);
        Assert.Equal(90f, ship.transform.position.y);
        Assert.True(ship.GetComponent<Airship_Controller_Script>().maxAltitudeText.activeSelf);
        PlayerLoop.Run(1.1f);
        Assert.False(ship.GetComponent<Airship_Controller_Script>().maxAltitudeText.activeSelf);
    }

    [Fact]
    public void AirshipLandsAfterTheCheckApprovesAndStartsTheLandingEvent()
    {
        // Ground at y = 0 lies under the ship's start at y = 3.
        Ground(0f);
        Airship(new Vector3(0, 3, 0));
        Input.Press("return");
        PlayerLoop.Frames(1);
        // Return asks for a landing, and within one frame the check reports the spot as fit.
        Assert.True(ship.GetComponent<Airship_LandingCheck_Script>().landingOK);
        PlayerLoop.Run(0.2f);
        // By 0.2 s the camera (child 3) is in landing mode, and the ship has turned off collisions
        // and started down.
        Assert.True(ship.transform.GetChild(3).GetComponent<CameraFollowRotation>().landingMode);
        Assert.False(ship.GetComponent<Rigidbody>().detectCollisions);
        Assert.True(ship.transform.position.y < 3f);
        PlayerLoop.Run(2.5f);
        // After 2.5 s more the ship rests near y = 1, checked to one decimal place, and exactly
        // one landing event has been spawned.
        Assert.Equal(1f, ship.transform.position.y, 1);
        Assert.Single(Named("landing event(Clone)"));
    }
}
