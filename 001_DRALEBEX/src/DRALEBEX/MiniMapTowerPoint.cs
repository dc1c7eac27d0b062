/*
 * Shows a base or tower on the minimap with a health bar in friendly or enemy style, plus a
 * percentage label when the UI runs in Steam mode. Init caches both bars and checks the UI mode
 * once. SetData activates the bar parent that matches the entity's team and, in Steam mode, shows
 * the label with an outline colour for that team. Each Update computes the HP ratio and writes it
 * to whichever bar's parent is active, so SetData must have run to choose the bar. The label is
 * then refreshed only when the ratio changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// 地图自己的建筑，玩家主基地、防御塔
    /// </summary>
    public class MiniMapTowerPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapTowerPoint";
        public const string RES_PATH2 = "UI/UIpanel/Battle/Prefab/MiniMapTowerPoint2";

        private Image myTeamBar;
        private Image enemyBar;

        /// <summary>
        /// Set once in Init, so a change of UI mode during the match has no effect on this
        /// instance.
        /// </summary>
        private bool isSteamUI;
        private Text progressText;
        /// <summary>
        /// Last ratio written to the label, used to skip text updates on frames where health is
        /// unchanged.
        /// </summary>
        private float oldValue;
        bool mDisposed;
        public static readonly XPool<MiniMapTowerPoint> sPool = new XPool<MiniMapTowerPoint>();

        protected override void Init()
        {
            myTeamBar = mObj.GetChildUIScript<Image>("MyTeamBar/MyProcess");
            enemyBar = mObj.GetChildUIScript<Image>("EnemyBar/EnemyProcess");

            // steamOS 特殊处理
            isSteamUI = InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI;
            progressText = mObj.GetChildUIScript<Text>("Progress");
        }

        public override void SetData(ViewEntity entity)
        {
            base.SetData(entity);
            if (mEntity != null && mEntity.Model != null && myTeamBar != null && enemyBar != null)
            {
                if (mEntity.Model.IsMyTeamate())
                {
                    myTeamBar.transform.parent.gameObject.SetActive2(true);
                    enemyBar.transform.parent.gameObject.SetActive2(false);

                    if (isSteamUI && progressText != null)
                    {
                        progressText.gameObject.SetActive2(isSteamUI);
                        // The label starts at "100" until the first Update writes the real value.
                        progressText.SetTextById(7010, "100");
                        Outline outline = progressText.GetComponent<Outline>();
                        if (outline != null)
                        {
                            // Friendly towers get a dark outline on their label, and enemy towers
                            // a dark red one.
                            outline.effectColor = new Color32(4, 19, 38, 255);
                        }
                    }
                }
                else
                {
                    myTeamBar.transform.parent.gameObject.SetActive2(false);
                    enemyBar.transform.parent.gameObject.SetActive2(true);

                    if (isSteamUI && progressText != null)
                    {
                        progressText.gameObject.SetActive2(isSteamUI);
                        progressText.SetTextById(7010, "100");
                        Outline outline = progressText.GetComponent<Outline>();
                        if (outline != null)
                        {
                            outline.effectColor = new Color32(124, 0, 0, 255);
                        }
                    }
                }
            }
        }

        public override void Update()
        {
            UpdateHp();
        }

        // 更新血量
        private void UpdateHp()
        {
            if (mEntity != null && mEntity.Model != null)
            {
                HeroUiInfo info = mEntity.Model.UiInfo;
                if (info != null)
                {
                    float curHp = info.CurHp;
                    float maxHp = info.MaxHp;
                    float percent = curHp / maxHp;

                    // The active bar parent, chosen in SetData, decides which bar gets the fill.
                    if (myTeamBar.transform.parent.gameObject.activeSelf)
                    {
                        myTeamBar.fillAmount = percent;
                    }
                    else
                    {
                        enemyBar.fillAmount = percent;
                    }

                    UpdateProgressText(percent);
                }
            }
        }

        // 更新血量百分比
        private void UpdateProgressText(float percent)
        {
            // The text is rewritten only in Steam mode and only when the ratio differs from the
            // last one written.
            if (isSteamUI && progressText != null && oldValue != percent)
            {
                oldValue = percent;

                // The percentage is truncated, not rounded: 0.457 gives 45. Any ratio below 0.01,
                // including 0, gives 0 or less, and the label then shows "1".
                int intPercent = (int)(percent * 100f);
                if (intPercent > 0)
                {
                    progressText.SetTextById(7010, intPercent.ToString());
                }
                else
                {
                    progressText.SetTextById(7010, "1");
                }
            }
        }

        public override void Release()
        {
            base.Release();
            // Returned to the pool after base cleanup, to be reused for another building.
            sPool.Put(this);
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            base.Dispose();
            myTeamBar = myTeamBar.TryDispose();
            enemyBar = enemyBar.TryDispose();

            isSteamUI = false;
            oldValue = 100;
            progressText = progressText.TryDispose();
        }
    }
}
