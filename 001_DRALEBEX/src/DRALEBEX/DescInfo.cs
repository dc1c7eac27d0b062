using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

#if UNITY_EDITOR||GM_ENABLE
using GM;
#endif

namespace DRALEBEX
{

/// <summary>
/// 描述角色整体信息
/// </summary>
public class DescInfo : MonoBehaviour, IEquatable<DescInfo>, IDisposable
{
    public StopTranslation STransLation;
    private string mTag;

    public PlayEffectAnimation playEffectAnimation;
    public ParticleSwitcher mSwitcher;

    // 技能后移动效果改成了用trail实现, 在这里缓存
    public TrailRenderer[] mTrails;

    /// <summary>
    /// UI会设置这个关联操作的对象
    /// </summary>
    public object mVO;
    
    public ViewEntity viewEntity;

    public const int NOTHING = -1;
    public const int HeroT = 0;//本地玩家
    public const int PlayerT = 1;//玩家
    public const int PawnT = 2;//玩偶
    public const int BastionT = 3;//炮台
    public const int ShieldT = 4;//护盾
    public const int CarT = 5;//火箭车
    public const int BossT = 6;//BOSS
    public const int WallT = -2;//墙

    private const byte DynamicShowAttachIdStart = 100;

    public int EntityType = NOTHING;

    public bool IsEffect = false;

    public bool IsBarrier { get; set; }

    public bool IsHumanEntity
    {
        get
        {
            switch (EntityType)
            {
                case HeroT:
                case PlayerT:
                case PawnT:
                case BastionT:
                    return true;
                default:
                    return false;
            }
        }
    }

    public bool IsHumanEntityOrShield
    {
        get
        {
            switch (EntityType)
            {
                case HeroT:
                case PlayerT:
                case PawnT:
                case BastionT:
                case ShieldT:
                case BossT:
                    return true;
                default:
                    return false;
            }
        }
    }
    /// <summary>
    /// 受击碰撞体
    /// </summary>
    public CapsuleCollider mHitCapuleCollider;
    /// <summary>
    /// 移动碰撞体
    /// </summary>
    public CapsuleCollider mMoveCapuleCollider;
    
    public Collider mHitCollider;
    public Collider mMoveCollider;
    /// <summary>
    /// 锁定的标志的v对象
    /// </summary>
    public GameObject mLockedTag;

    /// <summary>
    /// 标示已经得到所有的粒子, 只要得到一次
    /// </summary>
    private bool mHasGetParticleSystem;
    public ParticleSystem[] mParticleSystem;
    public SkinnedMeshRenderer mSkinnedMeshRenderer;
    /// <summary>
    /// 正常模式的材质
    /// </summary>
    public Material mMaterialNormal;
    /// <summary>
    /// 技能动作替换的材质
    /// </summary>
    public Material mMaterialSkill;

    public Material mMaterialShadow;
    public static Dictionary<int, DescInfo> sMap = new Dictionary<int, DescInfo>(1024);
    public struct Cmp : IEqualityComparer<DescInfo>
    {
        public static readonly DescInfo.Cmp Default = new DescInfo.Cmp();
        public bool Equals(DescInfo x, DescInfo y)
        {
            return x.GetInstanceID() == y.GetInstanceID();
        }
        public int GetHashCode(DescInfo obj)
        {
            return obj.GetInstanceID();
        }
    }

    /// <summary>
    /// 换衣服使用
    /// </summary>
    public AudioSource mAudioSource;

    public Transform            FirePoint;
    public Transform            FirePoint_Skill1;
    public Transform            FirePoint_Skill2;
    public Transform            FirePoint_Skill3;
    public Transform            FirePoint_Skill4;
    public Transform            FirePoint_Skill5;
    [SerializeField]
    public Transform            HEAD;
    [SerializeField]
    public Transform            BODY_1;
    [SerializeField]
    public Transform            BODY_2;
    [SerializeField]
    public Transform            BODY_3;
    [SerializeField]
    public Transform            BODY_4;
    [SerializeField]
    public Transform            BODY_5;
    [SerializeField]
    public Transform            BODY_6;
    [SerializeField]
    public Transform            BODY_7;
    
    public float                DeathHideBodyTime = 0.0f;
    public Transform            Boss_Body;
    public Transform            Effect;

