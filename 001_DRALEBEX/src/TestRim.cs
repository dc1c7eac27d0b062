/*
 * Space, C and A toggle the shader keywords _RIM_ON, _TEX_COLOR_OFF and _COLOR_ENEMY on the
 * renderer's material, each when its key is released. Each bool field records whether its keyword
 * is currently enabled.
 */
using UnityEngine;

public class TestRim : MonoBehaviour
{
    public SkinnedMeshRenderer mRenderer;
    Material mMat;
	/// <summary>
	/// Each flag starts false, so the first press of its key enables the keyword.
	/// </summary>
	bool mRimOn;
	bool mColorOff;
	bool mEnemy;

    void Start()
    {
        // Renderer.material gives this renderer its own material instance, so keyword changes
        // affect only this object.
        if (null != mRenderer)
            mMat = mRenderer.material;
    }

    void Update()
    {
        // If no renderer was assigned at Start, no key does anything.
        if (null == mMat)
            return;

        

        if (Input.GetKeyUp(KeyCode.Space))
        {
           
            mRimOn = !mRimOn;
			mRenderer.enabled = false;
            if (mRimOn)
            {
                mMat.EnableKeyword("_RIM_ON");
            }
            else
            {
                mMat.DisableKeyword("_RIM_ON");
            }
			mRenderer.enabled = true;
        }

        if (Input.GetKeyUp(KeyCode.C))
        {
            mColorOff = !mColorOff;
			mRenderer.enabled = false;
            if (mColorOff)
            {
                mMat.EnableKeyword("_TEX_COLOR_OFF");
            }
            else
            {
                mMat.DisableKeyword("_TEX_COLOR_OFF");
            }
			mRenderer.enabled = true;
        }

        if (Input.GetKeyUp(KeyCode.A))
        {    
            mEnemy = !mEnemy;
			mRenderer.enabled = false;
            if (mEnemy)
            {
                mMat.EnableKeyword("_COLOR_ENEMY");
            }
            else
            {
                mMat.DisableKeyword("_COLOR_ENEMY");
            }
			mRenderer.enabled = true;
        }

    }
}
