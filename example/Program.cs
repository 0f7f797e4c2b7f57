// The start: does the host's part. It registers the field scene, creates the input manager, the field
// player as the game builds it, the ground and a following camera, maps the actions to keys, holds a
// direction key (then Run) for a few seconds of frames, and prints the player's and the camera's
// positions each second.
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        SceneManager.Register("Field");

        new GameObject("LanvaNex").AddComponent<LanvaNex>();
        Player input = ReInput.players.GetPlayer(0);
        input.MapAxis("HorizontalAxis", "left", "right");
        input.MapAxis("VerticalAxis", "down", "up");
        input.MapButton("Run", "z");
        input.MapButton("Jump", "space");
        input.MapButton("Dodge", "c");
        input.MapButton("Slap", "x");

        var ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);

        var player = new GameObject("Player_Field");
        player.SetActive(false);
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.transform.position = new Vector3(0, 1, 0);
        var body = player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<AudioSource>();
        player.AddComponent<TwinStickProjectile>();
        player.AddComponent<Mover>().maxSpeed = 3f;
        player.AddComponent<Check_If_Grounded>().myLayerMask = 1 << LayerMask.NameToLayer("Default");
        var sprite = new GameObject("Sprite");
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<After_Image>().enabled = false;
        sprite.transform.SetParent(player.transform, false);
        player.SetActive(true);

        var camera = new GameObject("Main Camera");
        camera.SetActive(false);
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(30, 0, 0);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<Camera_Follow>();
        follow.target = player.transform;
        follow.zOffset = 10f;
        follow.dampTime = 0.3f;
        camera.SetActive(true);

        Input.Press("right");
        for (int second = 1; second <= 5; second++)
        {
            if (second == 3) Input.Press("z");
            for (int frame = 0; frame < 60; frame++)
            {
                PlayerLoop.Frames(1);
                // The engine stand-in has neither gravity nor collision response: the host keeps the
                // player standing on the ground, as they would hold it.
                player.transform.position = new Vector3(player.transform.position.x, 1f, player.transform.position.z);
                body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
            }
            Debug.Log(string.Format("t={0:F0}s{1} player {2} camera {3}", Time.time, second >= 3 ? " (running)" : "", player.transform.position, camera.transform.position));
        }
    }
}