    public Transform            UpperBody;
    public Transform            WholeBody;
    public Transform            BodyRadius;
    public Transform            LowerBody;
    public Transform            LeftHandTrans;
    public Transform            RightHandTrans;
    
    public float                DeltaAngle = 0;
    
    public string tag { get { if (this.mTag == null) { mTag = this.gameObject.tag; } return this.mTag; } }

    private Transform[]         mOriginAttachPoints;
    private Transform[]         mSubAttachPoints;
    public List<Transform>      DynamicShow;
    
    public GameObject LeftWeapon;
    public GameObject RightWeapon;
    
    private List<Renderer>      mRenderers;
    private List<Material>      mMaterials;
    private Renderer[]          mRenderersExcludeShade;

    private Material[]          mOriginalMaterialListExcludeShade;
    
    public Vector3              LifeBarOffset = Vector3.zero;

    #region 血条

    public MaterialInfo         mMaterialInfo;
    public LifeBar              mLifeBar;
    public SkillLifeBar         mSkillLifeBar;
    public LockedTargetNew      mLockedTarget;

    #endregion
    
    public Material mMatEternal;
    public Material mMatYingBlue;
    public Material mMatYingRed;
    
    public List<Material>       mReplaceMatList;
    
    public Transform            CarFrontWheel;
    public Transform            CarMidWheel;
    public Transform            CarRearWheel;
    private bool                mDispose;
    private Vector3             mOriginalScale = Vector3.one;

    public DescInfoExt ExtInfo = new DescInfoExt();
    public Vector3 GetOriginalScale()
    {
        return mOriginalScale;
    }
    private List<Transform> FirePoint_Skill = new List<Transform>();
    public static void CleanUpMap()
    {
        sMap.Clear();
    }
    public static DescInfo GetDescInfo(GameObject go)
    {
        DescInfo descInfo = null;
        if (go != null)
        {
            sMap.TryGetValue(go.GetInstanceID(), out descInfo);
        }
        return descInfo;
    }

    void Awake()
    {
        sMap[this.gameObject.GetInstanceID()] = this;
        // 先备份一下原始的缩放信息
        this.mOriginalScale = this.transform.localScale;
        Collider[] colliders = this.gameObject.GetComponentsInChildren<Collider>(true);
        for (var i = 0; i < colliders.Length; i++)
        {
            if (null != colliders[i] && null != colliders[i].gameObject)
            {
                colliders[i].gameObject.DestroyComponent<Collider>();
            }
        }
        Rigidbody[] rigidbodies = this.gameObject.GetComponentsInChildren<Rigidbody>(true);
        for (var i = 0; i < rigidbodies.Length; i++)
        {
            if (null != rigidbodies[i] && null != rigidbodies[i].gameObject)
            {
                rigidbodies[i].gameObject.DestroyComponent<Rigidbody>();
            }
        }

        this.mTrails = this.GetComponentsInChildren<TrailRenderer>();
        ExtInfo.a2bEffect = GetComponent<A2BEffect>();
    }

    void OnDisable()
    {
        if (this.viewEntity != null)
        {
            // 同时考虑gameobject销毁的情况
            this.viewEntity.OnDisable();
        }
    }

    void OnDestroy()
    {
        if (null != this.gameObject)
        {
            sMap.Delete(this.gameObject.GetInstanceID());
        }

        Dispose();
    }

    public static DescInfo GetDescInfo(int instanceId)
    {
        DescInfo desc = null;
        sMap.TryGetValue(instanceId, out desc);
        return desc;
    }

    public CapsuleCollider GetRoleCapsuleCollider(int capsuleType)
    {
        switch (capsuleType)
        {
            case ROLE_CAPSULE_TYPE.HIT:
                return this.mHitCapuleCollider;
            case ROLE_CAPSULE_TYPE.MOVE:
                return this.mMoveCapuleCollider;
            default:
                return null;
        }
    }

    public override int GetHashCode()
    {
        return this.GetInstanceID();
    }

    public override bool Equals(object o)
    {
        return object.ReferenceEquals(o, this);
    }
    
