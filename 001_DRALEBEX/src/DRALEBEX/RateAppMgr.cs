/*
 * Decides whether to ask the player to rate the app after a battle. Check returns false when the
 * RATE_APP function is closed or rating was disabled. Otherwise, a win with an MVP, legendary,
 * triple to penta kill or win-streak result raises a saved counter, and a prompt is due when that
 * counter equals one of the thresholds parsed from a comma-separated config value. A second saved
 * counter caps prompts at the number of thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRALEBEX
{
    public class RateAppMgr
    {
        private static RateAppMgr ins;

        /// <summary>
        /// PlayerPrefs.GetInt(FREQUENCY, 0)
        /// </summary>
        public int mPlayerPrefs = 0;

        private string prefsPrefixe = "paladinsRateApp";
        private const string FREQUENCY = "frequency";
        private const string MEET = "meet";

        private int mMeet = 1;

        private bool bDisableRateFun = true;
        private List<int> showRateKey = new List<int>();

        private bool bInit = false;

        public RateAppMgr()
        {

        }

        public bool Check()
        {
            if (!FuncOpenUtils.IsOpen(E_BlockFuncion.RATE_APP))
            {
                return false;
            }

            if (!bInit)
            {
                Init();
            }
            if (PlayerPrefs.GetString(prefsPrefixe + ".disabled", "false") == "true")
            {
                return false;
            }
            var result = CheckVictory();

            PlayerPrefs.Save();

            return result;
        }


        private bool CheckVictory()
        {
            mPlayerPrefs = PlayerPrefs.GetInt(FREQUENCY, 0);

            // Once as many prompts have been shown as there are thresholds, no more are offered;
            // with an empty config this holds from the start.
            if (mPlayerPrefs >= showRateKey.Count)
            {
                return false;
            }

            if (GlobalFunction.Instance.GetBattleResult() != (int)DRALEBEX.E_ResultType.RT_Win)
            {
                return false;
            }

            mMeet = PlayerPrefs.GetInt(MEET, 0);
            bool bMet = false;



            PanelBattleShare.ShareData shareData = new PanelBattleShare.ShareData();
            if (shareData != null)
            {
                if (shareData.IsMvp() || shareData.IsLegendary() || shareData.IsTripleKill() || shareData.IsQuadraKill() || shareData.IsPentaKill() || shareData.IsWinStreak())
                {
                    ++mMeet;
                    bMet = true;
                    PlayerPrefs.SetInt(MEET, mMeet);
                }
            }

            if (mPlayerPrefs < showRateKey.Count)
            {

                // Example: config "3,10" gives thresholds [3,10]. The third qualifying win makes
                // mMeet 3 and returns true with FREQUENCY 1; the tenth returns true with FREQUENCY
                // 2, after which the check above blocks every later prompt.
                if (bMet && showRateKey.Contains(mMeet))
                {
                    ++mPlayerPrefs;
                    PlayerPrefs.SetInt(FREQUENCY, mPlayerPrefs);
                    shareData = null;
                    return true;
                }
            }

            shareData = null;
            return false;
        }

        public void PopUpCareerIsOver()
        {
            // Writing 8 makes CheckVictory return false while the config lists at most 8
            // thresholds.
            mPlayerPrefs = 8;
            PlayerPrefs.SetInt(FREQUENCY, mPlayerPrefs);
            PlayerPrefs.Save();
        }

        public void Reset()
        {
            // Only the disabled key carries the prefix; the two counters are stored under their
            // bare names.
            PlayerPrefs.DeleteKey(prefsPrefixe + ".disabled");
            PlayerPrefs.DeleteKey(FREQUENCY);
            PlayerPrefs.DeleteKey(MEET);
        }
        private static readonly char[] SPLICT_SIGN = { ',' };

        #region private method
        private void Init()
        {
            showRateKey.Clear();

            string showData = E_ConstantValue.GetValue(E_ConstantValue.RATE_APP_CONFIG);

            if (showData != string.Empty)
            {
                // Empty pieces from doubled commas are dropped before int.Parse, which throws on
                // any non-numeric piece.
                string[] array = showData.Split(SPLICT_SIGN, StringSplitOptions.RemoveEmptyEntries);
                this.showRateKey = array.Select(int.Parse).ToList();
            }

            bInit = true;
        }
        #endregion

        public void DisableRate()
        {
            PlayerPrefs.SetString(prefsPrefixe + ".disabled", "true");
        }

        public static RateAppMgr Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new RateAppMgr();
                }
                return ins;
            }
        }
    }
}
