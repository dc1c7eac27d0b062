/*
 * Caches all TrailRenderer_Base components on this object when it starts.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;
public class TrailClear : MonoBehaviour
{
    PigeonCoopToolkit.Effects.Trails.TrailRenderer_Base[] list;
    // Use this for initialization
    void Start()
    {
        list = GetComponents<TrailRenderer_Base>();
    }

    void OnDisable()
    {
    }
}
