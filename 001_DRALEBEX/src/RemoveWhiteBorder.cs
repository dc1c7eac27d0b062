/*
 * Extension method that gives each fully transparent pixel of a texture the RGB of its first
 * non-transparent neighbour, checked left, right, then the previous and next row, while its alpha
 * stays zero. The result is written back and uploaded with Apply, and GetPixels32 needs a readable
 * texture.
 */
using UnityEngine;


public static class RemoveWhiteBorder
{
    public static void FixTransparency(this Texture2D texture)
    {
        Color32[] pixels = texture.GetPixels32();
        int width = texture.width;
        int height = texture.height;

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int i = y * width + x;
                Color32 pixel = pixels[i];
                if (pixel.a == 0)
                {
                    bool found = false;
                    // A filled pixel keeps alpha 0, so it never serves as a source for another
                    // fill, and a pixel with no opaque 4-neighbour keeps its colour.
                    if (!found && x > 0) found = TryAdjacent(ref pixel, pixels[i - 1]);
                    if (!found && x < width - 1) found = TryAdjacent(ref pixel, pixels[i + 1]);
                    if (!found && y > 0) found = TryAdjacent(ref pixel, pixels[i - width]);
                    if (!found && y < height - 1) found = TryAdjacent(ref pixel, pixels[i + width]);
                    pixels[i] = pixel;
                }
            }
        }

        texture.SetPixels32(pixels);
        texture.Apply();
    }

    private static bool TryAdjacent(ref Color32 pixel, Color32 adjacent)
    {
        if (adjacent.a == 0) return false;
        pixel.r = adjacent.r;
        pixel.g = adjacent.g;
        pixel.b = adjacent.b;
        return true;
    }
}
