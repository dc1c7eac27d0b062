/*
 * Drives one hero's life bar: the HP fill, an extra fill for a king's bonus HP, a gray trail that
 * drains behind lost HP, a shield through LifeBarArmor, the HP number and the name label.
 * InitHpBar resets the bar, looks up the hero record, sets the name text and uses the DisplayName
 * setting to decide whether names may show. UpdateHpBar runs every frame. It turns the entity's
 * HP, king HP and armor into fractions, writes them only when they change, steps the gray trail
 * down and toggles the name. Dispose releases the UI references.
 */
using DRALEBEX;
using System;
using UnityEngine;
using UnityEngine.UI;

using X_Hero = TBL.X_Hero;

public class LifeBarHpBar : MonoBehaviour, IDisposable
{
    public Image HpBar;
    public Image HpBar_Gray;
    public Image HpBar_King;
    public Text HeroName;
    public Text HpValue;
    public LifeBarArmor ArmorBar;
    private X_Hero.Data.Values heroRecord;
    /// <summary>
    /// originSpeed serves two roles: it is the smallest fraction a living HP bar shows, and the
    /// gray trail's starting drain step per frame.
    /// </summary>
    private const float originSpeed = 0.01f;
    private const float destSpeed = 0.05f;
    private const float deltaSpeed = 0.0002f;
    public enum HpBarType
    {
        None = 0,
        Self,
        Teamate,
        Enemy,
    }
    /// <summary>
    /// Current per-frame drain step of the gray trail; it is reset to originSpeed whenever HP drops
    /// with no armor.
    /// </summary>
    private float mDeleteHpSpeed;

    private float mHpPercent;
    private float mArmorPercent;
    private float mHpValue;
    private float mKingHPPercent;
    private bool mNameActive = true;

    public void InitHpBar(ViewEntity entity, int heroId, HpBarType type)
    {
        ResetHpBar();
        // heroRecord stays null for an unknown ID, so names read from config come back empty.
        X_Hero.Data.map.TryGetValue(heroId, out heroRecord);
        SetHeroName(entity, heroId);
        // The king fill is shown only for an elected king; the main HP fill is shown either way.
        if (entity.Model.UiInfo.IsElectedKing)
        {
            HpBar_King.gameObject.SetActive2(true);
            HpBar.gameObject.SetActive2(true);
        }
        else
        {
            HpBar_King.gameObject.SetActive2(false);
            HpBar.gameObject.SetActive2(true);
        }
        // Settings 0 and 3 apply to every bar, 1 hides only enemy names, and 2 hides only
        // non-enemy names. With type None and setting 1 or 2, no branch matches, so mNameActive
        // keeps its previous value, which starts as true.
        int nameDisplay = SimpleSingleton<DataManager>.Instance.GlobalData.DisplayName;
        if (nameDisplay == 0)//全部显示名字，包括AI的名字
        {
            mNameActive = true;
        }
        else if (nameDisplay == 3)// 屏蔽名字,包括AI的
        {
            mNameActive = false;
        }
        else if (type == HpBarType.Enemy)// 敌人
        {
            if(nameDisplay == 1)
            {
                mNameActive = false;
            }
            else
            {
                mNameActive = true;
            }
        }
        else if (type != HpBarType.None)// 非敌人
        {
            if (nameDisplay == 2)
            {
                mNameActive = false;
            }
            else
            {
                mNameActive = true;
            }
        }
    }

    /// <summary>
    /// 每帧调用血条的更新
    /// </summary>
    public void UpdateHpBar(ViewEntity entity)
    {
        HeroUiInfo uiInfo = entity.Model.UiInfo;
        // 生命值
        float barPercent = 0;
        // 生命值（国王额外部分）
        float kingPercent = 0;
        // 护盾值
        float armorPercent = 0;
        // King HP is kept apart from base HP. With MaxHp 1200, KingMaxHp 200, CurHp 900 and
        // KingExtraCurHp 100, the base bar gets 800 / 1000 = 0.8 and the king bar gets 100 / 200 =
        // 0.5. Armor is also measured against the base maximum of 1000.
        float remainHp = uiInfo.MaxHp - uiInfo.KingMaxHp;
        float curHp = uiInfo.CurHp - uiInfo.KingExtraCurHp;
        // With no base max HP or no king max HP, the matching fractions stay 0 instead of dividing
        // by zero.
        if (remainHp > LFixed.zero)
        {
            barPercent = curHp / remainHp;
            armorPercent = uiInfo.ArmorVal / remainHp;
        }
        if (uiInfo.KingMaxHp > LFixed.zero)
        {
            kingPercent = uiInfo.KingExtraCurHp / uiInfo.KingMaxHp;
        }

        SetHpValue(uiInfo.CurHp);
        SetHpAndArmor(barPercent, kingPercent, armorPercent);
        UpdateHpAmount();
        UpdateHeroNameEnable(entity);
    }

    public void ResetHpBar()
    {
        HpBar.fillAmount = 0;
        HpBar_Gray.fillAmount = 0;
        HpBar_King.fillAmount = 0;
        ArmorBar.SetArmor(0, 0);
        HpValue.SetText(string.Empty);
        mHpPercent = 0;
        mArmorPercent = 0;
        mHpValue = 0;
        mKingHPPercent = 0;

    }

