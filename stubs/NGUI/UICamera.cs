// Stand-in for NGUI's UICamera: delivers touches to UI objects as messages (no raycasting here).
using System;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // Stand-in only: a click on `go`; true when an OnClick handler ran.
    public static bool Click(GameObject go)
    {
        return Send(go, "OnClick");
    }

    // Stand-in only: a drag by `delta` over `go`; true when an OnDrag handler ran.
    public static bool Drag(GameObject go, Vector2 delta)
    {
        return Send(go, "OnDrag", delta);
    }

    // Calls the method named `message` (private ones too) on each behaviour of an object
    // active in the hierarchy; a throwing handler is logged, the others still run.
    static bool Send(GameObject go, string message, params object[] args)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        var types = Type.GetTypeArray(args);
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        bool sent = false;
        foreach (var b in go.GetComponents<MonoBehaviour>())
        {
            if (b == null)
            {
                continue;
            }
            for (var type = b.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, flags, null, types, null);
                if (method == null)
                {
                    continue;
                }
                try
                {
                    method.Invoke(b, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException); // as Unity's SendMessage does
                }
                sent = true;
                break;
            }
        }
        return sent;
    }
}
