/*
 * Calls each extension helper and compares the result: tag-to-rich-text formatting, clamping
 * points into a camera's view, rounding, absolute values, direction and angle on vectors, float
 * normalize, remap and truncate, world rect overlap, and starting and canceling coroutines and
 * tweens. The objects the tests create stay in the shared static scene list across tests, so the
 * camera test first removes any main camera left behind.
 */
using System.Collections;
using System.IO;
using NUnit.Framework;
using UnityEngine;

// The helpers of ExtensionMethods, from a caller.
public class ExtensionMethodsTests
{
    /// <summary>
    /// Compares the three components one by one, each within 1e-4. Vector2 arguments arrive through
    /// the implicit conversion with z set to 0.
    /// </summary>
    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.That(new[] { actual.x, actual.y, actual.z }, Is.EqualTo(new[] { expected.x, expected.y, expected.z }).Within(1e-4f));
    }

    /// <summary>
    /// The expected world rect at the end of RectsOverlapInTheWorld shows the rect centered on this
    /// position: a 2 by 2 rect scaled by (2, 3) at the origin spans x from -2 to 2 and y from -3 to
    /// 3.
    /// </summary>
    private static RectTransform Rect(float x, float y, float width, float height)
    {
        RectTransform rect = new GameObject("Rect").AddComponent<RectTransform>();
        rect.position = new Vector3(x, y, 0f);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    [Test]
    public void FormatTurnsTagsIntoRichText()
    {
        // [break] becomes two CRLF line breaks.
        Assert.That("[b]B[/b] [i]I[/i][break]x".Format(), Is.EqualTo("<b>B</b> <i>I</i>\r\n\r\nx"));
        Assert.That("[header]H[/header]".Format(20), Is.EqualTo("<b><size=20>H</size></b>"));
        // The first size goes to the header and the second to the title.
        Assert.That("[header]H[/header][title]T[/title]".Format(20, 30), Is.EqualTo("<b><size=20>H</size></b><size=30>T</size>"));
    }

    [Test]
    public void ClampOnCameraBoundsKeepsPointsInView()
    {
        // Camera.main returns the first tagged camera in the shared scene, so every one left by
        // earlier tests must be gone before this test's camera counts.
        while (Camera.main != null)
        {
            Object.Destroy(Camera.main.gameObject);
        }
        GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
        main.AddComponent<Camera>().aspect = 2f;
        main.transform.position = new Vector3(0f, 0f, -10f);
        Camera other = new GameObject("Other").AddComponent<Camera>();
        other.transform.position = new Vector3(100f, 0f, -10f);

        // La vista principal va de -10 a 10 en x y de -5 a 5 en y.
        AssertNear(new Vector3(9f, 0f, 0f), new Vector3(20f, 0f, 0f).ClampOnCameraBounds());
        AssertNear(new Vector3(1f, 2f, 0f), new Vector3(1f, 2f, 0f).ClampOnCameraBounds());
        // With no main camera involved, the other camera's y range of -5 to 5 clamps -20 to -4,
        // which is viewport y 0.1.
        AssertNear(new Vector3(100f, -4f, 0f), new Vector3(100f, -20f, 0f).ClampOnCameraBounds(other));
        // A margin of (0.25, 0.25) clamps x to viewport 0.25, which is -10 + 0.25 × 20 = -5, and y
        // to viewport 0.75, which is -5 + 0.75 × 10 = 2.5.
        AssertNear(new Vector3(-5f, 2.5f, 0f), new Vector3(-20f, 20f, 0f).ClampOnCameraBounds(new Vector2(0.25f, 0.25f)));
    }

    [Test]
    public void VectorHelpers()
    {
        // An axis passed as false keeps its value unchanged.
        AssertNear(new Vector3(1f, -3f, 3.4f), new Vector3(1.4f, -2.6f, 3.4f).Round(z: false));
        AssertNear(new Vector3(1f, -2f, 3f), new Vector3(-1f, -2f, -3f).Abs(y: false));
        AssertNear(new Vector2(2f, -0.4f), new Vector2(1.6f, -0.4f).Round(y: false));
        AssertNear(new Vector2(-1f, 2f), new Vector2(-1f, -2f).Abs(x: false));
        // From (1, 1) to (4, 5) the offset is (3, 4), with length 5, giving (0.6, 0.8).
        AssertNear(new Vector2(0.6f, 0.8f), new Vector2(1f, 1f).GetDirection(new Vector2(4f, 5f)));
        Assert.That(new Vector2(-1f, 0f).GetAngle(), Is.EqualTo(180f).Within(1e-4f));
    }

    [Test]
    public void FloatHelpers()
    {
        Assert.That(5f.Normalize(0f, 10f), Is.EqualTo(0.5f));
        Assert.That(5f.Remap(0f, 10f, 100f, 200f), Is.EqualTo(150f));
        // With no argument, one decimal is kept, and the rest is cut off rather than rounded.
        Assert.That(3.14159f.Truncate(), Is.EqualTo(3.1f));
        Assert.That(3.14159f.Truncate(3), Is.EqualTo(3.141f));
    }

    [Test]
    public void RectsOverlapInTheWorld()
    {
        RectTransform a = Rect(0f, 0f, 2f, 2f);
        Assert.That(a.Overlaps(Rect(1.5f, 0f, 2f, 2f)), Is.True);
        Assert.That(a.Overlaps(Rect(5f, 0f, 2f, 2f)), Is.False);
        RectTransform inverse = Rect(1.5f, 0f, -2f, -2f);
        Assert.That(a.Overlaps(inverse, false), Is.False);
        Assert.That(a.Overlaps(inverse, true), Is.True);
        a.localScale = new Vector3(2f, 3f, 1f);
        Assert.That(a.WorldRect(), Is.EqualTo(new Rect(-2f, -3f, 4f, 6f)));
    }

    [Test]
    public void CoroutineStartsAndCancels()
    {
        int steps = 0;
        IEnumerator Count()
        {
            while (true)
            {
                steps++;
                yield return null;
            }
        }
        MonoBehaviour mono = new GameObject("Mono").AddComponent<Part>();
        Coroutine coroutine = Count().Start(mono);
        // StartCoroutine runs the first step at once, and each Frame.Run after that adds one more
        // step.
        Assert.That(steps, Is.EqualTo(1));
        Frame.Run();
        Assert.That(steps, Is.EqualTo(2));
        // Cancel returns null, and no later frame advances the coroutine.
        Assert.That(coroutine.Cancel(mono), Is.Null);
        Frame.Run();
        Assert.That(steps, Is.EqualTo(2));
        Assert.That(((Coroutine)null).Cancel(mono), Is.Null);
    }

    [Test]
    public void CancelLeanTweenReachesLeanTweenOnlyWithAValue()
    {
        MonoBehaviour mono = new GameObject("Tweened").AddComponent<Part>();
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        // The LeanTween calls print to the console, so the output is captured here and restored in
        // finally for the tests that follow.
        System.Console.SetOut(log);
        try
        {
            Assert.That(((int?)null).CancelLeanTween(mono), Is.Null);
            // A null id never reaches LeanTween, so nothing is logged.
            Assert.That(log.ToString(), Is.Empty);
            Assert.That(((int?)3).CancelLeanTween(mono), Is.Null);
            // The GameObject overload reaches LeanTween with that object's name as well.
            Assert.That(((int?)5).CancelLeanTween(mono.gameObject), Is.Null);
            Assert.That(log.ToString(), Does.Contain("Tweened 3").And.Contain("Tweened 5"));
        }
        finally
        {
            System.Console.SetOut(console);
        }
    }

    [Test]
    public void TryGetComponentCarefully()
    {
        // A null object gives null rather than false.
        Assert.That(((GameObject)null).TryGetComponentCarefully(out Part none), Is.Null);
        GameObject go = new GameObject("Careful");
        Part part = go.AddComponent<Part>();
        Assert.That(go.TryGetComponentCarefully(out Part found), Is.True);
        Assert.That(found, Is.SameAs(part));
        Assert.That(go.TryGetComponentCarefully(out Camera camera), Is.False);
        Assert.That(camera, Is.Null);
    }
}
