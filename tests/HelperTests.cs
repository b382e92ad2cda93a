/*
 * Checks the game's helper classes on their own: money and XP formatting, renderer bounds, spawned
 * audio sources, a collider-to-bounds cache, sample point patches, the alpha raycaster set-up and
 * axis reading. Unlike the scene tests it does not derive from GameTest, so it resets the engine
 * itself and builds every object by hand instead of loading a scene.
 */
using FluffyUnderware.Curvy.Generator;
using IxdaRen.SwiftShadows;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Job 20: the helpers, reached the way their callers reach them.
public class HelperTests
{
    public HelperTests()
    {
        // EngineHost is reached through statics, so each test starts from a reset engine;
        // otherwise objects made by earlier tests would still turn up in searches such as
        // FindObjectOfType.
        EngineHost.Reset();
    }

    [Fact]
    public void MoneyAndXpRules()
    {
        // Zero is formatted with a leading space and a comma separator, and the plain number
        // helper gives the same digits without the space. 1234567.5 rounds up to 1,234,568, and
        // the flag switches to two decimals with a point.
        Assert.Equal(" 0,00", TsTools.MoneyStr(0));
        Assert.Equal("1,234,568", TsTools.MoneyStr(1234567.5f));
        Assert.Equal("12.50", TsTools.MoneyStr(12.5f, true));
        Assert.Equal("0,00", TsTools.NumberStr(0));
        // XP needed rises from 1000 at level 1 to 1400 at level 3.
        Assert.Equal(1000, TsTools.XpToLevelUp(1));
        Assert.Equal(1400, TsTools.XpToLevelUp(3));
    }

    [Fact]
    public void BoundsCenterSkipsTrailsAndStartsFromTheFirstRenderer()
    {
        var root = new GameObject("Truck");
        Child(root, "A", new Vector3(10, 0, 0)).AddComponent<MeshRenderer>();
        Child(root, "B", new Vector3(20, 0, 0)).AddComponent<MeshRenderer>();
        Child(root, "Trail", new Vector3(500, 0, 0)).AddComponent<TrailRenderer>();

        // The trail at x 500 is left out, so the centre is the middle of A and B, which is 15. If
        // the bounds began at the origin instead of at the first renderer, the box would run from
        // 0 to 20 and the centre would be 10. With no renderers the result is the zero vector.
        Assert.Equal(new Vector3(15, 0, 0), RCC_GetBounds.GetBoundsCenter(root.transform));
        Assert.Equal(Vector3.zero, RCC_GetBounds.GetBoundsCenter(new GameObject("Empty").transform));
    }

    [Fact]
    public void NewAudioSourceIsGroupedAndDestroyedAfterItsClip()
    {
        var car = new GameObject("Car");
        AudioClip clip = AudioClip.Create("horn", 44100, 1, 44100, false);

        // The clip lasts one second (44100 samples at 44100 Hz). The horn is started and marked to
        // go after its clip, while the engine source has no clip and is kept.
        AudioSource flat = RCC_CreateAudioSource.NewAudioSource(car, "Horn", 0, 0, 0.5f, clip, false, true, true);
        AudioSource spatial = RCC_CreateAudioSource.NewAudioSource(car, "Engine", 5, 50, 1, null, true, false, false);

        Assert.Equal(0f, flat.spatialBlend);
        Assert.True(flat.isPlaying);
        Assert.Equal(1f, spatial.spatialBlend);
        Assert.Equal(2, car.transform.Find("All Audio Sources").childCount);
        // Sixty frames are expected to pass the end of the one-second clip.
        EngineHost.Frame(60);
        Assert.Null(car.transform.Find("All Audio Sources/Horn"));
        Assert.NotNull(car.transform.Find("All Audio Sources/Engine"));
    }

    [Fact]
    public void RendererBoundsAreCachedPerCollider()
    {
        var cache = new ColliderToRendererBoundsCache();
        var box = new GameObject("Box");
        Collider withRenderer = box.AddComponent<BoxCollider>();
        box.AddComponent<MeshRenderer>();
        Collider bare = new GameObject("Bare").AddComponent<BoxCollider>();

        Assert.True(cache.GetRendererBoundsFromCollider(withRenderer, out Bounds first));
        // Moving the box after the first lookup must not change the bounds returned, because the
        // result is stored per collider until Clear.
        box.transform.position = new Vector3(9, 9, 9);
        Assert.True(cache.GetRendererBoundsFromCollider(withRenderer, out Bounds cached));
        Assert.Equal(first.center, cached.center);
        // A collider with no renderer on its object gives false.
        Assert.False(cache.GetRendererBoundsFromCollider(bare, out _));
        cache.Clear();
        cache.GetRendererBoundsFromCollider(withRenderer, out Bounds fresh);
        Assert.Equal(new Vector3(9, 9, 9), fresh.center);
    }

    [Fact]
    public void SamplePointsPatchEndNeverMakesANegativeCount()
    {
        // Count is End minus the start given to the constructor, 10 - 4 = 6, with two triangles
        // per point. An End of 2, before the start, gives 0 instead of -2.
        var patch = new SamplePointsPatch(4) { End = 10 };
        Assert.Equal(6, patch.Count);
        Assert.Equal(12, patch.TriangleCount);
        patch.End = 2;
        Assert.Equal(0, patch.Count);
    }

    [Fact]
    public void AlphaCheckAddsASelectiveRaycasterToTheCanvasOnce()
    {
        // With no Canvas in the scene, AlphaCheck adds nothing. Once a Canvas exists, AlphaChecks
        // that are not parented under it still find it, and the two of them share one raycaster.
        new GameObject("NoCanvas").AddComponent<AlphaCheck>();
        Assert.Null(Object.FindObjectOfType<AlphaRaycaster>());

        var canvas = new GameObject("Canvas").AddComponent<Canvas>();
        new GameObject("Icon").AddComponent<AlphaCheck>();
        new GameObject("Icon2").AddComponent<AlphaCheck>();

        Assert.True(canvas.GetComponent<AlphaRaycaster>().SelectiveMode);
        Assert.Single(Object.FindObjectsOfType<AlphaRaycaster>());
    }

    [Fact]
    public void CameraModeReadsOnlyNamedAxes()
    {
        EngineHost.SetAxis("Mouse X", 0.5f);
        Assert.Equal(0.5f, CameraMode.GetInputForAxis("Mouse X"));
        // Empty and null axis names give 0 even though an axis is set.
        Assert.Equal(0f, CameraMode.GetInputForAxis(string.Empty));
        Assert.Equal(0f, CameraMode.GetInputForAxis(null));
    }

    static GameObject Child(GameObject parent, string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.position = position;
        return go;
    }
}
