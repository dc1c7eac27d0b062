/*
 * Exposes a single Image field, mPointImg, for the Unity inspector to assign.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreBtnDesc : MonoBehaviour
{
    public Image mPointImg;

}
