/*
 * Pooled event payload that pairs a player's role info with the clicked object; Get takes one from
 * a static pool and Release returns it.
 */
using UnityEngine;
using proto;

namespace DRALEBEX
{
    public class HeroClickMsgInfo
    {
        public static XPool<HeroClickMsgInfo> s_Pool = new XPool<HeroClickMsgInfo>();

        public PbRoleIconInfo msgInfo;
        public GameObject obj;

        public void Release()
        {
            s_Pool.Put(this);
        }

        public static HeroClickMsgInfo Get()
        {
            return s_Pool.Get();
        }
    }
}
