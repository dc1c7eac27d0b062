/*
 * Owns the four input handlers behind IInputCollection. SetUp builds the move, skill, talent and
 * rotate handlers in that order, passing each the same context. Dispose releases talent, skill,
 * move, then rotate, and clears each field. Each method runs at most once per object, so the
 * properties are null before SetUp and after Dispose, and a SetUp after Dispose does not rebuild
 * anything.
 */
namespace DRALEBEX {
    public class InputCollectionImpl:IInputCollection {
        private IMoveInput mMoveInput;
        private ISkillInput mSkillInput ;
        private ITalentInput mTalentInput;
        private IRotateInput mRotateInput;

        #region IInputCollection

        public IMoveInput MoveHandler {
            get { return mMoveInput; }
        }

        public ISkillInput SkillHandler {
            get { return mSkillInput; }
        }

        public ITalentInput TanlentHandler {
            get { return mTalentInput; }
        }

        public IRotateInput RotateHandler {
            get { return mRotateInput; }
        }

        #endregion

        #region IBaseCom

        private bool mDisposed = false;
        public void Dispose() {
            if(mDisposed) {
                return;}
            mDisposed = true;

            // The null checks cover a Dispose call made before SetUp, when no handler exists yet.
            if(mTalentInput != null) {
                mTalentInput.Dispose();
                mTalentInput = null;
            }

            if(mSkillInput != null) {
                mSkillInput.Dispose();
                mSkillInput = null;
            }

            if(mMoveInput != null) {
                mMoveInput.Dispose();
                mMoveInput = null;
            }

            if(mRotateInput != null) {
                mRotateInput.Dispose();
                mRotateInput = null;
            }
        }

        private bool mSetUp = false;
        public void SetUp(object context) {
            if(mSetUp) {
                return;}
            mSetUp = true;

            // Each handler is fully set up before the next one is created.
            mMoveInput = new MoveInputImpl();
            mMoveInput.SetUp(context);

            mSkillInput = new SkillInputImpl();
            mSkillInput.SetUp(context);

            mTalentInput = new TalentInputImpl();
            mTalentInput.SetUp(context);

            mRotateInput = new RotateInputImpl();
            mRotateInput.SetUp(context);
        }

        #endregion
    }
}
