/*
 * Plays a flipbook animation by moving the renderer's main-texture tiling and offset across a grid
 * of mCols by mRows cells at mFPS. OnEnable derives the cell size and frame span and resets
 * playback. Start takes the renderer's material instance. Update does nothing until that material
 * exists, then steps one cell each time a frame span has built up.
 */
using UnityEngine;

namespace DRALEBEX
{
/// <summary>
/// 简单实现动画
/// 
/// 缺点：材质必须与原有材质区分 2015.04.15
/// 优点：可以无限循环
/// </summary>
public class AnimSpriteSheet : MonoBehaviour
{
    const string mTexName = "_MainTex";

    public int mCols;
    public int mRows;
    public bool mLoop = true;

    public float mFPS = 10;

    Material mMaterial;
    Renderer mRenderer;

    int mCurIdx;
    int mTotalFrames;
    bool mPlaying = false;

    Vector2 mSize;
    Vector2 mOffset;

    float mFrameSpan;
    float mElapsedTime;


    void Start()
    {
        mRenderer = GetComponent<Renderer>();
        mMaterial = mRenderer.material;
        mPlaying = true;
    }

    void OnEnable()
    {
        mTotalFrames = mCols * mRows;
        mSize =new Vector2(1.0f / mCols, 1.0f / mRows);
        // Starting the timer at 1 makes the first Update show cell 0 straight away whenever the
        // frame span is at most one second (mFPS of 1 or more).
        mElapsedTime = 1.0f;
        mCurIdx = 0;
        mPlaying = true;

        mFrameSpan = 1.0f / mFPS;
    }

    void Update()
    {
        if (null != mMaterial && mPlaying)
        {
            mElapsedTime += Time.deltaTime;

            if (mElapsedTime >= mFrameSpan)
            {
                // Any time left over past the span is dropped rather than carried forward, so a
                // slow frame delays the animation instead of making it skip cells.
                mElapsedTime = 0;

                // Cells are read row by row from the texture's bottom-left. For example, with 4
                // columns and 2 rows the size is (0.25, 0.5), and index 5 gives column 1 and row
                // 1, so the offset is (0.25, 0.5).
                int frameLeftDown = mCurIdx % mCols;
                int frameRowDown = mCurIdx / mCols;

                mOffset.x = frameLeftDown * mSize.x;
                mOffset.y =  frameRowDown * mSize.y; 

                Vector4 v4 = new Vector4(mSize.x, mSize.y, mOffset.x, mOffset.y);

                mRenderer.ChangeVectorOffect(mTexName + "_ST", v4);

                mCurIdx++;

                // Once the last cell has been shown, a looping sheet wraps back to cell 0, while a
                // non-looping one stops on the last cell until OnEnable runs again.
                if (mCurIdx >= mTotalFrames)
                {
                    if (mLoop)
                    {
                        mCurIdx = 0;
                    }
                    else
                    {
                        mPlaying = false;
                    }
                }
            }
        }
    }
}
}
