/*
 * Loads per-hero animation timing tables from "<persistent path>/<hero>.at" files and caches one
 * instance per hero name in a static map, so each file is read at most once. An instance maps
 * action names to float durations and hands them out as fixed-point values, with zero for unknown
 * actions.
 */
using System.IO;
using System.Collections.Generic;
namespace DRALEBEX
{
    [System.Serializable]
    public class AnimationTimeInfo
    {
        /// <summary>
        /// Holds only the path built by the most recent uncached GetInfo call; it is shared by all
        /// callers.
        /// </summary>
        private static string mAtPath = string.Empty;

        public AnimationTimeInfo()
        {
            mMap = new Dictionary<string, float>();
        }

        public static AnimationTimeInfo GetInfo( string heroName)
        {
            if( sMap.ContainsKey( heroName ) )
            {
                return sMap[ heroName ];
            }

            mAtPath = string.Format
            ( 
                "{0}/{1}.at" 
                , DirTool.PersistantPath
                , heroName
            );
            if( File.Exists( mAtPath ) )
            {
                AnimationTimeInfo atInfo = SerializeTool.ReadData< AnimationTimeInfo >( mAtPath );
                sMap.Add( heroName , atInfo );
                return sMap[ heroName ];
            }
            // A missing file is not cached, so a later call for the same hero checks the disk
            // again.
            return null;
        }

        private static Dictionary< string , AnimationTimeInfo > sMap = new Dictionary<string, AnimationTimeInfo>( 64 );

        public LFixed this[ string actionName]
        {
            get
            {
                float temTimer;
                // An unknown action name is not an error: the indexer returns zero, so use
                // HasAction to tell a missing action from a zero-length one.
                if (!mMap.TryGetValue(actionName, out temTimer))
                {
                    temTimer = (float)LFixed.zero;
                }

                LFixed temRetLFixed = Fix.ToFix(temTimer);
                return temRetLFixed;
            }
        }

        public bool HasAction( string actionName)
        {
            return mMap.ContainsKey(actionName);
        }

        public Dictionary< string , float > mMap { get ; set ; }
    }
}
