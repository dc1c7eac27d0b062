/*
 * Base node of a tree of skill actions that is stepped once per Update and recycled through the
 * kernel cache's pools. A node is fetched from the reflector, given editor and skill data, and
 * placed under a parent with AddToList or AddToQueue. It is then started once with InvokeStart,
 * after which its parent's Update drives it: list children run side by side, queue children one
 * after another. When its own UpdateSelf reports FINISHED, or ForceStop was called, the node tears
 * down its children with CleanUp, reports FINISHED, and its parent hands it to InvokeRemove.
 * EventTiming starts configured follow-up nodes through StartBaseAction, and the remaining helpers
 * read skill parameters and manage buffs, timers, attached effects and pooled entities for
 * subclasses.
 */
using System;
using System.Text;
using System.Collections.Generic;
using TBL.X_Skill;
using TBL.X_Buff;
using TBL.X_SkillResConfig;
using UnityEngine;


namespace DRALEBEX
{
	/// <summary>
	/// Acts as an IObserver, but OnMessage is empty here, so messages reach only subclasses that
	/// override it.
	/// </summary>
	public class KBaseAction : IObserver
    {
        /// <summary>
        /// 通用时机ID，各原子ActionInfo说明中的编号（同一编号在不同原子中含义不同）
        /// </summary>
        public enum TriggerEvent
        {
            /// <summary>
            /// Several names share one number: Completed and Result_Yes are both 1, and
            /// FiringComplete, OnAbsorbHit and Result_No are all 2. A printed value or a switch
            /// cannot tell such names apart, and C# rejects two case labels with the same value in
            /// one switch, so only the number carries meaning.
            /// </summary>
            Completed = 1,
            Result_Yes = 1,
            FiringComplete = 2,
            OnAbsorbHit = 2,
            Result_No = 2,
            StartOnShield = 3,
            ConsumePowerFail = 3,
            OnFriendCheck = 4,
            OnEnemyCheck = 5,
            OnBearDamage = 6,
            OnNormalDamageThreshold = 7,
            OnTalentDamageDamageThreshold = 8,
            OnCongratulateDamageThreshold = 9,
            OnFriendEnemyCheck = 10,
        }

        #region flag

        #region buff状态

        /// <summary>
        /// Buff id that SetCanNotMove adds to, and removes from, the skill's own entity.
        /// </summary>
        public const int CAN_NOT_MOVE_BUFF = 50;

        #endregion

        /// <summary>
        /// 技能类型
        /// </summary>
        /// <value>The skill order.</value>

        public int SkillOrder
        {
            // Set through SetSkillOrder and copied into every node spawned by StartBaseAction, so
            // follow-up nodes carry the same skill type as the node that created them.
            get;
            private set;
        }
        /// <summary>
        /// 父节点.
        /// </summary>
        public KBaseAction ActionParent; //s

        /// <summary>
        /// 同一上下文的技能实例可以通过这里取得(DECIDE 判定事件节点用到).
        /// </summary>
        public IPool mPool; //s

        /// <summary>
        /// 名称.
        /// </summary>
        public string name; //s

        /// <summary>
        /// 本次作用是否命中(DECIDE 判定事件节点用到).
        /// </summary>
        public bool Missed; //s

        /// <summary>
        /// 动作是否已经进入激活状态.
        /// </summary>
        public bool Started; //s

        /// <summary>
        /// 是否已调用过回收.
        /// </summary>
        public bool HasReseted; //s

        /// <summary>
        /// 执行自身更新的指示.
        /// </summary>
        public bool SelfFinised; //s

        /// <summary>
        /// 强制停止.
        /// </summary>
        protected bool ForcedStoped; //s

		/// <summary>
		/// Starts empty and is assigned only through SetDeadEffectPath; Reset does not clear it, so
		/// a recycled node keeps the previous path until it is set again.
		/// </summary>
		public string DeadEffectPath = string.Empty; //s

		/// <summary>
		/// Records whether this node last asked for CAN_NOT_MOVE_BUFF on its entity; SetCanNotMove
		/// compares against it so that repeated calls with the same value do nothing. Reset does
		/// not clear it.
		/// </summary>
		private bool m_canNotMove = false; //s

        /// <summary>
        /// 上下文动作列表.
        /// </summary>
        public XFragmentList<KBaseAction> UpdateList; //s

        /// <summary>
        /// 上下文队列.
        /// </summary>
        public Queue<KBaseAction> UpdateQueue; //s

        /// <summary>
        /// 技能数据.
        /// </summary>
        public KSkillInfo SkillInfo; //s

        private bool mLog; //s


        /// <summary>
        /// Pending event ids for EventTiming, paired one to one with mCacheAction; both queues are
        /// dequeued together, so each id must be enqueued along with its parent action to keep the
        /// two the same length.
        /// </summary>
        private Queue<int> mCacheID = new Queue<int>(); //s

        /// <summary>
        /// Parent actions for the matching mCacheID entries, in the same order. A null entry makes
        /// the default CalculateParentAction fall back to this node's own ActionParent.
        /// </summary>
        private Queue<KBaseAction> mCacheAction = new Queue<KBaseAction>(); //s

        #endregion flag

        #region public_menber

        /// <summary>
        /// Takes no setup; per-use state arrives through SetEditorInfo, SetSkillInfo, SetPool and
        /// the other setters before InvokeStart.
        /// </summary>
        public KBaseAction(){}

        /// <summary>
        /// Accepts a reflector but does nothing with it; the parameterless SetUp further down is
        /// the overload that registers this class.
        /// </summary>
        public static void SetUp(KActionReflector reflector){}

        protected List<int> Split(string str)
        {
            // Hands the string to the kernel cache's split manager with ',' as the separator and
            // returns the int list it produces.
            return KernalCache.Instance.SplitManager.GetListInt(str, ',');
        }

        #endregion

        #region protected_menber

        /// <summary>
        /// Appends every argument with no separator into the shared static builder and writes the
        /// result to the Unity console; for example, Log("hp=", 5) prints hp=5.
        /// </summary>
        protected void Log(params object[] args)
        {
            if (sBuilder == null)
            {
                sBuilder = new StringBuilder(1024);
            }

            StringBuilder sb1 = sBuilder;
            // Setting Length to zero reuses the same 1024-character buffer instead of allocating a
            // builder per call; the buffer is static, so all nodes share it.
            sb1.Length = 0;

            int length = args.Length;
            for (int i = 0; i < length; i++)
            {
                sb1.Append(args[i]);
            }

            Debug.Log(sb1);
        }

        protected int RandInt(int min, int max)
        {
            // Draws from the kernel cache's shared random source, so every node advances the same
            // sequence of numbers.
            return KernalCache.Instance.Random.Range(min, max);
        }

        protected LFixed RandFix(LFixed min, LFixed max)
        {
            // Fixed-point counterpart of RandInt; Random further down makes the identical call.
            return KernalCache.Instance.Random.RangeFloat(min, max);
        }

        #endregion

        #region public_menber

        public void SetActionParent(KBaseAction parent)
        {
            // Only stores the link; placing the node into a parent's collection is done by
            // AddToList or AddToQueue, which call this first.
            ActionParent = parent;
        }

        public virtual void OnMessage(ref EventArgumentsF e)
        {}

        #endregion

        /* 基架代码region */

        #region     call

        /// <summary>
        /// 初始化(反射器优化).技能原始节点基本参数声明。
        /// </summary>
        public static void SetUp()
        {
            // Registers the base class under OP_NULL with the reflector; StartBaseAction, the buff
            // helpers and the effect helpers later fetch instances from the same reflector by op
            // type id.
            KCache.ActionReflector.Regist<KBaseAction>(Proto.PBOpType.OP_NULL, "技能原子基类");
        }

