/*
 * Shows a pooled minimap marker for an HP buff pickup. SetHpBuff stores the buff and a copy of its
 * position flattened to the ground, and UpdatePos uses that copy for placement. Each Update shows
 * the real timer only when a teammate hero can see the spot or when the buff's mIsInCountDown_UI
 * flag says a countdown is already running; otherwise a plain white icon is shown. The teammate
 * list is built lazily on first use and dropped on Release.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class MiniMapHpPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapHpPoint";
        public static readonly XPool<MiniMapHpPoint> sPool = new XPool<MiniMapHpPoint>();

        /// <summary>
        /// Above this much remaining time the icon shows black; at or below it, the icon hides and
        /// a rounded-up number shows instead.
        /// </summary>
        public const float SHOW_COUNT_DOWN_TIME = 9;

        Image icon;
        Text remainTxt;
        VBuffCtrl buffLogic;
        /// <summary>
        /// Taken once at SetHpBuff with y set to 0, so the marker does not follow the buff if it
        /// moves later.
        /// </summary>
        Vector3 buffPos;

        List<ViewEntity> MyTeamList;

        protected override void Init()
        {
            icon = mObj.GetChildUIScript<Image>("Icon");
            remainTxt = mObj.GetChildUIScript<Text>("CountDownTxt");
            if (remainTxt != null)
            {
                remainTxt.text = string.Empty;
                remainTxt.gameObject.SetActive(true);
            }
        }

        public void SetHpBuff(VBuffCtrl buff)
        {
            buffLogic = buff;
            if (buff != null && buff.mTransform != null)
            {
                buffPos = buff.mTransform.position;
                buffPos.y = 0;
            }
        }		

        public override void Update()
        {
            if (buffLogic != null)
            {
                // The flag keeps a started countdown updating even after teammates leave the area,
                // until OnSimpleUpdate clears it.
                if ( IsInMyTeamVisionRange() || buffLogic.mIsInCountDown_UI) // 队友视野范围内 或 显示记时中
                {
                    OnSimpleUpdate();
                }
                else
                {
                    OnSpecialUpdate();
                }
            }
            else
            {
                icon.gameObject.SetActive2(false);
                if (remainTxt && remainTxt.text.Length > 0)
                {
                    remainTxt.text = string.Empty;
                }
            }
        }

        bool IsInMyTeamVisionRange()
        {
            // 初始化 队友列表
            if (null == MyTeamList)
            {
                // Built once per use of the instance; Release sets it back to null so a reused
                // marker rebuilds it.
                InitMyTeamList();
            }

            // 判断 是否在 队友范围内
            for ( int i = 0 ; i < MyTeamList.Count ; ++i )
            {
                var team = MyTeamList[i];
                var pos1 = team.mTransform.position;
                pos1.y = 0;

                var teamInfo = team.Model;
                if (teamInfo != null && teamInfo.UiInfo != null)
                {
                    var visionDistance = teamInfo.UiInfo.BaseVisionRange;     
                    // Both points have y = 0, so this is ground distance; for example, a teammate
                    // 5 units away with a vision range of 6 counts.
                    var distance = Vector3.Distance(pos1, buffPos);
                    if (distance <= visionDistance)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        void InitMyTeamList ()
        {
            MyTeamList = new List<ViewEntity>();

            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            // If no view data exists yet, the list stays empty and, being non-null, is not rebuilt
            // until Release.
            if (null != gameViewData)
            {
                XList<KeyValuePair<int, ViewEntity>> entitydic = gameViewData.mViewEntities.GetList();
                for (int i = 0, len = entitydic.Count; i < len; i++)
                {
                    var viewEntity = entitydic[i].Value;
                    if ( viewEntity != null
                        && viewEntity.Model != null
                        && viewEntity.Model.EntityType == E_KernalEntityType.HERO
                        && viewEntity.Model.IsMyTeamate())
                    {
                        MyTeamList.Add(viewEntity);
                    }
                }
            }
        }

        void OnSpecialUpdate()
        {
            if (icon != null)
            {
                // Outside teammate vision, the icon shows white with no number, whatever the
                // buff's actual timer is.
                icon.color = Color.white;
                icon.gameObject.SetActive2(true);
            }

            if (remainTxt && remainTxt.text.Length > 0)
            {
                remainTxt.text = string.Empty;
            }
        }

        void OnSimpleUpdate()
        {
            float totalTime = buffLogic.GetTotalTime();
            float elaspedTime = buffLogic.GetElaspedTime();
            // Remaining time is total minus elapsed; for example, a total of 30 with 21.5 elapsed
            // leaves 8.5, which is at or below 9, so the text shows 9 and the icon hides.
            float remain = totalTime - elaspedTime;

            if (!buffLogic.IsCoolDown() && remain > 0)
            {
                buffLogic.mIsInCountDown_UI = true;

                if (remain > SHOW_COUNT_DOWN_TIME)
                {
                    icon.color = Color.black;
                    icon.gameObject.SetActive2(true);

                    if (remainTxt && remainTxt.text.Length > 0)
                    {
                        remainTxt.text = string.Empty;
                    }
                }
                else
                {
                    remainTxt.text = Mathf.CeilToInt(remain).ToString();
                    icon.gameObject.SetActive2(false);
                }
            }
            else
            {
                // The buff has cooled down or its timer is used up, so the flag is cleared and the
                // white icon returns.
                buffLogic.mIsInCountDown_UI = false;

                icon.color = Color.white;
                icon.gameObject.SetActive2(true);

                if (remainTxt && remainTxt.text.Length > 0)
                {
                    remainTxt.text = string.Empty;
                }
            }
        }

        public override void UpdatePos()
        {
            // mapInfo must be loaded before a position can be converted; until then the marker
            // stays where it was.
            if (mObj != null && buffLogic != null && MapConfigData.mapInfo != null)
            {
                mObj.transform.localPosition = MapConfigData.GetMiniMapPos(buffPos);
            }
        }

        public override void  Release()
        {
 	        base.Release();

            sPool.Put(this);
            // Clearing the buff and the list stops the pooled instance from carrying them into its
            // next use.
            buffLogic = null;
            MyTeamList = null;
        }

        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            base.Dispose();

            icon = icon.TryDispose();
            remainTxt = remainTxt.TryDispose();

            buffLogic = null;
            MyTeamList = MyTeamList.TryDispose();
        }
    }
}
