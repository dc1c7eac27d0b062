/*
 * Serializable Bezier control point that holds X, Z and an angle as fixed-point values. Height is
 * resolved only when a position is requested. Write and Decode use the same X, Z, A order and must
 * stay in step.
 */
using System.IO;
namespace DRALEBEX
{
    [System.Serializable]
    public class KBezierPointRecord
    {
        public LFixed X = LFixed.zero;
        public LFixed Z = LFixed.zero;
        public LFixed A = LFixed.zero;
        public KBezierPointRecord( Vec3 point , LFixed angle)
        {
            X = point.x;
            Z = point.z;
            A = angle;
        }
        public KBezierPointRecord()
        {

        }
        public Vec3 GetPos()
        {
            // X and Z are truncated to integers and the height comes from the current scene's
            // height map, so a scene must be loaded.
            Vec3 n = new Vec3((int)X, 0, (int)Z);
            n.y = KGameScene.Current.mMapHypsogramInfo.GetHeight(n.x, n.z);
            return n;
        }
        public string DebugInfo()
        {
            return "X : " + X + " Z : " + Z + " A : " + A;
        }

        #region SaveAndLoad
        public void Write( StreamTool stream )
        {
            BinaryWriter BW = stream.Out;
            Fix.WriteFixed( BW, X );
            Fix.WriteFixed( BW, Z );
            Fix.WriteFixed( BW, A );
        }

        public KBezierPointRecord Decode( StreamTool st )
        {
            BinaryReader BR = st.In;
            X = Fix.ReadFixed( BR );
            Z = Fix.ReadFixed( BR );
            A = Fix.ReadFixed( BR );
            // Returns the same instance so the call can be chained.
            return this;
        }

        #endregion

    }
}
