/*
 * Defines a camera mode base class with empty virtual hooks, plus three modes that override Update
 * to place a camera transform relative to a target each frame, with z as the viewing distance.
 */
using UnityEngine;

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

    /// <summary>
    /// A null or empty axis name gives 0 without querying Input.
    /// </summary>
    public static float GetInputForAxis(string axisName){
        return !string.IsNullOrEmpty(axisName) ? Input.GetAxis(axisName) : 0f;
    }
}

public class FollowCameraMode : CameraMode{
    public float height = 4f;

    public override void Update(Transform self, Transform target, Vector3 targetOffset, float z){
        // Places the camera z units behind the target along its yaw only, lifted by height; with
        // yaw 0, height 4 and z 10 the offset is (0, 4, -10).
        self.position = target.position + Quaternion.Euler(0f, target.eulerAngles.y, 0f) * new Vector3(0f, height, -z);
        self.LookAt(target.position + targetOffset);
    }
}

public class OrbitCameraMode : CameraMode{
    public string horizontalAxis = "Mouse X";
    public string verticalAxis = "Mouse Y";
    public float speed = 5f;
    private float x;
    private float y;

    /// <summary>
    /// Starts the orbit from the camera's current yaw and pitch.
    /// </summary>
    public override void Initialize(Transform self){
        x = self.eulerAngles.y;
        y = self.eulerAngles.x;
    }

    /// <summary>
    /// Whenever the mode is enabled it snaps behind the target's yaw, at a pitch of 20 degrees.
    /// </summary>
    public override void OnEnable(Transform self, Transform target, Vector3 targetOffset){
        x = target.eulerAngles.y;
        y = 20f;
    }

    public override void Update(Transform self, Transform target, Vector3 targetOffset, float z){
        x += GetInputForAxis(horizontalAxis) * speed;
        // Pitch is kept between 5 and 80 degrees; a positive vertical input lowers it.
        y = Mathf.Clamp(y - GetInputForAxis(verticalAxis) * speed, 5f, 80f);
        self.rotation = Quaternion.Euler(y, x, 0f);
        // Moves back z units along the view direction from the aim point, target plus offset.
        self.position = target.position + targetOffset - self.rotation * Vector3.forward * z;
    }
}

public class InternalCameraMode : CameraMode{
    public override void Update(Transform self, Transform target, Vector3 targetOffset, float z){
        // The target must have a direct child named CameraPos, which is searched for again every
        // frame.
        Transform seat = target.Find("CameraPos");
        self.position = seat.position;
        self.rotation = seat.rotation;
    }
}
