/*
 * Immutable record of a game uid with a platform account string and account type. All three are
 * set once in the constructor, because the setters are private.
 */
using System;
using proto;

namespace DRALEBEX
{
    public class Platform
    {
        public Platform(ulong uid, string account, EAccountType type)
        {
            UID = uid;
            Account = account;
            Type = type;
        }

        /// <summary>
        /// 0 是帐号不存在 >0 正常
        /// </summary>
        public ulong UID { get; private set; }

        /// <summary>
        /// 账户平台账号
        /// </summary>
        public string Account { get; private set; }

        /// <summary>
        /// 账户平台类型
        /// </summary>
        public EAccountType Type { get; private set; }
    }
}
