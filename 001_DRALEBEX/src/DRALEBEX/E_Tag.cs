/*
 * Holds the Unity tag strings found on scene objects and maps a tag string to the E_TagI enum
 * through the string extension ToTagI.
 */
namespace DRALEBEX
{
    public static class E_Tag
    {
        /// <summary>
        /// ToTagI compares these values as exact, case-sensitive strings, so changing one changes
        /// which scene tags map to each E_TagI value.
        /// </summary>
        public const string UNTAGGED = "Untagged";//默认标签
        public const string WALL = "qiang";
        public const string EDGE = "bianjie";
        public const string ENTITY = "MovementEntity";
        public const string OBSTACLE = "zhangai";
        public const string SUNKFENCE = "AiQiang";// 沉墙
        public const string GRASS = "Grass";// 草
        public const string MOVE = "Move";//移动区域,摄像机
        public const string TEAM_A = "ZhenyingA";
        public const string TEAM_B = "ZhenyingB";// B阵营
        public const string BUFF = "jiahao";
        public const string POINT = "zhandian";//占点
        public const string BUILDING = "Building";//建筑
        public const string CLIFF = "Cliff";//冰障
        public const string HIDE_A = "HideA";//蓝军苔藓
        public const string HIDE_B = "HideB";//红军苔藓

        public static E_TagI ToTagI(this string s)
        {
            // A C# switch over strings needs compile-time constants, so the tags must stay const
            // for these case labels.
            switch (s)
            {
                case DRALEBEX.E_Tag.WALL: return E_TagI.WALL;
                case DRALEBEX.E_Tag.EDGE: return E_TagI.EDGE;
                case DRALEBEX.E_Tag.ENTITY: return E_TagI.ENTITY;
				case DRALEBEX.E_Tag.OBSTACLE: return E_TagI.OBSTACLE;
                case DRALEBEX.E_Tag.SUNKFENCE: return E_TagI.SUNKEN;
                case DRALEBEX.E_Tag.GRASS: return E_TagI.GRASS;
                case DRALEBEX.E_Tag.MOVE: return E_TagI.MOVE;
                case DRALEBEX.E_Tag.TEAM_A: return E_TagI.TEAM_A;
                case DRALEBEX.E_Tag.TEAM_B: return E_TagI.TEAM_B;
                case DRALEBEX.E_Tag.POINT: return E_TagI.POINT;
                case DRALEBEX.E_Tag.BUILDING: return E_TagI.BUILDING;
                case DRALEBEX.E_Tag.CLIFF: return E_TagI.CLIFF;
                case DRALEBEX.E_Tag.HIDE_A: return E_TagI.HIDE_A;
                case DRALEBEX.E_Tag.HIDE_B: return E_TagI.HIDE_B;
                // Any string without its own case falls here and returns E_TagI.UNTAGGED. That
                // includes UNTAGGED itself, BUFF, any unknown tag and null. SUNKFENCE is the one
                // tag that maps to a differently named member, E_TagI.SUNKEN.
                case DRALEBEX.E_Tag.UNTAGGED: 
                default:
                    return E_TagI.UNTAGGED;
            }
        }
    }
}
