/*
 * Stops the screen from dimming or sleeping once this object starts.
 */
using UnityEngine;

public class csDeviceConfigSet : MonoBehaviour
{
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
