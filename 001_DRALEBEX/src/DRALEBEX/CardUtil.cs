
/*
 * Turns card effect records from the X_CardEffect table into fixed-point values for a given card
 * level, and swaps two skill ids in a hero's starting skill list. GetCardEffect reads the integer
 * for the level, divides it by 1000 only for four fn_type codes, and drops the sign. The integer
 * constants are fn_type codes, and the static LFixed fields are shared divisors.
 */
namespace DRALEBEX
{
    public class CardUtil
    {
        /// <summary>
        /// Effect type codes compared with a record's fn_type; of these, only four change how
        /// GetCardEffect scales the value.
        /// </summary>
        public const int PERCENT = 1;//百分比
        public const int ABSOLUTE = 2;//绝对值
        public const int ADD_BUFF_REPLACE_INSTANT_VALUE = 3;
        public const int ADD_BUFF_REPLACE_INSTANT_VALUE_P = 4;
        public const int ADD_POWER_UPPER_LIMIT = 5;
        public const int ADD_BUFF_REPLACE_DURING = 6;
        public const int ADD_POWER_RELOAD_SPEED_P = 7;
        public const int HIT_REDUCE_CD = 8;
        public const int KILL_REDUCE_CD = 9;
        public const int REDUCE_SKILL_MAX_CD = 10;
        public const int MODIFICATION_BUFF_SUCK_RATIO = 11;
        public const int MODIFICATION_BUFF_DURING = 12;
        public const int ORIGINAL_PERCENT = 13;//当前属性百分比
        public const int RESET_BUFF_ELAPSED_TIME = 14;//重置Buff进行到多久
        public const int REMOVE_ADD_BUFF = 15;//移除原本Buff并添加新Buff
        public const int ABSOLUTE_INT = 16;//绝对值（int）
        public const int REPLACE_SKILL_RANGE = 17;//替换技能范围(从Range表格id1--->id2)
        public const int ADD_SKILL_MAX_CD = 18;//为某个技能添加最大cd(【技能最大CD】=【该技能原本最大CD】+【x】配置为绝对值)
        public const int SWOP_HERO_INIT_SKILL = 19;//[英雄初始技能]的两个id互换(config中，
        public const int ADD_SKILL_SELECT_RADUIS = 20; //为技能选择范围_增加范围（圆环减小，圆增大， 线减少，矩形增大）
        public const int ReplaceSkillCanUseInControl = 21;//研究院-被控状态需要再替换一次技能可用(使用：在替换技能id之上再替换替换选择技能可用)
        public const int ADD_BUFF_COMBO_TIMES_REPLACE_INSTANT_VALUE = 22;//当某个buff连锁次数大于等于最大次数时，该buff的数值增加

        public static LFixed _1000 = Fix.ToFix(1000);
        public static LFixed _100 = Fix.ToFix(100);
        public static LFixed _10 = Fix.ToFix(10);

        //================ cal pecent ================
        /// <summary>
        /// 计算百分比加成 base*(100+percent)/100
        /// </summary>
        /// <param name="resValue">基础百分比</param>
        /// <param name="percent">%个数</param>
        /// <returns></returns>
        static LFixed CalPercentValue(LFixed resValue, int percent)
        {
            // Example: resValue 200 and percent 15 give 200 + 200 × 0.15 = 230.
            LFixed secPercent = Fix.ToFix(percent) / _100;
            return resValue + resValue * secPercent;
        }
        static LFixed CalOriginalPercentValue(LFixed resValue, int percent)
        {
            // Returns only the share, without the base: 200 at 15 percent gives 30.
            LFixed secPercent = Fix.ToFix(percent) / _100;
            return resValue * secPercent;
        }

        /// <summary>
        /// 计算绝对属性加成
        /// </summary>
        /// <param name="configValue"></param>
        /// <returns></returns>
        static LFixed CalAbsoluteValue(int configValue)
        {
            // The config holds thousandths: 2500 becomes 2.5.
            LFixed secPercent = Fix.ToFix(configValue) / _1000;
            return secPercent;
        }
        //一些技能替换buff的,本质是交换两个技能的id,而不是换技能
        public static void ReplaceHeroInitSkill(System.Collections.Generic.List<int> skills, TBL.X_CardEffect.Data.Values cardEffectRecord)
        {
            // A zero in either id means there is nothing to swap, so the list is left unchanged.
            if (0 == cardEffectRecord.remove_buff)
            {
                return;
            }
            if (0 == cardEffectRecord.add_buff)
            {
                return;
            }
            //两种buff一种新替换上的，一种被收掉的
            int index1 = skills.IndexOf(cardEffectRecord.add_buff);
            int index2 = skills.IndexOf(cardEffectRecord.remove_buff);
            if(index1 != -1 && index2 != -1)
            {
                skills[index1] = cardEffectRecord.remove_buff;
                skills[index2] = cardEffectRecord.add_buff;
            }
        }

        public static LFixed GetCardEffect(int cardEffectID, int cardLevel)
        {
            TBL.X_CardEffect.Data.Values data;
            if(TBL.X_CardEffect.Data.map.TryGetValue(cardEffectID, out data))
            {
                // cardLevel is 1-based: level 1 reads element 0.
                LFixed resValue = Fix.ToFix(data.card_level_effect[cardLevel - 1]);
                // These four types store thousandths, so 1500 becomes 1.5; any other type returns
                // the whole integer.
                switch (data.fn_type)
                {
                    case CardUtil.REDUCE_SKILL_MAX_CD:
                    case CardUtil.MODIFICATION_BUFF_DURING:
                    case CardUtil.ABSOLUTE:
                    case CardUtil.ADD_BUFF_REPLACE_DURING:
                        resValue = resValue / CardUtil._1000;
                        break;
                }
                // The result is never negative: a configured -300 of type ABSOLUTE becomes -0.3
                // and then 0.3.
                if(resValue < 0)
                {
                    resValue = resValue.Abs;
                }
                return resValue;
            }
            else
            {
                // An unknown effect id yields zero.
                return LFixed.zero;
            }
        }
    }
}
