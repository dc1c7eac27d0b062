using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The view's copy of a KFowPositionRevealer: the team whose fog opens, the vision range in
    /// world units and the revealed position, carried in the frame snapshot of VMSceneData.
    /// </summary>
    public class VFowPositionRevealer
    {
        public int teamId;
        public float visionRange;
        public Vector3 position;
    }
}
