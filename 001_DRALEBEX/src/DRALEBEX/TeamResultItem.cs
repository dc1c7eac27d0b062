/*
 * Fills one row of a post-battle team result list from a BattleResutRankData entry. The
 * constructor picks a layout by game mode and binds the matching child objects under rootTrans,
 * reads the uid and name from the fight list or from the rank data itself, and colors the row by
 * side and by whether it is the self item. It also fills the statistics, asks iconLoader to load
 * the hero skin, and registers tooltip and click handlers. DisplayAddFriendButton and
 * DisplayReportButton later swap which action button shows, and Dispose removes the click
 * handlers.
 */
using Com.Proto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
    public class TeamResultItem : System.IDisposable
    {
        /// <summary>
        /// Chooses where identity data comes from: BattleComplete looks up the uid and name through
        /// DataManager's fight list by Sid, while BattleHistory reads UserId and Name directly from
        /// the rank data.
        /// </summary>
        public enum ResultType
        {
            BattleComplete, //战斗完成后展示的队伍结算
            BattleHistory,  //查看战史展示的队伍结算
        }

        private Transform rootTrans;
        private int gameMode;
        private Image playerBgImg;
        private Image victoryMvpImg, defeatedMvpImg;
        private Image heroImg;
        private Text talentLevelText;
        private Image cardIconImg, cardIconBorderImg;

        private Text playerNameText;
        private Text kdText;
        /// <summary>
        /// Color components are given as 0–255 values divided by 255 to fit Unity's 0–1 range; the
        /// side color is blue for friendly rows and red for the others.
        /// </summary>
        private Color blueDefaultColor = new Color(24f / 255f, 155f / 255f, 243f / 255f);
        private Color redDefaultColor = new Color(242f / 255f, 97f / 255f, 116f / 255f);
        /// <summary>
        /// Text color for the self item, replacing the side color on every colored label of that
        /// row.
        /// </summary>
        private Color selectTextColor = new Color(128f / 255f, 1f, 253f / 255f);

        //通用玩法
        private Text damageText, takeDamageText, healingText;

        //3路直推直塔
        private Text damageToTowerText;

        /// <summary>
        /// Add-friend and report buttons share one slot; the public Display methods show at most
        /// one of them.
        /// </summary>
        private GameObject addFriendObject;

        private ResultType resultType;

        private GameObject reportObject;
        private BattleResutRankData battleResultRankData;
        private bool isFriendly;
        /// <summary>
        /// Position of the row within its side, used only to build the role index for the hero-name
        /// lookup when not in network mode.
        /// </summary>
        private int itemIndex;
        /// <summary>
        /// Resolved during initialization and left at 0 when a BattleComplete lookup finds no role;
        /// read later by the button and click methods.
        /// </summary>
        private ulong uid;
        /// <summary>
        /// Set after the first add-friend click so further clicks return at once without sending
        /// again.
        /// </summary>
        private bool isSendedAddFriendRequest;
        /// <summary>
        /// Shared loader passed in by the caller; this item only queues the hero skin request on
        /// it.
        /// </summary>
        private IconLoader iconLoader;
        private GameObject kingSignObject;

        /// <summary>
        /// Stores every argument before initialization because both Init methods read these fields,
        /// then builds the row at once, so the object is fully filled when the constructor returns.
        /// </summary>
        public TeamResultItem(Transform rootTrans, int itemIndex, int gameMode, BattleResutRankData battleResultRankData, bool isFriendly, IconLoader iconLoader, ResultType resultType)
        {
            this.rootTrans = rootTrans;
            this.gameMode = gameMode;
            this.battleResultRankData = battleResultRankData;
            this.isFriendly = isFriendly;
            this.itemIndex = itemIndex;
            this.iconLoader = iconLoader;
            this.resultType = resultType;

            // Tower-pushing mode shows the ThreeRoadDestroyStatistics group with an extra
            // tower-damage label; every other mode uses CommonStatistics.
            if (gameMode == (int)PvpGameMode.ThreeRoadDestroyTheTower)
            {
                InitThreeRoadDestroyTowerResultItem();
            }
            else
            {
                InitCommonResultItem();
            }
        }

        /// <summary>
        /// Shows the add-friend button except on the self item and always hides report; depends on
        /// uid set during construction.
        /// </summary>
        public void DisplayAddFriendButton()
        {
            if (uid == GameConfig.uid)
            {
                addFriendObject.SetActive(false);
            }
            else
            {
                addFriendObject.SetActive(true);
            }
            reportObject.SetActive(false);
        }

        /// <summary>
        /// Mirror of DisplayAddFriendButton: shows report except on the self item and always hides
        /// add-friend.
        /// </summary>
        public void DisplayReportButton()
        {
            if (uid == GameConfig.uid)
            {
                reportObject.SetActive(false);
            }
            else
            {
                reportObject.SetActive(true);
            }
            addFriendObject.SetActive(false);
        }

        /// <summary>
        /// Common-mode layout; differs from InitThreeRoadDestroyTowerResultItem only in which
        /// statistics group it uses and in having no tower-damage label.
        /// </summary>
        private void InitCommonResultItem()
        {
            playerBgImg = rootTrans.Find("PlayerBgImg").GetComponent<Image>();
            heroImg = rootTrans.Find("HeroImg").GetComponent<Image>();
            victoryMvpImg = heroImg.transform.Find("VictoryMvpImg").GetComponent<Image>();
            defeatedMvpImg = heroImg.transform.Find("DefeatedMvpImg").GetComponent<Image>();
            talentLevelText = rootTrans.Find("TalentBgImg/TalentLevelText").GetComponent<Text>();
            cardIconImg = rootTrans.Find("CardIconImg").GetComponent<Image>();
            cardIconBorderImg = rootTrans.Find("CardBorderImg").GetComponent<Image>();
            kingSignObject = rootTrans.Find("KingSignImg").gameObject;
            playerNameText = rootTrans.Find("PlayerName").GetComponent<Text>();
            addFriendObject = rootTrans.Find("AddFriendImg").gameObject;
            reportObject = rootTrans.Find("ReportImg").gameObject;

            // Only one statistics group may be visible, so the unused group is switched off
            // explicitly.
            rootTrans.Find("CommonStatistics").gameObject.SetActive(true);
            rootTrans.Find("ThreeRoadDestroyStatistics").gameObject.SetActive(false);
            kdText = rootTrans.Find("CommonStatistics/KillDataText").GetComponent<Text>();
            damageText = rootTrans.Find("CommonStatistics/DamageText").GetComponent<Text>();
            takeDamageText = rootTrans.Find("CommonStatistics/TakeDamageText").GetComponent<Text>();
            healingText = rootTrans.Find("CommonStatistics/HealingText").GetComponent<Text>();

            DataManager dataManager = DataManager.Instance;
            uid = 0;
            if(resultType == ResultType.BattleComplete)
            {
                // Sid is cast to uint for the fight-list lookup; when no role comes back, uid
                // keeps its reset value of 0 and the row is not treated as the self item.
                PbFullGameRole roleInfo = DataManager.Instance.mFightListInfo.GetRoleInfoBySid((uint)battleResultRankData.Sid);
                if (roleInfo != null)
                {
                    uid = roleInfo.match_role.uid;
                }
            }
            else
            {
                uid = battleResultRankData.UserId;
            }
            bool isSelfItem = uid == GameConfig.uid;

            Color factionColor = isFriendly ? blueDefaultColor : redDefaultColor;
            // Self color wins over side color, e.g. a friendly row that is the self item gets the
            // select color rather than blue.
            Color textColor = isSelfItem ? selectTextColor : factionColor;

            string playerName;
            if (resultType == ResultType.BattleComplete)
            {
                // Outside network mode the name comes from the hero table through a role index
                // where enemy rows are offset by 5; for example, enemy row 2 looks up index 7 and
                // friendly row 2 looks up index 2.
                if (!VMConfig.NetworkMode)
                {
                    int RoleIndex;
                    if (isFriendly)
                    {
                        RoleIndex = itemIndex;
                    }
                    else
                    {
                        RoleIndex = itemIndex + 5;
                    }
                    playerName = dataManager.mFightListInfo.GetHeroNameById(RoleIndex, battleResultRankData.heroId);
                }
                else
                {
                    playerName = dataManager.mFightListInfo.GetPlayerNameById(battleResultRankData.Sid);
                }
            }
            else
            {
                playerName = battleResultRankData.Name;
            }

            playerNameText.text = playerName;
            playerNameText.color = textColor;
            // The highlight background is drawn only on the self item.
            playerBgImg.enabled = isSelfItem;
            // At most one MVP badge shows: the victory badge for an MVP with a Win result and the
            // defeated badge for an MVP with a Lose result; any other result shows neither.
            victoryMvpImg.gameObject.SetActive2(battleResultRankData.isMvp && battleResultRankData.Game_Result == (int)BattleGameResultType.Win);
            defeatedMvpImg.gameObject.SetActive2(battleResultRankData.isMvp && battleResultRankData.Game_Result == (int)BattleGameResultType.Lose);
            kingSignObject.SetActive(battleResultRankData.IsKing);

            int killCount = 0, deathCount = 0;

            // Each entry carries a DataType tag; if the same tag repeats, the later entry
            // overwrites the earlier one, and a stat with no entry leaves its label text
            // untouched.
            List<BattleData> battleDataList = battleResultRankData.ListBattleData;
            for (int battleIndex = 0, battleCount = battleDataList.Count; battleIndex < battleCount; ++battleIndex)
            {
                BattleData battleData = battleDataList[battleIndex];

                //玩家伤害、治疗以及承受伤害数据
                switch (battleData.DataType)
                {
                    case (int)BattleResultType.DamageValue:
                        damageText.text = battleData.Data.ToString();
                        damageText.color = textColor;
                        break;
                    case (int)BattleResultType.HealingValue:
                        healingText.text = battleData.Data.ToString();
                        healingText.color = textColor;
                        break;
                    case (int)BattleResultType.Kill:
                        killCount = battleData.Data;
                        break;
                    // MVP entries are ignored here because the badge is driven by isMvp.
                    case (int)BattleResultType.MVP:
                        break;
                    case (int)BattleResultType.Death:
                        deathCount = battleData.Data;
                        break;
                    case (int)BattleResultType.ReceiveDamage:
                        takeDamageText.text = battleData.Data.ToString();
                        takeDamageText.color = textColor;
                        break;
                    default:
                        break;
                }
            }
            
            // TalentLev is shown one higher, so a stored 0 displays as 1.
            int talentLevelNum = battleResultRankData.TalentLev + 1;
            talentLevelText.SetTextById(30114, talentLevelNum.ToString());
            RegistShowTalentDescInfoTipsHandler(talentLevelText.gameObject, (uint)battleResultRankData.heroId, battleResultRankData.Talent_Id);

            // When the card feature is off both card images are hidden and no sprite or tooltip is
            // set up.
            bool cardFunctionOpen = ModelActiveConfig.IsCardFunctionOpen;

            cardIconImg.enabled = cardFunctionOpen;
            cardIconBorderImg.enabled = cardFunctionOpen;

            if (cardFunctionOpen)
            {
                cardIconImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(battleResultRankData.CardId);
                // The border image keeps whatever sprite it already had; that sprite is passed to
                // the tooltip as the frame.
                RegistShowSmallTipsHandler(cardIconImg.gameObject, cardIconImg.sprite, cardIconBorderImg.sprite, battleResultRankData.CardId, battleResultRankData.Sid);
            }


            // Kill and death counts are joined as kills/deaths, e.g. 3 kills and 1 death give
            // "3/1"; a missing entry counts as 0.
            kdText.text = killCount + "/" + deathCount;
            kdText.color = textColor;

            // The default skin for the hero is requested, not a skin the player may have worn in
            // battle.
            int heroSkinId = UIGlobalFunction.Instance.GetHeroDefaultSkinId(battleResultRankData.heroId);

            // Initially add-friend shows for everyone but the self item and report stays hidden
            // until DisplayReportButton is called.
            addFriendObject.SetActive(!isSelfItem);
            reportObject.SetActive(false);

            iconLoader.AddLoadSkin(heroImg, battleResultRankData.heroId, heroSkinId, (int)PropIconLoadType.IconAndSkinType);

            // Clearing first keeps re-initializing a reused row from stacking duplicate click
            // callbacks.
            UGUIClickHandler.Get(addFriendObject).RemoveAllHandler();
            UGUIClickHandler.Get(reportObject).RemoveAllHandler();

            UGUIClickHandler.Get(addFriendObject).onPointerClick += OnAddFriendClicked;
            UGUIClickHandler.Get(reportObject).onPointerClick += OnReportClicked;

        }

        /// <summary>
        /// Tower-mode layout; apart from the statistics group it repeats InitCommonResultItem step
        /// for step, so any change to one path must be copied to the other.
        /// </summary>
        private void InitThreeRoadDestroyTowerResultItem()
        {
            playerBgImg = rootTrans.Find("PlayerBgImg").GetComponent<Image>();
            heroImg = rootTrans.Find("HeroImg").GetComponent<Image>();
            victoryMvpImg = heroImg.transform.Find("VictoryMvpImg").GetComponent<Image>();
            defeatedMvpImg = heroImg.transform.Find("DefeatedMvpImg").GetComponent<Image>();
            talentLevelText = rootTrans.Find("TalentBgImg/TalentLevelText").GetComponent<Text>();
            cardIconImg = rootTrans.Find("CardIconImg").GetComponent<Image>();
            cardIconBorderImg = rootTrans.Find("CardBorderImg").GetComponent<Image>();
            kingSignObject = rootTrans.Find("KingSignImg").gameObject;
            playerNameText = rootTrans.Find("PlayerName").GetComponent<Text>();
            addFriendObject = rootTrans.Find("AddFriendImg").gameObject;
            reportObject = rootTrans.Find("ReportImg").gameObject;

            rootTrans.Find("CommonStatistics").gameObject.SetActive(false);
            rootTrans.Find("ThreeRoadDestroyStatistics").gameObject.SetActive(true);
            kdText = rootTrans.Find("ThreeRoadDestroyStatistics/KillDataText").GetComponent<Text>();
            damageText = rootTrans.Find("ThreeRoadDestroyStatistics/DamageText").GetComponent<Text>();
            takeDamageText = rootTrans.Find("ThreeRoadDestroyStatistics/TakeDamageText").GetComponent<Text>();
            healingText = rootTrans.Find("ThreeRoadDestroyStatistics/HealingText").GetComponent<Text>();
            // Label present only in this layout; it is filled from TrdtDamageToTower rather than
            // from the ListBattleData entries.
            damageToTowerText = rootTrans.Find("ThreeRoadDestroyStatistics/DamageToTowerText").GetComponent<Text>();

            DataManager dataManager = DataManager.Instance;

            // Reset before lookup so a missing role leaves uid at 0.
            uid = 0;
            if (resultType == ResultType.BattleComplete)
            {
                PbFullGameRole fullGameRole = DataManager.Instance.mFightListInfo.GetRoleInfoBySid((uint)battleResultRankData.Sid);
                if (fullGameRole != null)
                {
                    uid = fullGameRole.match_role.uid;
                }
            }
            else
            {
                uid = battleResultRankData.UserId;
            }
            bool isSelfItem = uid == GameConfig.uid;

            Color factionColor = isFriendly ? blueDefaultColor : redDefaultColor;
            Color textColor = isSelfItem ? selectTextColor : factionColor;

            string playerName;
            if (resultType == ResultType.BattleComplete)
            {
                if (!VMConfig.NetworkMode)
                {
                    int RoleIndex;
                    if (isFriendly)
                    {
                        RoleIndex = itemIndex;
                    }
                    else
                    {
                        // Same enemy offset as in common mode: enemy row 1 uses role index 6.
                        RoleIndex = itemIndex + 5;
                    }
                    playerName = dataManager.mFightListInfo.GetHeroNameById(RoleIndex, battleResultRankData.heroId);
                }
                else
                {
                    playerName = dataManager.mFightListInfo.GetPlayerNameById(battleResultRankData.Sid);
                }
            }
            else
            {
                playerName = battleResultRankData.Name;
            }

            playerNameText.text = playerName;
            playerNameText.color = textColor;
            playerBgImg.enabled = isSelfItem;
            victoryMvpImg.gameObject.SetActive2(battleResultRankData.isMvp && battleResultRankData.Game_Result == (int)BattleGameResultType.Win);
            defeatedMvpImg.gameObject.SetActive2(battleResultRankData.isMvp && battleResultRankData.Game_Result == (int)BattleGameResultType.Lose);
            kingSignObject.SetActive(battleResultRankData.IsKing);

            int killCount = 0, deathCount = 0;
            List<BattleData> battleDataList = battleResultRankData.ListBattleData;
            // Tag-based scan identical to common mode; repeated tags keep the last value.
            for (int battleIndex = 0, battleCount = battleDataList.Count; battleIndex < battleCount; ++battleIndex)
            {
                BattleData battleData = battleDataList[battleIndex];

                //玩家伤害、治疗以及承受伤害数据
                switch (battleData.DataType)
                {
                    case (int)BattleResultType.DamageValue:
                        damageText.text = battleData.Data.ToString();
                        damageText.color = textColor;
                        break;
                    case (int)BattleResultType.HealingValue:
                        healingText.text = battleData.Data.ToString();
                        healingText.color = textColor;
                        break;
                    case (int)BattleResultType.Kill:
                        killCount = battleData.Data;
                        break;
                    case (int)BattleResultType.MVP:
                        break;
                    case (int)BattleResultType.Death:
                        deathCount = battleData.Data;
                        break;
                    case (int)BattleResultType.ReceiveDamage:
                        takeDamageText.text = battleData.Data.ToString();
                        takeDamageText.color = textColor;
                        break;
                    default:
                        break;
                }
            }
            
            // Tower damage is a direct field on the rank data, so it is set even when
            // ListBattleData is empty.
            damageToTowerText.text = battleResultRankData.TrdtDamageToTower.ToString();
            damageToTowerText.color = textColor;

            // Display level is stored level plus one, e.g. stored 2 shows as 3.
            int talentLevelNum = battleResultRankData.TalentLev + 1;
            talentLevelText.SetTextById(30114, talentLevelNum.ToString());
            RegistShowTalentDescInfoTipsHandler(talentLevelText.gameObject, (uint)battleResultRankData.heroId, battleResultRankData.Talent_Id);

            bool cardFunctionOpen = ModelActiveConfig.IsCardFunctionOpen;

            cardIconImg.enabled = cardFunctionOpen;
            cardIconBorderImg.enabled = cardFunctionOpen;

            if (cardFunctionOpen)
            {
                cardIconImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(battleResultRankData.CardId);
                RegistShowSmallTipsHandler(cardIconImg.gameObject, cardIconImg.sprite, cardIconBorderImg.sprite, battleResultRankData.CardId, battleResultRankData.Sid);
            }

            kdText.text = killCount + "/" + deathCount;
            kdText.color = textColor;

            int heroSkinId = UIGlobalFunction.Instance.GetHeroDefaultSkinId(battleResultRankData.heroId);

            // Add-friend is visible for others' rows only; report starts hidden.
            addFriendObject.SetActive(!isSelfItem);
            reportObject.SetActive(false);

            iconLoader.AddLoadSkin(heroImg, battleResultRankData.heroId, heroSkinId, (int)PropIconLoadType.IconAndSkinType);

            // Handlers are cleared before adding so each button ends with exactly one callback
            // from this item.
            UGUIClickHandler.Get(addFriendObject).RemoveAllHandler();
            UGUIClickHandler.Get(reportObject).RemoveAllHandler();

            UGUIClickHandler.Get(addFriendObject).onPointerClick += OnAddFriendClicked;
            UGUIClickHandler.Get(reportObject).onPointerClick += OnReportClicked;
        }

        /// <summary>
        /// 注册显示某个英雄天赋描述提示板事件
        /// </summary>
        private void RegistShowTalentDescInfoTipsHandler(GameObject iconObj,uint heroId, List<uint> talentList)
        {
            // Talent list is copied into five fixed slots: a list of two ids [11, 22] becomes [11,
            // 22, 0, 0, 0], and ids past the fifth are dropped.
            int[] talentArray = new int[5];

            for (int i = 0, count = talentArray.Length; i < count; i++)
            {
                if (i < talentList.Count)
                {
                    talentArray[i] = (int)talentList[i];
                }
                else
                {
                    talentArray[i] = 0;
                }
            }
            StateEnum.TalentDescInfoTipPanelParam param = new StateEnum.TalentDescInfoTipPanelParam();
            param.Obj = iconObj;
            param.HeroId = heroId;

            // Asks the tooltip to mark the listed talents as learned.
            param.ShowLearnedTag = true;
            param.mLearnedTalentRecord = talentArray;
            // Registration goes through UIGlobalFunction, which attaches the tooltip to the talent
            // label object.
            UIGlobalFunction.Instance.RegistShowTalentDescInfoTipHandler(param);
        }

        /// <summary>
        /// 注册显示小提示板
        /// </summary>
        private void RegistShowSmallTipsHandler(GameObject cardIconObject, Sprite cardIconSprite, Sprite cardIconBorderSprite, int cardId, int sid)
        {
            // Square mask and the current icon and border sprites make the tooltip show the same
            // card art as the row.
            StateEnum.SmallTipsPanelParam param = new StateEnum.SmallTipsPanelParam()
            {
                obj = cardIconObject,
                ItemId = cardId,
                IconSprite = cardIconSprite,
                FrameSprite = cardIconBorderSprite,
                ShowMask = true,
                MaskShape = (int)PropShape.Square,
            };
            // Description text is looked up by the player's Sid, not by the card id.
            string contentStr = UIGlobalFunction.Instance.GetCardDiscriptionContent(sid);
            param.ContentStr = contentStr;
            UIGlobalFunction.Instance.RegistShowSamllTipHandler(param);
        }

        /// <summary>
        /// Report is one-shot: it shows a tip, removes its own handler and grays the button so it
        /// cannot be clicked again; no report request is sent here.
        /// </summary>
        private bool OnReportClicked(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(30061));
            UGUIClickHandler.Get(reportObject).RemoveAllHandler();
            GrayUtils.SetObjAndChildsGray(reportObject, true);
            return true;
        }

        /// <summary>
        /// Add-friend is one-shot: after the first accepted click the handler is removed, the
        /// button grayed and the sent flag set.
        /// </summary>
        private bool OnAddFriendClicked(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (isSendedAddFriendRequest)
                return true;

            // The self item only shows a tip and returns false, leaving the button active and the
            // flag unset.
            if(uid == GameConfig.uid)
            {
                UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(379), null, null);
                return false;
            }

            // Player details are looked up by uid in the fight list; when none is found no request
            // is sent, but the button is still grayed and locked below.
            PbFullGameRole roleInfo = DataManager.Instance.mFightListInfo.GetPlayerFullInfoByUid(uid);

            if (roleInfo != null)
            {
                // The request carries the target's reject_friend setting along with uid and name.
                PbRoleIconInfo iconInfo = new PbRoleIconInfo()
                {
                    reject_friend = roleInfo.game_role.reject_friend,
                    uid = uid,
                    name = roleInfo.match_role.name,
                };

                GlobalFunction.Instance.SendAddFriendCmd(iconInfo, false);
            }

            UGUIClickHandler.Get(addFriendObject).RemoveAllHandler();
            GrayUtils.SetObjAndChildsGray(addFriendObject, true);
            isSendedAddFriendRequest = true;
            
            return true;
        }

        /// <summary>
        /// Clears click handlers on the four interactive objects, including the talent label and
        /// card icon that had tooltip handlers registered on them; it needs the init fields set,
        /// which the constructor always does.
        /// </summary>
        public void Dispose()
        {
            UGUIClickHandler.Get(addFriendObject).RemoveAllHandler();
            UGUIClickHandler.Get(reportObject).RemoveAllHandler();
            UGUIClickHandler.Get(talentLevelText.gameObject).RemoveAllHandler();
            UGUIClickHandler.Get(cardIconImg.gameObject).RemoveAllHandler();
        }
    }
}
