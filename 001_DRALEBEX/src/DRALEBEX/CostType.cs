namespace DRALEBEX
{
    /// <summary>
    /// 英雄购买类型 灵魂石，金币，钻石          
    /// 有需求修改这个类
    /// </summary>
    class CostType
    {
        /// <summary>
        /// 英雄类型
        /// </summary>
        public static int Gifts = 1;

        /// <summary>
        /// 礼包，商店、抽卡
        /// </summary>        
        public static int OtherType = 2;

        /// <summary>
        /// 金币类型
        /// </summary>
        public static int GoldType = 9000;

        /// <summary>
        /// 钻石类型
        /// </summary>
        public static int DiamondType = 9001;

        /// <summary>
        /// 消耗道具类型统一为9002
        /// </summary>
        public static int CeelType = 9002;     
    }
}
