/*
 * Shows a hero's talent choices as a tooltip: five rows, each with two description texts, two
 * icons and a level label. OnShow takes a TalentDescInfoTipPanelParam and collects the
 * promotion-table rows whose heroID matches. It fills rows 1–5 from the records of levels 2–6 and
 * can recolor texts to mark learned talents. While filling, it keeps the widest preferred text
 * width, which SetPanelData uses to size the talent container and place it beside the given screen
 * point. Init must run first, because it fills the component arrays that every later step indexes,
 * and a click on the root hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// 英雄天赋详细信息界面
    /// 这是一个针对英雄角色提供的UI组件
    /// </summary>
    public class PanelTalentDescInfo : BasePanelAdapter
    {
        /// <summary>
        /// 提示界面的位置属性
        /// </summary>
        private RectTransform mRectTrans;

        /// <summary>
        /// 界面容器
        /// </summary>
        private GameObject mContainer;

        /// <summary>
        /// 当前状态下的天赋描述信息列表
        /// </summary>
        private Text[] mTalentDescs = new Text[10];

        /// <summary>
        /// 当前状态下的天赋图标列表
        /// </summary>
        private Image[] mTalentIcons = new Image[10];

        /// <summary>
        /// 专家等级列表
        /// </summary>
        private Text[] mTalentLevel = new Text[5];

        /// <summary>
        /// 天赋描述容器的位置属性
        /// </summary>
        private RectTransform mTalentDescViewRect;

        /// <summary>
        /// 提示界面所在的面板的类型
        /// </summary>
        private StateEnum.TalentDescInfoTipPanelParam mParam;

        /// <summary>
        /// 当前英雄天赋记录列表
        /// </summary>
        private List<TBL.X_PromotionProperty.Data.Values> mListTalentRecord
                    = new List<TBL.X_PromotionProperty.Data.Values>();

        public PanelTalentDescInfo()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_TALENT_DESCINFO_TIP);
        }

        public override void Init()
        {
            // mContainer and mTalentDescViewRect both refer to the TalentPanel child, so
            // SetPanelData resizes and moves the same object.
            this.mContainer = this.FindChildObj("TalentPanel");
            this.mTalentDescViewRect = mContainer.GetComponent<RectTransform>();

            // Root rect, used by SetPanelData as the local space into which the screen point is
            // converted.
            this.mRectTrans = m_go.GetComponent<RectTransform>();

            // Row i owns slots 2i-2 and 2i-1 of the ten-slot arrays, e.g. row 3 owns slots 4 and
            // 5; SetTalentIcon and SetTalentDescInfo index the arrays the same way.
            for (int i = 1; i <= 5; i++)
            {
                string path = "TalentPanel/TalentLevel" + i;
                this.mTalentDescs[2 * i - 2] = this.GetChildUIScript<Text>(path + "/Talent1/Text");
                this.mTalentDescs[2 * i - 1] = this.GetChildUIScript<Text>(path + "/Talent2/Text");

                this.mTalentIcons[2 * i - 2] = this.GetChildUIScript<Image>(path + "/TalentIcon1");
                this.mTalentIcons[2 * i - 1] = this.GetChildUIScript<Image>(path + "/TalentIcon2");

                path = "TalentPanel/TalentLevel" + i + "/LevelIcon";
                this.mTalentLevel[i - 1] = this.GetChildUIScript<Text>(path);
                // The level label is filled once here from string id 30114 with the row number as
                // its argument, so it does not change between shows.
                mTalentLevel[i - 1].SetTextById(30114, i.ToString());
            }
        }

        public override void InitEvent()
        {
            // 处理弹出面板的关闭Layer层的点击事件
            UGUIClickHandler.Get(m_go).onPointerClick += ClosePanel;
        }

        public override void OnShow()
        {
            // With no parameters nothing is refreshed and the panel keeps whatever it showed
            // before.
            if (m_params != null && m_params.Length > 0)
            {
                // mParam is stored because SetTalentDescInfo and SetPanelData read it after this
                // loop.
                this.mParam = m_params[0] as StateEnum.TalentDescInfoTipPanelParam;

                int heroId = (int)mParam.HeroId;

                // Rebuilds mListTalentRecord; GetLevelTalentRecord only searches this filtered
                // list.
                this.GetHeroTalentRecords(heroId);

                float maxTextLength = 0.0f;
                // Display row level shows table level level + 1, so rows 1–5 show levels 2–6, e.g.
                // row 1 reads the level-2 record.
                for (int level = 1; level < 6; level++)
                {
                    TBL.X_PromotionProperty.Data.Values value = this.GetLevelTalentRecord(level + 1);
                    // Returning here skips SetPanelData, so rows filled before the missing level
                    // are updated while size and position keep their previous values.
                    if (value == null)
                    {
                        // 至少有一个值为空的，那么直接返回不弹出界面
                        return;
                    }

                    // maxTextLength is passed by ref so each row can raise the running maximum
                    // width.
                    this.SetTalentDescInfo(value, level, ref maxTextLength);

                    this.SetTalentIcon(value, level);
                }

                this.SetPanelData(maxTextLength);
            }
        }

        /// <summary>
        /// 设置某一等级的天赋图标
        /// </summary>
        /// <param name="data">天赋记录</param>
        /// <param name="index">索引 1-5</param>
        private void SetTalentIcon(TBL.X_PromotionProperty.Data.Values data, int index)
        {
            if (data != null)
            {
                Image img = null;
                UIGlobalFunction global = UIGlobalFunction.Instance;
                // An icon is replaced only when its field is Filled(); otherwise that Image keeps
                // the sprite it already had, possibly from an earlier hero.
                if (data.talent_icon_1.Filled())
                {
                    img = this.mTalentIcons[2 * index - 2];
                    img.sprite = global.GetTalentIconByLevelAndIndex(data.talent_icon_1);
                }

                if (data.talent_icon_2.Filled())
                {
                    img = this.mTalentIcons[2 * index - 1];
                    img.sprite = global.GetTalentIconByLevelAndIndex(data.talent_icon_2);
                }
            }
        }

        /// <summary>
        /// 设置天赋描述相关信息
        /// </summary>
        /// <param name="value">某一等级的天赋属性</param>
        /// <param name="index">当前显示组件中的索引，从1开始</param>
        private void SetTalentDescInfo(TBL.X_PromotionProperty.Data.Values value, int index, ref float maxTextLength)
        {
            // only In Hero Select Scene, the panel need highlight the
            // current hero choosed talent.
            if (mParam.ShowLearnedTag && mParam.mLearnedTalentRecord != null)
            {
                // Runs over all ten texts on every call, so with five rows the same coloring is
                // repeated five times. Text i belongs to level 2 + (i-1)/2 and talent (i+1)%2+1:
                // i=1 → level 2 talent 1, i=2 → level 2 talent 2, i=10 → level 6 talent 2.
                for (int i = 1; i < 11; i++)
                {
                    int level = 2 + (i - 1) / 2;
                    int tindex = (i + 1) % 2 + 1;
                    // Entry level-2 of the learned record is compared with the talent number;
                    // levels beyond its length are not recolored and keep their current color.
                    if (mParam.mLearnedTalentRecord.Length > (level - 2))
                    {
                        bool boolT = (tindex == mParam.mLearnedTalentRecord[level - 2]) ? true : false;
						// The first color marks the learned talent of a recorded level, the second
						// the other talent.
						this.mTalentDescs[i - 1].color = boolT ? new Color32(255, 254, 112, 255) : new Color32(142, 196, 200, 255);
                        
                    }
                }
            }

            float txtLength = 0.0f;
            Text txtDesc = mTalentDescs[2 * index - 2];
            string strDesc = value.description_1.GetStringById();
            txtDesc.SetText(strDesc);
            // preferredWidth is read right after SetText, so it measures the new string.
            txtLength = txtDesc.preferredWidth;
            if (txtLength > maxTextLength)
            {
                maxTextLength = txtLength;
            }

            txtDesc = mTalentDescs[2 * index - 1];
            strDesc = value.description_2.GetStringById();
            txtDesc.SetText(strDesc);
            txtLength = txtDesc.preferredWidth;
            if (txtLength > maxTextLength)
            {
                maxTextLength = txtLength;
            }
        }

        /// <summary>
        /// 通过专家等级值，获得可以的等级记录
        /// </summary>
        /// <param name="level">专家等级</param>
        /// <returns>如果没有找到，就返回null</returns>
        private TBL.X_PromotionProperty.Data.Values GetLevelTalentRecord(int level)
        {
            // Scans the whole list without stopping, so when several records share a level the
            // last one wins; null when none match or the list is empty.
            TBL.X_PromotionProperty.Data.Values value = null;
            for (int i = 0; i < this.mListTalentRecord.Count; i++)
            {
                TBL.X_PromotionProperty.Data.Values data = mListTalentRecord[i];
                if (data != null && data.level == level)
                {
                    value = data;
                }
            }

            return value;
        }

        /// <summary>
        /// 获得指定英雄的天赋记录列表
        /// </summary>
        /// <param name="heroId">英雄Id</param>
        private void GetHeroTalentRecords(int heroId)
        {
            // 清空之前的数据
            this.mListTalentRecord.Clear();
            for (int i = 0; i < TBL.X_PromotionProperty.Data.list.Count; i++)
            {
                TBL.X_PromotionProperty.Data.Values data
                    = TBL.X_PromotionProperty.Data.list[i] as TBL.X_PromotionProperty.Data.Values;
                // Every table row is visited, and the as-cast result is dereferenced directly, so
                // each entry must be a Values instance.
                if (data.heroID == heroId)
                {
                    this.mListTalentRecord.Add(data);
                }
            }
        }

        /// <summary>
        /// 由于界面的显示大小取决于文字量的大小，可能会出现弹出界面压在UI边框的情况
        /// 所以需要进行调整
        /// </summary>
        /// <param name="maxTextLength">文字的最大长度</param>
        private void SetPanelData( float maxTextLength)
        {
            // Width rule: up to 500 gives 700, 1000 or more gives 1200, and between them 200 is
            // added, e.g. 650 → 850. The bands meet at 700 and 1200, so width grows without jumps,
            // and height is left unchanged.
            if (maxTextLength <= 500.0f)
            {
                this.mTalentDescViewRect.sizeDelta = new Vector2(700.0f, this.mTalentDescViewRect.sizeDelta.y);
            }
            else if (maxTextLength >= 1000.0f)
            {
                this.mTalentDescViewRect.sizeDelta = new Vector2(1200.0f, this.mTalentDescViewRect.sizeDelta.y);
            }
            else
            {
                Vector2 mvSize = new Vector2(maxTextLength + 200.0f,
                    this.mTalentDescViewRect.sizeDelta.y);
                this.mTalentDescViewRect.sizeDelta = mvSize;
            }

            // 然后设置当前界面Content的位置，如果屏幕弹出点的横坐标的值为大于0则显示在左方，否则显示在右方
            Vector2 pos = this.mParam.ScreenPos;
            Vector2 localPos = Vector2.zero;

            // 这个界面是使用Canvas_2这个摄像机来显示的
            Camera camera = UICanvasManager.Instance.CameraCanvas2;
            // Without the camera the resize above still applies but the container is not moved.
            if(null == camera)
            {
                return;
            }
            // Converts the screen point into mRectTrans local space; when the conversion fails the
            // container keeps its old position.
            if(RectTransformUtility.ScreenPointToLocalPointInRectangle(
                mRectTrans, pos, camera, out localPos))
            {
                // A point right of the root's origin puts the container to its left, shifted by
                // its width plus a 40 gap, e.g. x=300 with width 850 → -590; otherwise it starts
                // 40 to the right.
                if (localPos.x > 0.0f)
                {
                    localPos.x -= mTalentDescViewRect.sizeDelta.x + 40.0f;
                }
                else
                {
                    localPos.x += 40.0f;
                }

                // 调整能力组合界面在y轴上的合适位置
                if (localPos.y < 173.0f)
                {
                    // Any y below 173 is raised to 180, so all low points share one floor
                    // position.
                    localPos.y = 180.0f;
                }

                // The adjusted point is applied to mContainer, the object that was just resized.
                this.mContainer.transform.SetAnchoridPosition(localPos);
            }
        }

        /// <summary>
        /// Registered on the whole root in InitEvent, so a click anywhere on the tooltip hides it.
        /// </summary>
        private bool ClosePanel(GameObject obj, PointerEventData data)
        {
            this.HidePanel(true);
            return true;
        }

        /// <summary>
        /// Removes the root click handlers registered in InitEvent.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
        }

		private bool mIsDisposed;
        public override void Dispose()
        {
            // The flag makes a second Dispose call return at once.
            if(mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            base.Dispose();

            if(m_go != null)
            {
                UGUIClickHandler.Get(m_go).RemoveAllHandler(true);	
            }
            // The arrays and the record list are nulled or replaced here, so OnShow must not run
            // after Dispose.
            this.mTalentDescs = null;
            this.mTalentLevel = mTalentLevel.TryDispose();
            m_go = m_go.TryDispose();
            this.mRectTrans = this.mRectTrans.TryDispose();
            this.mContainer = this.mContainer.TryDispose();
            this.mTalentDescViewRect = this.mTalentDescViewRect.TryDispose();
            this.mParam = this.mParam.TryDispose();
            this.mTalentIcons = this.mTalentIcons.TryDispose();
            this.mListTalentRecord = null;
        }
    }
}
