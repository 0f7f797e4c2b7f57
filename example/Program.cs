// The start: does the host's part. It creates the game's own objects in a scene and runs the engine
// stand-in's frame loop, printing what the scripts did each second.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var spike = new GameObject("Spike Trap");
        spike.AddComponent<AutomaticSpikeTrapScript>().speed = 2f;
        var orbiter = new GameObject("Orbiter");
        orbiter.transform.position = new Vector3(5, 0, 0);
        orbiter.AddComponent<ContinuousRotationScript>();

        for (int second = 1; second <= 4; second++)
        {
            PlayerLoop.Run(1f);
            Debug.Log(string.Format("t={0:F1}s spike {1} orbiter {2}", Time.time, spike.transform.position, orbiter.transform.position));
        }
    }
}
