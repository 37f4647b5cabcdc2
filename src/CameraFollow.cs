// camera follow

using UnityEngine;

/// <summary>
/// Camera follow.
/// Handle camera movements and zoom
/// </summary>
public class CameraFollow : MonoBehaviour {
    /// <summary>
    /// Camera follow type.
    /// </summary>
    public enum CameraFollowType
    {
        lerp,
        linear,
        LENGHT
    }

    /// <summary>
    /// Camera follow target.
    /// Movement target
    /// </summary>
    public enum CameraFollowTarget
    {
        player,
        circle,
        LENGHT
    }

    private static CameraFollow instance;
    public CameraFollowType cameraFollowType;
    public CameraFollowTarget cameraFollowTarget;
    public Transform target;
    public float speed;

    private bool isInit;
    private Camera cam;
    private bool updatePositions;
    private Transform trans;
    public Vector3 delta;
    private Vector3 targetEuler = Vector3.zero;
    public Vector3 defaultPosition;
    public Vector3 fromPosition;
    public Vector3 targetPosition;
    private float targetCameraSize = 20.0f;
    private float linearStep;
    private bool updateRotation;
    private bool updateCameraSize;
    private bool enableState;

    private float startTime;
    private float deltaTime;

    public static CameraFollow Instance{
        get{
            if(instance == null){
                instance = FindObjectOfType(typeof(CameraFollow)) as CameraFollow;
            }
            return instance;
        }
    }

    void Awake () {
        trans = transform;
        cam = Camera.main;
        defaultPosition = trans.position;
        // The component starts disabled, so LateUpdate does nothing until EnableFollow or
        // SwitchCameraSize turns it on.
        enabled = false;
    }

    void Start(){
        startTime = Time.realtimeSinceStartup;
        isInit = true;
    }

    /// <summary>
    /// Update position, zoom, etc.
    /// </summary>
    void LateUpdate () {
        if(isInit){
            if(updateCameraSize){
                // A frame-rate based lerp moves a share of the remaining gap each frame, so the
                // size is snapped once it is within 0.025.
                cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, targetCameraSize, Time.smoothDeltaTime * 5.0f);
                if(Mathf.Abs(cam.orthographicSize - targetCameraSize) < 0.025f){
                    updateCameraSize = false;
                    cam.orthographicSize = targetCameraSize;
                    // Restores the enabled state saved by SwitchCameraSize (or set by EnableFollow
                    // since), so a zoom alone does not leave the camera following.
                    enabled = enableState;
                }
            }
            if(updatePositions){
                // The target is read every frame, so a moving target is tracked; target must be
                // set before following is enabled.
                targetPosition = target.position + delta;
                if(cameraFollowType == CameraFollowType.lerp){
                    trans.position = Vector3.Lerp(trans.position, targetPosition, Time.smoothDeltaTime * speed);
                }else if(linearStep < 1.0f){
                    // In linear mode the step grows by speed times 0.015 each frame, not each
                    // second; with speed 5 the move takes about 14 frames. It can pass 1, and
                    // Vector3.Lerp clamps it there.
                    linearStep += speed * 0.015f;
                    trans.position = Vector3.Lerp(fromPosition, targetPosition, linearStep);
                }
            }
            if(updateRotation){
                trans.rotation = Quaternion.Lerp(trans.rotation, Quaternion.Euler(targetEuler), Time.smoothDeltaTime * 4);
                // Euler angles come back in the 0 to 360 range, so a target of -45 is never within
                // 0.05 of the returned 315 and the rotation keeps updating.
                if(Vector3.Distance(trans.rotation.eulerAngles, targetEuler) < 0.05f){
                    updateRotation = false;
                }
            }
        }
    }

    /// <summary>
    /// Enables the follow.
    /// </summary>
    public void EnableFollow(bool setDefaultPos){
        if(setDefaultPos){
            targetPosition = defaultPosition;
            targetEuler = Vector3.zero;
            trans.position = defaultPosition;
            trans.rotation = Quaternion.Euler(targetEuler);
        }
        enabled = true;
        enableState = true;
        updatePositions = true;
    }

    /// <summary>
    /// Disables the follow.
    /// </summary>
    public void DisableFollow(bool setDefaultPos){
        updatePositions = false;
        enabled = false;
        updateRotation = false;
        if(setDefaultPos){
            targetPosition = defaultPosition;
            targetEuler = Vector3.zero;
            trans.position = defaultPosition;
            trans.rotation = Quaternion.Euler(targetEuler);
        }
    }

    /// <summary>
    /// Sets the target.
    /// </summary>
    public void SetTarget(Transform newTarget){
        linearStep = 0.0f;
        // Linear mode interpolates from the position at the moment of the switch, so the step is
        // reset to start a new path.
        fromPosition = trans.position;
        target = newTarget;
        targetPosition = target.position + delta;
    }

    /// <summary>
    /// Switchs the angle.
    /// </summary>
    public void SwitchAngle(){
        // Each call turns the target by 45 degrees either way, adding to earlier turns.
        targetEuler.z += Random.Range(0, 2) > 0 ? 45.0f : -45.0f;
        updateRotation = true;
    }

    /// <summary>
    /// Gets the target rotation.
    /// </summary>
    /// <returns>The target rotation.</returns>
    public Vector3 GetTargetRotation(){
        return targetEuler;
    }
    
    /// <summary>
    /// Gets the target position.
    /// </summary>
    /// <returns>The target position.</returns>
    public Vector3 GetTargetPosition(){
        return targetPosition;
    }

    /// <summary>
    /// Switchs the size of the camera.
    /// </summary>
    /// <param name="size">Size.</param>
    public void SwitchCameraSize(float size){
        // to prevent change camera size by smooth values in low level device
        if(DeviceQuality.Instance.GetDeviceQulaityType() == DeviceQuality.DeviceQualityType.visualeffects || size == 20.0f){
            // The current state is saved so LateUpdate can restore it once the zoom ends.
            enableState = enabled;
            enabled = true;
            targetCameraSize = size;
            updateCameraSize = true;
        }else{
            cam.orthographicSize = size;
        }
    }
}