    public ParticleSystem[] GetParticleSystems()
    {
        if (!mHasGetParticleSystem)
        {
            this.mHasGetParticleSystem = true;
            this.mParticleSystem = this.GetComponentsInChildren<ParticleSystem>();
        }
        
        return this.mParticleSystem;
    }

    void Start()
    {
        FirePoint_Skill.Add(FirePoint_Skill1);
        FirePoint_Skill.Add(FirePoint_Skill2);
        FirePoint_Skill.Add(FirePoint_Skill3);
        FirePoint_Skill.Add(FirePoint_Skill4);
        FirePoint_Skill.Add(FirePoint_Skill5);
    }

    public List<Transform> Get_FirePoint_Skill()
    {
        return FirePoint_Skill;
    }

    public Transform GetAttachPoint(E_AttachPoint attachPoint)
    {
        if (this.mOriginAttachPoints == null)
        {
            this.MakeAttachPoints();
            this.BindAttachPoints();
        }

        int attachPointIndex = (int) attachPoint;
        if (attachPointIndex < 0 || this.mSubAttachPoints == null ||
            attachPointIndex >= this.mSubAttachPoints.Length)
        {
            return null;
        }

        return this.mSubAttachPoints[attachPointIndex];
    }

    public Transform GetAttachPoint2(byte AttachID)
    {
        if (AttachID == (byte)E_AttachPoint.ALL)
        {
            return WholeBody != null ? WholeBody : transform;
        }
        else if (AttachID >= DynamicShowAttachIdStart)
        {
            var index = AttachID - DynamicShowAttachIdStart;
            if (DynamicShow != null && DynamicShow.Count > index)
            {
                return DynamicShow[index];
            }
            return null;
        }
        return GetAttachPoint(AttachPointConvertor.ToAttachPoint(AttachID));
    }

    public void BindAttachPoints()
    {
        for (int attachPointIndex = 0, attachPointCount = mOriginAttachPoints.Length; attachPointIndex < attachPointCount; ++attachPointIndex)
        {
            Transform originAttachpoint = this.mOriginAttachPoints[attachPointIndex];
            Transform subAttachPoint = this.mSubAttachPoints[attachPointIndex];
            if (originAttachpoint != null && subAttachPoint != null)
            {
                subAttachPoint.SetParent(originAttachpoint);
                subAttachPoint.localPosition = Vector3.zero;
                subAttachPoint.localRotation = Quaternion.identity;
                subAttachPoint.localScale = Vector3.one;
            }
        }
    }

    private void MakeAttachPoints()
    {
        if (null == this.mOriginAttachPoints)
        {
            this.mOriginAttachPoints = new Transform[]
                {
                    this.HEAD,
                    this.FirePoint,
                    this.BODY_1,
                    this.BODY_2,
                    this.BODY_3,
                    this.BODY_4,
                    this.BODY_5,
                    this.BODY_6,
                    this.BODY_7
                };
            
            if (null == this.mSubAttachPoints)
            {
                int attachPointCount = mOriginAttachPoints.Length; 
                this.mSubAttachPoints = new Transform[attachPointCount];
                for (int attachPointIndex = 0; attachPointIndex < attachPointCount; ++attachPointIndex)
                {
                    if (null != mOriginAttachPoints[attachPointIndex])
                    {
                        Transform subAttachPoint = new GameObject().transform;
                        subAttachPoint.gameObject.name = mOriginAttachPoints[attachPointIndex].root.name;
                        this.mSubAttachPoints[attachPointIndex] = subAttachPoint;
                    }
                    else
                    {
                        this.mSubAttachPoints[attachPointIndex] = null;
                    }
                }
            }
        }
    }

    public void CopySubAttachPointsTo(DescInfo descOther)
    {
        this.MakeAttachPoints();
        descOther.SetSubAttachPoints(this.mSubAttachPoints);
        this.mSubAttachPoints = null;
        descOther.MakeAttachPoints();
        descOther.BindAttachPoints();
    }

    public void SetSubAttachPoints(Transform[] subPoints)
    {
        if (null != this.mSubAttachPoints)
        {
            for (int i = 0, imax = this.mSubAttachPoints.Length; i < imax; ++i)
            {
                Transform attachPoint = mSubAttachPoints[i];
                if (null != attachPoint)
                {
                    GameObject.Destroy(attachPoint.gameObject);
                }
            }
        }
        this.mSubAttachPoints = subPoints;
    }



