namespace UnityEngine.UI

{
    /// <summary>

    /// This component is used to receive raycasts but doesn't render anything visible.

    /// Because it is a MaskableGraphic, it will be affected by masks and can thus be used for features such as scroll-rects.

    /// </summary>


public class Empty4Raycast : MaskableGraphic
{
    protected Empty4Raycast()
    {
        // Sends mesh building through the VertexHelper overload below.
        useLegacyMeshGeneration = false;
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        // Nothing is drawn, but the rect still receives raycasts.
        toFill.Clear();
    }
}
}
