/*
 * Component version of the power bar. InitPowerBar binds it to one entity, hides it for
 * non-players and picks the skill to follow. UpdatePowerBar, called repeatedly, first sets the
 * gray raw-power fill. It then shows whole-shot cells when there are 30 or fewer shots, or a
 * stepped percent above that, and finally drives the reload panel. mCurPowerBar is the image whose
 * fill shows power, and InitPowerBar sets it to PowerBar.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using DRALEBEX;

public class LifeBarPowerBar : MonoBehaviour,IDisposable
{
    public Image PowerBar;
    public Image PowerBar_Gray;
    public Image PowerBar_Purple;

    public SplitImage CellCreater;
    private ViewEntity mPlayer;
    /// <summary>
    /// Largest upward step per UpdatePowerPercent call.
    /// </summary>
    private float mPowerSpeed = 0.2f;
    private int mSkillIndex;
    private int mHeroId;

    private bool mSendReloadBulletMsg = false;
    private float mSpecailPowerPercent = 0;

    private Image mCurPowerBar;

    public void InitPowerBar(ViewEntity entity,int heroID,Sprite splitImg)
    {
        mPlayer = entity;
        mHeroId = heroID;

        // Cells start at the default sprite value until the first update knows the shot count.
        CellCreater.sprite = splitImg;
        SetCellCountDefult();
        mCurPowerBar = PowerBar;

        PowerBar_Purple.gameObject.SetActive2(false);

        TBL.X_Hero.Data.Values heroData;
        if (TBL.X_Hero.Data.map.TryGetValue(heroID, out heroData))
        {
            mSpecailPowerPercent = heroData.strength_power_percent;
        }

        if (entity.Model.IsPlayer())
        {
            InitSkillIndex(entity);
        }
        else
        {
            gameObject.SetActive2(false);
        }
    }

    private void ShowReLoadBulletUI()
    {
        VSkillInfo skillInfo = mPlayer.Model.UiInfo.SkillsInfo[mSkillIndex];
        if (skillInfo == null)
            return;

        if (skillInfo.ReLoading)
        {
            if (!mSendReloadBulletMsg)
            {
                mSendReloadBulletMsg = true;
                if (mReloadBullet == null || !mReloadBullet.IsOpen())
                {
                    mReloadBullet = UIPanelManager.ShowPanel(UI_PANEL_NAME.RELOAD_BULLET_VIEW) as ReLoadBulletView;
                }

                mReloadBullet.StartReLoad(mPlayer, skillInfo.SkillID);
            }

        }
        else
        {
            mSendReloadBulletMsg = false;
            UIPanelManager.HidePanelByName(UI_PANEL_NAME.RELOAD_BULLET_VIEW);
        }
    }

    public void HideReloadBullte()
    {
        if (mReloadBullet != null)
        {
            mSendReloadBulletMsg = false;
            UIPanelManager.HidePanelByName(UI_PANEL_NAME.RELOAD_BULLET_VIEW);
        }
    }

    /// <summary>
    /// The loop does not stop at a match, so the last qualifying skill wins. mSkillIndex stays 0 if
    /// the list is empty or no skill qualifies.
    /// </summary>
    private void InitSkillIndex(ViewEntity entity)
    {
        var skills = entity.Model.UiInfo.SkillsInfo;
        if (skills == null || skills.Count == 0)
        {
            return;
        }
        for (int i = 0, count = skills.Count; i < count; i++)
        {
            VSkillInfo skill = skills[i];
            if (skill == null)
            {
                continue;
            }
            TBL.X_Skill.Data.Values skillTblData = null;
            if (!TBL.X_Skill.Data.map.TryGetValue(skill.SkillID, out skillTblData))
            {
                continue;
            }
            if (skillTblData.show_power_bar != 1)
            {
                continue;
            }

            if(skillTblData.power_cost == 0)
            {
                continue;
            }

            mSkillIndex = i;
        }
    }

    public void UpdatePowerBar(ViewEntity entity)
    {
        if (entity.Model.IsDead)
        {
            return;
        }
        if (!entity.Model.IsPlayer())
        {
            return;
        }

        var skills = entity.Model.UiInfo.SkillsInfo;
        // An out-of-range index returns early; a null skill also hides the reload panel.
        if (mSkillIndex >= skills.Count)
        {
            return;
        }

        VSkillInfo skill = skills[mSkillIndex];
        if (skill == null)
        {
            mSendReloadBulletMsg = false;
            UIPanelManager.HidePanelByName(UI_PANEL_NAME.RELOAD_BULLET_VIEW);
            return;
        }

        float powerPercent = skill.PowerCurrent / skill.PowerMax;
        SetGrayAmount(powerPercent);
        // Shots are truncated to whole ones: PowerMax 100 and PowerCost 30 give 3 cells, and with
        // PowerCurrent 70 that is 2 shots and a fill of 2/3.
        int cellCount = (int)(skill.PowerMax / skill.PowerCost);

        if(cellCount <= 30)
        {
            SetCellCount(cellCount);
            int curBulletCount = (int)(skill.PowerCurrent / skill.PowerCost);
            SetPowerAmount((float)curBulletCount / (float)cellCount);
        }
        else
        {
            SetCellCountDefult();
            SetPowerPercent(powerPercent);
            UpdatePowerPercent();
        }

        ShowReLoadBulletUI();
    }

    private float mPowerPercent;
    /// <summary>
    /// Forwards to SetPowerAmount only when the target changes, and stores the target for
    /// UpdatePowerPercent.
    /// </summary>
    private void SetPowerPercent(float powerPercent)
    {
        if (mPowerPercent == powerPercent)
            return;
        SetPowerAmount(powerPercent);
        mPowerPercent = powerPercent;
    }

    /// <summary>
    /// Raises the fill by mPowerSpeed per call and snaps to the target when the next step would
    /// reach it; a lower target snaps at once. From 0.1 to 0.8 the fill goes 0.3, 0.5, 0.7, then
    /// 0.8. This also closes gaps under 0.01 that SetPowerAmount leaves.
    /// </summary>
    private void UpdatePowerPercent()
    {
        if (mCurPowerBar.fillAmount + mPowerSpeed < mPowerPercent)
        {
            mCurPowerBar.fillAmount += mPowerSpeed;
        }
        else
        {
            mCurPowerBar.fillAmount = mPowerPercent;
        }
    }

    private void SetGrayAmount(float powerPercent)
    {
        if(PowerBar_Gray.fillAmount != powerPercent)
        {
            if (powerPercent == 0 || powerPercent == 1 || Mathf.Abs(PowerBar_Gray.fillAmount - powerPercent) > 0.01f)
            {
                PowerBar_Gray.fillAmount = powerPercent;
            }
        }
    }

    private Vector2 mSpriteValue = Vector2.zero;

    //更新能量条
    private void SetPowerAmount(float powerPercent)
    {
        // Uses the same 0.01 threshold as the gray fill. An applied value of exactly 1 starts
        // BulletFull on this transform; any other applied value stops it.
        if (mCurPowerBar.fillAmount != powerPercent)
        {
            if (powerPercent == 0 || powerPercent == 1 || Mathf.Abs(mCurPowerBar.fillAmount - powerPercent) > 0.01f)
            {
                mCurPowerBar.fillAmount = powerPercent;
                if (powerPercent == 1)
                {
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BulletFull, transform);

                }
                else
                {
                    SimpleSingleton<UIEffectManager>.Instance.StopEffect(transform, eUIEffectType.BulletFull);
                }

            }
        }
    }

    /// <summary>
    /// Sprite value x is one less than the cell count, so 5 cells give (4, 2); SetCellCountDefult
    /// writes (0, 0).
    /// </summary>
    private void SetCellCount(float count)
    {
        if(CellCreater != null)
        {
            mSpriteValue.x = count - 1;
            mSpriteValue.y = 2;
            CellCreater.spriteValue = mSpriteValue;
        }
    }

    private void SetCellCountDefult()
    {
        if(CellCreater != null)
        {
            mSpriteValue.x = 0;
            mSpriteValue.y = 0;
            CellCreater.spriteValue = mSpriteValue;
        }
    }

    ReLoadBulletView mReloadBullet;

    /// <summary>
    /// Each image reference is replaced by what TryDispose returns.
    /// </summary>
    public void Dispose()
    {
        CellCreater = CellCreater.TryDispose();
        PowerBar = PowerBar.TryDispose();
        PowerBar_Gray = PowerBar_Gray.TryDispose();
        PowerBar_Purple = PowerBar_Purple.TryDispose();
        mCurPowerBar = mCurPowerBar.TryDispose();
    }
}