    public List<Renderer> GetRenderers()
    {
        if (null == this.mRenderers)
        {
            mRenderers = new List<Renderer>();
            this.GetRendererByTransform(transform, mRenderers);
        }
        return mRenderers;
    }

    private void GetRendererByTransform(Transform tf, List<Renderer> list)
    {
        int count = tf.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = tf.GetChild(i);
            if (child.childCount > 0)
            {
                this.GetRendererByTransform(child, list);
            }
            Renderer r = child.gameObject.GetComponent<Renderer>();
            if (r != null && r.enabled)
            {
                list.Add(r);
            }
        }
    }

    public List<Material> GetMaterials()
    {
        if (null == this.mMaterials)
        {
            this.mMaterials = new List<Material>();
            this.RefreshMaterials();
        }
        return mMaterials;
    }

    public void RefreshMaterials()
    {
        if (null != this.mMaterials)
        {
            this.mMaterials.Clear();
            List<Renderer> nrenderers = this.GetRenderers();
            for (int rendererIndex = 0, rendererMaxIndex = nrenderers.Count; rendererIndex < rendererMaxIndex; ++rendererIndex)
            {
                Renderer renderer = nrenderers[rendererIndex];
                if (null == renderer)
                {
                    continue;
                }
                Material[] materials = renderer.materials;
                if (null != materials)
                {
                    for (int materialIndex = 0, materialMaxIndex = materials.Length; materialIndex < materialMaxIndex; ++materialIndex)
                    {
                        Material material = materials[materialIndex];
                        if (null == material)
                        {
                            continue;
                        }
                        mMaterials.Add(material);
                    }
                }
            }
        }
    }

    public Renderer[] GetRenderersExcludeShade()
    {
        if (null == this.mRenderersExcludeShade || this.mRenderersExcludeShade.Length <= 0)
        {
            Transform root = this.WholeBody;
            if (null != root)
            {
                this.mRenderersExcludeShade = root.GetComponentsInChildren<Renderer>();
            }
            else
            {
                this.mRenderersExcludeShade = gameObject.transform.GetComponentsInChildren<Renderer>();
            }
        }
        if (null == this.mOriginalMaterialListExcludeShade || this.mOriginalMaterialListExcludeShade.Length <= 0)
        {
            this.mOriginalMaterialListExcludeShade = new Material[mRenderersExcludeShade.Length];
            for (int materialIndex = 0; materialIndex < mRenderersExcludeShade.Length; materialIndex++)
            {
                this.mOriginalMaterialListExcludeShade[materialIndex] = mRenderersExcludeShade[materialIndex].material;
            }
        }
        return mRenderersExcludeShade;
    }

    public Material[] GetOriginalMaterialListExcludeShade()
    {
        if (null == this.mRenderersExcludeShade || this.mRenderersExcludeShade.Length <= 0)
        {
            Transform root = this.WholeBody ;
            if (null == root)
            {
                root = gameObject.transform;
            }
            this.mRenderersExcludeShade = root.GetComponentsInChildren<Renderer>();
        }
        if (null == this.mOriginalMaterialListExcludeShade || this.mOriginalMaterialListExcludeShade.Length <= 0)
        {
            this.mOriginalMaterialListExcludeShade = new Material[mRenderersExcludeShade.Length];
            for (int materialIndex = 0; materialIndex < mRenderersExcludeShade.Length; materialIndex++)
            {
                this.mOriginalMaterialListExcludeShade[materialIndex] = mRenderersExcludeShade[materialIndex].material;
            }
        }
        return mOriginalMaterialListExcludeShade;
    }

    public bool Equals(DescInfo other)
    {
        return this.GetInstanceID() == other.GetInstanceID();
    }

