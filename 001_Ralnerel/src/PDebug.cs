/*
 * Sends log messages to Unity's console only when the service client flags the user as a test
 * user; LeafinLog and TalrerenLog go through the same check.
 */
using UnityEngine;

public static class PDebug
{
    public static void Log(object pMessage)
    {
        if (OBBEVOServiceClient.isTestUser)
        {
            Debug.Log(pMessage);
        }
    }

    public static void LeafinLog(object pMessage)
    {
        Log(pMessage);
    }

    public static void TalrerenLog(object pMessage)
    {
        Log(pMessage);
    }

    public static void LogError(object pMessage)
    {
    }
}
