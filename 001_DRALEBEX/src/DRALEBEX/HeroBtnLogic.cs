/*
 * Builds a fan of five hero-skill items around this transform and animates them for press and
 * release. InitBtn clones the template once and stores the skill sender. OnPointerDown tweens each
 * item's Panel1 child to full scale, and OnPointerUp, also fired by the key in Update on PC,
 * tweens it to half scale. ShowSmallIcon makes the items visible at zero scale and counter-rotates
 * each Panel3 child. Drags are passed straight to the skill sender. Dispose can be called more
 * than once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// 英雄技能扇形按钮
    /// </summary>
    public class HeroBtnLogic : MonoBehaviour, System.IDisposable
    {
        private bool isInPC;
        private ViewEntity player;
        private VControlComponent mSendComponent;
        public GameObject mHeroItem;
        /// <summary>
        /// Read each frame by Update; SetParam can replace it.
        /// </summary>
        public KeyCode KEY = KeyCode.L;

        /// <summary>
        /// Filled once by InitBtn. A non-empty list is what makes later InitBtn calls return early.
        /// </summary>
        List<GameObject> mHeroItemList = new List<GameObject>();
        /// <summary>
        /// The animation and show loops index the list with this count, so they expect exactly this
        /// many entries.
        /// </summary>
        const int mHeroSize = 5;
        private SkillSenderBase mSkillSender;
        /// <summary>
        /// Child names looked up under each cloned item: Panel1 is the part that scales, and Panel3
        /// is the icon that is counter-rotated.
        /// </summary>
        private string ScalPanelName = "Panel1";
        private string IconBtnName = "Panel3";

        /// <summary>
        /// Lets Dispose run its body only once.
        /// </summary>
        private bool mDisposed;

        //初始化英雄技能按钮
        public void InitBtn(TBL.X_Skill.Data.Values record,  SkillSenderBase skillSender)
        {
            // Once the items exist, the call returns at this point, so a second InitBtn keeps the
            // first skill sender.
            if(mHeroItemList.Count > 0)
            {
                return;
            }

            player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (player != null && player.Model != null)
            {
                //显示UIId,根据职业和性别
                int int_heroId = player.Model.UiInfo.HeroId;
                TBL.X_Hero.Data.Values _xheroStata;
                if (TBL.X_Hero.Data.map.TryGetValue(int_heroId, out _xheroStata))
                {
                }
            }

            // Nothing is created when no template is assigned, and the animation methods then
            // return early on the empty list.
            if (mHeroItem != null && mHeroItemList.Count == 0)
            {
                //创建技能按钮列表
                for(int i = 0; i < mHeroSize; i++)
                {
                    GameObject heroItem = GameObject.Instantiate(mHeroItem);
                    // Parenting happens first so that the position, rotation and scale below are
                    // relative to this transform.
                    heroItem.transform.parent = this.transform;
                    heroItem.transform.localPosition = Vector3.zero;
                    // Spreads the items 50 degrees apart: -30, 20, 70, 120 and 170 degrees for i =
                    // 0 to 4.
                    heroItem.transform.localEulerAngles = new Vector3(0f, 0f, -30f + i * 50f);
                    heroItem.transform.localScale = Vector3.one;
                    // Items stay hidden until ShowSmallIcon turns them on.
                    heroItem.SetActive2(false);//需要伸缩的时候再显示
                    mHeroItemList.Add(heroItem);
                }
            }
            mSkillSender = skillSender;
        }

        //设置快捷键及希望技能释放参数
        public void SetParam(bool mIsInPC, KeyCode key)
        {
            isInPC = mIsInPC;
            KEY = key;
        }

        //释放技能
        public void OnPointerUp()
        {
            // The scene's VControlComponent is looked up on the first release and then reused.
            if(mSendComponent == null)
            {
                mSendComponent = SimpleSingleton<VMCache>.Instance.CurScene.Get<VControlComponent>(E_VGameSceneComponent.VControlComponent);
            }

            PlayPointUpAnimation();
        }

        public void PlayPointUpAnimation()
        {
            if(mHeroItemList.Count == 0)
            {
                return;
            }

            // Any running tween on each Panel1 is killed first, so the 0.15 s shrink to half scale
            // does not compete with an unfinished grow.
            for (int i = 0; i < mHeroSize; i++)
            {
                GameObject heroItem = mHeroItemList[i];
                Transform itemT = heroItem.transform.Find2(ScalPanelName);
                DOTween.Kill(itemT);
                itemT.DOScale(Vector3.one * 0.5f, 0.15f);
            }
            
        }

        //按下
        public void OnPointerDown(PointerEventData eventData)
        {
            // Presses on an inactive button are ignored.
            if (!gameObject.activeSelf)
            {
                return;
            }
            PlayPointDownAnimation();          
        }

        public void PlayPointDownAnimation()
        {
            if (mHeroItemList.Count == 0)
            {
                return;
            }

            // Mirrors the release animation but scales to 1, so a press after ShowSmallIcon grows
            // the items from zero.
            for (int i = 0; i < mHeroSize; i++)
            {
                GameObject heroItem = mHeroItemList[i];
                Transform itemT = heroItem.transform.Find2(ScalPanelName);
                DOTween.Kill(itemT);
                itemT.DOScale(Vector3.one * 1f, 0.15f);
            }
        }

        //拖动
        public void OnDrag(PointerEventData eventData)
        {
            // Drags are passed to the skill sender, together with the button it is currently
            // handling.
            if (null != mSkillSender)
            {
                mSkillSender.OnDrag(eventData, mSkillSender.mCurHandleBtn);
            }
        }

        //英雄技能按钮展开
        public void ShowSmallIcon()
        {
            // Relies on InitBtn having filled the list with mHeroSize items.
            for (int i = 0; i < mHeroSize; i++)
            {
                GameObject heroItem = mHeroItemList[i];
                Transform iconTrans = heroItem.transform.Find2(IconBtnName);
                var angle = heroItem.transform.localEulerAngles;
                // The icon's z rotation is the item's z rotation negated, so an item at 70 degrees
                // gets an icon at -70 and the icon stays upright relative to this transform.
                iconTrans.localEulerAngles = new Vector3(angle.x, angle.y, angle.z * -1f);
                Transform itemT = heroItem.transform.Find2(ScalPanelName);
                // Starting at zero scale makes the next press animation grow the items into view.
                itemT.localScale = Vector3.zero;
                heroItem.SetActive2(true);
            }
        }

        public void HideHeroBtn()
        {
            gameObject.SetActive2(false);
        }

        public void UpdateState(List<VSkillInfo> skillInfos, List<TBL.X_Skill.Data.Values> skillRecords)
        {
            
        }

        void Update()
        {
            // Keyboard triggering happens only on PC and only while skills can be used.
            if (!InputHelper.IsInPC)
            {
                return;
            }

            if (!InputHelper.CanUseSkill)
            {
                return;
            }

            // A key press plays the release animation; no press animation runs first.
            if (Input.GetKeyDown(KEY))
            {
                OnPointerUp();
            }
        }

        public void Dispose()
        {
            // Later calls return at once, so the cached component and the item list are handled
            // only once.
            if(mDisposed)
            {
                return;
            }
            mDisposed = true;

            mSendComponent = mSendComponent.TryDispose();
            mHeroItemList.TryDispose();
        }
    }
}
