// Stand-in for LeanTween (the tween library): no registry here serves it. No tween is ever
// started here, so a cancel only logs the request. Own code written from its caller.
using UnityEngine;

public static class LeanTween
{
    public static void cancel(GameObject gameObject, int uniqueId)
    {
        MonoBehaviour.print($"LeanTween.cancel {gameObject.name} {uniqueId}");
    }
}
