// Stand-in for EasyTouch Controls' ETCInput (virtual buttons; the host presses them with Press)
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static readonly Dictionary<string, int> down = new Dictionary<string, int>();
    static int last;

    // Host: press the named button; GetButtonDown is true during the next frame only.
    public static void Press(string name) => down[name] = Frame() + 1;

    public static bool GetButtonDown(string name)
    {
        int frame = Frame();
        return down.TryGetValue(name, out int f) && f == frame;
    }

    // A fresh world restarts the frame count: earlier presses are dropped.
    static int Frame()
    {
        if (Time.frameCount < last) down.Clear();
        return last = Time.frameCount;
    }
}
