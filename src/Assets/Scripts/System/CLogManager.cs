/*
 * Passes any object through to Unity's Debug.Log for the console.
 */
using UnityEngine;

// 디버그 로그
public static class CLogManager
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
