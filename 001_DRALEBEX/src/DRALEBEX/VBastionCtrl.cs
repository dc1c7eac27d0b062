/*
 * Shows a defence tower's range circle and attack line for the local player. Update waits until
 * the entity model carries BastionInfo, then loads the circle prefab and the line prefab under the
 * tower once and scales the circles by the fire range. After that, each frame it picks a circle
 * colour from the player's distance, the player's team and the tower's current target, and
 * stretches the line toward that target. SetCircleType changes GameObjects only when the colour
 * changes, so a steady state costs one comparison per frame. Init resets every field because
 * instances come back from Cache.VBastionCtrlPool through Release.
 */
using UnityEngine;
namespace DRALEBEX
{
    /// <summary>
    /// 资源点控制组件
    /// </summary>
    public class VBastionCtrl : VComponent
    {
        /// <summary>
        /// 圈圈类型
        /// 0：初始的 啥也不表示
        /// 1：一个小队的 表示友军
        /// 2：另一个小队的 表示敌军
        /// 3：我自己 表示我自己 红色
        /// </summary>
        private enum E_CircleType
        {
            /// <summary>
            /// NONE hides all three circles; each other value enables the matching child of the
            /// circle prefab.
            /// </summary>
            NONE,
            GREEN,
            YELLOW,
            RED
        }

        /// <summary>
        /// Last colour applied. It starts as NONE, which matches the hidden state InitRangeContents
        /// leaves, so the first NONE request returns early.
        /// </summary>
        private E_CircleType TempCircleType;
        /// <summary>
        /// 圈内-红色（自己）
        /// </summary>
        private GameObject RedRange;
        /// <summary>
        /// 圈内-绿色
        /// </summary>
        private GameObject GreenRange;
        /// <summary>
        /// 圈内-黄色
        /// </summary>
        private GameObject YellowRange;
     
        /// <summary>
        /// 炮塔的攻击线条
        /// </summary>
        private GameObject AttackLine;
        /// <summary>
        /// 射线条目的子物体
        /// </summary>
        private Renderer LineRenderer;
        /// <summary>
        /// 初始化是否完成
        /// </summary>
        private bool IsInited;
      
        /// <summary>
        /// 炮塔攻击距离
        /// </summary>
        private float mFireRange;
        /// <summary>
        /// 炮塔视野距离(略大于攻击距离)
        /// </summary>
        private float mViewRange;

        /// <summary>
        /// Seconds accumulated by Update since init; it is fed into the line texture offset so the
        /// texture scrolls.
        /// </summary>
        float m_timer = 0;
    

        public VBastionCtrl()
        {
        }

        /// <summary>
        /// 初始化范围显示
        /// </summary>
        void InitRangeContents()
        {
            GameObject go = Entity.mGameObject;
            // The instance is parented at the tower's origin with unit scale, so the circle scale
            // that SetFireRange sets later is relative to the tower.
            var res = ResManager.Instance.Load("Scene/Effects/Prefab/circletower");
            GameObject rangeObj = GameObject.Instantiate(res.mMainAsset) as GameObject;
            rangeObj.transform.SetParent(go.transform);
            rangeObj.transform.localPosition = Vector3.zero;
            rangeObj.transform.localScale = Vector3.one;

            RedRange = rangeObj.FindChildObj("red");
            RedRange.SetActive2(false);

            GreenRange = rangeObj.FindChildObj("green");
            GreenRange.SetActive2(false);

            YellowRange = rangeObj.FindChildObj("yellow");
            YellowRange.SetActive2(false);

        }

        /// <summary>
        /// 初始化攻击线条
        /// </summary>
        void InitAttackLine()
        {
            // A failed load leaves AttackLine null, and UpdateLinePath then does nothing.
            var res = ResManager.Instance.Load("Skill/Barik/fangyupaotai/Prefab/flo_fypt_01_h_ee");
            if (res != null && res.mMainAsset != null)
            {
                AttackLine = GameObject.Instantiate(res.mMainAsset) as GameObject;
                AttackLine.transform.SetParent(Entity.mTransform);
                // The line sits one unit above the tower's origin in local space. The child named
                // flo carries the MeshRenderer whose texture tiling is animated.
                AttackLine.transform.localPosition = Vector3.up;
                LineRenderer = AttackLine.transform.Find2("flo", true).GetComponent<MeshRenderer>();
            }
        }

        void SetFireRange(float fireRange)
        {
            // Repeated calls with the same range return before touching the scales. Example: a
            // fire range of 8 gives a view range of 10, so circles show only while the player is
            // within 10 units.
            if (mFireRange == fireRange)
            {
                return;
            }
            mFireRange = fireRange;
            mViewRange = fireRange + 2;
            // Each circle's current local scale is multiplied by the range, so a circle at scale 1
            // with a range of 8 ends at scale 8.
            RedRange.transform.localScale = RedRange.transform.localScale * mFireRange;
            GreenRange.transform.localScale = GreenRange.transform.localScale * mFireRange;
            YellowRange.transform.localScale = YellowRange.transform.localScale * mFireRange;
        }

