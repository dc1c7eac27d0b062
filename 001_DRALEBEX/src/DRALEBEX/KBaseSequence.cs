/*
 * Wraps the sequence model built for a skill id and looks up its editor infos by action id. The
 * constructor calls the virtual InitSequence hook, so a subclass override runs before that
 * subclass's own constructor body.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KBaseSequence
    {
        List<EditorInfoNew> mCached = new List<EditorInfoNew>(5);
        public KBaseSequence(int skillId)
        {
            Model = new KSequenceModel(skillId);
            InitSequence();
        }

        public KBaseSequence()
            : this(0)
        {

        }


        public KSequenceModel Model { get; private set; }

        public EditorInfoNew this[int actionID]
        {
            get
            {
                return Model.mMap[actionID];
            }
        }

        public virtual void Reset()
        {

        }
        protected virtual void InitSequence()
        {

        }
    }

}
