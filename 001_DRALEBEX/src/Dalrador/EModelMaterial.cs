using E_MaterialID = DRALEBEX.VMConfig.E_MaterialID;

namespace Dalrador
{
    /// <summary>
    /// The model effects that VModelCtrl switches on, by the material ids of VMConfig.E_MaterialID
    /// that the kernel sets; the two shadow states are also the kernel's shadow status (1 on the
    /// ground, 2 falling or dead, 0 none).
    /// </summary>
    public enum EModelMaterial
    {
        EMM_SHADOW_NO = 0,
        EMM_DEFAULT = E_MaterialID.None,
        EMM_SHADOW = E_MaterialID.Ying_Not_Active,
        EMM_SHADOW_BLIND = E_MaterialID.Ying_Active,
        EMM_FIGHT_FERNANDO = E_MaterialID.Fernado,
        EMM_FIGHT_GROGH = E_MaterialID.Grogh,
        EMM_FIGHT_MOKOA = E_MaterialID.Mokoa,
        EMM_FIGHT_ZHIN = E_MaterialID.Zhin,
        EMM_FIGHT_DROGOZ = E_MaterialID.Drogoz,
        EMM_FIGHT_Tyra = E_MaterialID.Tyra,
        EMM_FIGHT_GRAY = E_MaterialID.GrayEffect,
        EMM_FIGHT_GRAY_COLOR = E_MaterialID.GrayColorEffect,
        EMM_CLUB_TEXTURE = E_MaterialID.IceBlockEffect,
    }
}
