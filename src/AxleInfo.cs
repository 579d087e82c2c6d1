using UnityEngine;

/// <summary>
/// One axle of the car: the two wheels that SimpleCarController checks for ground contact.
/// </summary>
[System.Serializable]
public class AxleInfo
{
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
}
