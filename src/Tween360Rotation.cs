using UnityEngine;

/// <summary>
/// Tween the object's rotation.
/// </summary>

[AddComponentMenu("NGUI/Tween/360Rotation")]
public class Tween360Rotation : TweenRotation { 
    // Override function, assign cachedTransform.rotation directly
    // use Quaternion.Euler method
    protected override void OnUpdate (float factor, bool isFinished) { 
        // Interpolating the Euler angles straight lets angles past 360 turn fully instead of taking
        // the short way.
        cachedTransform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); 

    }
}
