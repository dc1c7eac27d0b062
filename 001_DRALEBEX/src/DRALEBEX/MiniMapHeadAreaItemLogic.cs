/*
 * Drives one hero head slot in the minimap head area. It finds the slot's child widgets and binds
 * a ViewEntity through SetData. On each Update it tracks the hero's death state with the isDead
 * flag: an HP bar shows while the hero is alive, and a gray, masked icon with a rebirth countdown
 * shows while it is dead. It also flips the ultimate-ready indicator and its particles when that
 * skill's power fills or drains. Enemy slots hide on revive in scene modes other than 2 and
 * reappear through the player-dead handler registered in the constructor, which Dispose removes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class MiniMapHeadAreaItemLogic : IDisposable
    {
        GameObject parent;
        Image icon;
        Image hpBar;
        /// <summary>
        /// The full-size bar is captured at construction; UpdateHP scales only its width from this
        /// size.
        /// </summary>
        Vector2 hpBarOriginSize;
        Text countDownTxt;
        GameObject hpBarObj;
        GameObject recruitEnabledObj;
        GameObject recruitDisabledObj;
        GameObject recruitEffect;
        ParticleSystem[] recruitEffectList;


        ViewEntity entity;
        /// <summary>
        /// Holds the rebirth time last read from the model's UiInfo.
        /// </summary>
        float deadOnFlootRemain;
        /// <summary>
        /// Edge flag: set when the dead branch first runs, so the mask, gray and timer setup happen
        /// once per death, and cleared on revive.
        /// </summary>
        bool isDead;
        int HpMaskMsxLenth = 54;
        /// <summary>
        /// Starts at -1, a value the current/max HP ratio does not reach for non-negative HP, so
        /// the first UpdateHP always writes the bar size.
        /// </summary>
        float mLastRadio = -1;
        Image deadMask;

        /// <summary>
        /// Edge flag for the ultimate indicator, so its objects and particles toggle only when
        /// power crosses full.
        /// </summary>
        bool mUltimateIsFull;

        bool mIsDisposed;

        public MiniMapHeadAreaItemLogic(GameObject obj)
        {
            parent = obj;
            icon = obj.GetChildUIScript<Image>("IconBg/Icon");

            hpBarObj = obj.FindChildObj("HpBar");
            if (hpBarObj != null)
            {
                hpBar = hpBarObj.GetChildUIScript<Image>("Bar");
                hpBarOriginSize = hpBar.rectTransform.sizeDelta;
                hpBarObj.SetActive2( true);
            }

            countDownTxt = obj.GetChildUIScript<Text>("CountDownTxt");
            if (countDownTxt != null)
            {
                countDownTxt.text = string.Empty;
                countDownTxt.gameObject.SetActive2( true);
            }


            deadMask = obj.GetChildUIScript<Image>("IconBg/Icon/DeadMask");

            recruitEnabledObj = obj.FindChildObj("RecruitEnabled");
            // Every slot starts in the not-ready indicator state; UpdateRecruitInfo moves it to
            // ready once power is full.
            recruitEnabledObj.SetActive2(false);   
            
            recruitDisabledObj = obj.FindChildObj("RecruitDisabled");
            recruitDisabledObj.SetActive2(true);

            recruitEffect = obj.FindChildObj("RecruitEffect");
            if (recruitEffect != null)
            {
                mUltimateIsFull = false;
                recruitEffect.SetActive2( false);
                // Passing true also collects particle systems under inactive children, which
                // matters because the effect root was just deactivated.
                recruitEffectList = recruitEffect.GetComponentsInChildren<ParticleSystem>(true);
                SetRecuritEffectsEnabled(false);
            }

            // The handler stays registered until Dispose, so each instance must be disposed to
            // leave the notifier.
            PanelEvents.notifier.Regist(PanelEvents.ENTITY_PLAYER_DEAD, OnHeroDead);
            
        }

        public void SetData(ViewEntity entity)
        {
            this.entity = entity;
            SetIcon();
        }

        void SetIcon ()
        {
            // The hero id maps to an icon name in the hero table, and the sprite of that name is
            // picked from the loaded minimap head asset. If the id is missing or the asset has no
            // main asset, the icon keeps its current sprite.
            int heroId = entity.Model.UiInfo.HeroId; 
            if (TBL.X_Hero.Data.map.ContainsKey(heroId))
            {
                string nickname = TBL.X_Hero.Data.map[heroId].icon;

                ResLoader loader = SimpleSingleton<ResManager>.Instance.Load("UI/MiniMap/MiniMapHead");
                if (loader.mMainAsset != null)
                {
                    icon.sprite = loader.LoadAll().GetResFromVec<Sprite>(nickname);
                    if (null != icon.sprite)
                    {
                        // The icon's parent is shown only once a sprite was found.
                        icon.transform.parent.gameObject.SetActive2(true);
                    }
                }
            }
        }        

        public void Update(float t)
        {
            if (entity != null)
            {
                // check revive state
                if (!entity.Model.IsDead)
                {
                    // Runs once on revive and undoes the dead visuals set in the other branch,
                    // using the mask-based gray variant under the Steam UI mode.
                    if (isDead)
                    {
                        isDead = false;

                        if(null != deadMask)
                        {
                            deadMask.gameObject.SetActive2(false);
                        }

                        if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
                        {
                            GrayUtils.SetImageGrayForMask(icon, false);
                        }
                        else
                        {
                            GrayUtils.SetImageGray(icon, false);
                        }

                        // In scene modes other than 2, a revived enemy slot is hidden and this
                        // frame's update stops; OnHeroDead shows it again when that hero next
                        // dies.
                        if (!entity.Model.IsMyTeamate())
                        {
                            if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType != 2)
                            {
                                this.Visiabled = false;
                                return;
                            }
                        }
                    }

                    // While the hero is alive, every frame shows the bar and clears any countdown
                    // text, so only HP is displayed.
                    hpBarObj.SetActive2( true);
                    if (countDownTxt != null && countDownTxt.text.Length > 0)
                    {
                        countDownTxt.text = string.Empty;
                    }

                    UpdateHP();
                }
                else
                {
                    if (!isDead)
                    {
                        isDead = true;

                        if (null != deadMask)
                        {
                            deadMask.gameObject.SetActive2(true);
                        }

                        if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
                        {
                            GrayUtils.SetImageGrayForMask(icon, true);
                        }
                        else
                        {
                            GrayUtils.SetImageGray(icon, true);
                        }

                        // SetupDeadTime reads the rebirth time once; UpdateCountDown below
                        // refreshes it every frame anyway.
                        SetupDeadTime();
                    }

                    hpBarObj.SetActive2( false);
                    countDownTxt.gameObject.SetActive2( true);
                    UpdateCountDown();
                }

                // Runs whether the hero is alive or dead, so the ultimate indicator keeps tracking
                // power during a death.
                UpdateRecruitInfo();
            }
        }

        void SetupDeadTime()
        {
            float rt = deadOnFlootRemain;
            if (entity != null && entity.Model != null)
            {
                rt = entity.Model.UiInfo.ReBornTime;
                deadOnFlootRemain = rt;
            }
        }

        void UpdateHP()
        {
            // update hp
            if (hpBar != null)
            {
                float curHp = entity.Model.UiInfo.CurHp;
                float maxHp = entity.Model.UiInfo.MaxHp;
                // Bar width is the origin width times current/max HP; for example, 300 of 1200 HP
                // with an origin width of 100 gives 25. The size is rewritten only when the ratio
                // changes.
                var radio = curHp / maxHp;

                if (radio != mLastRadio)
                {
                    mLastRadio = radio;
                    hpBar.rectTransform.sizeDelta = new Vector2(hpBarOriginSize.x * radio, hpBarOriginSize.y);
                }
            }
        }

        void UpdateCountDown()
        {
            deadOnFlootRemain = entity.Model.UiInfo.ReBornTime;
            GameViewData gameViewdata = SimpleSingleton<VMCache>.Instance.ViewData;
            VMKingSceneData kingsceneData = gameViewdata.CurFrameBuffer.mSceneData as VMKingSceneData;
            if (entity != null && entity.Model != null)
            {
                if (null != kingsceneData)
                {
                    // Team 0 is matched to the A king flag and team 1 to the B flag; when that
                    // team's king is dead, the countdown is left blank.
                    if ((entity.Model.TeamId == 0 && kingsceneData.IsTeamAKingDead)
                        || (entity.Model.TeamId == 1 && kingsceneData.IsTeamBKingDead))
                    {
                        countDownTxt.text = string.Empty;
                    }
                    else
                    {
                        // The value is rounded up, so 3.2 remaining shows as 4.
                        countDownTxt.text = Mathf.CeilToInt(deadOnFlootRemain).ToString();
                    }
                }
                else
                {
                    countDownTxt.text = Mathf.CeilToInt(deadOnFlootRemain).ToString();
                }
            }
        }

        void UpdateRecruitInfo()
        {
            //判断大招是否可用
            if (recruitEnabledObj != null && recruitDisabledObj != null)
            {
                var skillList = entity.Model.UiInfo.SkillsInfo;
                if (skillList != null)
                {
                    var skillInfo = GetUltimateSkill(skillList);
                    if(skillInfo != null)
                    {
                        // The indicator is ready once current power reaches max; both directions
                        // act only when mUltimateIsFull changes.
                        if(skillInfo.PowerCurrent >= skillInfo.PowerMax)
                        {
                            if (!mUltimateIsFull)
                            {
                                mUltimateIsFull = true;
                                recruitEnabledObj.SetActive2(true);
                                recruitDisabledObj.SetActive2(false);
                                recruitEffect.SetActive2(true);
                                SetRecuritEffectsEnabled(true);
                            }
                        }
                        else if (mUltimateIsFull)
                        {
                            mUltimateIsFull = false;
                            recruitEnabledObj.SetActive2(false);
                            recruitDisabledObj.SetActive2(true);
                            recruitEffect.SetActive2(false);
                            SetRecuritEffectsEnabled(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first skill in list order whose skill table row has skill_style 2. Skills
        /// without a table row are skipped, and null comes back when none match, which leaves the
        /// indicator untouched.
        /// </summary>
        VSkillInfo GetUltimateSkill(List<VSkillInfo> list)
        {
            for(int i = 0, len = list.Count; i < len; i++)
            {
                var cur = list[i];
                TBL.X_Skill.Data.Values skillData = null;
                if(TBL.X_Skill.Data.map.TryGetValue( cur.SkillID, out  skillData))
                {
                    if(skillData.skill_style == 2)
                    {
                        return cur;
                    }
                }
            }
            return null;
        }

        public bool Visiabled
        {
            // Uses activeSelf, so a slot under an inactive parent still reads as visible if its
            // own object is active.
            get { return parent != null && parent.activeSelf; }
            set { if (parent != null)
                {
                    parent.SetActive2(value);
                } }
        }

        void OnHeroDead(ref EventArguments e)
        {
            DeadMsg dm = e.param as DeadMsg;
            // Only the death of the entity bound to this slot shows it again; other deaths are
            // ignored.
            if (entity != null && entity.Model != null
                && entity.Uid == dm.DeaderID)
            {
                Visiabled = true;
            }
        }

        /// <summary>
        /// Plays or stops every particle system collected under the effect root, and does nothing
        /// when the effect root was missing at construction.
        /// </summary>
        void SetRecuritEffectsEnabled(bool value)
        {
            if (recruitEffectList != null)
            {
                for (int i = 0, len = recruitEffectList.Length; i < len; i++)
                {
                    var particle = recruitEffectList[i];
                    if (value)
                    {
                        particle.Play();
                    }
                    else
                    {
                        particle.Stop();
                    }
                }
            }
        }

        public void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;

            // Removing the handler first stops OnHeroDead from running on a slot whose fields are
            // being cleared.
            PanelEvents.notifier.Remove(PanelEvents.ENTITY_PLAYER_DEAD, OnHeroDead);            

            entity = null;
            recruitEffectList = null;

            parent = parent.TryDispose();
            icon = icon.TryDispose();
            hpBar = hpBar.TryDispose();
            countDownTxt = countDownTxt.TryDispose();
            hpBarObj = hpBarObj.TryDispose();
            recruitEnabledObj = recruitEnabledObj.TryDispose();
            recruitDisabledObj = recruitDisabledObj.TryDispose();
            recruitEffect = recruitEffect.TryDispose();
        }
    }
}
