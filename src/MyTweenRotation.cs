/*
 * Rotates by lerping Euler angles instead of quaternions, so a tween can cover a full 360-degree
 * turn.
 */
using UnityEngine;


/// <summary>
/// Tween the object's rotation.
/// </summary>
[AddComponentMenu("NGUI/Tween/360Rotation")]
public class MyTweenRotation : TweenRotation
{
    protected override void OnUpdate(float factor, bool isFinished)
    {
        cachedTransform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}
