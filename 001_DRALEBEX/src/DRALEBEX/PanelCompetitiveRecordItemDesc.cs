using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 比赛记录
    /// </summary>
  public class PanelCompetitiveRecordItemDesc : MonoBehaviour
  {
    /// <summary>
    /// 英雄的头像
    /// </summary>
    public Image HeroIcon;
    /// <summary>
    /// 天赋等级说明
    /// </summary>
    public Text TalentLevel;
    /// <summary>
    /// 卡牌的Icon
    /// </summary>
    public Image CardIcon;
    /// <summary>
    /// 卡牌的
    /// </summary>
    public Image CardIconFrame;

    /// <summary>
    /// 玩家的名称
    /// </summary>
    public Text RecordName;
    /// <summary>
    /// 个人击杀的勋章数量
    /// </summary>
    public Text Medals;
    /// <summary>
    /// 个人的KillOption
    /// </summary>
    public Text KillDeath;

    /// <summary>
    /// 个人结算得段位变化
    /// </summary>
    public Text RankPoint;

    /// <summary>
    /// 比赛持续的时间 Minutes :Second
    /// </summary>
    public Text Duration;

    /// <summary>
    /// Shown in the MVP marker for a won match.
    /// </summary>
    public GameObject MVPObjForWin;
    /// <summary>
    /// Shown in the MVP marker for a lost match.
    /// </summary>
    public GameObject MVPObjForDefail;

    /// <summary>
    /// 比赛详情
    /// </summary>
    public GameObject BtnDetai;

    /// <summary>
    /// 全勋章类型
    /// </summary>
    public Image[] GameMedals;
  }
}
