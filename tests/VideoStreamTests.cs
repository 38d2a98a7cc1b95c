// Video stream operators, camera models and calibration, mesh and rect helpers, and the TextMesh Pro examples,
// driven frame by frame on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Telletia.VideoStream;
using Telletia.VideoStream.Operators;
using TMPro;
using TMPro.Examples;
using UniRx;
using UnityEngine;
using Xunit;

/// <summary>
/// The constructor clears the canned AndroidJavaObject answers, keyed by method name, so an answer
/// set by one test does not reach the next.
/// </summary>
public class VideoStreamTests
{
    public VideoStreamTests()
    {
        FrameLoop.Reset();
        AndroidJavaObject.Answers.Clear();
    }

    /// <summary>
    /// A 4×2 texture whose eight pixels are one opaque grey, so frames differ by shade and pixel
    /// comparisons can tell copies apart.
    /// </summary>
    static Texture2D Frame(byte shade)
    {
        var t = new Texture2D(4, 2);
        t.SetPixels32(Enumerable.Repeat(new Color32(shade, shade, shade, 255), 8).ToArray());
        return t;
    }

    [Fact]
    public void CameraModelsProjectThroughCalibratedPinhole()
    {
        // Calibration: a 60° camera shown with a 1.2 vertical stretch (the sign dropped) is a 50° view.
        AndroidJavaObject.Answers["getVerticalViewAngle"] = 60f;
        var res = new Vector2(1280, 720);
        var ratios = new Vector2(-1f, -1.2f);
        // With the 60° answer and a 1.2 stretch, the calibrated vertical view is 50°, as the next
        // assertion reads back.
        Intrinsic intr = Calibration.AutoCalibrate(res, ratios, 0);
        Assert.Equal(50f, CameraUtils.Focal2Fov(intr.focalLength.y, res.y), 3);
        Assert.True(intr.principalPoint == new Vector2(640, 360));

        var pinhole = new GameObject("camera").AddComponent<RationalCamera>();
        var cam = pinhole.GetComponent<Camera>();
        // Positive ratios give the same vertical field of view, which is set on the camera so its
        // projection matches the calibration.
        cam.fieldOfView = Calibration.GetVerticalFov(res, new Vector2(1f, 1.2f), 0);
        cam.aspect = res.x / res.y;
        // SetCenter shifts the principal point. Apply writes that shift into the projection's m02
        // and m12 with opposite signs, as the next comparison shows.
        pinhole.SetCenter(0.1f, -0.2f);
        pinhole.Apply();
        Matrix4x4 p = cam.projectionMatrix;

        // Matrix4x4Utils builds the same projection, less the principal point, and reads it back.
        Matrix4x4 q = Matrix4x4Utils.Perspective(cam.fieldOfView, cam.aspect, cam.nearClipPlane, cam.farClipPlane);
        q.m02 = -0.1f;
        q.m12 = 0.2f;
        // i % 4 is the row and i / 4 the column, so all 16 entries are compared column by column
        // to three decimals.
        for (int i = 0; i < 16; i++) Assert.Equal(q[i % 4, i / 4], p[i % 4, i / 4], 3);
        Matrix4x4Utils.GetProjParams(p, out float fov, out float aspect, out float near, out float far);
        Assert.Equal(50f, fov, 3);
        Assert.Equal(res.x / res.y, aspect, 4);
        Assert.Equal(cam.nearClipPlane, near, 3);
        // Far is compared to whole units only, because reading it back from the matrix loses more
        // precision than near.
        Assert.Equal(cam.farClipPlane, far, 0);
        // The scale of a rotated, unevenly scaled transform comes back from its matrix.
        Assert.True((Matrix4x4.TRS(Vector3.one, Quaternion.Euler(0, 0, 90), new Vector3(2, 3, 4)).GetScale() - new Vector3(2, 3, 4)).magnitude < 1e-4f);

        // A point projected to pixels by the camera comes back through the calibrated focal and the shifted centre.
        var point = new Vector3(1.5f, -0.75f, -10f);
        // The camera looks down −z, so w = 10 for z = −10.
        float w = -point.z;
        // Clip x and y are divided by w and mapped from [−1, 1] to pixels. m02·z adds +1 to clip
        // x, which is +0.1 once divided by w.
        var pixel = new Vector2(((p.m00 * point.x + p.m02 * point.z) / w + 1f) / 2f * res.x,
                                ((p.m11 * point.y + p.m12 * point.z) / w + 1f) / 2f * res.y);
        // The shifted centre is (1.1/2·1280, 0.8/2·720) = (704, 288).
        var centre = new Vector2((1f + 0.1f) / 2f * res.x, (1f - 0.2f) / 2f * res.y);
        // The pinhole inverse: the pixel offset from the centre, times depth, divided by the
        // calibrated focal length.
        var back = new Vector3((pixel.x - centre.x) * w / intr.focalLength.x, (pixel.y - centre.y) * w / intr.focalLength.y, point.z);
        Assert.True((back - point).magnitude < 1e-3f, back.ToString());

        // Disabled, the camera gets its own projection back.
        pinhole.enabled = false;
        // Once the component is disabled, the camera's own projection has no principal-point
        // shift.
        Assert.Equal(0f, cam.projectionMatrix.m02, 5);
    }

