/*
 * Declares the interfaces that parts of the program are written against: allocators and pools,
 * network command bridges, binary encoding, entity factories, input handlers, the login flow,
 * update callbacks, polygons and a VM worker. Several pair a call that hands something out with
 * one that takes it back, such as Make and Put, Allocate and Free, or Regist and Remove. Composite
 * interfaces such as IKernalCmd and IInputCollection bundle smaller ones, so one object can be
 * passed wherever any of its parts is expected.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
    public interface IAction
    {
        void InvokeStopAction();
    }

    /// <summary>
    /// Pairs Allocate, which returns a byte array for a given size, with Free, which takes an array
    /// back.
    /// </summary>
    public interface IAllocator
    {
        byte[] Allocate(int size);
        void Free(byte[] buffer);
        void Purge();
    }

    public interface IAssailable
    {
        void OnAttacked();
    }

    public interface IAutoRelease
    {
        void Release();
    }

    public interface IBaseCom
    {
        void SetUp(object context);
        void Dispose();
    }

    public interface IBattleCardRefresh
    {
        void Refresh();
    }

    /// <summary>
    /// Each Regist overload has a matching Remove overload with the same command id and handler
    /// type. One pair handles raw StreamTool payloads and the other handles protobuf IExtensible
    /// messages.
    /// </summary>
    public interface IBridge
    {
        void Regist(uint cmd, Action<StreamTool> fn);
        void Regist(uint cmd, Action<IExtensible> fn);

        void Remove(uint cmd, Action<StreamTool> fn);
        void Remove(uint cmd, Action<IExtensible> fn);
    }

    public interface ICleanUpHandler
    {
        void CleanUp();
    }

    public interface ICmdEncodable
    {
        void Encode(BinaryWriter Out);
        /// <summary>
        /// Unlike IEncodable.Decode, this Decode returns an int to its caller.
        /// </summary>
        int Decode(BinaryReader In);
    }

    public interface ICoreComponent : IDisposable
    {
        void InitMagicDominoes(uint a, uint b);
    }

    public interface IDataManager
    {
        void Clear();
    }

    /// <summary>
    /// Keys, values and value objects must all be reference types, and values must also implement
    /// ISharedItem, which gives them a priority.
    /// </summary>
    public interface IDataProvider<K, V, VO> : IDisposable where K : class where V : class, ISharedItem  where VO: class
    {
        void Append(K key, VO vo);
        /// <summary>
        /// Results are written into the caller's LValue list rather than returned. Aquire takes a
        /// priority, while Get does not.
        /// </summary>
        void Aquire(IList<K> LKey, List<V> LValue, int priority);
        void Get(IList<K> LKey, List<V> LValue);
        void Release(List<V> L);
    }

    public interface IDiscontinuityUpdateItem
    {
        void Call();
    }

    public interface IDisposeContainer
    {
        ICollection<IDisposable> DisposeList { get; }
    }

    public interface IEnableSwitcher
    {
        bool Enabled { get; }
    }

    public interface IEncodable
    {
        void Encode(BinaryWriter Out);
        void Decode(BinaryReader In);
    }

    public interface IEntityHitPos : IAssailable
    {
        /// <summary>
        /// Fills in a position and a radius through ref parameters, so the caller's own variables
        /// are overwritten.
        /// </summary>
        void GetPosInfo(ref Vec3 pos, ref LFixed r);
    }

    public interface IEntityHitPosList
    {
        int Count { get; }
        IEntityHitPos At(int i);
    }

    public interface IGuideObserve : IDisposable
    {
        void Setup(TBL.X_NewGuide.Data.Values data);
        void StartGuide();
        /// <summary>
        /// When a call goes through this interface, default argument values come from this
        /// declaration, so an omitted playNext is true even if an implementation declares a
        /// different default.
        /// </summary>
        void EndGuide(bool playNext = true);
        void Pause(bool closeGuideView = true);
        bool IsEnd();
        TBL.X_NewGuide.Data.Values GetConfig();
    }

    /// <summary>
    /// Combines IComparable&lt;T&gt; ordering with a readable and writable HeapIndex, so a
    /// container can both order items and record each item's slot on the item itself.
    /// </summary>
    public interface IHeapItem<T> : IComparable<T>
    {
        int HeapIndex
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Bundles the move, skill, talent and rotate handlers, each of which is itself an IBaseCom
    /// with SetUp and Dispose.
    /// </summary>
    public interface IInputCollection : IBaseCom
    {
        IMoveInput MoveHandler { get; }
        ISkillInput SkillHandler { get; }
        ITalentInput TanlentHandler { get; }
        IRotateInput RotateHandler { get; }
    }

    public interface IInputUIModule : IBaseCom
    {
        void Run(IInputCollection inputCollection);
        InputMoudle GetInputMoudle();
    }

    public interface IItemView : IResetable
    {
        UnityEngine.Transform Container { get; }
        void Release();
    }

    public interface IKActionEventHandle
    {
        void EventTiming(KBaseAction action, int actionId, int eventId);
    }

    public interface IKAnimImpl
    {
        void PlayUpAct(string act);
        void PlayLowAct(string act);
        void AutoIdleUp();
        void AutoIdleLow();
        void SetDesc(KernalEntity desc);
        bool HasAction(string act);
        LFixed GetAnimTime(string act);
        int MoveState { get; set; }
    }

    public interface IKBuffHandler
    {
        void OnBuffAdded(KOpBuff buff);
    }

    public interface IKCommonAction
    {
        bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd);
    }

    /// <summary>
    /// Adds buffer calls to ICoreComponent, so an implementation must also provide
    /// InitMagicDominoes and Dispose.
    /// </summary>
    public interface IKernalAllocator : ICoreComponent
    {
        byte[] AllocateBuffer(int size);
        void PutBuffer(byte[] buffer);
        bool NeedAllocateCacheMemory(int size);
    }

    /// <summary>
    /// Joins binary encoding, Reset and Release with an int Cmd code, so a command object can be
    /// encoded, decoded, reset and released through this one type.
    /// </summary>
    public interface IKernalCmd : IEncodable, IResetable, IReleaseable
    {
        int Cmd { get; }
    }

    /// <summary>
    /// Exposes a command queue through PushCmd and HasCmdInQueue, alongside ExecuteCmds and a
    /// per-frame tick that takes a double.
    /// </summary>
    public interface IKernalDriver : IDisposable
    {
        void OnFrameTick(double t);
        void ExecuteCmds();
        bool HasCmdInQueue();
        void PushCmd(IKernalCmd cmd);
    }

    /// <summary>
    /// Make returns a KernalEntity and Put accepts one back. IViewEntityFactory has the same pair
    /// for ViewEntity.
    /// </summary>
    public interface IKernalEntityFactory
    {
        KernalEntity Make();
        void Put(KernalEntity entity);
    }

    public interface ILogin
    {
        //属性
        CStatus CurrentStatus { get; set; }
        UInt64 UID { get; set; }
        string Account { get; set; }
        string Token { get; set; }
        Object Extra { get; set; }
        bool IsLogin { get; set; }
        bool IsTrigger { get; }

        //方法
        /// <summary>
        /// 获取登录时的账号类型
        /// </summary>
        proto.EAccountType GetLoginType();

        /// <summary>
        /// 平台账号验证
        /// </summary>
        void SdkLoginValid();

        /// <summary>
        /// 平台账号绑定游戏账号
        /// </summary>
        void SdkLoginBind();

        /// <summary>
        /// 游戏账号验证
        /// </summary>
        void GameLogin();

        /// <summary>
        /// 游戏账号再次登录，登录过游戏账号之后使用
        /// </summary>
        void Relogin();

        /// <summary>
        /// 获取账号类型
        /// </summary>
        Platform GetBindPlatform(proto.EAccountType type);

        /// <summary>
        /// 获取游戏账号对象
        /// </summary>
        proto.AuthAccount GetAuthAccount();

        /// <summary>
        /// Like CreateAccount and BindAccount, this request call has a separate Result method, so
        /// each outcome arrives through its own call rather than as a return value.
        /// </summary>
        void Valid(string account, string token, Object extra);
        void ValidResult(UInt64 uid, string account);

        /// <summary>
        /// 申请游客账号
        /// </summary>
        void CreateAccount();

        /// <summary>
        /// 申请游客账号结果
        /// </summary>
        void CreateAccountResult(UInt64 uid, string account);

        /// <summary>
        /// 使用平台账户绑定到游戏账号之上
        /// </summary>
        void BindAccount(proto.EAccountType dstType, string dstAccount, string dstToken, System.Object dstExtra);

        /// <summary>
        /// 平台绑定结果
        /// </summary>
        void BindAccountResult(UInt64 uid, proto.EAccountType srcType, string srcAccount, proto.EAccountType dstType, string dstAccount);

        /// <summary>
        /// 源平台账号验证
        /// </summary>
        void SrcBindAccountResult();

        /// <summary>
        /// 目标平台账号验证
        /// </summary>
        void DstBindAccountResult();

        /// <summary>
        /// 账号已经绑定其他账户
        /// </summary>
        void AlreadyBindAccount();

        /// <summary>
        /// 当前登录账号所绑定的平台
        /// </summary>
        void CurrentLoginAccountBindPlatforms(List<proto.AccountKey> accounts);

        /// <summary>
        /// 游客账号绑定平台结果
        /// </summary>
        void TouristAccountBindPlatform(UInt64 uid, proto.AccountKey platform);

        /// <summary>
        /// IOS Only，请求平台登录
        /// </summary>
        void CheckLogin();

        void StartBattleGuide();
        /// <summary>
        /// 退出登录，清除数据
        /// </summary>
        void Clear();
    }

    public interface IMapKey
    {
        int OrderInMap { get; set; }
    }

    /// <summary>
    /// The angle is an int documented as 0 to 360 degrees, while IRotateInput and ISkillInput pass
    /// Int16 angles.
    /// </summary>
    public interface IMoveInput : IBaseCom
    {
        /// <param name="angle">0~360度</param>
        void Move(int angle);
        void Stop();
    }

    public interface INetHandler
    {
        void Init(IPingListDataProvider provider);
        /// <summary>
        /// Results come back through the handler, a function that takes a list of ints and returns
        /// an int, rather than as a return value.
        /// </summary>
        void GetDelayInfo(ServerStatusInfo.List L, Func<List<int>, int> handler);
        void Dispose();
    }//Ping通

    public interface INetworkManager
    {
        bool SendCmd(uint cmd, IExtensible msg);
        bool SendCmd(ushort cmd, StreamTool stream);
    }

    /// <summary>
    /// The argument is passed by ref, so the handler works on the caller's variable and the caller
    /// sees any change the handler makes.
    /// </summary>
    public interface IObserver
    {
        void OnMessage(ref EventArgumentsF e);
    }

    public interface IPanelShielding
    {
        List<string> GetShieldList();
    }

    public interface IPingListDataProvider
    {
        ServerStatusInfo.List GetList();
    }

    /// <summary>
    /// Declares the same members as IPolygenKernal, but the two are unrelated types, so an object
    /// implementing one cannot be passed where the other is required.
    /// </summary>
    public interface IPolygen
    {
        int SidesCount { get; }
        Vec3 PointAt(int i);
        /// <summary>
        /// This overload writes the point into a caller-supplied Vec3 instead of returning one.
        /// </summary>
        void PointAt(int i, ref Vec3 ptOut);
        Vec3 SideVector(int i);
        KSideInfo SideAt(int i);
    }

    public interface IPolygenKernal
    {
        int SidesCount { get; }
        Vec3 PointAt(int i);
        void PointAt(int i, ref Vec3 ptOut);
        Vec3 SideVector(int i);
        KSideInfo SideAt(int i);
    }

    /// <summary>
    /// Items go in and out as object, so callers must cast what GetX returns.
    /// </summary>
    public interface IPool
    {
        object GetX();
        void PutX(object item);
        void Clear();
        bool RemoveWhenAutoCleanup { get; }
        /// <summary>
        /// Returns an IPool, so the call can be chained, for example
        /// pool.SetRemoveWhenAutoCleanup().MakeReserveItems(4).
        /// </summary>
        IPool SetRemoveWhenAutoCleanup();
        void MakeReserveItems(int count);
    }
    public interface IPromoteHandler
    {
        void Init(KPromotion parent);
        void Update();
        void Dispose();
    }

    public interface IReleaseable
    {
        void Release();
    }

    public interface IResetable
    {
        void Reset();
    }

    public interface IRotateInput : IBaseCom
    {
        void Rotate(Int16 angle);
    }

    public interface IScroll : IResetable
    {
        void Append(IItemView item);
        void Align(int x);
        void SetMaxCount(int maxItemsInView);
    }

    public interface IScrollItem : IResetable
    {
        UnityEngine.GameObject View { get; }
        int DataIndex { get; set; }
        void Release();
        BaseScrollItem Creat();
        void SetData(System.Object data);
    }

    public interface ISetItem
    {
        int Order { get; set; }
    }

    /// <summary>
    /// Through this interface, Priority can be read but changed only through SetPriority.
    /// </summary>
    public interface ISharedItem
    {
        int Priority { get; }
        void SetPriority(int val);
    }

    public interface ISimplePool
    {
        void OnInit();
        void OnReset();
    }

    public interface ISingleton
    {
        void CleanInstance();
        bool Suspended { get; }
        void SuspendThis(bool b);
    }

    public interface ISkillCmdHandler
    {
        void OnCmdRecv(CmdSkillCtrl cmd);
        List<int> GetInterestList();
        bool Active { get; set; }
        void ProcessTrigger(CmdSkillCtrl cmd);
        bool IsAlive { get; }
        int mSkillID { get; set; }
        SkillTriggerList mTriggerList { get; set; }
    }

    /// <summary>
    /// The slot index and ratio are bytes, so each ranges from 0 to 255, and angles are Int16,
    /// ranging from -32768 to 32767.
    /// </summary>
    public interface ISkillInput : IBaseCom
    {
        void Down(byte idx, Int16 originAngle, byte ratio);
        void Move(byte idx, Int16 angle, byte ratio);
        /// <summary>
        /// Up adds a byte dragState that Down and Move do not carry.
        /// </summary>
        void Up(byte idx, Int16 angle, byte ratio, byte dragState);
        void Cancel(byte idx);
    }

    public interface ITalentInput : IBaseCom
    {
        void Clicked(int idx, int level);
    }

    public interface ITimeoutInfo
    {
        object Context { get; }
    }
    public interface ITimerContext
    {
        ITimeoutInfo GetTimerInfo(int id);
    }

    /// <summary>
    /// The three update interfaces differ only in their time argument: float here, double for
    /// IUpdateItemKernal and none for IUpdateItemLogic. Each returns a bool.
    /// </summary>
    public interface IUpdateItem
    {
        bool OnUpdate(float t);
    }
    public interface IUpdateItemKernal
    {
        bool OnUpdate(double t);
    }
    public interface IUpdateItemLogic
    {
        bool OnUpdate();
    }

    /// <summary>
    /// Encodes and decodes through StreamTool, not the BinaryWriter and BinaryReader used by
    /// IEncodable.
    /// </summary>
    public interface IVMCmd
    {
        int CmdType { get; set; }
        void Release();
        void Encode(StreamTool st);
        void Decode(StreamTool st);
    }

    /// <summary>
    /// Pause and Resume sit beside an IsPaused flag. The interface extends IDisposable, so
    /// implementations must also provide Dispose.
    /// </summary>
    public interface IVMWorker : IDisposable
    {
        void StartWorker();
        void Tick();
        void Pause();
        void Resume();
        bool IsPaused { get; }
        void PushCmd(IVMCmd cmd);
    }

    public interface IViewEntityFactory
    {
        ViewEntity Make();
        void Put(ViewEntity entity);
    }

    public interface IYingMoveContext
    {
        Vec3 GetPos();
        bool HasBeenFinished();
        void ReachedTarget();
    }

    /// <summary>
    /// Declares six parameterless lifecycle calls, and the interface itself fixes no order among
    /// them.
    /// </summary>
    public interface IntefaceGameMode
    {
        void Start();
        void StartShow();
        void Init();
        void Reset();
        void OnHide();
        void OnDestroy();
    }
}