    public static DescInfo InitResView(string resName, ViewEntity entity)
    {
        try
        {
            var cache = SimpleSingleton<VMCache>.Instance;
            var dict = cache.Resname2ObjPool;
            XPool<GameObject> pool = null;
            GameObject go = null;
            DescInfo desc = null;
            if (dict.TryGetValue(resName, out pool))
            {
                go = pool.Get();
                go.SetActive2(true);
                // 提前切换场景删除时，会出问题
                desc = GetDescInfo(go);
                if (null == desc)
                {
                    desc = go.AddComponent<DescInfo>();
                }

                if (null == desc.mAudioSource)
                {
                    desc.mAudioSource = go.AddComponent<AudioSource>();
                }
                go.transform.SetParent(null);
                entity.SetGameObject(go);
                entity.SetAnim(go.GetComponent<Animator>());
                entity.SetTransform(go.transform);
            }

            return desc;
        }
        catch (Exception ex)
        {
            #if UNITY_EDITOR
            Logger.LogExceptionUnity(ex);
            #endif
            return null;
        }
    }

    public virtual void Dispose()
    {
        if (!this.mDispose)
        {
            mDispose = true;
        }
        else
        {
            return;
        }
        this.STransLation = this.STransLation.TryDispose();
        this.mSwitcher = this.mSwitcher.TryDispose();
        this.mTrails = this.mTrails.TryDispose();

        this.mVO = null;
        this.mAudioSource = this.mAudioSource.TryDispose();

        this.mHitCapuleCollider = this.mHitCapuleCollider.TryDispose();
        this.mMoveCapuleCollider = this.mMoveCapuleCollider.TryDispose();

        this.mHitCollider = this.mHitCollider.TryDispose();
        this.mMoveCollider = this.mMoveCollider.TryDispose();

        this.mLockedTag = this.mLockedTag.TryDispose();

        this.mParticleSystem = this.mParticleSystem.TryDispose();
        this.mSkinnedMeshRenderer = this.mSkinnedMeshRenderer.TryDispose();
        this.mMaterialNormal = this.mMaterialNormal.TryDispose();
        this.mMaterialSkill = this.mMaterialSkill.TryDispose();
        this.mMaterialShadow = this.mMaterialShadow.TryDispose();
        this.FirePoint = this.FirePoint.TryDispose();
        this.FirePoint_Skill = this.FirePoint_Skill.TryDispose();
        this.FirePoint_Skill2 = this.FirePoint_Skill2.TryDispose();
        this.FirePoint_Skill3 = this.FirePoint_Skill3.TryDispose();
        this.FirePoint_Skill4 = this.FirePoint_Skill4.TryDispose();
        this.FirePoint_Skill5 = this.FirePoint_Skill5.TryDispose();
        this.HEAD = this.HEAD.TryDispose();
        this.BODY_1 = this.BODY_1.TryDispose();
        this.BODY_2 = this.BODY_2.TryDispose();
        this.BODY_3 = this.BODY_3.TryDispose();
        this.BODY_4 = this.BODY_4.TryDispose();
        this.BODY_5 = this.BODY_5.TryDispose();
        this.BODY_6 = this.BODY_6.TryDispose();
        this.BODY_7 = this.BODY_7.TryDispose();
        this.Boss_Body = this.Boss_Body.TryDispose();
        this.Effect = this.Effect.TryDispose();



        this.UpperBody = this.UpperBody.TryDispose();
        this.WholeBody = this.WholeBody.TryDispose();
        this.BodyRadius = this.BodyRadius.TryDispose();
        this.LowerBody = this.LowerBody.TryDispose();
        this.LeftHandTrans = this.LeftHandTrans.TryDispose();
        this.RightHandTrans = this.RightHandTrans.TryDispose();



        this.mOriginAttachPoints = this.mOriginAttachPoints.TryDispose();
        this.mSubAttachPoints = this.mSubAttachPoints.TryDispose();
        this.DynamicShow = DynamicShow.TryDispose();

        this.LeftWeapon = this.LeftWeapon.TryDispose();
        this.RightWeapon = this.RightWeapon.TryDispose();
       
        this.CarFrontWheel = this.CarFrontWheel.TryDispose();
        this.CarMidWheel = this.CarMidWheel.TryDispose();
        this.CarRearWheel = this.CarRearWheel.TryDispose();

        this.mLifeBar = this.mLifeBar.TryDispose();
        this.mSkillLifeBar = this.mSkillLifeBar.TryDispose();
        this.mLockedTarget = this.mLockedTarget.TryDispose();

        this.ExtInfo = this.ExtInfo.TryDispose();
    }
}

}
