/*
 * Property with no logic of its own; it only runs the base constructor.
 */
using TBL;

namespace DRALEBEX
{
	/// <summary>
	/// 技能1
	/// </summary>
    public class KSkillsInfo : KProperty
    {
        public KSkillsInfo()
            : base()
        {
        }
	};
}