        void SetCircleType(E_CircleType circleType)
        {
            if (TempCircleType == circleType)
            {
                return;
            }
            TempCircleType = circleType;
            GreenRange.SetActive2(TempCircleType == E_CircleType.GREEN);
            YellowRange.SetActive2(TempCircleType == E_CircleType.YELLOW);
            // The audio cue plays only on the transition into RED, because equal types return
            // above.
            if (TempCircleType == E_CircleType.RED)
            {
                MAudioManager.Instance.PlayAudioFilterId(3058, GameLogic.Instance.transform);
                RedRange.SetActive2(true);
            }
            else
            {
                RedRange.SetActive2(false);
            }
        }

        void CalculateCircleType(int targetID)
        {
            GameViewData viewData = VMCache.Instance.ViewData;
            ViewEntity playEnity = viewData.Player;
            ViewEntity bossEntity = viewData.Boss;

            // The order of the checks matters. Distance overrides everything else. Next, a tower
            // targeting the boss shows green, then a friendly tower shows green. Only an enemy
            // tower near the player shows red when aiming at the player, and yellow otherwise.
            float distance = Vector3.Distance(playEnity.mTransform.position, Entity.mTransform.position);
            if (distance > mViewRange)
            {
                SetCircleType(E_CircleType.NONE);
            }
            else if (bossEntity != null && targetID == bossEntity.Model.Uid)
            {
                SetCircleType(E_CircleType.GREEN);
            }
            else if (Entity.Model.TeamId == playEnity.Model.TeamId)
            {
                SetCircleType(E_CircleType.GREEN);
            }
            else
            {
                if (targetID == playEnity.Uid)
                {
                    SetCircleType(E_CircleType.RED);
                }
                else
                {
                    SetCircleType(E_CircleType.YELLOW);
                }

            }

            //更新线条路径
            if (targetID > -1)
            {
                // When no view entity matches a non-negative id, UpdateLinePath is not called, and
                // the line keeps its previous pose and visibility.
                ViewEntity targetEntity = viewData.GetViewEntity(targetID);
                if (targetEntity != null)
                {
                    UpdateLinePath(targetEntity);
                }
            }
            else
            {
                // A negative target id means no target, which hides the line.
                UpdateLinePath(null);
            }
        }



        /// <summary>
        /// 更新线条方向
        /// </summary>
        void UpdateLinePath(ViewEntity entity)
        {

            
            if (AttackLine != null)
            {
                if (entity == null)
                {
                    AttackLine.SetActive2(false);
                }
                else
                {
                    AttackLine.SetActive2(true);
                    // Distance is measured from the line's own raised origin, not from the tower's
                    // origin.
                    var distance = Vector3.Distance(AttackLine.transform.position, entity.mTransform.position);

                    // LookAt points the line's local z axis at the target, and the z scale below
                    // stretches the line over the distance.
                    AttackLine.transform.LookAt(entity.mTransform.position);

                    AttackLine.transform.localScale = new Vector3(1, 1, distance);

                    // _MainTex_ST holds tiling in x,y and offset in z,w. A distance of 6 gives
                    // tiling (1, 6), one texture repeat per unit, while m_timer in w scrolls the
                    // texture over time.
                    Vector4 offect = new Vector4(1, distance, 0, m_timer);
                    LineRenderer.ChangeVectorOffect("_MainTex_ST", offect);

                }
              
            }
        }

        /// <summary>
        /// Resets every field of a pooled instance. Nothing is loaded here because the entity's
        /// model may not be ready yet.
        /// </summary>
        protected override void Init()
        {
            IsInited = false;
            TempCircleType = E_CircleType.NONE;
            mFireRange = 0;
            mViewRange = 0;
            m_timer = 0;
            RedRange = null;
            GreenRange = null;
            YellowRange = null;
            AttackLine = null;
            LineRenderer = null;
           
        }

        // 在完成该组件对应的Entity对象的初始化之后才会初始化成功
        void ExecuteInited()
        {
           
            // The range prefab must exist before SetFireRange, which scales its children.
            InitRangeContents();
            InitAttackLine();
            SetFireRange(Entity.Model.BastionInfo.FireRange);
        }

        public override void Update(float t)
        {
            // The init frame does not update the circle, so the first colour is computed one frame
            // later.
            if (IsInited)
            {
                m_timer += t;
                CalculateCircleType(Entity.Model.BastionInfo.AttackTargetID);
            }
            else if (Entity.Model != null && Entity.Model.BastionInfo != null)
            {
                // The flag is set before ExecuteInited so the prefabs load only once.
                IsInited = true;
                ExecuteInited();
            }
        }

        public override void Release()
        {
            base.Release();
            // The instance goes back to the pool after base cleanup; Init clears its state when it
            // is reused.
            Cache.VBastionCtrlPool.Put(this);
        }
    }
}