        /// <summary>
        /// 通过ID获得编辑器节点信息新.
        /// </summary>
        /// <returns>The new by I.</returns>
        /// <param name="actionId">Action identifier.</param>
        public EditorInfoNew Get_EditorInfoNew_By_ActionID(int actionId)
        {
            // Resolves an action id through the current skill sequence model, so SkillInfo and its
            // SkillSequence must already be set.
            return SkillInfo.SkillSequence.Model.FindNewInfoByID(actionId);
        }

        /// <summary>
        /// 分配KernalCache的IPool(CycleList).
        /// </summary>
        /// <param name="pool">Pool.</param>
        public void SetPool(IPool pool)
        {
            mPool = pool;
        }

        /// <summary>
        /// 设置名称.
        /// </summary>
        /// <param name="name">Name.</param>
        public void SetName(string name)
        {
            this.name = name;
        }

		/// <summary>
		/// 设置技能类型,例如：普通技能、影刃技能
		/// </summary>
		/// <param name="skillOrder">技能类型.</param>
		public void SetSkillOrder(int skillOrder)
		{
			SkillOrder = skillOrder;
		}

        /// <summary>
        ///  计算本次作用是否命中.
        /// </summary>
        /// <param name="missRatio">Miss ratio.</param>
        public void CalculateMiss(int missRatio)
        {
            // The two boundary ratios decide without rolling: 0 never misses and 100 always
            // misses, and neither case advances the shared random sequence.
            if (missRatio == 0)
            {
                Missed = false;
            }
            else if (missRatio == 100)
            {
                Missed = true;
            }
            else
            {
                // Range is called with 101 as its upper bound, so the roll covers 0 through 100 if
                // that bound is exclusive. For example, with missRatio 30, Missed is true for any
                // roll below 30.
                Missed = KernalCache.Instance.Random.Range(0, 100 + 1) < missRatio;
            }
        }

		/// <summary>
		/// 设置when a node is started.
		/// </summary>
		/// <param name="val">If set to <c>true</c> value.</param>
		public void SetStart(bool val)
		{
			// Clearing Started with SetStart(false) is what allows InvokeStart to run the start
			// sequence again.
			this.Started = val;
		}

        /// <summary>
        /// 执行一个节点.
        /// </summary>
        /// <param name="prevNode">Previous node.</param>
        public void InvokeStart(KBaseAction prevNode = null)
        {
            // Started guards against a second start; later calls do nothing until Reset or
            // SetStart(false) clears it. The flag is set before Start runs, so anything inside
            // Start that calls InvokeStart on this node again does not restart it.
            if (!Started)
            {
                Started = true;
                Initialize();
                Start(prevNode);
            }
        }

        /// <summary>
        /// 初始化.
        /// </summary>
        private void Initialize()
        {
            // Clears the finish, removal and forced-stop flags left from a previous use of a
            // pooled node, so the next Update calls UpdateSelf again. ForcedStoped is cleared only
            // here, not in Reset.
            Started = true;
            HasReseted = false;
            SelfFinised = false;
            ForcedStoped = false;
        }

        /// <summary>
        /// 开始执行.
        /// </summary>
        /// <param name="prevNode">Previous node.</param>
        protected virtual void Start(KBaseAction prevNode)
        {
            // The shake plays only when the editor info has a positive CameraShake value and the
            // skill's entity has a KDisplay; if any of these is missing, the step is skipped
            // without error.
            if (this.EditorInfo != null && this.EditorInfo.CameraShake > 0)
            {
				if (null != SkillInfo && null != SkillInfo.Entity && null != SkillInfo.Entity.KDisplay )
				{
					SkillInfo.Entity.KDisplay.PlayCameraShake(EditorInfo.CameraShake);
				}
            }
        }

        /// <summary>
        /// 回收前触发的事件.
        /// </summary>
        protected virtual void OnBeforeReset()
        {}

        /// <summary>
        /// 回收.
        /// </summary>
        public virtual void InvokeRemove()
        {
            // HasReseted makes removal happen once. A node can be reached from both CleanUp and
            // its parent's Update, but only the first call returns its collections to the pools
            // and adds it to CycleList.
            if (!HasReseted)
            {
                HasReseted = true;
                OnBeforeReset();
                // The child collections go back to their pools and are nulled here, so Reset
                // usually finds nothing left to clear.
                XPool<XFragmentList<KBaseAction>> actionListPool = KCache.ActionListPool;

                if (UpdateList != null)
                {
                    actionListPool.Put(UpdateList);
                    UpdateList = null;
                }

                if (UpdateQueue != null)
                {
                    KCache.ActionQueuePool.Put(UpdateQueue);
                    UpdateQueue = null;
                }

                // Reset is not called here. The node keeps its fields after being added to
                // CycleList, and ExecuteReset is the public entry that clears them.
                KCache.CycleList.Add(this);
            }
        }

        /// <summary>
        /// 执行回收.
        /// </summary>
        public void ExecuteReset()
        {
            Reset();
        }

        /// <summary>
        /// 回收.
        /// </summary>
        protected virtual void Reset()
        {
            // Clears the run flags and empties any collections still attached. EditorInfo,
            // SkillInfo, SkillOrder, ActionParent, ForcedStoped and DeadEffectPath are left as
            // they were.
            name = string.Empty;
            Missed = false;
            Started = false;
            HasReseted = false;
            SelfFinised = false;

            if (UpdateList != null)
            {
                UpdateList.Clear();
            }

            if (UpdateQueue != null)
            {
                UpdateQueue.Clear();
            }
        }

		/// <summary>
		/// Sets the self finished.
		/// </summary>
		/// <param name="val">If set to <c>true</c> value.</param>
		public void SetSelfFinished(bool val)
		{
			SelfFinised = val;
		}

		#endregion

		#region call_by_subclass

        /// <summary>
        /// [入口，记得只调该方法，更新]
        /// </summary>
        /// <returns>The update.</returns>
        public KActionResult Update()
        {
            // UpdateSelf is called only while SelfFinised is false. Once a node reports FINISHED,
            // or ForceStop has set the flag, its own logic never runs again, though its children
            // are still updated within this call.
            if (!SelfFinised && UpdateSelf() == KActionResult.FINISHED)
            {
                SelfFinised = true;
            }

            // 状态机节点
            bool overList = false;
            // 列表上的孩子更新,如果孩子们都结束了则容器节点被视为结束.
            if (UpdateList == null)
            {
                overList = true;
            }
            else
            {
                // Every list child is updated on each call, in order. Finished children are
                // removed and recycled as they are found, and null entries are skipped.
                for (int i = 0; i < UpdateList.Count; i++)
                {
                    KBaseAction action = UpdateList[i];

                    if (action == null)
                    {
                        continue;
                    }

                    if (action.Update() == KActionResult.FINISHED)
                    {
                        UpdateList.RemoveAt(i);
                        action.InvokeRemove();
                    }
                }

                // Flush runs only when DeleteCount reports removals made by the loop above.
                if (UpdateList.DeleteCount > 0)
                {
                    UpdateList.Flush();
                }

                overList = UpdateList.Count == 0;
            }

            // 堆栈节点
            bool overQueue = false;
            // 队列上的孩子按入队顺序依次更新,直到所有孩子结束容器节点被视为结束.
            if (UpdateQueue == null)
            {
                overQueue = true;
            }
            else
            {
                // Queue children run in sequence: only the head is updated, and when it finishes
                // the next one is updated in the same call. For example, with A, B and C queued,
                // if A finishes and B does not, A is recycled, B has run once, and C waits.
                while (UpdateQueue.Count > 0)
                {
                    KBaseAction head = UpdateQueue.Peek();

                    if (head.Update() == KActionResult.FINISHED)
                    {
                        UpdateQueue.Dequeue();
                        head.InvokeRemove();
                    }
                    else
                    {
                        break;
                    }
                }

                overQueue = UpdateQueue.Count == 0;
            }

            // A forced stop tears down all children at once. Because ForceStop also set
            // SelfFinised, the CleanUp below then finds the collections already returned and does
            // nothing, and the node reports FINISHED.
            if (ForcedStoped)
            {
                CleanUp();
            }

            // The node's own flag decides the result. When it is set, any children still running
            // in either collection are stopped through CleanUp, and the node reports FINISHED so
            // that its parent removes it and calls InvokeRemove.
            if (SelfFinised)
            {
                CleanUp();
                return KActionResult.FINISHED;
            }

            // Otherwise the node stays in its parent's collection and is updated again on the next
            // call, even if all its children have already finished.
            return KActionResult.CONTINUE;
        }