    private void UpdateHeroNameEnable(ViewEntity entity)
    {
        // The name shows only while the entity has no debuff (-1) and InitHpBar allowed names.
        if (entity.Model.UiInfo.DebuffId == -1 && mNameActive)
        {
            HeroName.gameObject.SetActive2(true);
        }
        else
        {
            HeroName.gameObject.SetActive2(false);
        }
    }


    private void SetHeroName(ViewEntity entity, int heroId)
    {
        ViewEntityModel model = entity.Model;
        string name = string.Empty;
        switch (model.EntityType)
        {
            case E_KernalEntityType.HERO:
                name = GetHeroNameById(model.Uid);
                break;

            case E_KernalEntityType.PAWN:
                name = GetConfigNameById();
                break;

            case E_KernalEntityType.SUPPLY:
            case E_KernalEntityType.SKILL:
                //名字不显示
                break;

            case E_KernalEntityType.SUMMON:
                // 特殊AI：祭司和德鲁伊治疗术创建的AI的名字与召唤这们AI的玩家的名字相同
                if (heroId == 1000002 || heroId == 1000006)
                {
                    name = GetHeroNameById(entity.OwnerOfSummon.Model.Uid);
                }
                break;
        }
        HeroName.SetText(name);
    }

    private string GetConfigNameById()
    {
        string szName = string.Empty;
        if (heroRecord != null)
        {
            szName = heroRecord.hero_name_e.GetStringById();
        }
        return szName;
    }

    private string GetHeroNameById(int Uid)
    {
        string name = string.Empty;
        MatchHeroInfo.Record record = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(Uid);
        if(record != null)
        { 
            if (VMConfig.NetworkMode)
            {
                // 用SvrInfo来判断是否为本地玩家或者玩家
                if (record != null && record.SvrInfo != null)
                {
                    name = record.SvrInfo.match_role.name;
                }
            }
            else
            {
                // 如果是本机用本机的名字,其他为AI
                if (record.IsPlayer)
                {
                    name = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMySelfName();
                }
                else
                {
                    name = GetConfigNameById();
                }
            }
        }
        return name;
    }

    private void SetHpValue(float value)
    {
        // The text is rebuilt only when the HP value changes.
        if (value == mHpValue)
        {
            return;
        }
        mHpValue = value;
        HpValue.SetText(mHpValue.ToString());
    }

    //血量设置
    private void SetHpAndArmor(float hpPercent, float kingHpPercent, float armorPercent)
    {
        // hp百分比最小值，小于最小值时显示最小值
        if (hpPercent > 0 && hpPercent < originSpeed)
        {
            // A sliver of HP such as 0.004 is drawn as 0.01 so it stays visible, while 0 stays 0.
            // The raised value is the one stored and compared below.
            hpPercent = originSpeed;
        }
        //没有变化不需要重新设置
        if (mHpPercent == hpPercent && mArmorPercent == armorPercent && mKingHPPercent == kingHpPercent)
        {
            return;
        }
        mHpPercent = hpPercent;
        mArmorPercent = armorPercent;
        mKingHPPercent = kingHpPercent;
        HpBar.fillAmount = hpPercent;
        HpBar_King.fillAmount = kingHpPercent;
        // With armor, the gray trail jumps straight to HP. Without armor, it rises at once when HP
        // grows. When HP falls it stays put and the drain step is reset, so UpdateHpAmount lowers
        // it over later frames.
        if (armorPercent > 0)
        {
            HpBar_Gray.fillAmount = hpPercent;
            ArmorBar.SetArmor(hpPercent, armorPercent);
        }
        else
        {
            ArmorBar.SetArmor(hpPercent, 0);
            float oldGrayHp = HpBar_Gray.fillAmount;
            if (oldGrayHp < hpPercent)
            {
                HpBar_Gray.fillAmount = hpPercent;
            }
            else
            {
                mDeleteHpSpeed = originSpeed;
            }
        }
    }

    private void UpdateHpAmount()
    {
        float oldGrayHp = HpBar_Gray.fillAmount;
        if (oldGrayHp > mHpPercent)
        {
            // Each call lowers the trail by the drain step until it is within one step of HP, then
            // snaps it to HP; going from 0.8 down to 0.5 at 0.01 takes about 30 calls.
            if (oldGrayHp - mHpPercent > mDeleteHpSpeed)
            {
                oldGrayHp -= mDeleteHpSpeed;
                if (mDeleteHpSpeed > destSpeed)
                {
                    mDeleteHpSpeed -= deltaSpeed;
                }
            }
            else
            {
                oldGrayHp = mHpPercent;
            }
            HpBar_Gray.fillAmount = oldGrayHp;
        }

    }

    public void Dispose()
    {
        HpBar = HpBar.TryDispose();
        HpBar_Gray = HpBar_Gray.TryDispose();
        ArmorBar = ArmorBar.TryDispose();
        HeroName = HeroName.TryDispose();
        HpValue = HpValue.TryDispose();
        HpBar_King = HpBar_King.TryDispose();
    }
}
