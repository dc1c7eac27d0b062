namespace DRALEBEX
{
    /// <summary>
    /// 技能操作处理
    /// </summary>
    public abstract class InputSkillComp : InputComp
    {
        /// <summary>
        /// 技能按下
        /// </summary>
        public abstract void Down(int skillId , SkillBtnLogic curBtnLogic);

        /// <summary>
        /// 技能抬起
        /// </summary>
        public abstract void Up(int skillId , SkillBtnLogic curBtnLogic);

        /// <summary>
        /// 拖动技能
        /// </summary>
        public abstract void Move(int skillId , SkillBtnLogic curBtnLogic);

        /// <summary>
        /// 取消技能
        /// </summary>
        /// <param name="idx"></param>
        public abstract void Cancel(byte idx);

        /// <summary>
        /// 清除输入映射的数据
        /// </summary>
        public abstract void ResetParam();

        /// <summary>
        /// 按钮释放触发 清除方向推手的更改
        /// </summary>
        public abstract void ResetByView();

        /// <summary>
        /// Cached on first use and kept until a subclass clears it in OnEnd, so a player swapped
        /// during a battle is not seen until then.
        /// </summary>
        protected ViewEntity mPlayer;
        protected ViewEntity Player
        {
            get
            {
                if (mPlayer == null)
                {
                    // If GetPlayer returns null, the cache stays null and the next read asks
                    // again.
                    mPlayer = SimpleSingleton<VMCache>.Instance.GetPlayer();
                }

                return mPlayer;
            }
        }
    }
}
