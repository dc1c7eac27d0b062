using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>
/// A page tile for PageDemo. SetIndex shows the tile, labels it and records its Index; SetPos
/// tweens it to an x over 0.5 s, while SetPos2 snaps it there, always at y -330.
/// </summary>
public class Item : MonoBehaviour
{
    public Text txtIndex;
    /// <summary>
    /// The starting value is below any index the pager compares against, so fresh tiles count as
    /// free.
    /// </summary>
    public int Index = -100;

    public void SetIndex(int pIndex)
    {
        gameObject.SetActive(true);
        gameObject.name = "Img" + pIndex;
        txtIndex.text = pIndex.ToString();
        Index = pIndex;
    }

    public void SetIndexPos(int pIndex, float pPos)
    {
        SetIndex(pIndex);
        transform.localPosition = new Vector3(pPos, -330f, 0f);
    }

    public void Show(bool pShow)
    {
        gameObject.SetActive(pShow);
        // Hidden tiles take -1, which matches none of the pager's indices from 0 up, so they are
        // reused.
        if (!pShow)
            Index = -1;
    }

    public void SetPos(float Pos)
    {
        transform.DOLocalMove(new Vector3(Pos, -330f, 0f), 0.5f, false);
    }

    public void SetPos2(float pPos)
    {
        transform.localPosition = new Vector3(pPos, -330f, 0f);
    }
}
