/*
 * Sorts the screen into three device classes by its width-to-height ratio, rounded to two
 * decimals. The class and the screen size go into static fields, which keep their iPad defaults
 * until DetectDevice runs.
 */
using System;
using UnityEngine;

public class ScreenResolutionController
{
    private const float iPadScreenRatio = 1.33f;
    private const float iPhoneScreenRatio = 1.5f;
    private const float iPhoneWideScreenRatio = 1.78f;

    public enum DeviceResolution
    {
        iPad,
        iPhone,
        iPhoneWide
    };

    public static DeviceResolution Device = DeviceResolution.iPad;

    public static Vector2 Resolution = new Vector2(2048f, 1536f);

    public static void DetectDevice()
    {
        Resolution = new Vector2(Screen.width, Screen.height);
        
        // For example, 2048x1536 gives 1.33 (iPad), 960x640 gives 1.5 (iPhone) and 1920x1080 gives
        // 1.78 (iPhoneWide). A portrait screen gives a ratio below 1 and counts as iPad.
        var screenRatio = (float)Math.Round(Resolution.x / Resolution.y, 2);
        if (screenRatio <= iPadScreenRatio)
        {
            Device = DeviceResolution.iPad;
        }
        else if (screenRatio <= iPhoneScreenRatio)
        {
            Device = DeviceResolution.iPhone;
        }
        else
        {
            Device = DeviceResolution.iPhoneWide;
        }
    }

    public static bool IsIPhone()
    {
        return Device == DeviceResolution.iPhone || Device == DeviceResolution.iPhoneWide;
    }
}
