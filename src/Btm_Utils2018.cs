using UnityEngine;

public class Btm_Utils2018
{
    // The player's toast; with no Android device here, it goes to the log.
    public static void jarToast(string message, bool debugOnly = false, bool longToast = false)
    {
        Debug.Log("Toast: " + message);
    }
}
