/*
 * Orbits the camera around a target by rebuilding its position and rotation in every LateUpdate
 * from a yaw x, a pitch y, a pan offset and a distance. With two fingers down, a pinch changes the
 * distance. With one finger dragged, the view rotates unless the ray under the pointer hits an
 * object tagged Board or Al. Cam_event instead tweens these values, and the target when asked,
 * with touch handling off until MoveEnd clears isComputerUse.
 */
using UnityEngine;

/// <summary>
/// 카메라 이동스크립트
/// </summary>
public class CameraNav : MonoBehaviour
{
    public Transform target;

    private Vector3 mousePos;
    private float mousePos_dis;

    public float distance;
    /// <summary>
    /// Never assigned, so it stays 0 and pitch is clamped to 0 through 85 degrees.
    /// </summary>
    private int yMinLimit;
    private int yMaxLimit = 85;

    public float minDistance;
    public float maxDistance;

    public int xMinLimit = -360;
    public int xMaxLimit = 360;

    public float x = 0f;
    public float y = 0f;

    public float panPosX = 0f;
    public float panPosY = 0f;

    public float panSpeed;
    public float rotSpeed = 45f;

    bool isComputerUse;

    public bool isPossible = true;//카메라 이동 가능여부

    /// <summary>
    /// Seeding yaw and pitch from the current Euler angles keeps the first LateUpdate from snapping
    /// the camera to a new rotation.
    /// </summary>
    void Start()
    {
        x = transform.eulerAngles.y;
        y = transform.eulerAngles.x;

        distance = Vector3.Distance(this.gameObject.transform.position, target.position);
    }

    void LateUpdate()
    {
        if (!isPossible)//이벤트중일때 마우스로 카메라이동을 막음
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (!isComputerUse)
        {
            for (int i = 0; i < Input.touches.Length; i++)//멀티터치시 거리변경 방지
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    mousePos = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
                }
                if (Input.touchCount == 1)
                {
                    mousePos_dis = Vector3.Distance(mousePos, GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f)));
                }
            }
            if (Input.touchCount == 2)
            {
                Touch touchZero = Input.touches[0];
                Touch touchOne = Input.touches[1];

                float currentMagnitude = (touchOne.position - touchZero.position).magnitude;
                // Subtracting each deltaPosition gives where the fingers were last frame, so the
                // difference is this frame's change in their spread.
                float prevMagnitude = ((touchOne.position - touchOne.deltaPosition) - (touchZero.position - touchZero.deltaPosition)).magnitude;

                // Spreading the fingers from 200 to 220 pixels gives a difference of 20, so
                // distance drops by 2.
                float difference = currentMagnitude - prevMagnitude;

                distance -= difference * 0.1f;

                distance = Mathf.Clamp(distance, minDistance, maxDistance);
            }

            if (Input.touchCount == 1)
            {
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100.0f))
                {
                    // Returning here also skips the transform update below, so the camera holds
                    // its pose for this frame.
                    if (hit.transform.gameObject.tag == "Board" || hit.transform.tag == "Al")
                    {
                        return;
                    }
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // For example, an axis value of 2 at rotSpeed 45 over a 0.02 s frame turns the
                    // view by 1.8 degrees.
                    x += Input.GetAxis("Mouse X") * rotSpeed * Time.deltaTime;
                    y -= Input.GetAxis("Mouse Y") * rotSpeed * Time.deltaTime;
                }
            }
        }

        // For example, a pitch of 90 becomes 85, and a yaw of -370 wraps to -10.
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        x = ClampAngle(x, xMinLimit, xMaxLimit);

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        // With identity rotation, zero pan and distance 10, the camera sits at target.position
        // plus (0, 0, -10), looking along +z toward the target.
        Vector3 position = rotation * new Vector3(panPosX, panPosY, -distance) + target.position;

        transform.position = position;

        transform.rotation = rotation;
    }
    /// <summary>
    /// Each tween starts from the current value and writes back through an UpdateValue_ callback.
    /// LateUpdate still composes the transform every frame, because isComputerUse gates only the
    /// touch block.
    /// </summary>
    public void Cam_event(float new_dis, float rot_x, float rot_y, Vector3 movePos, bool isTargetChange, float pan_x, float pan_y, float time)
    {
        // Touch input stays off until MoveEnd runs when the tweens end.
        isComputerUse = true;

        // Only this tween and the target move call MoveEnd; they share the same time, so input
        // returns when both finish.
        LeanTween.value(this.gameObject, distance, new_dis, time).setOnUpdate(UpdateValue_Dis).setOnComplete(MoveEnd);
        LeanTween.value(this.gameObject, x, rot_x, time).setOnUpdate(UpdateValue_RotX);
        LeanTween.value(this.gameObject, y, rot_y, time).setOnUpdate(UpdateValue_RotY);
        LeanTween.value(this.gameObject, panPosX, pan_x, time).setOnUpdate(UpdateValue_PanX);
        LeanTween.value(this.gameObject, panPosY, pan_y, time).setOnUpdate(UpdateValue_PanY);
        if (isTargetChange)
        {
            LeanTween.move(target.gameObject, movePos, time).setOnComplete(MoveEnd);
        }
    }

    void MoveEnd()
    {
        isComputerUse = false;
    }

    public void UpdateValue_Dis(float newValue)
    {
        distance = newValue;
    }

    public void UpdateValue_RotX(float newValue)
    {
        x = newValue;
    }

    public void UpdateValue_RotY(float newValue)
    {
        y = newValue;
    }

    public void UpdateValue_PanX(float newValue)
    {
        panPosX = newValue;
    }

    public void UpdateValue_PanY(float newValue)
    {
        panPosY = newValue;
    }

    /// <summary>
    /// The angle wraps by at most one full turn and is then clamped to min and max.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
