/*
 * Saves, reads or clears up to thirteen named cache slots, then fires timing 1, after which
 * GetParentActionParam exposes the values by id. Slots are typed by position: names 1-3 hold
 * integers, 4-6 fixed-point numbers, 7-9 vectors stored as ThreeValue, 10-12 entities, and 13 a
 * boolean stored as IntValue 1 or 0. GetValue and SetValue choose the store: the target entity's
 * shared status when target is filled, otherwise the current skill's user status. Start resets
 * every output first, so slots the chosen operation leaves untouched report zero, false or null.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 设置召唤物当前状态（缓存）
    /// </summary>
    public class KOpSetStatusCommon : KBaseAction
    {
        /// <summary>
        /// Editor data: the operation, the target, the thirteen key names, and the parameter
        /// expressions whose resolved values SAVE writes.
        /// </summary>
        public SetStatusCommonActionInfo Model;

        /// <summary>
        /// The entity whose shared status is the cache when target is filled. If it is null then,
        /// every read returns null and every write is skipped.
        /// </summary>
        KernalEntity mTarget;
        /// <summary>
        /// Outputs for ids 1-3, filled by SAVE from the resolved input or by READ from the cache.
        /// </summary>
        int intValue1;
        int intValue2;
        int intValue3;
        /// <summary>
        /// Outputs for ids 4-6, the fixed-point counterparts of the integer slots.
        /// </summary>
        LFixed FixedValue1;
        LFixed FixedValue2;
        LFixed FixedValue3;
        /// <summary>
        /// Outputs for ids 7-9. In the cache each vector lives as a ThreeValue, with x, y and z in
        /// a, b and c.
        /// </summary>
        Vec3 Vec3Value1;
        Vec3 Vec3Value2;
        Vec3 Vec3Value3;
        /// <summary>
        /// Outputs for ids 10-12. Entities are cached as the objects themselves, with no wrapper.
        /// </summary>
        KernalEntity DescValue1;
        KernalEntity DescValue2;
        KernalEntity DescValue3;
        /// <summary>
        /// Output for id 13, cached as an IntValue rather than a bool.
        /// </summary>
        bool BoolValue1;

        /// <summary>
        /// The pools supply wrapper objects only when a key has no entry yet; existing wrappers are
        /// changed in place.
        /// </summary>
        IntValuePool mIntPool = new IntValuePool();
        FixedValuePool mFixedPool = new FixedValuePool();
        XPool<ThreeValue> mThreePool = new XPool<ThreeValue>();

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSetStatusCommon>(E_KActionType.KOpSetStatusCommon, "操作缓存");
        }

        public KOpSetStatusCommon()
        {
            Model = new SetStatusCommonActionInfo();
            SetEditorInfo(Model);
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SetStatusCommonActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Outputs are zeroed before every run so values from an earlier run never carry over.
            // For example, a READ whose key is missing reports 0, not the previous number.
            intValue1 = 0;
            intValue2 = 0;
            intValue3 = 0;
            FixedValue1 = LFixed.zero;
            FixedValue2 = LFixed.zero;
            FixedValue3 = LFixed.zero;
            Vec3Value1 = Vec3.zero;
            Vec3Value2 = Vec3.zero;
            Vec3Value3 = Vec3.zero;
            DescValue1 = null;
            DescValue2 = null;
            DescValue3 = null;
            BoolValue1 = false;

            // Cleared before resolving so that a skipped resolution cannot reuse the previous
            // run's entity.
            mTarget = null;
            // When target is filled but resolves to null, mTarget stays null and the cache
            // accessors skip the cache.
            if (StringExt.Filled(Model.target))
            {
                SetParamValue(parent, Model.target, out mTarget);
            }
            // CLEAR clears every named key by writing null; keys with empty names are skipped
            // inside SetValue.
            if (Model.setStatusOperation == E_SetStatusOperation.CLEAR)
            {
                this.SetValue<IntValue>(Model.propertyName1, null);
                this.SetValue<IntValue>(Model.propertyName2, null);
                this.SetValue<IntValue>(Model.propertyName3, null);
                this.SetValue<FixedValue>(Model.propertyName4, null);
                this.SetValue<FixedValue>(Model.propertyName5, null);
                this.SetValue<FixedValue>(Model.propertyName6, null);
                this.SetValue<ThreeValue>(Model.propertyName7, null);
                this.SetValue<ThreeValue>(Model.propertyName8, null);
                this.SetValue<ThreeValue>(Model.propertyName9, null);
                this.SetValue<KernalEntity>(Model.propertyName10, null);
                this.SetValue<KernalEntity>(Model.propertyName11, null);
                this.SetValue<KernalEntity>(Model.propertyName12, null);
                this.SetValue<IntValue>(Model.propertyName13, null);
            }
            else if (Model.setStatusOperation == E_SetStatusOperation.SAVE)
            {
                // SAVE writes a slot only when both its key name and its value expression are
                // filled. An empty expression yields the zero default and leaves the cache entry
                // as it was.
                SetValueInt(parent, Model.propertyName1, Model.intValue1, out intValue1);
                SetValueInt(parent, Model.propertyName2, Model.intValue2, out intValue2);
                SetValueInt(parent, Model.propertyName3, Model.intValue3, out intValue3);
                SetValueFixed(parent, Model.propertyName4, Model.FixedValue1, out FixedValue1);
                SetValueFixed(parent, Model.propertyName5, Model.FixedValue2, out FixedValue2);
                SetValueFixed(parent, Model.propertyName6, Model.FixedValue3, out FixedValue3);
                SetValueVec3(parent, Model.propertyName7, Model.Vec3Value1, out Vec3Value1);
                SetValueVec3(parent, Model.propertyName8, Model.Vec3Value2, out Vec3Value2);
                SetValueVec3(parent, Model.propertyName9, Model.Vec3Value3, out Vec3Value3);
                SetValueDesc(parent, Model.propertyName10, Model.DescValue1, out DescValue1);
                SetValueDesc(parent, Model.propertyName11, Model.DescValue2, out DescValue2);
                SetValueDesc(parent, Model.propertyName12, Model.DescValue3, out DescValue3);
                SetValueBool(parent, Model.propertyName13, Model.BoolValue1, out BoolValue1);
            }
            else if (Model.setStatusOperation == E_SetStatusOperation.READ)
            {
                // READ copies cached values into the outputs. A missing key, or a wrapper of
                // another type, leaves the zero default.
                IntValue value = this.GetValue<IntValue>(Model.propertyName1);
                if (value != null)
                {
                    intValue1 = value.value;
                }
                value = this.GetValue<IntValue>(Model.propertyName2);
                if (value != null)
                {
                    intValue2 = value.value;
                }
                value = this.GetValue<IntValue>(Model.propertyName3);
                if (value != null)
                {
                    intValue3 = value.value;
                }
                FixedValue fxValue = this.GetValue<FixedValue>(Model.propertyName4);
                if(fxValue != null)
                {
                    FixedValue1 = fxValue.value;
                }
                fxValue = this.GetValue<FixedValue>(Model.propertyName5);
                if (fxValue != null)
                {
                    FixedValue2 = fxValue.value;
                }
                fxValue = this.GetValue<FixedValue>(Model.propertyName6);
                if (fxValue != null)
                {
                    FixedValue3 = fxValue.value;
                }
                Vec3Value1 = GetVec3(Model.propertyName7);
                Vec3Value2 = GetVec3(Model.propertyName8);
                Vec3Value3 = GetVec3(Model.propertyName9);
                // Entity slots take the cached object directly, so a missing key gives null.
                DescValue1 = this.GetValue<KernalEntity>(Model.propertyName10);
                DescValue2 = this.GetValue<KernalEntity>(Model.propertyName11);
                DescValue3 = this.GetValue<KernalEntity>(Model.propertyName12);
                IntValue value13 = this.GetValue<IntValue>(Model.propertyName13);
                // Only a stored value of exactly 1 reads as true; 0, 2 or a missing key all read
                // as false.
                BoolValue1 = (value13 != null && value13.value == 1) ? true : false;
            }

            // Fired after every operation, including CLEAR and any value outside the three handled
            // ones, so timing 1 fires once per Start.
            EventTiming(1, null);
        }

        /// <summary>
        /// Rebuilds a vector from a cached ThreeValue, mapping a, b and c to x, y and z. Returns
        /// zero when the key is empty or has no ThreeValue entry.
        /// </summary>
        Vec3 GetVec3(string key)
        {
            Vec3 res = Vec3.zero;
            ThreeValue threeValue = this.GetValue<ThreeValue>(key);
            if (threeValue != null)
            {
                res.x = threeValue.a;
                res.y = threeValue.b;
                res.z = threeValue.c;
            }
            return res;
        }

        /// <summary>
        /// Reads a key as T from the active store. Returns null for an empty key, an unresolved
        /// target, a missing entry, or an entry of another type.
        /// </summary>
        T GetValue<T>(string key) where T : class
        {
            if (!StringExt.Filled(key))
            {
                return null;
            }
            KUserStatus userState = null;
            KSharedStatus sharedState = null;
            T value;
            if (StringExt.Filled(Model.target))
            {
                if (mTarget == null)
                {
                    return null;
                }
                sharedState = mTarget.Model.SkillStatusInfo.GetVO();
                value = sharedState[key] as T;
            }
            else
            {
                userState = SkillInfo.GetUserStatus();
                value = userState[key] as T;
            }
            return value;
        }

        /// <summary>
        /// Mirrors GetValue's choice of store, so a key written here is visible to a later READ
        /// with the same target settings.
        /// </summary>
        void SetValue<T>(string key, T v) where T : class
        {
            if (!StringExt.Filled(key))
            {
                return;
            }
            KUserStatus userState = null;
            KSharedStatus sharedState = null;
            if (StringExt.Filled(Model.target))
            {
                if (mTarget == null)
                {
                    return;
                }
                sharedState = mTarget.Model.SkillStatusInfo.GetVO();
                sharedState[key] = v;
            }
            else
            {
                userState = SkillInfo.GetUserStatus();
                userState[key] = v;
            }
        }

        /// <summary>
        /// Resolves valueIn into the output, then caches it under property. For example, key "k"
        /// with an expression giving 5 stores IntValue 5 and sets the output to 5, while an empty
        /// expression gives 0 and writes nothing.
        /// </summary>
        void SetValueInt(KBaseAction parent, string property, string valueIn, out int valueOut)
        {
            if (StringExt.Filled(valueIn))
            {
                SetParamValue_Int(parent, valueIn, out valueOut);
            }
            else
            {
                valueOut = 0;
            }
            if (StringExt.Filled(property) && StringExt.Filled(valueIn))
            {
                // An existing wrapper is updated in place, so any holder of that same object sees
                // the new value; SetValue then stores it again under the key.
                IntValue value = (IntValue)this.GetValue<IntValue>(property);
                if (value == null)
                {
                    value = (IntValue)mIntPool.Get();
                }
                value.value = valueOut;
                this.SetValue<IntValue>(property, value);
            }
        }

        /// <summary>
        /// Same flow as SetValueInt but for fixed-point values, with LFixed.zero as the empty
        /// default.
        /// </summary>
        void SetValueFixed(KBaseAction parent, string property, string valueIn, out LFixed valueOut)
        {
            if (StringExt.Filled(valueIn))
            {
                SetParamValue_Fixed(parent, valueIn, out valueOut);
            }
            else
            {
                valueOut = LFixed.zero;
            }
            if (StringExt.Filled(property) && StringExt.Filled(valueIn))
            {
                FixedValue value = (FixedValue)this.GetValue<FixedValue>(property);
                if (value == null)
                {
                    value = (FixedValue)mFixedPool.Get();
                }
                value.value = valueOut;
                this.SetValue<FixedValue>(property, value);
            }
        }

        /// <summary>
        /// Same flow for vectors, splitting the resolved Vec3 into the ThreeValue fields.
        /// </summary>
        void SetValueVec3(KBaseAction parent, string property, string valueIn, out Vec3 valueOut)
        {
            if (StringExt.Filled(valueIn))
            {
                SetParamValue_Vec3(parent, valueIn, out valueOut);
            }
            else
            {
                valueOut = Vec3.zero;
            }
            if (StringExt.Filled(property) && StringExt.Filled(valueIn))
            {
                ThreeValue value = (ThreeValue)this.GetValue<ThreeValue>(property);
                if(value == null)
                {
                    value = (ThreeValue)mThreePool.Get();
                }
                value.a = valueOut.x;
                value.b = valueOut.y;
                value.c = valueOut.z;
                this.SetValue<ThreeValue>(property, value);
            }
        }

        /// <summary>
        /// Caches the resolved bool as IntValue 1 for true and 0 for false, the encoding that READ
        /// decodes for slot 13.
        /// </summary>
        void SetValueBool(KBaseAction parent, string property, string valueIn, out bool valueOut)
        {
            if (StringExt.Filled(valueIn))
            {
                SetParamValue_Bool(parent, valueIn, out valueOut);
            }
            else
            {
                valueOut = false;
            }
            if (StringExt.Filled(property) && StringExt.Filled(valueIn))
            {
                IntValue value = (IntValue)this.GetValue<IntValue>(property);
                if (value == null)
                {
                    value = (IntValue)mIntPool.Get();
                }
                value.value = valueOut ? 1 : 0;
                this.SetValue<IntValue>(property, value);
            }
        }

        /// <summary>
        /// Caches the resolved entity itself. If the expression resolves to null, null is written
        /// under the key.
        /// </summary>
        void SetValueDesc(KBaseAction parent, string property, string valueIn, out KernalEntity valueOut)
        {
            if (StringExt.Filled(valueIn))
            {
                SetParamValue(parent, valueIn, out valueOut);
            }
            else
            {
                valueOut = null;
            }
            if (StringExt.Filled(property) && StringExt.Filled(valueIn))
            {
                this.SetValue<KernalEntity>(property, valueOut);
            }
        }


        /// <summary>
        /// Maps ids 1-13 to the outputs in the same order as the key names. Numbers, vectors and
        /// the bool go through CommonActionParam's implicit conversions, entities go into O, and
        /// any other id returns an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case 1:
                    param = intValue1;
                    break;
                case 2:
                    param = intValue2;
                    break;
                case 3:
                    param = intValue3;
                    break;
                case 4:
                    param = FixedValue1;
                    break;
                case 5:
                    param = FixedValue2;
                    break;
                case 6:
                    param = FixedValue3;
                    break;
                case 7:
                    param = Vec3Value1;
                    break;
                case 8:
                    param = Vec3Value2;
                    break;
                case 9:
                    param = Vec3Value3;
                    break;
                case 10:
                    param.O = DescValue1;
                    break;
                case 11:
                    param.O = DescValue2;
                    break;
                case 12:
                    param.O = DescValue3;
                    break;
                case 13:
                    param = BoolValue1;
                    break;
                default:
                    break;
            }
            return param;
        }

        /// <summary>
        /// Clears the resolved target and every output, so the action holds no entity references or
        /// old values between runs.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            mTarget = null;
            intValue1 = 0;
            intValue2 = 0;
            intValue3 = 0;
            FixedValue1 = LFixed.zero;
            FixedValue2 = LFixed.zero;
            FixedValue3 = LFixed.zero;
            Vec3Value1 = Vec3.zero;
            Vec3Value2 = Vec3.zero;
            Vec3Value3 = Vec3.zero;
            DescValue1 = null;
            DescValue2 = null;
            DescValue3 = null;
            BoolValue1 = false;
        }

        /// <summary>
        /// Reports FINISHED on its first update; all the work, including firing timing 1, happens
        /// in Start.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
