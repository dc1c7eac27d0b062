/*
 * Drives the player's power bar on a life bar object: a slider for available shots, a gray image
 * for raw power, an optional special segment and a reload panel. Init finds the parts.
 * SetPowerSliderData then picks the first of the player's skills whose table row has
 * show_power_bar 1 and a nonzero power_cost. It sets the fill image and the cell count, and
 * ShowSpecailPowerTag reserves the tail of the bar for the hero's strength_power_percent.
 * LateUpate, called each frame, recomputes the fills from that skill's power and calls
 * SetSliderValue, which splits a value between the slider and the special segment. It then calls
 * ShowReLoadBulletUI.
 */
using System;
using TBL.X_Hero;
using TBL.X_Skill;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarPowerSlider : System.IDisposable
    {
        private GameObject mLifeBar;   //血条的Obj

        private Slider mPowerSlider;    //能量槽主体
        private Image mPowerSliderImage;
        private Image mPowerSliderImagePurple;
        private Image mPowerSliderImageGray;
        /// <summary>
        /// Share of the bar left for normal power. It stays 1 when the hero has no special segment,
        /// and is otherwise 1 minus mSpecailPowerPercent.
        /// </summary>
        private float mPowerPercent = 1f;   //计算专用能量槽百分比
        private ViewEntity mPlayer;
        private Image mPowerSpecailTag;     //专属能量槽图片
        private ReLoadBulletView mReloadBullte;

        //cell Create参数
        private LifeBarCellCreater mCellCreator;
        /// <summary>
        /// Index into the player's SkillsInfo of the chosen skill; stays 0 if no skill qualifies.
        /// </summary>
        private int mSkillsIndex;
        private int mHeroId;
        private float mTotalSpecailPowerLength;
        private float mTotalSpecailPowerHigh;
        /// <summary>
        /// Cell count last pushed to mCellCreator, so cells are rebuilt only when it changes.
        /// </summary>
        private float mCurBulletCount;
        /// <summary>
        /// Set once StartReLoad has been called, so that call happens once per reload.
        /// </summary>
        private bool sendReloadButtletMsg;
        private bool isSpecailPower;


        private float mSpecailPowerPercent;

        /// <summary>
        /// Order matters here: the fill images must be found before SetPowerSliderData, which
        /// points the slider's fillRect at one of them.
        /// </summary>
        public void Init(GameObject lifeBarObj, int heroId, Texture2D splitImg)
        {
            mLifeBar = lifeBarObj;
            mHeroId = heroId;

            mCellCreator = mLifeBar.GetChildUIScript<LifeBarCellCreater>("SliderPower/Image");
            mCellCreator.TextureImg = splitImg;

            mPowerSliderImage = mLifeBar.GetChildUIScript<Image>("SliderPower/Fill Area/Fill");
            mPowerSliderImagePurple = mLifeBar.GetChildUIScript<Image>("SliderPower/Fill Area/Fill_Purple");
            mPowerSliderImagePurple.gameObject.SetActive2(false);
            mPowerSliderImageGray = mLifeBar.GetChildUIScript<Image>("SliderPower/Fill Area/Fill_Gray");
            mPowerSliderImageGray.fillAmount = 1;

            mPowerSpecailTag = mLifeBar.GetChildUIScript<Image>("SliderPower/SpecailPowerTag");

            mPowerSlider = mLifeBar.GetChildUIScript<Slider>("SliderPower");
            mPowerSlider.gameObject.SetActive2(false);
           mPowerSpecailTag.gameObject.SetActive2(false);
                
            mPowerSlider.value = 1f;

            //设置能量条互动组件
            SetPowerSliderData();
        }

        /// <summary>
        /// 设置能量条组件
        /// </summary>
        private void SetPowerSliderData()
        {
            // The player comes from VMCache, not from the life bar, so the bar follows whatever
            // VMCache reports as the player.
            mPlayer = VMCache.Instance.GetPlayer();

            //寻找显示能量槽的技能
            if (mPlayer != null)
            {
                var skills = mPlayer.Model.UiInfo.SkillsInfo;
                // Stops at the first qualifying skill. A skill missing from the table, with
                // show_power_bar other than 1 or with a zero power_cost is skipped.
                for (int i = 0, count = skills.Count; i < count; i++)
                {
                    VSkillInfo skill = skills[i];
                    if (skill == null)
                    {
                        continue;
                    }

                    int skillID = skill.SkillID;
                    var skillTblData = TBL.X_Skill.Data.map;
                    if (skillTblData.ContainsKey(skillID))
                    {
                        TBL.X_Skill.Data.Values value = skillTblData[skillID];
                        if (value.show_power_bar != 1)
                        {
                            continue;
                        }
                        if(value.power_cost == 0)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }

                    mSkillsIndex = i;


                    // Hero id 1022 fills with the purple image and every other hero with the
                    // normal one. The slider's fillRect is pointed at whichever image is shown.
                    if(mHeroId == 1022)
                    {
                        mPowerSliderImage.gameObject.SetActive2(false);
                        mPowerSliderImagePurple.gameObject.SetActive2(true);
                        mPowerSlider.fillRect = mPowerSliderImagePurple.rectTransform;
                    }
                    else
                    {
                        mPowerSliderImage.gameObject.SetActive2(true);
                        mPowerSliderImagePurple.gameObject.SetActive2(false);
                        mPowerSlider.fillRect = mPowerSliderImage.rectTransform;
                    }

                    // Cells are set only for 30 shots or fewer; for example, PowerMax 100 and
                    // PowerCost 20 give 5 cells. Above 30, LateUpate sets the cell value to 1.
                    float bulletCount = skill.PowerMax / skill.PowerCost;
                    if (bulletCount <= 30)
                    {
                        mCurBulletCount = bulletCount;
                        if (null != mCellCreator)
                        {
                            mCellCreator.Value = bulletCount;
                        }

                    }

                    //显示专属能量槽
                    ShowSpecailPowerTag();
                    break;
                }
            }



        }

        /// <summary>
        /// 如果候选项有满足显示专属能量槽的，显示它
        /// </summary>
        private void ShowSpecailPowerTag()
        {
            //如果是特殊角色，显示专属能量槽
            TBL.X_Hero.Data.Values curHeroIns;
            // Only heroes with a table row and a positive strength_power_percent get the segment;
            // otherwise mPowerPercent keeps its value.
            if (TBL.X_Hero.Data.map.TryGetValue(mHeroId, out curHeroIns))
            {
                if (mPlayer != null)
                {
                    mSpecailPowerPercent = curHeroIns.strength_power_percent;

                    if (mSpecailPowerPercent > 0)
                    {
                        mPowerSpecailTag.fillAmount = mSpecailPowerPercent;

                        // Example: strength_power_percent 0.3 leaves 0.7 for normal power, and the
                        // tag sits at x 3 + 0.7 × LIFEBAR_MAX_LENGTH.
                        mPowerPercent = 1 - mSpecailPowerPercent;
                        mPowerSpecailTag.color = new Color(5 / 255f, 190 / 255f, 250 / 255f);
                        isSpecailPower = true;

                        mPowerSpecailTag.gameObject.SetActive2(true);

                        float offsetX = mPowerPercent * GameConfig.LIFEBAR_MAX_LENGTH;
                        mPowerSpecailTag.transform.SetAnchoridPositionX(3 + (float)offsetX);
                        mPowerSpecailTag.fillAmount = mSpecailPowerPercent;

                        // Hero 1003 repeats the same setup with a base of 2 instead of 3. Hero
                        // 1002 recolours the tag and empties it, and SetSliderValue keeps that
                        // hero's whole value on the slider.
                        if (mHeroId == 1003)
                        {
                            //兼容大暴那奇前端能量条中红色的位置
                            mPowerPercent = 1 - mSpecailPowerPercent;
                            mPowerSpecailTag.color = new Color(5 / 255f, 190 / 255f, 250 / 255f);
                            isSpecailPower = true;

                            mPowerSpecailTag.gameObject.SetActive2(true);

                            offsetX = mPowerPercent * GameConfig.LIFEBAR_MAX_LENGTH;
                            mPowerSpecailTag.transform.SetAnchoridPositionX(2 + (float)offsetX);
                            mPowerSpecailTag.fillAmount = mSpecailPowerPercent;
                        }
                        else if (mHeroId == 1002)
                        {
                            mPowerSpecailTag.color = new Color(252 / 255f, 179 / 255f, 39 / 255f);
                            mPowerSpecailTag.fillAmount = 0;
                        }

                    }
                }
            }
        }

        public void LateUpate()
        {
            // Expects SetPowerSliderData to have found a player, since mPlayer is dereferenced
            // here without a check. A dead player or a missing UiInfo leaves the bar as it is.
            if (mPlayer.Model == null)
            {
                return;
            }

            if (!mPlayer.Model.IsDead && mPlayer.Model.UiInfo != null)
            {
                VSkillInfo skillInfo = mPlayer.Model.UiInfo.SkillsInfo[mSkillsIndex];
                // A missing skill or a zero cost hides the reload panel and skips the update,
                // which also keeps the divisions by PowerCost below from running.
                if (skillInfo == null || skillInfo.PowerCost == 0)
                {
                    sendReloadButtletMsg = false;
                    UIPanelManager.HidePanelByName(UI_PANEL_NAME.RELOAD_BULLET_VIEW);
                    return;
                }

                //计算一个百分比
                float powerPercent = skillInfo.PowerCurrent / skillInfo.PowerMax;

                //更新特殊能量槽
                if (mPowerSliderImageGray.fillAmount != powerPercent)
                {
                    // The gray fill moves only for changes over 0.01 or on reaching empty or full,
                    // so tiny per-frame changes are skipped.
                    if (powerPercent == 0 || powerPercent == 1 ||
                        Math.Abs(mPowerSliderImageGray.fillAmount - powerPercent) > 0.01f)
                    {
                        mPowerSliderImageGray.fillAmount = powerPercent;
                    }

                }

                //计算总子弹数
                float count = skillInfo.PowerMax / skillInfo.PowerCost;

                //判断子弹格子的计算方式，如果格子数大于30，启用分割图渲染，反之，那些小图标方式
                if (count <= 30)
                {
                    // Cells are rebuilt only when the shot count differs from the last one pushed.
                    if (count != mCurBulletCount && null != mCellCreator)
                    {
                        mCurBulletCount = count;
                        //如果当前子弹数不等于格子数，格子就需要重新创建
                        mCellCreator.Value = count;
                    }

                    // Only whole shots show: PowerMax 100, PowerCost 20 and PowerCurrent 70 give 5
                    // cells, 3 shots and a value of 3 × 0.2 = 0.6.
                    int curBulletCount =
                        (int)(skillInfo.PowerCurrent / skillInfo.PowerCost); //当前有几颗子弹
                    float singleBullectPower = 1f / count; //当前每颗子弹掉血有多少
                    float value = curBulletCount * singleBullectPower; //计算进度条当前有多长
                    // With a special segment, the shown total is the slider value plus the tag
                    // fill, so the new value is compared against that sum.
                    if (mSpecailPowerPercent > 0)
                    {
                        if (value != (mPowerSlider.value + mPowerSpecailTag.fillAmount))
                        {
                            SetSliderValue(value);
                        }
                    }
                    else
                    {
                        if (value != mPowerSlider.value)
                        {
                            SetSliderValue(value);
                        }
                    }
                }
                else
                {
                    // Over 30 shots, the cell value is 1 and the slider follows the raw percent,
                    // updating only on changes of 0.01 or more.
                    if (null != mCellCreator)
                    {
                        mCellCreator.Value = 1;
                    }
                    float curPower = mPowerSlider.value;
                    if (Math.Abs(powerPercent - curPower) >= 0.01)
                    {
                        SetSliderValue(powerPercent);
                    }
                }
                mCurBulletCount = count;


                //修正能量条
                if (mPowerSliderImage.gameObject.activeSelf)
                {
                    if (mPowerSlider.value < mSpecailPowerPercent)
                    {
                        if (mPowerSliderImage.color != Color.red)
                        {
                            mPowerSliderImage.color = Color.red;
                        }
                    }
                    else
                    {
                        if (mPowerSliderImage.color != Color.white)
                        {
                            mPowerSliderImage.color = Color.white;
                        }
                    }

                }


                ShowReLoadBulletUI();

            }
        }

        /// <summary>
        /// Splits value between the slider and the special tag. With mPowerPercent 0.7, a value of
        /// 0.5 gives slider 0.5 and tag 0, and a value of 0.9 gives slider 0.7 and tag 0.2. Hero
        /// 1002 always puts the whole value on the slider. A value of exactly 1 starts the
        /// BulletFull effect on the slider; any other value stops it.
        /// </summary>
        private void SetSliderValue(float value)
        {
            float powerSliderValue = 0;
            float specailSliderValue = 0;
            if (value <= mPowerPercent)
            {
                powerSliderValue = value;
                specailSliderValue = 0;
            }
            else
            {
                if (mHeroId == 1002)
                {
                    powerSliderValue = value;
                    specailSliderValue = 0;
                }
                else
                {
                    powerSliderValue = mPowerPercent;
                    specailSliderValue = value - mPowerPercent;
                }
            }

            mPowerSlider.value = powerSliderValue;
            mPowerSpecailTag.fillAmount = specailSliderValue;

            if (value == 1)
            {
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BulletFull, mPowerSlider.transform);
            }
            else
            {
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(mPowerSlider.transform, eUIEffectType.BulletFull);
            }
        }

        private void InitPowerCell(Transform trans, int index)
        {
            // Places a cell marker at the end of shot index + 1, using the first skill entry: x =
            // 3 + cost × (index + 1) × LIFEBAR_MAX_LENGTH / PowerMax.
            VSkillInfo skillInfo = mPlayer.Model.UiInfo.SkillsInfo[0];

            float cost = skillInfo.PowerCost;

            double offsetX = cost * (index + 1) * GameConfig.LIFEBAR_MAX_LENGTH / skillInfo.PowerMax;
            trans.GetComponent<RectTransform>().SetAnchoredPosX(3 + (float)offsetX);
        }

        private void ShowReLoadBulletUI()
        {
            // Reads the first skill entry's reload state. While it reloads, the panel is opened if
            // needed and StartReLoad is called once. Once the reload ends, the flag clears and the
            // panel is hidden.
            VSkillInfo skillInfo = mPlayer.Model.UiInfo.SkillsInfo[0];
            if (skillInfo.ReLoading)
            {
                if (!sendReloadButtletMsg)
                {
                    sendReloadButtletMsg = true;
                    if (mReloadBullte == null || !mReloadBullte.IsOpen())
                    {
                        mReloadBullte = UIPanelManager.ShowPanel(UI_PANEL_NAME.RELOAD_BULLET_VIEW) as ReLoadBulletView;
                    }

                    mReloadBullte.StartReLoad(mPlayer, skillInfo.SkillID);
                }

            }
            else
            {
                sendReloadButtletMsg = false;
                UIPanelManager.HidePanelByName(UI_PANEL_NAME.RELOAD_BULLET_VIEW);
            }
        }

        /// <summary>
        /// Hides the panel only if this bar has opened one.
        /// </summary>
        public void HideReloadBullte()
        {
            if (mReloadBullte != null)
            {
                sendReloadButtletMsg = false;
                UIPanelManager.HidePanelByName(UI_PANEL_NAME.RELOAD_BULLET_VIEW);
            }
        }

        /// <summary>
        /// Refills the slider and reapplies the special segment setup; ShowSpecailPowerTag resets
        /// the tag fill only for heroes that have a segment.
        /// </summary>
        public void Reset()
        {
            mPowerSlider.value = 1f;
            ShowSpecailPowerTag();
        }

        /// <summary>
        /// Drops references without calling TryDispose on them.
        /// </summary>
        public void OnDestory()
        {
            mLifeBar = null;
            mPlayer = null;
            mCellCreator = null;
            mPowerSlider = null;
            isSpecailPower = false;
        }

        bool mDispose = false;
        public virtual void Dispose()
        {
            // Repeat calls return early. Each part is then replaced by what TryDispose returns.
            if (mDispose) return; mDispose = true;

            mLifeBar = mLifeBar.TryDispose();
            mPlayer = null;
            mPowerSlider = mPowerSlider.TryDispose();
            mCellCreator = mCellCreator.TryDispose();
            mPowerSliderImage = mPowerSliderImage.TryDispose();
            mPowerSliderImagePurple = mPowerSliderImagePurple.TryDispose();
            mPowerSpecailTag = mPowerSpecailTag.TryDispose();
            mReloadBullte = null;
        }
    }
}
