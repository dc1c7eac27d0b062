/*
 * Switches a model's material between opaque and transparent drawing and turns dissolve and
 * Fresnel shader keywords on or off from inspector flags; it also runs in edit mode. OnEnable
 * takes the renderer's material instance, caches the blend property IDs, and copies the dissolve
 * keywords that are already on into the inspector fields. Update sets the render queue, blend
 * factors and ZWrite on every frame. It changes keywords only when the inspector fields differ
 * from the state it last applied, which the current* and *Enabled fields record.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets OnEnable and Update run in the editor too, so inspector changes show up
/// without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class ShowModelRenderPropertyModifier : MonoBehaviour
{
    public enum RenderType
    {
        Geometry,
        Transparent
    }

    public enum DissolveType
    {
        Clip,
        Alpha
    }

    /// <summary>
    /// 渲染模式切换
    /// </summary>
    [SerializeField]
    private bool isGeometry = true;

    private Renderer targetRenderer = null;
    private Material targetMat = null;

    /////////////////////////////////
    //溶解
    [SerializeField]
    private bool isEnableDissolve;

    /// <summary>
    /// dissolveEnabled is the on or off state last applied to the material, and isEnableDissolve is
    /// the state requested in the inspector; Update applies a change whenever the two differ.
    /// </summary>
    private bool dissolveEnabled;

    [SerializeField]
    private bool isDissolveClip;

    [SerializeField]
    private bool isDissolveAlpha;

    [SerializeField]
    private bool isDissolveAlphaPreserveColor;

    /// <summary>
    /// The three current* fields record the mode flags that were last applied, so Update can tell
    /// when the inspector has changed them.
    /// </summary>
    private bool currentDissolveClipState;

    private bool currentDissolveAlphaState;

    private bool currentDissolveAlphaPreserveColorState;

    private const string DISSOLVE_CLIP_KEYWORD = "_DISSOLVE";

    private const string DISSOLVE_ALPHA_KEYWORD = "_DISSOLVE_ALPHA";

    private const string DISSOLVE_ALPHA_PRESERVE_COLOR_KEYWORD = "_DISSOLVE_ALPHA_PRESERVE_COLOR";

    /////////////////////////
    //菲涅尔
    [SerializeField]
    private bool isEnableFresnel;

    private bool fresnelEnabled;

    private const string FRESNEL_KEYWORD = "_FRESNEL";

    //////////////////////////////
    private int idSrcBlendMode;

    private int idDstBlendMode;

    private int idZWriteMode;

    void OnEnable()
    {
        targetRenderer = GetComponent<Renderer>();

        if (targetRenderer == null)
        {
            // With no renderer the component disables itself, so Update never runs on an object it
            // cannot affect.
            enabled = false;

            return;
        }

        // Renderer.material gives this renderer its own material instance, so the keyword and
        // blend changes do not reach the shared asset.
        targetMat = targetRenderer.material;
        if (targetMat == null)
        {
            enabled = false;

            return;
        }

        // The IDs are looked up once here, so Update can set the properties without hashing their
        // names every frame.
        idSrcBlendMode = Shader.PropertyToID("_CustomSrcMode");
        idDstBlendMode = Shader.PropertyToID("_CustomDstMode");
        idZWriteMode = Shader.PropertyToID("_CustomZWrite");

        dissolveEnabled = targetMat.IsKeywordEnabled(DISSOLVE_CLIP_KEYWORD) || targetMat.IsKeywordEnabled(DISSOLVE_ALPHA_KEYWORD) || targetMat.IsKeywordEnabled(DISSOLVE_ALPHA_PRESERVE_COLOR_KEYWORD);

        fresnelEnabled = targetMat.IsKeywordEnabled(FRESNEL_KEYWORD);


        // The inspector mode flags start out matching the material's keywords. isEnableDissolve is
        // not set here, so if it disagrees with dissolveEnabled the first Update applies the
        // inspector's value.
        isDissolveClip = targetMat.IsKeywordEnabled(DISSOLVE_CLIP_KEYWORD);

        isDissolveAlphaPreserveColor = targetMat.IsKeywordEnabled(DISSOLVE_ALPHA_PRESERVE_COLOR_KEYWORD);

        isDissolveAlpha = targetMat.IsKeywordEnabled(DISSOLVE_ALPHA_KEYWORD);

        currentDissolveClipState = isDissolveClip;

        currentDissolveAlphaState = isDissolveAlpha;

        currentDissolveAlphaPreserveColorState = isDissolveAlphaPreserveColor;

        // Applying the flags makes the modes exclusive again. For example, if a material has both
        // the clip and alpha keywords on, alpha wins and clip is turned off.
        EnableDissolveKeyword();
    }

    void Update ()
    {
        if (targetRenderer == null || targetMat == null)
        {
            enabled = false;

            return;
        }
        
        if (isGeometry)
        {
            // Queue 2000 with One/Zero blending draws the model as opaque geometry.
            targetMat.renderQueue = 2000;
            targetMat.SetInt(idSrcBlendMode, (int)UnityEngine.Rendering.BlendMode.One);
            targetMat.SetInt(idDstBlendMode, (int)UnityEngine.Rendering.BlendMode.Zero);
            targetMat.SetInt(idZWriteMode, 1);
        }
        else
        {
			// Queue 3100 draws after the standard transparent queue of 3000, with ordinary alpha
			// blending. ZWrite stays on, as in the opaque case.
			targetMat.renderQueue = 3100;
            targetMat.SetInt(idSrcBlendMode, (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            targetMat.SetInt(idDstBlendMode, (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            targetMat.SetInt(idZWriteMode, 1);
        }

        // Keywords are rewritten only when the on or off state or one of the mode flags has
        // changed since the last frame, which avoids a keyword change every frame.
        if (dissolveEnabled != isEnableDissolve || currentDissolveAlphaState != isDissolveAlpha
		    || currentDissolveClipState != isDissolveClip || currentDissolveAlphaPreserveColorState != isDissolveAlphaPreserveColor)
        {
            dissolveEnabled = isEnableDissolve;

            currentDissolveClipState = isDissolveClip;

            currentDissolveAlphaState = isDissolveAlpha;

            currentDissolveAlphaPreserveColorState = isDissolveAlphaPreserveColor;

            if (dissolveEnabled)
            {
                EnableDissolveKeyword();
            }
            else
            {
                targetMat.DisableKeyword(DISSOLVE_ALPHA_KEYWORD);
                targetMat.DisableKeyword(DISSOLVE_ALPHA_PRESERVE_COLOR_KEYWORD);
                targetMat.DisableKeyword(DISSOLVE_CLIP_KEYWORD);
            }
        }
        if (fresnelEnabled != isEnableFresnel)
        {
            fresnelEnabled = isEnableFresnel;

            if (fresnelEnabled)
            {
                targetMat.EnableKeyword(FRESNEL_KEYWORD);
            }
            else
            {
                targetMat.DisableKeyword(FRESNEL_KEYWORD);
            }
        }

        
    }

    /// <summary>
    /// The checks run in the order clip, alpha, preserve colour, and each one turns the other two
    /// off, so the last true flag wins. With all three true only preserve colour stays on; with
    /// none true the keywords are left as they were.
    /// </summary>
    void EnableDissolveKeyword()
    {
        if (isDissolveClip)
        {
            targetMat.EnableKeyword(DISSOLVE_CLIP_KEYWORD);
            targetMat.DisableKeyword(DISSOLVE_ALPHA_KEYWORD);
            targetMat.DisableKeyword(DISSOLVE_ALPHA_PRESERVE_COLOR_KEYWORD);
        }
        if (isDissolveAlpha)
        {
            targetMat.DisableKeyword(DISSOLVE_CLIP_KEYWORD);
            targetMat.EnableKeyword(DISSOLVE_ALPHA_KEYWORD);
            targetMat.DisableKeyword(DISSOLVE_ALPHA_PRESERVE_COLOR_KEYWORD);
        }
        if (isDissolveAlphaPreserveColor)
        {
            targetMat.EnableKeyword(DISSOLVE_ALPHA_PRESERVE_COLOR_KEYWORD);
            targetMat.DisableKeyword(DISSOLVE_ALPHA_KEYWORD);
            targetMat.DisableKeyword(DISSOLVE_CLIP_KEYWORD);
        }
    }
}