		/// <summary>
		/// Cleans up.
		/// </summary>
		/// <param name="clearCollection">If set to <c>true</c> clear collection.</param>
		protected void CleanUp(bool clearCollection = true)
		{
			// Walks the subtree depth first: each child first cleans up its own children and is
			// then recycled with InvokeRemove. With clearCollection false, the emptied collections
			// stay attached instead of going back to the pools; every call in this class passes
			// true.
			XPool<XFragmentList<KBaseAction>> actionListPool = KCache.ActionListPool;

			if (UpdateList != null)
			{
				for (int i = 0; i < UpdateList.Count; i++)
				{
					KBaseAction action = UpdateList[i];
					if (action == null)
					{
						continue;
					}

					action.CleanUp(true);
					action.InvokeRemove();
				}

				UpdateList.Clear();

				if (clearCollection)
				{
					actionListPool.Put(UpdateList);
					UpdateList = null;
				}
			}

			if (UpdateQueue != null)
			{
				foreach (KBaseAction action in UpdateQueue)
				{
					action.CleanUp(true);
					action.InvokeRemove();
				}

				// The queue is emptied only after the loop, because a Queue<T> must not be changed
				// while foreach enumerates it.
				UpdateQueue.Clear();

				if (clearCollection)
				{
					KCache.ActionQueuePool.Put(UpdateQueue);
					UpdateQueue = null;
				}
			}
		}


        /// <summary>
        /// Forces the stop.
        /// </summary>
        public virtual void ForceStop()
        {
			// OnForeceStop runs before any flag changes, so an override still sees the node's
			// state as it was before the stop. Both flags are then set and the stop is passed to
			// every list and queue child, including queued children not yet started. The actual
			// teardown happens on the next Update.
			OnForeceStop();
            ForcedStoped = true;
            SelfFinised = true;

            if (UpdateList != null)
            {
                for (int i = 0; i < UpdateList.Count; i++)
                {
                    KBaseAction action = UpdateList[i];
                    if (action == null)
                    {
                        continue;
                    }

                    action.ForceStop();
                }
            }

            if (UpdateQueue != null)
            {
                foreach (KBaseAction action in UpdateQueue)
                {
                    action.ForceStop();
                }
            }
        }

		/// <summary>
		/// Ons the foreace stop.
		/// </summary>
		protected virtual void OnForeceStop()
		{
			
		}
		/// <summary>
		/// 更新，这是核心.
		/// </summary>
		/// <returns>The self.</returns>
		protected virtual KActionResult UpdateSelf()
        {
            // The base body never finishes, so a node that does not override it ends only through
            // ForceStop or SetSelfFinished(true).
            return KActionResult.CONTINUE;
        }

        #endregion

        #region     properties

        /// <summary>
        /// 缓存.
        /// </summary>
        /// <value>The k cache.</value>
        public static KernalCache KCache
        {
            get
            {
                // Shortcut to the kernel cache singleton that supplies the pools, reflector,
                // random source, timer and factory used throughout this class.
                return KernalCache.Instance;
            }
        }

        /// <summary>
        /// 添加到列表.
        /// </summary>
        /// <param name="action">Action.</param>
        public void AddToList(KBaseAction action)
        {
            // The parent link is set before insertion, so the child can reach this node from
            // EventTiming and CalculateParentAction. The child is updated in this node's next
            // Update alongside its siblings.
            action.SetActionParent(this);
            GetList().Add(action);
        }

        /// <summary>
        /// 添加到队列.
        /// </summary>
        /// <param name="action">Action.</param>
        public void AddToQueue(KBaseAction action)
        {
            // A queued child is updated only after every entry ahead of it has finished.
            action.SetActionParent(this);
            GetQueue().Enqueue(action);
        }

        /// <summary>
        /// 拿到一个列表（如果没有则初始化）.
        /// </summary>
        /// <returns>The list.</returns>
        public XFragmentList<KBaseAction> GetList()
        {
            if (UpdateList == null)
            {
                // Collections are fetched from the pools lazily, so a node without children holds
                // none, and Update treats the missing list and queue as already done.
                UpdateList = KCache.ActionListPool.Get();
            }

            return UpdateList;
        }

        /// <summary>
        /// 拿到一个队列（如果没有则初始化）.
        /// </summary>
        /// <returns>The queue.</returns>
        public Queue<KBaseAction> GetQueue()
        {
            if (UpdateQueue == null)
            {
                UpdateQueue = KCache.ActionQueuePool.Get();
            }

            return UpdateQueue;
        }

        #endregion

		/// <summary>
		/// 编辑器信息.
		/// </summary>
		/// <value>The editor info.</value>
		public EditorInfoNew EditorInfo
		{
			// Set only through SetEditorInfo. EventTiming, Start and GetThisActionParam read it,
			// and EventTiming needs it to be non-null.
			get;
			private set;
		}

		/// <summary>
		/// 设置编辑器信息.
		/// </summary>
		/// <param name="edi">Edi.</param>
		public void SetEditorInfo(EditorInfoNew edi)
		{
			this.EditorInfo = edi;
			// Runs after the property is assigned, so an override can read the new EditorInfo.
			OnEditorInfoChange();
		}

		protected virtual void OnEditorInfoChange()
		{
		}

        /// <summary>
        /// 数据层.
        /// </summary>
        /// <param name="skillInfo">Skill info.</param>
        public void SetSkillInfo(KSkillInfo skillInfo)
        {
            SkillInfo = skillInfo;
        }

		/// <summary>
		/// 设置死亡特效path
		/// </summary>
		/// <param name="path">Path.</param>
		public void SetDeadEffectPath(string path)
		{
			this.DeadEffectPath = path;
		}

        #region     event

        /// <summary>
        /// Announces event id from this node, first to a parent that implements
        /// IKActionEventHandle, then to this node's own EventHandler, both times with this node's
        /// ActionID. It then starts every follow-up node that the sequence model maps to the pair
        /// (ActionID, id), followed by every child that the editor info lists under id, each
        /// through StartBaseAction. SkillInfo and EditorInfo must both be set.
        /// </summary>
        protected virtual void EventTiming(int id, KBaseAction parentAction = null)
        {
            // child
            if (this.ActionParent is IKActionEventHandle)
            {
				IKActionEventHandle handle = this.ActionParent as IKActionEventHandle;
                handle.EventTiming(this, EditorInfo.ActionID, id);
            }

            if (EventHandler != null)
            {
                EventHandler.EventTiming(this, EditorInfo.ActionID, id);
            }

            XDictionary<IntXY, List<EditorInfoNew>> model = SkillInfo.SkillSequence.Model.mMap2;
            IntXY key;
            // For example, a node with ActionID 12 firing event 2 looks up the key (12, 2) and
            // starts every EditorInfoNew stored under it, in list order.
            key = new IntXY();
			key.x = EditorInfo.ActionID;
			key.y = id;
            List<EditorInfoNew> list = null;

            if (model.TryGetValue(key, out list))
            {
                for (int i = 0, length = list.Count; i < length; i++)
                {
                    EditorInfoNew info = list[i];
                    StartBaseAction(info, parentAction);
                }
            }

            if (EditorInfo.mChildrenDescData != null)
            {
                // Child ids that the model cannot resolve are skipped, and the rest of the list
                // still starts.
                ListRecord lis = EditorInfo.mChildrenDescData.Find(id);

                if (lis != null && lis.Count > 0)
                {
                    KSequenceModel mMod = SkillInfo.SkillSequence.Model;

                    for (int i = 0, length = lis.Count; i < length; i++)
                    {
                        int code = lis[i];
                        EditorInfoNew info = mMod.FindNewInfoByID(code);

                        if (info == null)
                        {
                            continue;
                        }

                        StartBaseAction(info, parentAction);
                    }
                }
            }

            // Only one cached entry is taken here, but the recursive call takes the next one, so
            // all entries queued at this point fire in order, each with its own parent action.
            if (mCacheID.Count > 0)
            {
                int queueValue = mCacheID.Dequeue();
                KBaseAction parent = mCacheAction.Dequeue();
                EventTiming(queueValue, parent);
            }
        }

