/*
 * Holds the current mode number for other code to read and write; Clear resets it to 0, its
 * starting value.
 */
using UnityEngine;
using proto;
using TBL;

namespace DRALEBEX
{
    //排位赛
    internal class ModeType : IDataManager
    {
        private int mCurModeType = 0;        public ModeType()
        {
        }
        public int CurModeType
        {
            get { return mCurModeType; }
            set { mCurModeType = value; }
        }

        public void Clear()
        {
            mCurModeType = 0;
        }
    }
}
