/*
 * Maps coordinates written for an 800 by 480 layout onto the current screen, scaling x by width
 * and y by height separately.
 */
using UnityEngine;

public class PseudoRect {
 
    public static Rect SetRect(float x, float y, float width, float height) {
        // On a 1600 by 960 screen, x 400 becomes 800 and width 100 becomes 200; a different aspect
        // ratio stretches shapes unevenly.
        float xx = x / 800f * Screen.width;
        float yy = y / 480f * Screen.height;
        float ww = width / 800f * Screen.width;
        float hh = height / 480f * Screen.height;
        return new Rect(xx, yy, ww, hh);
    }

    public static Rect SetRect(Rect rect) {
        float xx = rect.x / 800f * Screen.width;
        float yy = rect.y / 480f * Screen.height;
        float ww = rect.width / 800f * Screen.width;
        float hh = rect.height / 480f * Screen.height;
        return new Rect(xx, yy, ww, hh);
    }

    public static Vector2 SetPoint(Vector2 point) {
        float xx = point.x / 800f * Screen.width;
        float yy = point.y / 480f * Screen.height;
        return new Vector2(xx, yy);
    }

    public static float SetPointAtXAxis(float point) {
        return point / 800f * Screen.width;
    }

    public static float SetPointAtYAxis(float point) {
        return point / 480f * Screen.height;
    }
}
