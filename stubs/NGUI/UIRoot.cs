// Stand-in for NGUI's UIRoot: the root of a UI hierarchy and the virtual height the UI is laid out in.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        Constrained
    }

    static readonly List<UIRoot> mList = new List<UIRoot>();

    // Enabled roots in enabling order; roots destroyed without a disable are dropped on reading.
    public static List<UIRoot> list
    {
        get
        {
            mList.RemoveAll(r => r == null);
            return mList;
        }
    }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    // Flexible follows the screen within the limits; Constrained keeps the manual height.
    public int activeHeight
    {
        get
        {
            if (scalingStyle == Scaling.Constrained)
            {
                return manualHeight;
            }
            return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
        }
    }

    void OnEnable()
    {
        mList.Add(this);
    }

    void OnDisable()
    {
        mList.Remove(this);
    }
}
