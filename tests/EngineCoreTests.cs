using System.Collections;
using UnityEngine;
using Xunit;

// The player loop's order and the object rules the scripts rest on.
public class EngineCoreTests : GameTest
{
    class Recorder : MonoBehaviour
    {
        public string log = "";
        void Awake() { log += "A"; }
        void OnEnable() { log += "E"; }
        void Start() { log += "S"; StartCoroutine(Routine()); }
        void Update() { log += "U"; }
        void OnDisable() { log += "D"; }
        void OnDestroy() { log += "X"; }
        IEnumerator Routine() { yield return new WaitForSeconds(0.05f); log += "W"; }
    }

    [Fact]
    public void MessagesFollowUnitysOrder()
    {
        var r = new GameObject("r").AddComponent<Recorder>();
        Assert.Equal("AE", r.log);
        PlayerLoop.Frames(1);
        Assert.Equal("AESU", r.log);
        PlayerLoop.Frames(3);
        Assert.Equal("AESUUUUW", r.log);
        r.gameObject.SetActive(false);
        Object.Destroy(r.gameObject);
        PlayerLoop.Frames(1);
        Assert.Equal("AESUUUUWDX", r.log);
        Assert.True(r == null);
    }

    [Fact]
    public void InstantiatePointsCopiedReferencesAtTheCopies()
    {
        var prefab = PlayerLoop.Prefab("p");
        var child = new GameObject("c");
        child.transform.SetParent(prefab.transform);
        var r = prefab.AddComponent<Recorder>();
        Assert.Equal("", r.log);
        Assert.Null(GameObject.Find("c"));
        var copy = Object.Instantiate(prefab, new Vector3(1, 2, 3), Quaternion.identity);
        Assert.Equal("p(Clone)", copy.name);
        Assert.Equal(new Vector3(1, 2, 3), copy.transform.Find("c").position);
        Assert.Equal("AE", copy.GetComponent<Recorder>().log);
    }
}
