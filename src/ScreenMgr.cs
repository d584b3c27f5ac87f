/*
 * Compares the screen's width-to-height ratio with the 750x1344 design and stores the results in
 * static properties, which other code reads after Init.
 */
using UnityEngine;

public class ScreenMgr
{
    public static readonly int DESIGN_SCREEN_ASPECT_RATIO_X = 750;
    public static readonly int DESIGN_SCREEN_ASPECT_RATIO_Y = 1344;

    public static float BgScaleRate { get; set; }

    public static Rect DesignSize { get; set; }

    public static float DesignScreenRate { get; set; }

    public static Rect ScreenSize { get; set; }

    public static float ScreenRate { get; set; }

    public static int ScreenType { get; set; }
    public static bool IsFullScreen { get; set; }
    /*
     *  初始化屏幕信息
     */

    public static void Init()
    {        
        DesignSize = new Rect(0, 0, DESIGN_SCREEN_ASPECT_RATIO_X, DESIGN_SCREEN_ASPECT_RATIO_Y);
        // 750 / 1344 is about 0.558.
        DesignScreenRate = DesignSize.width / DesignSize.height;

        ScreenSize = new Rect(0, 0, Screen.width, Screen.height);
        ScreenRate = ScreenSize.width / ScreenSize.height;
        //1 宽高等比 2 更长 3更宽
        ScreenType = 1;
        // Type 2 means the screen is relatively wider than the design; type 3 means it is
        // relatively narrower and taller.
        if (ScreenRate > DesignScreenRate)
        {
            ScreenType = 2;
        }
        else if (ScreenRate < DesignScreenRate)
        {
            ScreenType = 3;
        }
        BgScaleRate = 1f;
        // The scale is the larger ratio divided by the smaller, so it is never below 1. A
        // 1080x1920 screen (ratio 0.5625) gives type 2 and 1344/1920 * 1080/750 = 1.008. A
        // 1080x2340 screen gives type 3 and about 1.209, and it also counts as full screen since
        // 2340/1080 is about 2.17.
        if (ScreenType == 2)
            BgScaleRate = DesignSize.height / ScreenSize.height * ScreenSize.width / DesignSize.width;
        else if (ScreenType == 3)
            BgScaleRate = DesignSize.width / ScreenSize.width * ScreenSize.height / DesignSize.height;
        // ScreenRate is width over height; a full screen is at least 1.8 times as tall as wide.
        IsFullScreen = ScreenSize.height / ScreenSize.width >= 1.8;
    }
}
