
/*
 * Forwards talent clicks: Click passes the selection and level unchanged to
 * TanlentHandler.Clicked, while the lifecycle hooks do no work.
 */
namespace DRALEBEX
{
    public class TalentComp : InputTalentComp
    {
        public override void OnStart()
        {
        }

        public override bool OnUpdate()
        {
            return true;
        }

        public override void OnEnd()
        {
        }

        public override void Click(int selection, int level)
        {
            mInputCollection.TanlentHandler.Clicked(selection, level);
        }
    }
}
