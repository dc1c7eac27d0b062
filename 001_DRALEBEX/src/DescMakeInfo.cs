/*
 * Component that keeps a serializable list of type-named GameObject groups, pre-filled with four
 * empty entries named after GameObject, Transform, Image and Text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class DescMakeInfo : MonoBehaviour
{
    [Serializable]
    public class OneTypeInfo
    {
        public string Type;
        public List<GameObject> GameObjectList = new List<GameObject>();
    }

    public List<OneTypeInfo> AllInfos = new List<OneTypeInfo>()
     {
        new OneTypeInfo()
        {
            // typeof(...).Name gives the short name, such as Text rather than UnityEngine.UI.Text.
            Type = typeof(GameObject).Name,
        },
        new OneTypeInfo()
        {
            Type = typeof(Transform).Name,
        },
        new OneTypeInfo()
        {
            Type = typeof(UnityEngine.UI.Image).Name,
        },
        new OneTypeInfo()
        {
            Type = typeof(UnityEngine.UI.Text).Name,
        },
    };
}