        public IKActionEventHandle EventHandler
        {
            get;
            private set;
        }

        /// <summary>
        /// 设置 事件处理器 派发事件给具体的actions子节点
        /// </summary>
        /// <param name="eh">Eh.</param>
        public void SetEventHandle(IKActionEventHandle eh)
        {
            // The handler is notified after a parent that implements IKActionEventHandle, with the
            // same arguments.
            EventHandler = eh;
        }

        #endregion event

        #region     fun

        private KActionReflector Reflector
        {
            get
            {
                return KCache.ActionReflector;
            }
        }

		/// <summary>
		/// 取消禁用技能
		/// </summary>
		/// <param name="buff">Buff.</param>
		public void CancelDisabledAllSkill(KOpBuff buff)
        {
            // A null buff does nothing. Otherwise the buff is marked ForceRemove and removed from
            // the buff data of SkillInfo.Parent, and the skill's id is dropped from the entity's
            // command queue when the entity has one.
            if (buff != null)
            {
                KBuffData buffData = SkillInfo.Parent.AllBuffs;
                buff.ForceRemove = true;
                buffData.Remove(buff);

                if (null != SkillInfo.Entity.KCmdQueue)
                {
                    SkillInfo.Entity.KCmdQueue.RemoveSkillNow(SkillInfo.SkillID);
                }
            }
        }

        /// <summary>
        /// 启动后续节点 这是区分后续节点挂靠顺序的核心部分
        /// </summary>
        /// <returns>The base action.</returns>
        /// <param name="editorInfo">Editor info.</param>
        /// <param name="parentAction">Parent action.</param>
        public KBaseAction StartBaseAction(EditorInfoNew editorInfo, KBaseAction parentAction = null)
		{
			if (editorInfo == null) 
			{
				return null;
			}

			// The new node comes from the reflector by the editor info's mId and takes this node's
			// SkillOrder and SkillInfo. Its parent comes from the new node's
			// CalculateParentAction, which by default keeps an explicit parentAction and otherwise
			// uses this node's ActionParent. The resolved parent must be non-null, because
			// AddToList is called on it.
			KBaseAction a = Reflector.Get(editorInfo.mId);
			a.SkillOrder = this.SkillOrder;
			a.SetEditorInfo(editorInfo);
			a.SetSkillInfo(SkillInfo);
			parentAction = a.CalculateParentAction(parentAction, this);
			a.ActionParent = parentAction;
            parentAction.AddToList(a);

			// The node starts at once with this node as prevNode, and OnCreateNextAction then lets
			// the creating node react. From then on, its parent's Update drives it.
			a.InvokeStart(this);
            OnCreateNextAction(a);
			return a;
		}

		/// <summary>
		/// 计算父类节点.
		/// </summary>
		/// <returns>The parent action.</returns>
		/// <param name="parentAction">Parent action.</param>
		/// <param name="fowardAction">Foward action.</param>
		public virtual KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
		{
			// For example, with node A under root R and no explicit parent, a node B started from
			// A gets R back and sits beside A in R's list.
			parentAction = ((parentAction == null) ? (fowardAction.ActionParent) : (parentAction));
			return parentAction;
		}

        protected virtual void OnCreateNextAction(KBaseAction action) { }

        /// <summary>
        /// 获得父类action.
        /// </summary>
        /// <returns>The parent action parameter.</returns>
        /// <param name="id">Identifier.</param>
        public virtual CommonActionParam GetParentActionParam(int id)
        {
            // The base answer to a child asking for a parent's parameter is an empty
            // CommonActionParam; nodes that expose values to their children override this.
            return new CommonActionParam();
        }

		/// <summary>
		/// 获得当前节点Action.
		/// </summary>
		/// <returns>The this action parameter.</returns>
		/// <param name="parent">Parent.</param>
		/// <param name="id">Identifier.</param>
		public virtual CommonActionParam GetThisActionParam(KBaseAction parent, string id)
        {
            // An id that StringExt.Filled rejects yields an empty CommonActionParam without
            // touching the editor info.
            if (!StringExt.Filled(id))
            {
                if (!mLog)
                {
                    mLog = true;
                }

                return new CommonActionParam();
            }

            Dictionary<string, ParamCache> map = this.EditorInfo.GetParamMap();
            ParamCache pc = null;

            // Ids beginning with "Skill" are parsed once into a ParamCache stored in the editor
            // info's parameter map. The first entry's val then picks a source in GetSkillParam,
            // and later lookups with the same id reuse the stored parse.
            if (id.StartsWith("Skill"))
            {
                if (map.ContainsKey(id))
                {
                    pc = map[id];
                }
                else
                {
                    pc = new ParamCache().SetData(id);
                    map.Add(id, pc);
                }

                return GetSkillParam(pc.mList[0].val);
            }

            int _id = 0;

            // Any other id is read as an integer that selects one of the parent's exposed values.
            // For example, "3" asks parent.GetParentActionParam(3), while text that does not parse
            // leaves _id at 0. The parent must be non-null here.
            int.TryParse(id, out _id);

            return parent.GetParentActionParam(_id);
        }

        protected KEntityManager Manager
        {
            get
            {
                return KernalCache.Instance.EntitiesManager;
            }
        }

        /// <summary>
        /// Scales the selected target offset by the fire radius and CircleRatio in the XZ plane.
        /// For example, TargetX 0.5, TargetZ 0, fire radius 4 and CircleRatio 1 give (2, 0, 0),
        /// which E_FIRE_POS adds to the caster's position.
        /// </summary>
        private Vec3 CalculateTargetPos()
        {
            LFixed targetX;
            LFixed targetZ;

            targetX = SkillInfo.TargetX;
            targetZ = SkillInfo.TargetZ;

            Vec3 pos = new Vec3(targetX, LFixed.zero, targetZ);
            Vec3 v = pos * SkillInfo.GetFireRadius() * SkillInfo.CircleRatio;
            return v;
        }

