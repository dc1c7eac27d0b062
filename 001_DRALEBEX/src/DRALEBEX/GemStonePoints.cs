/*
 * Exposes a serialized, editable list of Transforms for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class GemStonePoints : MonoBehaviour {
        public List<Transform> PointList = new List<Transform>(); 
    }
}