    [Fact]
    public void CalibrationFailsToNegativeFovWhenTheCameraCannotBeRead()
    {
        AndroidJavaObject.Answers["getParameters"] = null;
        // With no parameters the result is −1 divided by the 1.2 vertical ratio, about −0.8333.
        Assert.Equal(-1f / 1.2f, Calibration.GetVerticalFov(new Vector2(1280, 720), new Vector2(1f, 1.2f), 0), 4);
    }

    [Fact]
    public void OperatorsPassEachFrame()
    {
        // The Subject pushes each frame synchronously, so every list fills during the OnNext loop
        // without running any frames.
        var source = new Subject<StreamedImage>();
        var copies = new List<StreamedImage>();
        var clones = new List<StreamedImage>();
        var blits = new List<StreamedImage>();
        var target = new RenderTexture(4, 2, 0);
        new CopyVideoStreamObservable(source).Subscribe(copies.Add);
        new CloneVideoStreamObservable(source).Subscribe(clones.Add);
        source.BlitTo(target, new Material(Shader.Find("Hidden/TransformShader"))).Subscribe(blits.Add);

        var frames = new[] { Frame(10), Frame(20), Frame(30) };
        foreach (var f in frames) source.OnNext(new StreamedImage(f, new Vector2(-1, 1), new Vector2(1, 0), true));

        // Copy passes on the same texture objects.
        Assert.Equal(frames, copies.Select(s => s.Texture));
        Assert.Equal(3, clones.Count);
        for (int i = 0; i < 3; i++)
        {
            var clone = (Texture2D)clones[i].Texture;
            Assert.NotSame(frames[i], clone);
            Assert.Equal(frames[i].GetPixels32(), clone.GetPixels32());
            // Clone makes a new Texture2D with equal pixels and keeps the portrait flag and scale.
            Assert.True(clones[i].IsPortrait && clones[i].Scale == new Vector2(-1, 1));
        }
        Assert.Equal(3, blits.Count);
        // Blit emits the one target texture for every frame it receives.
        Assert.All(blits, s => Assert.Same(target, s.Texture));
        // Cropping one column from a 4-pixel width leaves 3/4, so the x scale is 0.75.
        Assert.Equal(new Vector2(0.75f, 1), new StreamedImage(frames[0]).Crop(new RectOffset { left = 1 }).Scale);
    }

    [Fact]
    public void DelayShowsTheCameraTargetOfBufferMinusOneFramesBefore()
    {
        var cam = new GameObject("camera").AddComponent<Camera>();
        var delay = new DelayVideoStreamObservable(cam, ScaleMode.ScaleAndCrop, null, 3);
        var shown = new List<Texture>();
        delay.Subscribe(s => shown.Add(s.Texture));
        // Nothing is emitted before an image arrives.
        Game.Frames(2);
        Assert.Empty(shown);

        // The first image switches the camera on.
        delay.OnNext(new StreamedImage(Frame(1)));
        Assert.True(cam.enabled);
        var targets = new List<RenderTexture>();
        for (int i = 0; i < 6; i++)
        {
            Game.Frames(1);
            targets.Add(cam.targetTexture);
        }
        // Over six frames the camera cycles through three distinct render targets, one per buffer
        // slot.
        Assert.Equal(3, targets.Distinct().Count());
        Assert.Equal(6, shown.Count);
        // From the third frame on, each shown texture is the target the camera had two frames
        // earlier, that is, buffer minus one.
        for (int i = 2; i < 6; i++) Assert.Same(targets[i - 2], shown[i]);

        // With a buffer of one, the one target is shown each frame.
        var single = new DelayVideoStreamObservable(cam, ScaleMode.ScaleAndCrop, null, 1);
        var shownSingle = new List<Texture>();
        single.Subscribe(s => shownSingle.Add(s.Texture));
        single.OnNext(new StreamedImage(Frame(1)));
        Game.Frames(2);
        // One emission per frame, each showing the single target.
        Assert.Equal(2, shownSingle.Count);
        Assert.All(shownSingle, t => Assert.Same(cam.targetTexture, t));
    }