        /// <summary>
        /// 获取当前技能参数.
        /// </summary>
        /// <returns>The skill parameter.</returns>
        /// <param name="id">Identifier.</param>
        protected CommonActionParam GetSkillParam(int id)
        {
            CommonActionParam com;
            com = new CommonActionParam();

            // The first switch handles scene, fire and target sources; an id it does not list
            // leaves com as the new empty param for the second switch to consider.
            switch (id)
            {
                case (int)E_SequenceValueType.E_SCENE:
                    com = (CommonActionParam)SkillInfo.Entity.Transform.position;
                    break;

                case (int)E_SequenceValueType.E_FIRE_POS:
                    com = (CommonActionParam)(SkillInfo.Entity.Transform.position + CalculateTargetPos());
                    break;

                case (int)E_SequenceValueType.E_FIRE_ROTATION:
                    com = SkillInfo.SkillRot;
                    break;

                case (int)E_SequenceValueType.E_TARGET_ID:
                    KernalEntity ten = Manager.FindEntityByID(this.SkillInfo.CurrentTargetID);

                    // When no entity has CurrentTargetID, O ends up null, so callers tell a
                    // missing target by checking O.
                    if (ten == null)
                    {
                        com.O = null;
                    }
                    else
                    {
                        com.O = ten;
                    }

                    break;

                case (int)E_SequenceValueType.E_TARGET_POS:
                    KernalEntity ke = Manager.FindEntityByID(this.SkillInfo.CurrentTargetID);
                    // A missing target leaves com as the empty CommonActionParam rather than a
                    // position.
                    if (ke != null)
                    {
                        com = ke.Transform.position;
                    }
                    break;

                case (int)E_SequenceValueType.E_SELECT_POS:
                    com = new Vec3(SkillInfo.TargetX, SkillInfo.TargetZ);
                    break;

                default:
                    break;
            }

            #region 其他参数类型的处理
            // The second switch covers the caster's own entity, pose and directions. An id that
            // matches neither switch returns the empty param created at the top.
            switch (id)
            {
                case (int)E_SequenceValueType.E_SKILL_USER_ENTITY:
                    com.O = SkillInfo.Entity;
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_POS:
                    com = SkillInfo.Entity.Transform.position;
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_ROT:
                    com = SkillInfo.Entity.Transform.rotation;
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_DIRECT:
                    // Directions come from rotating a unit axis by the transform's rotation:
                    // forward for DIRECT, back for BACKWARD.
                    com = SkillInfo.Entity.Transform.rotation * Vec3.forward;
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_BACKWARD:
                    com = SkillInfo.Entity.Transform.rotation * Vec3.back;
                    break;
                case (int)E_SequenceValueType.E_SELECT_ROT:
                    com = new Rot(SkillInfo.TargetX, SkillInfo.TargetZ);
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_MASTER:
                    com.O = SkillInfo.Entity.GetParentEntity();
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_DIRECT_FACE:
                    // These face and fire variants read angles from the model's AngleInfo, not
                    // from the transform that E_SKILL_USER_DIRECT uses.
                    com = new Rot(SkillInfo.Entity.Model.AngleInfo.FaceAngle) * Vec3.forward;
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_DIRECT_ROT_FACE:
                    com = new Rot(SkillInfo.Entity.Model.AngleInfo.FaceAngle);
                    break;
                case (int)E_SequenceValueType.E_SKILL_USER_DIRECT_MOVE:
                    {
                        KernalEntityModel model = SkillInfo.Entity.Model;
                        int cacheMoveAngle = model.CacheMoveAngle;
                        Rot r1 = new Rot(cacheMoveAngle);
                        com = r1 * Vec3.forward;

                        // A negative CacheMoveAngle replaces the computed direction with
                        // Vec3.zero; for example, -1 yields (0, 0, 0).
                        if (model.CacheMoveAngle < 0)
                        {
                            com = Vec3.zero;
                        }

                        break;
                    }
                case (int)E_SequenceValueType.E_SKILL_USER_DIRECT_FIRE:
                    KAnimAngleInfo angleInfo = SkillInfo.Entity.Model.AngleInfo;
                    Rot r2 = new Rot(angleInfo.FireAngle);
                    com = r2 * Vec3.forward;
                    break;
                default:
                    break;
            }
            #endregion

            return com;
        }

		/// <summary>
		/// 通过一个参数获得目标夫节点数据.
		/// </summary>
		/// <param name="handle">Handle.</param>
		/// <param name="id">Identifier.</param>
		protected void SetParamValue<T>(KBaseAction parent, string id, out T handle) where T : class
        {
            CommonActionParam com;

            com = GetThisActionParam(parent, id);
            object v = com.O;

			// A null value passes through as null without logging. Only a non-null value of the
			// wrong type sets handle to null and logs the skill id, action id, requested type,
			// returned type and param id.
			if (v is T || v == null)
			{
                handle = v as T;
			}
			else
			{
				handle = null;
				Logger.LogSubError(
					"Skill: {0}, Action: {1}, param: {4}未能正确配置参数，请求的类型是: {2}，返回的类型是: {3}.",
					SkillInfo.SkillID,
					EditorInfo.ActionID,
					typeof(T).FullName,
					v.GetType(),
					id);
			}
        }

        protected void SetParamValue_Int(KBaseAction parent, string id, out int handle)
        {
            CommonActionParam com;

            com = GetThisActionParam(parent, id);

            // Relies on an implicit conversion from CommonActionParam to int; the Fixed, Bool,
            // Vec3 and Rot variants below follow the same pattern with their own conversions.
            handle = com;
        }

        protected void SetParamValue_Fixed(KBaseAction parent, string id, out LFixed handle)
        {
            CommonActionParam com;

            com = GetThisActionParam(parent, id);

            handle = com;
        }

        protected void SetParamValue_Bool(KBaseAction parent, string id, out bool handle)
        {
            CommonActionParam com;

            com = GetThisActionParam(parent, id);

            handle = com;
        }


        protected void SetParamValue_Vec3_Y0(KBaseAction parent, string id, out Vec3 handle)
		{
			CommonActionParam com;

			com = GetThisActionParam(parent, id);

			handle = com;

			// y is zeroed after the conversion, so (3, 2, 5) becomes (3, 0, 5) and the vector lies
			// in the XZ plane.
			handle.y = LFixed.zero;
		}

		protected void SetParamValue_Vec3(KBaseAction parent, string id, out Vec3 handle)
        {
            CommonActionParam com;

            com = GetThisActionParam(parent, id);

            handle = com;
        }

        protected void SetParamValue_Rot(KBaseAction parent, string id, out Rot handle)
        {
            CommonActionParam com;

            com = GetThisActionParam(parent, id);

            handle = com;
        }

        #endregion fun END...

        #region     time 说的是策划事件节点的计时

        /// <summary>
        /// Sets the timeout.
        /// </summary>
        /// <param name="fn">Fn.</param>
        /// <param name="t">T.</param>
        protected int SetTimeout(Action<ITimerContext> fn, LFixed t)
        {
            // The untyped form passes no user data; the callback receives only its ITimerContext.
            return SetTimeout<System.Object>(fn, t);
        }

        /// <summary>
        /// Sets the timeout.
        /// </summary>
        /// <param name="fn">Fn.</param>
        /// <param name="t">T.</param>
        /// <param name="data">Data.</param>
        protected int SetTimeout<T>(Action<ITimerContext> fn, LFixed t, T data = null) where T : class
        {
            // Returns -1 instead of a timer id when the kernel cache or its DriverTimer is
            // missing.
            if (KernalCache.HasInstance() && KernalCache.Instance.DriverTimer != null)
            {
                return KernalCache.Instance.DriverTimer.SetTimeout<T>(fn, t, data);
            }

            return -1;
        }

        /// <summary>
        /// Removes the timeout.
        /// </summary>
        /// <param name="TimeoutID">Timeout identifier.</param>
        protected void RemoveTimeout(int TimeoutID)
        {
            // Same guard as SetTimeout: without a cache instance or timer, the call does nothing.
            if (KernalCache.HasInstance() && KernalCache.Instance.DriverTimer != null)
            {
                KernalCache.Instance.DriverTimer.RemoveTimeout(TimeoutID);
            }
        }

        #endregion time END...

        #region     buff

