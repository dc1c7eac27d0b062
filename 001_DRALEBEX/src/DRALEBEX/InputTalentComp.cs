/*
 * Abstract talent input component; subclasses handle a click carrying a selection and level.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 天赋
    /// </summary>
    public abstract class InputTalentComp: InputComp
    {
        public abstract void Click(int selection, int level);
    }
}