    [Fact]
    public void ReverseNormalsTurnsTheMeshInsideOut()
    {
        var go = new GameObject("mesh");
        var filter = go.AddComponent<MeshFilter>();
        var collider = go.AddComponent<MeshCollider>();
        filter.mesh = new Mesh
        {
            vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.one },
            normals = Enumerable.Repeat(Vector3.forward, 4).ToArray(),
            triangles = new[] { 0, 1, 2, 2, 1, 3 },
        };
        // The mesh is a quad of two triangles, with every normal facing forward.
        go.AddComponent<ReverseNormals>();
        Game.Frames(1);

        Assert.All(filter.mesh.normals, n => Assert.True(n == -Vector3.forward));
        // Swapping the first two indices of each triangle reverses its winding: (0,1,2) becomes
        // (1,0,2) and (2,1,3) becomes (1,2,3).
        Assert.Equal(new[] { 1, 0, 2, 1, 2, 3 }, filter.mesh.triangles);
        // The collider is given the same reversed mesh.
        Assert.Same(filter.mesh, collider.sharedMesh);
    }

    [Fact]
    public void AlignWithRectTransformSitsOnTheRectTopEdge()
    {
        var rect = (RectTransform)new GameObject("rect", typeof(RectTransform)).transform;
        rect.sizeDelta = new Vector2(100, 40);
        rect.position = new Vector3(10, 20, 5);
        var align = new GameObject("aligned").AddComponent<AlignWithRectTransform>();
        // The reference field is private, so it is set through reflection before the first frame.
        typeof(AlignWithRectTransform).GetField("reference", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(align, rect);
        Game.Frames(1);
        // The rect is 40 tall, so its top edge is at 20 + 40/2 = 40. x and z follow the rect's
        // position.
        Assert.True(align.transform.position == new Vector3(10, 40, 5), align.transform.position.ToString());

        rect.position = new Vector3(-30, 0, 0);
        Game.Frames(1);
        // After the rect moves, the aligned object follows on the next frame: y = 0 + 20.
        Assert.True(align.transform.position == new Vector3(-30, 20, 0), align.transform.position.ToString());
    }

    [Fact]
    public void Benchmark03SpawnsTheRequestedTexts()
    {
        var bench = new GameObject("bench").AddComponent<Benchmark03>();
        // Set before the first frame, when the component spawns that many texts.
        bench.NumberOfNPC = 5;
        Game.Frames(1);
        var texts = UnityEngine.Object.FindObjectsOfType<TextMeshPro>();
        Assert.Equal(5, texts.Length);
        Assert.All(texts, t => Assert.True(t.text == "@" && t.fontSize == 96 && t.alignment == TextAlignmentOptions.Center));
    }

    [Fact]
    public void VertexShakeBMovesTheTextVerticesEachPass()
    {
        var go = new GameObject("text");
        var text = go.AddComponent<TextMeshPro>();
        text.text = "Hi\nyou";
        go.AddComponent<VertexShakeB>();
        Game.Frames(1);
        var info = text.textInfo;
        // The newline gives two lines of text.
        Assert.Equal(2, info.lineCount);
        var mesh = info.meshInfo[0].mesh;
        // A copy of the laid-out vertices, taken before any shake frames.
        var laidOut = info.meshInfo[0].vertices.ToArray();
        var seen = new List<Vector3[]>();
        for (int i = 0; i < 4; i++)
        {
            seen.Add(mesh.vertices.ToArray());
            // Four frames pass between samples, and each sample must differ from the layout and
            // from the sample before it.
            Game.Frames(4);
        }
        Assert.All(seen, v => Assert.NotEqual(laidOut, v));
        for (int i = 1; i < seen.Count; i++) Assert.NotEqual(seen[i - 1], seen[i]);
        // The laid-out positions are kept, so the shake does not drift.
        Assert.Equal(laidOut, info.meshInfo[0].vertices);
    }
}
