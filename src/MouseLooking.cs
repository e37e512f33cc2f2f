using UnityEngine;

/// <summary>
/// Turns the player with the mouse. A recoil kick (Stun) settles back; while Noise is on (scoped) the
/// view sways unless Left Shift is held.
/// </summary>
public class MouseLooking : MonoBehaviour
{
    public float sensitivity = 5.0f;
    public float minimumPitch = -60.0f;
    public float maximumPitch = 60.0f;
    public float swayAngle = 1.0f;
    public float settleSpeed = 5.0f;
    public bool Noise;

    float yaw;
    float pitch;
    float stun;

    void Update()
    {
        yaw += Input.GetAxis("Mouse X") * sensitivity;
        pitch = Mathf.Clamp(pitch + Input.GetAxis("Mouse Y") * sensitivity, minimumPitch, maximumPitch);
        stun = Mathf.Lerp(stun, 0.0f, Time.deltaTime * settleSpeed);

        float sway = 0.0f;
        if (Noise && !Input.GetKey(KeyCode.LeftShift))
        {
            sway = Mathf.Sin(Time.time * 2.0f) * swayAngle;
        }

        Look(sway);
    }

    void Look(float sway)
    {
        transform.rotation = Quaternion.Euler(-(pitch + stun + sway), yaw + sway, 0.0f);
    }

    public void SetRotation(Quaternion rotation)
    {
        Vector3 angles = rotation.eulerAngles;
        yaw = angles.y;
        // Euler x runs 0..360 with positive looking down; pitch is positive looking up.
        pitch = angles.x > 180.0f ? 360.0f - angles.x : -angles.x;
        Look(0.0f);
    }

    public void Stun(int y)
    {
        stun += y;
    }
}
