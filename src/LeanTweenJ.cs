/*
 * Wraps four LeanTween calls so a caller can move an object along its local x or y axis, or rotate
 * it about x or y, to a target value over a number of seconds with a chosen ease, all in one call.
 */
using UnityEngine;

/// <summary>
/// Shorthands for the LeanTween moves the screens use, each with its ease.
/// </summary>
public class LeanTweenJ
{
    public static void Move_local_x(GameObject obj, float to, float seconds, LeanTweenType type)
    {
        // The ease is set on the tween that was just started. Nothing is returned, so callers
        // cannot add other options to it.
        LeanTween.moveLocalX(obj, to, seconds).setEase(type);
    }

    public static void Move_local_y(GameObject obj, float to, float seconds, LeanTweenType type)
    {
        LeanTween.moveLocalY(obj, to, seconds).setEase(type);
    }

    public static void Rotate_x(GameObject obj, float to, float seconds, LeanTweenType type)
    {
        LeanTween.rotateX(obj, to, seconds).setEase(type);
    }

    public static void Rotate_y(GameObject obj, float to, float seconds, LeanTweenType type)
    {
        LeanTween.rotateY(obj, to, seconds).setEase(type);
    }
}
