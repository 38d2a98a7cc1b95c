// Stand-in for the Dive SDK's head-tracking components (OpenDiveSensor, DiveMouseLook).
using UnityEngine;

public partial class OpenDiveSensor : MonoBehaviour
{
    void Update()
    {
        transform.localRotation = Input.gyro.attitude;
    }
}

public partial class DiveMouseLook : MonoBehaviour
{
}
