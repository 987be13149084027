// Stands in for the vibration plugin, a device feature: it logs the vibration.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Debug.Log("Vibrate " + milliseconds + " ms");
}
