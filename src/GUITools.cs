using UnityEngine;

/// <summary>
/// Just contains stuff to help with overwriting Unity's Texture Editor.
/// </summary>
public static class GUITools
{
    /// <summary>
    /// Sets a pixel on the texture, swapping x and y if the line is steep.
    /// </summary>
    public static void DrawPixel(Texture2D texture, int x, int y, Color color, bool steep, float coverage)
    {
        // Undoes DrawLine's axis swap for steep lines so the pixel lands at its real position.
        // Coverage scales alpha.
        if (steep)
        {
            Utility.SwapValues(ref x, ref y);
        }

        texture.SetPixel(x, y, new Color(color.r, color.g, color.b, color.a * coverage));
    }

    /// <summary>
    /// Draws a line on a texture, with anti aliasining.
    /// </summary>
    /// <param name="texture">Texture to draw on.</param>
    /// <param name="p1">First position.</param>
    /// <param name="p2">Second position.</param>
    /// <param name="color">Color to use.</param>
    public static void DrawLine(Texture2D texture, Vector2 p1, Vector2 p2, Color color)
    {
        float x1 = p1.x;
        float x2 = p2.x;
        float y1 = p1.y;
        float y2 = p2.y;
        
        // Steep lines swap x and y so the loop always steps along the longer axis, one pixel per
        // column.
        bool steep = Mathf.Abs(y2 - y1) > Mathf.Abs(x2 - x1);

        if (steep)
        {
            x1 = p1.y;
            y1 = p1.x;
            x2 = p2.y;
            y2 = p2.x;
        }

        // The loop below only steps toward increasing x.
        if (x1 > x2)
        {
            Utility.SwapValues(ref x1, ref x2);
            Utility.SwapValues(ref y1, ref y2);
        }
        
        float dx = x2 - x1;
        float dy = y2 - y1;
        // Change along the minor axis per column: from (0,0) to (10,5) it is 0.5.
        float gradient = dy / dx;

        float xEnd = Mathf.Round(x1);
        float yEnd = y1 + gradient * (xEnd - x1);
        float xGap = MathUtility.RFractPart(x1 + 0.5f);

        float xPixel1 = xEnd;
        float yPixel1 = Mathf.Floor(yEnd);
        
        // Each endpoint is split between two pixels, weighted by the fractional part of y and by
        // the endpoint's horizontal coverage.
        DrawPixel(texture, (int)xPixel1, (int)yPixel1, color, steep, MathUtility.RFractPart(yEnd) * xGap);
        DrawPixel(texture, (int)xPixel1, (int)yPixel1 + 1, color, steep, MathUtility.FractPart(yEnd) * xGap);
        
        float intery = yEnd + gradient;
        
        xEnd = Mathf.Round(x2);
        yEnd = y2 + gradient * (xEnd - x2);
        xGap = MathUtility.FractPart(x2 + 0.5f);

        float xPixel2 = xEnd;
        float yPixel2 = Mathf.Floor(yEnd);
        
        DrawPixel(texture, (int)xPixel2, (int)yPixel2, color, steep, MathUtility.RFractPart(yEnd) * xGap);
        DrawPixel(texture, (int)xPixel2, (int)yPixel2 + 1, color, steep, MathUtility.FractPart(yEnd) * xGap);
        
        // Interior columns share full coverage between two pixels according to the fractional part
        // of intery.
        for (float x = xPixel1 + 1; x < xPixel2; x++)
        {
            DrawPixel(texture, (int)x, (int)Mathf.Floor(intery), color, steep, MathUtility.RFractPart(intery));
            DrawPixel(texture, (int)x, (int)Mathf.Floor(intery) + 1, color, steep, MathUtility.FractPart(intery));

            intery = intery + gradient;
        }
    }
}
