// Stand-in for NGUI's UIRoot: the root of a UI hierarchy and the virtual height the UI is laid out in.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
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

    // Flexible scaling (NGUI's default): the screen height within NGUI's default limits.
    public int activeHeight
    {
        get { return Mathf.Clamp(Screen.height, 320, 1536); }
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