		/// <summary>
		/// 创建BUFF
		/// </summary>
		/// <returns>The buff.</returns>
		/// <param name="buffID">Buff identifier.</param>
		/// <param name="target">Target.</param>
		/// <param name="execBeforeStart">Exec before start.</param>
		/// <param name="execAfterStart">Exec after start.</param>
		/// <param name="loop">If set to <c>true</c> loop.</param>
		public KOpBuff AddBuff(int buffID, KernalEntity target, Action<KOpBuff> execBeforeStart = null, Action<KOpBuff> execAfterStart = null, bool loop = true)
        {
            KOpBuff opBuff = null;

            // Returns null without creating anything when the target, its model, its buff data or
            // the table row for buffID is missing.
            if (target == null)
            {
                return null;
            }

            if (target.Model == null)
            {
                return null;
            }

            KernalEntityModel targetModel = target.Model;
            KBuffData buffManager = targetModel.AllBuffs;

            if (buffManager == null)
            {
                return null;
            }

			TBL.X_Buff.Data.Values dataValues;
			TBL.X_Buff.Data.map.TryGetValue(buffID, out dataValues);

            if (dataValues == null)
            {
                return null;
            }

            // A stackable buff (overlying_count above 0) that is already present is reused. Its
            // stack count rises by one unless it is at maximum, its elapsed time restarts at zero,
            // and it is returned at once, skipping the callbacks and the movement check below. For
            // example, a count of 2 below the maximum becomes 3.
            if (dataValues.overlying_count > 0)
            {
                KOpBuff hasBuff = buffManager.GetBuff(buffID);

                if (hasBuff != null)
                {
                    if (!hasBuff.IsMaxOverlying)
                    {
                        hasBuff.SetOverLyingCount(hasBuff.OverLyingCount + 1);
                    }

                    hasBuff.mElapsedTime = LFixed.zero;
                    return hasBuff;
                }
            }


            if (loop)
            {
                // A fresh KOpBuff from the reflector is linked to this node as Preposition and to
                // the target as DefenderInfo. execBeforeStart sees it configured but not started.
                // It then joins ActionRoot's list so the root updates it, it is started, and
                // execAfterStart runs. It is registered in the target's buff data only if it is
                // still Active, but it stays in ActionRoot's list either way.
                KOpBuff buff = (KOpBuff)KernalCache.Instance.ActionReflector.Get((int)Proto.PBOpType.OP_BUFF);

                buff.BuffId = buffID;
                buff.BuffType = dataValues.buff_type;
                buff.SkillInfo = SkillInfo;
                buff.DefenderInfo = target;
                buff.Preposition = this;

                if (execBeforeStart != null)
                {
                    execBeforeStart(buff);
                }

                KCache.ActionRoot.AddToList(buff);
                buff.InvokeStart(null);

                if (execAfterStart != null)
                {
                    execAfterStart(buff);
                }

                if (buff.Active)
                {
                    buffManager.Add(buff);
                }

                opBuff = buff;
            }
            else
            {
                // keep original value.
                int localBuffID = buffID;

                KOpBuff buff = (KOpBuff)KernalCache.Instance.ActionReflector.Get((int)Proto.PBOpType.OP_BUFF);

                buff.BuffId = localBuffID;
                buff.BuffType = dataValues.buff_type;
                buff.SkillInfo = SkillInfo;
                buff.DefenderInfo = target;
                buff.Preposition = this;

                if (execBeforeStart != null)
                {
                    execBeforeStart(buff);
                }

                KCache.ActionRoot.AddToList(buff);
                buff.InvokeStart(null);

                if (execAfterStart != null)
                {
                    execAfterStart(buff);
                }

                if (buff.Active)
                {
                    buffManager.Add(buff);
                }

                opBuff = buff;
            }

            // 眩晕/控制. 加暂停移动.
            KEntityStateInfo es = target.Model.EntityStateInfo;

            // Reached only after a new buff was created. A target whose state reports it as not
            // controllable has its client-side movement stopped.
            if (es != null && !es.Controllable && target.KMove != null)
            {
                target.KMove.ClientStopMove();
            }

            return opBuff;
        }

        /// <summary>
        /// 添加一批BUFF.
        /// </summary>
        /// <param name="target">Target.</param>
        /// <param name="buffList">Buff list.</param>
        public void AddBuffs(KernalEntity target, List<int> buffList)
        {
            for (int i = 0, length = buffList.Count; i < length; i++)
            {
                int buffID = buffList[i];

                // Zero ids are skipped. Every other id goes through AddBuff with no callbacks and
                // loop true, so a repeated id in the list stacks just as separate calls would.
                if (buffID == 0)
                {
                    continue;
                }

                AddBuff(buffID, target);
            }
        }

		/// <summary>
		/// 创建Buff，但是不添加
		/// </summary>
		/// <param name="buffIdList">Buff identifier list.</param>
		/// <param name="target">Target.</param>
		/// <param name="retOpBuffList">Ret op buff list.</param>
		/// <param name="removeByDead">If set to <c>true</c> remove by dead.</param>
		public void CreateBuffUnAdd(List<int> buffIdList, KernalEntity target, ref List<KOpBuff> retOpBuffList, bool removeByDead)
		{
			if (target == null)
			{
				return;
			}

			if (target.Model == null)
			{
				return;
			}

			KBuffData buffData = target.Model.AllBuffs;
			// The output list is cleared only after the target checks pass, so a null target or
			// model leaves its previous contents in place.
			retOpBuffList.Clear();

			for (int i = 0, length = buffIdList.Count; i < length; i++)
			{
				int buffId = buffIdList[i];

				TBL.X_Buff.Data.Values data;
				TBL.X_Buff.Data.map.TryGetValue(buffId, out data);
				if (data == null)
				{
					continue;
				}

				// A stackable buff already on the target is bumped instead of created and is not
				// put in the output list. DisplayOverlayBuffID changes only when the stack count
				// actually grew.
				if (data.overlying_count > 0)
				{
					KOpBuff hasOpBuff = buffData.GetBuff(buffId);

					if (hasOpBuff != null)
					{
						if (!hasOpBuff.IsMaxOverlying)
						{
							hasOpBuff.SetOverLyingCount(hasOpBuff.OverLyingCount + 1);
							target.Model.DisplayOverlayBuffID = buffId;
						}

						hasOpBuff.mElapsedTime = LFixed.zero;
						continue;
					}
				}
                
				// New buffs are configured but not started, not added to ActionRoot and not
				// registered in buff data. Unlike AddBuff, Preposition is not set. AddBuffToRoot
				// completes these steps later.
				KOpBuff opBuff = (KOpBuff)KernalCache.Instance.ActionReflector.Get((int)Proto.PBOpType.OP_BUFF);

				opBuff.RemoveByDead = removeByDead;
				opBuff.BuffId = buffId;
				opBuff.BuffType = data.buff_type;
				opBuff.SetSkillInfo(SkillInfo);
				opBuff.DefenderInfo = target;

				retOpBuffList.Add(opBuff);
			}
		}

		/// <summary>
		/// 添加BUFF到更新队列.
		/// </summary>
		/// <param name="buffList">Buff list.</param>
		/// <param name="target">Target.</param>
		public void AddBuffToRoot(List<KOpBuff> buffList, KernalEntity target)
        {
            if (target == null)
            {
                return;
            }

            if (target.Model == null)
            {
                return;
            }

            KernalEntityModel model = target.Model;
            KBuffData buffData = model.AllBuffs;

            for (int i = 0, length = buffList.Count; i < length; i++)
            {
                KOpBuff opBuff = buffList[i];
                // Calls Start directly rather than InvokeStart, so Initialize does not run and
                // Started is left unchanged. The buff then joins ActionRoot and is registered when
                // it is Active and buff data exists.
                opBuff.Start(null);
                KCache.ActionRoot.AddToList(opBuff);

                if (buffData != null && opBuff.Active)
                {
                    buffData.Add(opBuff);
                }
            }

            // The caller's list is emptied after the loop, and movement is then stopped once if
            // the target is not controllable.
            buffList.Clear();

            CheckNeedStopEntity(target);
        }

        private void CheckNeedStopEntity(KernalEntity target)
        {
            // 眩晕/控制. 加暂停移动.
            if (!target.Model.EntityStateInfo.Controllable)
            {
                KMoveComponent move = target.KMove;

                if (move != null)
                {
                    move.ClientStopMove();
                }
            }
        }

        /// <summary>
        /// 移除一个对象身上的buff
        /// </summary>
        /// <param name="target">Target.</param>
        /// <param name="buffID">Buff id.</param>
        public void RemoveBuff(KernalEntity target, int buffID)
        {
            // Only the first buff with this id among buffs of its type is removed, after being
            // marked ForceRemove; with no match, nothing happens.
            KBuffData buffData = target.Model.AllBuffs;
            KOpBuff buff = HasBuff(buffData, buffID);

            if (buff != null)
            {
                buff.ForceRemove = true;
                buffData.Remove(buff);
            }
        }

