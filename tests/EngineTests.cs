using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// What the game's code needs from the engine stand-in: Unity's message order, coroutines on simulated
// time, Instantiate's copies and raycasts from the main camera.
[Collection("Engine")]
public class EngineTests
{
    private class Probe : MonoBehaviour
    {
        public List<string> Log = new List<string>();
        [SerializeField] private GameObject m_Inner;
        public bool Go;

        public GameObject Inner { get { return m_Inner; } set { m_Inner = value; } }

        void Awake() { Log.Add("Awake"); }
        void OnEnable() { Log.Add("OnEnable"); }
        void Start() { Log.Add("Start"); }
        void Update() { Log.Add("Update"); }
        void LateUpdate() { Log.Add("LateUpdate"); }
        void OnDisable() { Log.Add("OnDisable"); }
        void OnDestroy() { Log.Add("OnDestroy"); }

        public IEnumerator Run()
        {
            Log.Add("begin");
            yield return new WaitForSeconds(0.5f);
            Log.Add("waited");
            yield return new WaitUntil(() => Go);
            Log.Add("done");
        }
    }

    [Fact]
    public void MessagesRunInUnityOrderAndDestroyWaitsForTheFrameEnd()
    {
        Engine.Reset();
        GameObject root = new GameObject("root");
        root.SetActive(false);
        GameObject child = new GameObject("child");
        child.transform.SetParent(root.transform);
        Probe probe = child.AddComponent<Probe>();
        Assert.Empty(probe.Log);

        root.SetActive(true);
        Assert.Equal(new[] { "Awake", "OnEnable" }, probe.Log);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "Update", "LateUpdate" }, probe.Log);

        probe.Log.Clear();
        Object.Destroy(root);
        Assert.True(probe != null);
        Engine.Frame();
        Assert.Equal(new[] { "Update", "LateUpdate", "OnDisable", "OnDestroy" }, probe.Log);
        Assert.True(probe == null && root == null);
    }

    [Fact]
    public void CoroutineWaitsSimulatedSecondsThenAConditionAndStopsWithItsObject()
    {
        Engine.Reset();
        Probe probe = new GameObject("p").AddComponent<Probe>();
        probe.StartCoroutine(probe.Run());
        Assert.Contains("begin", probe.Log);

        Engine.Run(0.45f);
        Assert.DoesNotContain("waited", probe.Log);
        Engine.Run(0.1f);
        Assert.Contains("waited", probe.Log);
        Engine.Frame();
        probe.Go = true;
        Engine.Frame();
        Assert.Contains("done", probe.Log);

        probe.Log.Clear();
        probe.Go = false;
        probe.StartCoroutine(probe.Run());
        probe.gameObject.SetActive(false);
        probe.gameObject.SetActive(true);
        Engine.Run(1f);
        Assert.DoesNotContain("waited", probe.Log);
    }

    [Fact]
    public void InstantiateCopiesTheHierarchyAndPointsInnerReferencesIntoTheCopy()
    {
        Engine.Reset();
        GameObject prefab = new GameObject("Unit");
        prefab.SetActive(false);
        GameObject inner = new GameObject("Sprite");
        inner.transform.SetParent(prefab.transform);
        Probe probe = prefab.AddComponent<Probe>();
        probe.Inner = inner;
        Resources.Register("Prefab/Unit", prefab);

        GameObject copy = Object.Instantiate(Resources.Load("Prefab/Unit") as GameObject);
        Probe copied = copy.GetComponent<Probe>();
        Assert.NotSame(probe, copied);
        Assert.Same(copy.transform.GetChild(0).gameObject, copied.Inner);
        Assert.True(copy.activeSelf);
        Assert.Equal(new[] { "Awake", "OnEnable" }, copied.Log);
        Assert.Empty(probe.Log);
    }

    [Fact]
    public void RaycastFromTheMainCameraHitsTheBoxUnderAScreenPoint()
    {
        Engine.Reset();
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(0, 0, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographic = true;
        GameObject box = new GameObject("cell");
        box.transform.position = new Vector3(2, 3, 0);
        box.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        box.AddComponent<BoxCollider>();

        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(2.2f, 2.8f, 0));
        Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(screen), out RaycastHit hit));
        Assert.Same(box.transform, hit.transform);
        Assert.Equal(9.2f, hit.distance, 3);

        screen = Camera.main.WorldToScreenPoint(new Vector3(2.3f, 3, 0));
        Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(screen), out hit));
    }
}
