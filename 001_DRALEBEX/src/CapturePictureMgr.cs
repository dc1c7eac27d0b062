/*
 * Lazily creates one shared instance and captures a region of the rendered screen as a JPG. The
 * coroutine waits for the end of the frame, scales coordinates given on a 1920x1080 layout to real
 * screen pixels, saves the encoded bytes to one fixed file, and then passes the path and texture
 * to the callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;

public class CapturePictureMgr
{

    private static CapturePictureMgr INSTANCE;
    public static CapturePictureMgr Ins
    {
        get
        {
            if (INSTANCE == null)
            {
                INSTANCE = new CapturePictureMgr();
            }
            return INSTANCE;
        }
    }

    //截屏内容回调
    //finish 返回得路径 
    public IEnumerator SyncCapturePicture(Action<string, Texture2D> finish)
    {
        // Captures the whole 1920x1080 layout, which scales to the full screen; on a 1280x720
        // screen the rect becomes 0,0,1280,720.
        return SyncCapturePicture(finish, 0, 0, 1920, 1080);
    }


    public IEnumerator SyncCapturePicture(Action<string, Texture2D> finish, int x, int y, int width, int height)
    {
        // ReadPixels needs the frame fully rendered, which the end-of-frame wait gives.
        yield return new WaitForEndOfFrame();
        Rect rect = new Rect(GetRelWValue(x), GetRelHValue(y), GetRelWValue(width), GetRelHValue(height));
        Texture2D image = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        image.ReadPixels(rect, 0, 0);
        image.Apply();
        byte[] data = image.EncodeToJPG();
        
        // Each capture overwrites the previous one at this same path.
        string path = Application.persistentDataPath + "/dralebex.jpg";
          StreamTool.OpenWrite(path, data);
        if (finish != null)
        {
            finish(path, image);
        }
    }

    /// <summary>
    /// 根据原图宽高算出确定宽度
    /// </summary>
    /// <param name="w"></param>
    /// <returns></returns>
    private static int GetRelWValue(float w) 
    {
        // Float division before the truncating cast; for example, w = 960 on a 1280-wide screen
        // gives 960/1920*1280 = 640.
        return (int)((w / 1920) * Screen.width);
    }

    /// <summary>
    /// 根据原图得高度算出确定的高度
    /// </summary>
    /// <param name="h"></param>
    /// <returns></returns>
    private static int GetRelHValue(float h) {
        return (int)((h / 1080) * Screen.height);
    }

}
