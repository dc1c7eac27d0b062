/*
 * Configures moving a summoned suppression trap: Oppressor names the trap as a DescInfo and
 * TargetPos names the destination as a Vec3. The constructor leaves both unset, opportunityExplain
 * returns an empty array, and OnSave only calls the base save.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class pressorMoveActionInfo : EditorInfoNew 
    {
        public pressorMoveActionInfo ()
        {
            mId = 3028;
        }
        [ActionAttribute("召唤出来的压制陷阱(DescInfo)", "designer", "Oppressor", E_EditType.INPUT)]
        public string Oppressor { get; set; }
        [ActionAttribute("目标位置(Vec3)", "designer", "TargetPos", E_EditType.INPUT)]
        public string TargetPos { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
        }
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
