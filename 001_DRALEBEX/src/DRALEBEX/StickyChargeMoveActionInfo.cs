/*
 * Holds the settings for a sticky-bomb movement step with ID 3002, covering flight, sticking,
 * dropping and explosion. OnSave runs the base save first. It then registers the tail effect as a
 * resource and turns the adhere-time card-effect text into an id list. Fields the constructor
 * leaves alone keep their type defaults, except DropSpeed and RotError.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    [Serializable]
    public class StickyChargeMoveActionInfo : EditorInfoNew
    {
        [ActionAttribute("射程校正", "designer", "FireRadiusAdjust", DRALEBEX.E_EditType.INPUT)]
        public LFixed FireRadiusAdjust { get; set; }
        
        [ActionAttribute("拖尾特效", "artist", "TailEffect", DRALEBEX.E_EditType.EFFECT)]
        public string TailEffect { get; set; }
        
        [ActionAttribute("飞行时碰撞体半径", "designer", "FlyCheckRadius", DRALEBEX.E_EditType.INPUT)]
        public LFixed FlyCheckRadius { get; set; }
        
        [ActionAttribute("碰撞墙体时的检测半径", "designer", "WallCheckRadius", DRALEBEX.E_EditType.INPUT)]
        public LFixed WallCheckRadius { get; set; }
        
        /// <summary>
        /// This is an integer, unlike the LFixed movement values around it, and the constructor
        /// sets it to 0.
        /// </summary>
        [ActionAttribute("飞行方向随机误差", "designer", "RotError", DRALEBEX.E_EditType.INPUT)]
        public int RotError { get; set; }


        [ActionAttribute("水平飞行速度", "designer", "Speed", DRALEBEX.E_EditType.INPUT)]
        public LFixed Speed { get; set; }

        [ActionAttribute("加速度", "designer", "Accelerated", DRALEBEX.E_EditType.INPUT)]
        public LFixed Accelerated { get; set; }

        [ActionAttribute("爆炸时间", "designer", "BombTime", DRALEBEX.E_EditType.INPUT)]
        public LFixed BombTime { get; set; }
        
        [ActionAttribute("黏着时间", "designer", "AdhereTime", DRALEBEX.E_EditType.INPUT)]
        public LFixed AdhereTime { get; set; }
        
        /// <summary>
        /// This is the text form of the card effects. OnSave converts it into
        /// AdhereTimeCardEffectIDL.
        /// </summary>
        [ActionAttribute("黏着时间卡牌效果", "coder", "AdhereTimeCardEffect", DRALEBEX.E_EditType.INPUT)]
        public string AdhereTimeCardEffect { get; set; }
        /// <summary>
        /// This has no ActionAttribute, so it is not edited directly. It is rebuilt from
        /// AdhereTimeCardEffect on each save.
        /// </summary>
        public List<int> AdhereTimeCardEffectIDL { get; set; }

        [ActionAttribute("单人黏着最大数量", "designer", "MaxAdhereCount", DRALEBEX.E_EditType.INPUT)]
        public int MaxAdhereCount { get; set; }

        [ActionAttribute("单人黏着最大数量卡牌效果", "designer", "MaxAdhereCountCardEffect", DRALEBEX.E_EditType.INPUT)]
        public int MaxAdhereCountCardEffect { get; set; }

        [ActionAttribute("黏着时嵌入深度", "designer", "InlayDeep", DRALEBEX.E_EditType.INPUT)]
        public LFixed InlayDeep { get; set; }

        [ActionAttribute("掉落速度", "designer", "DropSpeed", DRALEBEX.E_EditType.INPUT)]
        public LFixed DropSpeed { get; set; }
        
        [ActionAttribute("是否刷新同一个对象上的炸弹黏着时间", "coder", "IsRefreshAdhereTime", DRALEBEX.E_EditType.INPUT)]
        public bool IsRefreshAdhereTime { get; set; }

        /// <summary>
        /// The label marks this as required, but the constructor gives it no value, so it stays 0
        /// until someone sets it.
        /// </summary>
        [ActionAttribute("召唤物吧爆炸时触发的技能ID(必填)", "coder", "SummonBombSkillID", DRALEBEX.E_EditType.INPUT)]
        public int SummonBombSkillID { get; set; }

        public StickyChargeMoveActionInfo()
        {
            mId = 3002;
            // Fix.ToFix(5) is negated, so the default drop speed is −5 in fixed-point units. The
            // negative sign gives the direction.
            DropSpeed = -Fix.ToFix(5);
            RotError = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // Five triggers (ids 1–5) cover the leg states, the range circle, and the start
                // and end of sticking. Parameter id 1 is the bomb's releaser.
                string[] s = new string[]{"时机id：",
                "   id = 1 : 支脚关闭时",
                "   id = 2 : 支脚张开时",
                "   id = 3 : 显示范围圈",
                "   id = 4 : 黏着开始时",
                "   id = 5 : 黏着结束时",
                "参数id:",
                "   id = 1 : 粘性炸弹的释放者",
                };
                return s;
            }
        }

        public override void OnSave()
        {
            // The base save runs before the resource and list steps, so its work is done before
            // this class adds its own.
            base.OnSave();

            // Registers the tail effect only when it has text. An empty or unset effect adds no
            // resource.
            AddRes(TailEffect);

            // The current list is passed in along with the text, and the result replaces
            // AdhereTimeCardEffectIDL. How the old list is reused depends on SetCardEffectToList.
            AdhereTimeCardEffectIDL = SetCardEffectToList(AdhereTimeCardEffect, AdhereTimeCardEffectIDL);
        }

        /// <summary>
        /// Adds a filled name to mSkillRes and registers it through AddSkillEffectConfig. Names
        /// that are empty or unset, as judged by StringExt.Filled, are skipped.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