        /// <summary>
        /// 移除buffs.
        /// </summary>
        /// <param name="ke">Ke.</param>
        /// <param name="L">L.</param>
        protected void RemoveBuffs(KernalEntity ke, List<int> L, bool isRemoveAll = false)
        {
            KBuffData b = ke.Model.AllBuffs;
            int cnt = L.Count;
            for (int i = 0; i < cnt; i++ )
            {
                // The second argument is the negation of isRemoveAll, so the default false passes
                // true for every id.
                b.RemoveBuffById(L[i], !isRemoveAll);
            }
        }

        /// <summary>
        /// 移除一批的buff.
        /// </summary>
        /// <param name="target">Target.</param>
        /// <param name="buffList">Buff list.</param>
        public void RemoveBuffs(KernalEntity target, List<KOpBuff> buffList)
        {
            // Removes each listed buff from the target's buff data without setting ForceRemove,
            // unlike RemoveBuff.
            KBuffData buffData = target.Model.AllBuffs;

            for (int i = 0, length = buffList.Count; i < length; i++)
            {
                KOpBuff opBuff = buffList[i];

                buffData.Remove(opBuff);
            }
        }

        /// <summary>
        /// 是否拥有一个BUFF.
        /// </summary>
        /// <returns>The buff.</returns>
        /// <param name="D">D.</param>
        /// <param name="id">Identifier.</param>
        private KOpBuff HasBuff(KBuffData D, int id)
        {
			// The table row gives the buff's type, and only buffs of that type are scanned; an id
			// with no table row returns null.
			TBL.X_Buff.Data.Values data;
			TBL.X_Buff.Data.map.TryGetValue(id, out data);
            if (data == null)
            {
                return null;
            }

            int buffType = data.buff_type;
            XFragmentList<KOpBuff> buffList = D.GetBuffByType(buffType);

            if (buffList != null && buffList.Count > 0)
            {
                for (int i = 0; i < buffList.Count; i++)
                {
                    KOpBuff buff = buffList[i];

                    if (buff == null)
                    {
                        continue;
                    }

                    if (buff.BuffId == id)
                    {
                        return buff;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 通过ID获取BUFF，相同BUFF仅获取第一个找到的.
        /// </summary>
        /// <returns>The buff by identifier.</returns>
        /// <param name="target">Target.</param>
        /// <param name="id">Identifier.</param>
        protected KOpBuff GetBuffById(KernalEntity target, int id)
        {
            KBuffData buffData = target.Model.AllBuffs;

            return HasBuff(buffData, id);
        }

        /// <summary>
        /// 通过ID获取相同BUFF .
        /// </summary>
        /// <returns>The buffs by identifier.</returns>
        /// <param name="target">Target.</param>
        /// <param name="id">Identifier.</param>
        public List<KOpBuff> GetBuffsById(KernalEntity target, int id, List<KOpBuff> list , KernalEntity caster = null)
        {
            // The caller's list is cleared, refilled and returned. When caster is given, only
            // buffs whose SkillInfo.Entity is that caster are kept. The id is read with the map's
            // indexer, which assumes the buff table has a row for it.
            list.Clear();
            KBuffData buffData = target.Model.AllBuffs;
            TBL.X_Buff.Data.Values data = TBL.X_Buff.Data.map[id];
            int buffType = data.buff_type;
            XFragmentList<KOpBuff> buffList = buffData.GetBuffByType(buffType);

            if (buffList != null && buffList.Count > 0)
            {
                for (int i = 0; i < buffList.Count; i++)
                {
                    KOpBuff buff = buffList[i];

                    if (buff == null)
                    {
                        continue;
                    }

                    if (buff.BuffId == id)
                    {
                        if (caster == null)
                        {
                            list.Add(buff);
                        }
                        else if (buff.SkillInfo.Entity == caster)
                        {
                            list.Add(buff);
                        }
                    }
                }
            }
            return list;
        }

        public int GetBuffsCountById(KernalEntity target, int id)
        {
            // Counts buff entries, not stack counts: one buff at stack count 3 counts as 1. The
            // caster is ignored.
            int cont = 0;
            KBuffData buffData = target.Model.AllBuffs;
            TBL.X_Buff.Data.Values data = TBL.X_Buff.Data.map[id];
            int buffType = data.buff_type;
            XFragmentList<KOpBuff> buffList = buffData.GetBuffByType(buffType);

            if (buffList != null && buffList.Count > 0)
            {
                for (int i = 0; i < buffList.Count; i++)
                {
                    KOpBuff buff = buffList[i];

                    if (buff == null)
                    {
                        continue;
                    }

                    if (buff.BuffId == id)
                    {
                        cont += 1;
                    }
                }
            }
            return cont;
        }

        #endregion  buff

        #region     move

        /// <summary>
        /// 设置是否能移动（这是一个动作相关的值，尽在内部自身修改）.
        /// </summary>
        /// <param name="value">If set to <c>true</c> value.</param>
        public void SetCanNotMove(bool value)
        {
            // Returning early on an unchanged value keeps repeated true calls from adding
            // CAN_NOT_MOVE_BUFF more than once. The new value is stored before the entity check,
            // so without a skill entity it is recorded but no buff changes.
            if (m_canNotMove == value)
            {
                return;
            }

            m_canNotMove = value;

            if (SkillInfo == null || SkillInfo.Entity == null)
            {
                return;
            }

            if (SkillInfo == null || SkillInfo.Entity == null)
            {
                return;
            }

            if (value)
            {
                // Goes through AddBuff with loop true and no callbacks; the matching false call
                // removes the first buff with this id through RemoveBuff.
                AddBuff(CAN_NOT_MOVE_BUFF, SkillInfo.Entity, null, null);
            }
            else
            {
                RemoveBuff(SkillInfo.Entity, CAN_NOT_MOVE_BUFF);
            }
        }

        #endregion  move

        #region     range

        /// <summary>
        /// Gets the range by skill range.
        /// </summary>
        /// <returns>The range by skill range.</returns>
        /// <param name="range">Range.</param>
        /// <param name="sr">Sr.</param>
        public LFixed GetRange(LFixed range, E_Skill_Range sr)
        {
            // NONE returns the given range unchanged; for example, GetRange(2, NONE) is 2. The
            // other choices read the skill's values, with SPUTTERING_RADIUS converting the
            // record's sputtering_radius to fixed point. Without SkillInfo or its Record, or for a
            // choice not listed, the result is LFixed.one.
            if (sr == E_Skill_Range.NONE)
            {
                return range;
            }

            if (SkillInfo != null && SkillInfo.Record != null)
            {
                switch (sr)
                {
                    case E_Skill_Range.FIRE_RADIUS:
                        {
                            return SkillInfo.GetFireRadius();
                        }

                    case E_Skill_Range.SELECT_RADIUS:
                        {
                            return SkillInfo.SelectRadius;
                        }

                    case E_Skill_Range.SPUTTERING_RADIUS:
                        {
                            return Fix.ToFix(SkillInfo.Record.sputtering_radius);
                        }

                    case E_Skill_Range.SELECT_WIDTH:
                        {
                            return SkillInfo.SelectWidth;
                        }
                }
            }

            return LFixed.one;
        }

        #endregion  range

        /// <summary>
        /// 随机.
        /// </summary>
        /// <returns>The random.</returns>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Max.</param>
        public LFixed Random(LFixed min, LFixed max)
        {
            // Uses the same shared source and call as RandFix.
            return KernalCache.Instance.Random.RangeFloat(min, max);
        }

        /// <summary>
        /// 创建效果挂接本地悬空类型
        /// </summary>
        /// <returns>The attach local.</returns>
        /// <param name="resName">Res name.</param>
        /// <param name="during">During.</param>
        /// <param name="pos">Position.</param>
        /// <param name="rot">Rot.</param>
		public KOpAttachEffect CreateAttachLocal(string resName, LFixed during, Vec3 pos, Rot rot, int casterSkinID = 0)
		{
			// Each Create helper takes a KOpAttachEffect from the reflector and sets its mode,
			// placement, duration, resource name and caster skin. It then adds the effect to
			// ActionRoot and starts it, so the returned effect is already running. In this
			// overload the effect stays at the given world position and rotation with no attached
			// entity.
			KOpAttachEffect attachEffect = KCache.ActionReflector.Get<KOpAttachEffect>((int)Proto.PBOpType.OP_ATTACH_EFFECT);
			attachEffect.SkillInfo = SkillInfo;
			attachEffect.mMode = KOpAttachEffect.E_Mode.PLACE_LOCAL;

			attachEffect.mPos = pos;
			attachEffect.mRot = rot;

			attachEffect.mAttachEntity = null;
			attachEffect.SetDuring(during);

			attachEffect.mResName = resName;
			attachEffect.mCasterSkinID = casterSkinID;

			KCache.ActionRoot.AddToList(attachEffect);
			attachEffect.InvokeStart(null);

			return attachEffect;
		}

        /// <summary>
        /// Creates the attach local.
        /// </summary>
        /// <returns>The attach local.</returns>
        /// <param name="resName">Res name.</param>
        /// <param name="during">During.</param>
        /// <param name="attachEntity">Attach entity.</param>
        /// <param name="attachPoint">Attach point.</param>
		public KOpAttachEffect CreateAttachLocal(string resName, LFixed during, KernalEntity attachEntity, byte attachPoint, int casterSkinID = 0)
		{
			KOpAttachEffect attachEffect = KCache.ActionReflector.Get<KOpAttachEffect>((int)Proto.PBOpType.OP_ATTACH_EFFECT);
			attachEffect.SkillInfo = SkillInfo;
			attachEffect.mMode = KOpAttachEffect.E_Mode.PLACE_LOCAL;

			// Attaches to the entity's attach point with zero offset and identity rotation.
			attachEffect.mPos = Vec3.zero;
			attachEffect.mRot = Rot.identity;

            attachEffect.mAttachEntity = attachEntity;
            attachEffect.mAttachPoint = attachPoint;
            attachEffect.SetDuring(during);

            attachEffect.mResName = resName;
            attachEffect.mCasterSkinID = casterSkinID;

            KCache.ActionRoot.AddToList(attachEffect);
            attachEffect.InvokeStart(null);

            return attachEffect;
        }

        /// <summary>
        /// Creates the attach hold.
        /// </summary>
        /// <returns>The attach hold.</returns>
        /// <param name="resName">Res name.</param>
        /// <param name="during">During.</param>
        /// <param name="attachEntity">Attach entity.</param>
        /// <param name="attachPoint">Attach point.</param>
        /// <param name="localPos">Local position.</param>
        /// <param name="localRot">Local rot.</param>
		public KOpAttachEffect CreateAttachHold(string resName, LFixed during, KernalEntity attachEntity, byte attachPoint, Vec3 localPos, Rot localRot, int casterSkinID = 0)
		{
			KOpAttachEffect attachEffect = KCache.ActionReflector.Get<KOpAttachEffect>((int)Proto.PBOpType.OP_ATTACH_EFFECT);
			attachEffect.SkillInfo = SkillInfo;
			// PLACE_HOLD keeps the caller's local offset and rotation relative to the attach
			// point.
			attachEffect.mMode = KOpAttachEffect.E_Mode.PLACE_HOLD;

			attachEffect.mPos = localPos;
			attachEffect.mRot = localRot;

			attachEffect.mAttachEntity = attachEntity;
			attachEffect.mAttachPoint = attachPoint;
			attachEffect.SetDuring(during);

			attachEffect.mResName = resName;
			attachEffect.mCasterSkinID = casterSkinID;

			KCache.ActionRoot.AddToList(attachEffect);
			attachEffect.InvokeStart(null);

			return attachEffect;
		}

        /// <summary>
        /// Creates the attach tracking.效果挂接本地活动类型，效果可以移动。
        /// </summary>
        /// <returns>The attach tracking.</returns>
        /// <param name="resName">Res name.</param>
        /// <param name="during">During.</param>
        /// <param name="attachEntity">Attach entity.</param>
        /// <param name="attachPoint">Attach point.</param>
        /// <param name="localPos">Local position.</param>
        /// <param name="localRot">Local rot.</param>
		public KOpAttachEffect CreateAttachTRACING(string resName, LFixed during, KernalEntity attachEntity, byte attachPoint, Vec3 localPos, Rot localRot, int casterSkinID = 0)
		{
			KOpAttachEffect attachEffect = KCache.ActionReflector.Get<KOpAttachEffect>((int)Proto.PBOpType.OP_ATTACH_EFFECT);
			attachEffect.SkillInfo = SkillInfo;
			// Sets the same fields as CreateAttachHold; only the mode, PLACE_TRACING, differs.
			attachEffect.mMode = KOpAttachEffect.E_Mode.PLACE_TRACING;

			attachEffect.mPos = localPos;
			attachEffect.mRot = localRot;

			attachEffect.mAttachEntity = attachEntity;
			attachEffect.mAttachPoint = attachPoint;
			attachEffect.SetDuring(during);

			attachEffect.mResName = resName;
			attachEffect.mCasterSkinID = casterSkinID;

			KCache.ActionRoot.AddToList(attachEffect);
			attachEffect.InvokeStart(null);

			return attachEffect;
		}

        /// <summary>
        /// Gets the skill res config.
        /// </summary>
        /// <returns>The skill res config.</returns>
        /// <param name="resName">Res name.</param>
        public TBL.X_SkillResConfig.Data.Values GetSkillResConfig(string resName)
        {
            // The table key is whatever PathSubStrManager.GetSubName returns for resName; the
            // result is null when no row matches that key.
            string key = KCache.PathSubStrManager.GetSubName(resName);
            Dictionary<string, TBL.X_SkillResConfig.Data.Values> map = TBL.X_SkillResConfig.Data.map;

            if (map.ContainsKey(key))
            {
                return map[key];
            }

            return null;
        }

		/// <summary>
		/// Releases the skill entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		/// <param name="Immediately">If set to <c>true</c> immediately.</param>
		protected void ReleaseSkillEntity(ref KernalEntity entity, bool Immediately = true)
        {
            // With Immediately true, the factory releases the entity now and the variable is
            // nulled here. Otherwise the ref goes to the factory's ReleaseSkillEntity, which
            // decides what the caller's variable holds afterwards. Without a cache or factory,
            // nothing happens and the variable keeps its value.
            if (KCache != null && KCache.Factory != null)
            {
                if (Immediately)
                {
                    KCache.Factory.ImmediatelyReleaseSkillEntity(entity);
                    entity = null;
                }
                else
                {
                    KCache.Factory.ReleaseSkillEntity(ref entity);
                }
            }
		}

		/// <summary>
		/// Immediatelies the release skill entity.
		/// </summary>
		/// <param name="e">Entity.</param>
		protected void ReleaseSkillEntityImmediately(ref KernalEntity e)
		{
			if (KCache != null && KCache.Factory != null)
			{
				// Same steps as the Immediately path of ReleaseSkillEntity;
				// ImmediatelyReleaseSkillEntity below repeats them.
				KCache.Factory.ImmediatelyReleaseSkillEntity(e);

				e = null;
			}
		}

		/// <summary>
		/// 释放技能实体
		/// </summary>
		/// <param name="entity">Entity.</param>
		protected void ImmediatelyReleaseSkillEntity(ref KernalEntity entity)
		{
			if (KCache != null && KCache.Factory != null)
			{
				KCache.Factory.ImmediatelyReleaseSkillEntity(entity);

				entity = null;
			}
		}

        protected void ReleaseShieldEntity(ref KernalEntity entity)
        {
            if (KCache != null && KCache.Factory != null)
            {
                // The ref is passed through, so the factory can change the caller's variable. The
                // call does nothing without a cache or factory.
                KCache.Factory.ReleaseShieldEntity(ref entity);
            }
        }

        /// <summary>
        /// Shared by every node through Log and created on first use with a capacity of 1024.
        /// </summary>
        private static StringBuilder sBuilder = null;
    }
}
