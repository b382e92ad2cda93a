using UnityEngine;

/// <summary>
/// Base for camera modes. Every hook is empty, so subclasses override only what they need.
/// </summary>
public class CameraMode{
    public virtual void Initialize(Transform self){
    }
    
    public virtual void OnEnable(Transform self, Transform target, Vector3 targetOffset){

    }

    public virtual void Reset(Transform self, Transform target, Vector3 targetOffset){

    }
    
    public virtual void Update(Transform self, Transform target, Vector3 targetOffset, float z){

    }

    public virtual void OnDisable(Transform self, Transform target, Vector3 targetOffset){

    }

    public static float GetInputForAxis(string axisName){
        // A null or empty axis name yields zero without calling Input.GetAxis.
        return !string.IsNullOrEmpty(axisName) ? Input.GetAxis(axisName) : 0f;
    }
}
