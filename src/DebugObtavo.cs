using UnityEngine;

/// <summary>
/// The project's debug log, written through Debug.Log.
/// </summary>
public static class DebugObtavo
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
