/*
 * Branches at random: a value from Random.Range(0, 100) below Model.RandomValue fires timing 1,
 * and any other value fires timing 2. Parameter requests are passed on to the parent, so children
 * see the parent's outputs.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KOpRandomTrigger : KInstantAction
    {
        public RandomTriggerInfo Model;
        KernalEntity mDescTarget;

        public KOpRandomTrigger()
        {
            Model = new RandomTriggerInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRandomTrigger>(E_KActionType.KOpRandomTrigger, "KOpRandomTrigger");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RandomTriggerInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            var value = KernalCache.Instance.Random.Range(0, 100);
            // For example, with a RandomValue of 30, a draw of 29 fires timing 1 and a draw of 30
            // fires timing 2.
            if (value < Model.RandomValue)
            {
                EventTiming(1);
            }
            else
            {
                EventTiming(2);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            if (parent != null)
                return parent.GetParentActionParam(id);
            return new CommonActionParam();
        }
    }
}
