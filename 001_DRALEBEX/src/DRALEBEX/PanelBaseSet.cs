/*
 * Shows and edits the game's basic settings: team options, camera mode, graphics and camera
 * levels, which character names are shown, particle amount, language and, on Steam builds, screen
 * mode and resolution. Init fills the fixed labels from text ids, finds every control under
 * BaseScrollView/ScroContains, loads stored values from SystemSetModel into the controls, and only
 * then calls InitEvent to attach listeners. Each handler writes the new value back through
 * SystemSetModel.setInfoByID; the three button groups read the id tagged on the clicked button and
 * mark it pressed and the others normal. OnHide, OnDestory and Dispose close the dropdowns, drop
 * listeners and clear references, and Dispose runs its body at most once.
 */
namespace DRALEBEX
{
    using System.Collections.Generic;
    using TBL;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using X_Language = TBL.X_Language;

    /// <summary>
    /// 基础设置
    /// </summary>
    public class PanelBaseSet : BaseSystemSetSubPanel
    {
        /// <summary>
        /// 小地图在左上角显示
        /// </summary>
        private Toggle mToggleMinMapLeft = null;

        /// <summary>
        /// 小地图在右上角显示
        /// </summary>
        private Toggle mToggleMinMapRight = null;

        /// <summary>
        /// 是否为自动组队状态的toggle开关
        /// </summary>
        private Toggle mSwitchTeam = null;

        /// <summary>
        /// 是否为队伍统一状态的toggle开关
        /// </summary>
        private Toggle mSwitchIntegrateTeam = null;

        /// <summary>
        /// 是否为经验替补
        /// </summary>
        private Toggle mSwitchReserve = null;

        /// <summary>
        /// Root of the scroll content; onShow sets its anchored Y to 0 on every show.
        /// </summary>
        private GameObject mPanelView = null;

        /// <summary>
        /// 场景锁定
        /// </summary>
        private Toggle mSceneLock = null;

        /// <summary>
        /// 场景跟随
        /// </summary>
        private Toggle mSceneFollow = null;

        /// <summary> 禁止战斗场景UI表现</summary>
        private Toggle mDisabelBattleUI = null;

        /// <summary>
        /// 粒子数量控制
        /// </summary>
        private Slider mParticleSlider = null;

        /// <summary>
        /// 镜头按钮状态字典【key:按钮对象 value:状态管理脚本】
        /// </summary>
        private XDictionary<GameObject, BtnStateController> mCameraBtnDic = new XDictionary<GameObject, BtnStateController>();

        /// <summary>
        /// 画质按钮状态字典【key:按钮对象 value:状态管理脚本】
        /// </summary>
        private XDictionary<GameObject, BtnStateController> mQualityBtnDic = new XDictionary<GameObject, BtnStateController>();

        /// <summary>
        /// 名称显示按钮状态字典【key:按钮对象 value:状态管理脚本】
        /// </summary>
        private XDictionary<GameObject, BtnStateController> mDisplayNameDic = new XDictionary<GameObject, BtnStateController>();

        /// <summary>低镜头按钮</summary>
        private GameObject mLowCameraBtn = null;

        /// <summary>高镜头按钮</summary>
        private GameObject mHighCameraBtn = null;

        /// <summary>低画质按钮</summary>
        private GameObject mLowQualityBtn = null;

        /// <summary>中画质按钮</summary>
        private GameObject mMedQualityBtn = null;

        /// <summary>高画质按钮</summary>
        private GameObject mHighQualityBtn = null;

        /// <summary>展示所有主角</summary>
        private GameObject mEverybtn = null;

        /// <summary>展示好友</summary>
        private GameObject mFribtn = null;

        /// <summary>展示敌人</summary>
        private GameObject mEnemybtn = null;

        /// <summary>展示友军</summary>
        private GameObject mNeibtn = null;

        /// <summary>语言title</summary>
        private Text mLansTitle = null;

        /// <summary>语言内容</summary>
        private Text mLansText = null;

        /// <summary>语言下拉框</summary>
        private UGUIDropDown mLansDropdown = null;

        /// <summary>屏幕选项下拉菜单</summary>
        private UGUIDropDown mScreenSelected = null;

        /// <summary>分辨率选项下拉菜单</summary>
        private UGUIDropDown mResolutionSelected = null;

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="o">游戏物体</param>
        public PanelBaseSet(GameObject o) : base(o)
        {
            // Init resolves every child path from this root object.
            this.mPanel = o;
        }

        /// <summary>
        /// 初始化脚本
        /// UI引用、界面设置、初始化事件等
        /// </summary>
        public override void Init()
        {
            // 接受自动组队
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/Text").GetComponent<Text>().SetTextById(2005);
            // 接受队伍统一
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/Text 1").GetComponent<Text>().SetTextById(2006);
            // 接受玩家替补
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/Text 2").GetComponent<Text>().SetTextById(2007);

            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/Text0").GetComponent<Text>().SetTextById(2036);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/Text1").GetComponent<Text>().SetTextById(2012);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/Text2").GetComponent<Text>().SetTextById(2037);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/Text3").GetComponent<Text>().SetTextById(2038);

            // The two section titles use SetTextByUpperChar while the other labels use
            // SetTextById. The camera row reuses ids 2052 and 2054, which are also the first and
            // third quality-row labels.
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/Tittle").GetComponent<Text>().SetTextByUpperChar(2050);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/Tittle").GetComponent<Text>().SetTextByUpperChar(2049);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/Quality").GetComponent<Text>().SetTextById(2051);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/Camera").GetComponent<Text>().SetTextById(2029);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/QualitySlider/Text").GetComponent<Text>().SetTextById(2052);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/QualitySlider/Text (1)").GetComponent<Text>().SetTextById(2053);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/QualitySlider/Text (2)").GetComponent<Text>().SetTextById(2054);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/CameraSlider/Text").GetComponent<Text>().SetTextById(2052);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/CameraSlider/Text (1)").GetComponent<Text>().SetTextById(2054);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/Name").GetComponent<Text>().SetTextById(2106);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/Text").GetComponent<Text>().SetTextById(2107);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/Text1").GetComponent<Text>().SetTextById(2108);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/Text2").GetComponent<Text>().SetTextById(2109);
            this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/Text3").GetComponent<Text>().SetTextById(2110);

            mPanelView = this.mPanel.FindChildObj("BaseScrollView/ScroContains");
            // toggle1 is the scene-lock toggle and toggle0 the scene-follow toggle, the reverse of
            // their label order.
            mSceneLock = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/toggle1").GetComponent<Toggle>();
            mSceneFollow = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/toggle0").GetComponent<Toggle>();
            mParticleSlider = this.mPanel.FindChildObj("BaseScrollView/ScroContains/ParticleSlider").GetComponent<Slider>();
            mSwitchTeam = this.mPanel.FindChildObj("BaseScrollView/ScroContains/SwitchTeam").GetComponent<Toggle>();
            mSwitchIntegrateTeam = this.mPanel.FindChildObj("BaseScrollView/ScroContains/SwitchIntegrateTeam").GetComponent<Toggle>();
            mSwitchReserve = this.mPanel.FindChildObj("BaseScrollView/ScroContains/SwitchReserve").GetComponent<Toggle>();
            //经验替补

            mLowCameraBtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/CameraSlider/BtnLow");
            mHighCameraBtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/CameraSlider/BtnHigh");
            mLowQualityBtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/QualitySlider/BtnLow");
            mMedQualityBtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/QualitySlider/BtnMed");
            mHighQualityBtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/QualitySlider/BtnHigh");

            mEverybtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/BtnEvery");
            mFribtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/BtnFri");
            mEnemybtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/BtnEnemy");
            mNeibtn = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage/NameSlider/BtnNei");
            // Each button is tagged with a group key and an integer, and the click handlers read
            // it back with GetDataByObj to get the value they store. Camera uses 0–1, quality 0–2
            // and names 0–3, the same values SetSliderBtnState maps back to buttons.
            var global = UIGlobalFunction.Instance;
            global.AddObj2IdData(mLowCameraBtn, "CameraSwich", 0);
            global.AddObj2IdData(mHighCameraBtn, "CameraSwich", 1);
            global.AddObj2IdData(mLowQualityBtn, "QualitySwich", 0);
            global.AddObj2IdData(mMedQualityBtn, "QualitySwich", 1);
            global.AddObj2IdData(mHighQualityBtn, "QualitySwich", 2);
            // These dictionaries pair each button with its BtnStateController. The Set*BtnState
            // methods walk them to mark one button pressed and the others normal.
            this.mCameraBtnDic.Add(mLowCameraBtn, mLowCameraBtn.GetComponent<BtnStateController>());
            this.mCameraBtnDic.Add(mHighCameraBtn, mHighCameraBtn.GetComponent<BtnStateController>());
            this.mQualityBtnDic.Add(mLowQualityBtn, mLowQualityBtn.GetComponent<BtnStateController>());
            this.mQualityBtnDic.Add(mMedQualityBtn, mMedQualityBtn.GetComponent<BtnStateController>());
            this.mQualityBtnDic.Add(mHighQualityBtn, mHighQualityBtn.GetComponent<BtnStateController>());

            global.AddObj2IdData(mEverybtn, "NameSwich", 0);
            global.AddObj2IdData(mFribtn, "NameSwich", 1);
            global.AddObj2IdData(mEnemybtn, "NameSwich", 2);
            global.AddObj2IdData(mNeibtn, "NameSwich", 3);
            this.mDisplayNameDic.Add(mEverybtn, mEverybtn.GetComponent<BtnStateController>());
            this.mDisplayNameDic.Add(mFribtn, mFribtn.GetComponent<BtnStateController>());
            this.mDisplayNameDic.Add(mEnemybtn, mEnemybtn.GetComponent<BtnStateController>());
            this.mDisplayNameDic.Add(mNeibtn, mNeibtn.GetComponent<BtnStateController>());

            mLansTitle = this.mPanel.FindChildObj("BaseScrollView/ScroContains/Lans/Title").GetComponent<Text>();
            mLansText = this.mPanel.FindChildObj("BaseScrollView/ScroContains/Lans/Group/Note").GetComponent<Text>();
            mLansDropdown = this.mPanel.FindChildObj("BaseScrollView/ScroContains/Lans/Group/Dropdown").GetComponent<UGUIDropDown>();
            // CreateLanguage clears the options again before rebuilding them, so the result does
            // not depend on this first call.
            mLansDropdown.ClearOptions();

            // This toggle and its label are hidden just below. InitEvent still attaches a listener
            // to the toggle when it is found.
            this.mDisabelBattleUI = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/toggle02").GetComponent<Toggle>();
 
            var textDisableBattleUI = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/List3/TextDisableBattleUI").GetComponent<Text>();
            Text textVersion = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage1/Text 8").GetComponent<Text>();
            // With a non-empty login server name, the third argument becomes the resource version
            // followed by " ServerName: " and the name, then a new line and the build time.
            // Otherwise only the app and resource versions are passed.
            bool isServerNameValid = !ExtensionMethods.IsNullOrEmpty(GameConfig.LoginServerName);
            if (isServerNameValid) {
                textVersion.SetTextById(210, VersionInfo.AppVersion,
                    VersionInfo.FullResVersion + " ServerName: " + GameConfig.LoginServerName + "\nBuildTime: " + GameConfig.mAppBuildTime);
            } else {
                textVersion.SetTextById(210, VersionInfo.AppVersion, VersionInfo.FullResVersion);
            }
           

            // Both objects are null-checked before hiding, so a prefab without them still
            // initialises.
            if (this.mDisabelBattleUI != null)
            {
                this.mDisabelBattleUI.gameObject.SetActive2(false);
            }
            
            if (textDisableBattleUI != null)
            {
                textDisableBattleUI.gameObject.SetActive(false);
            }

            // Stored team settings treat value 1 as on; any other value leaves the toggle off.
            proto.PbSetting pbSetting = SystemSetModel.ins().getSystemSetInfoByID(1);

            // 自动队伍统一
            mSwitchIntegrateTeam.isOn = (pbSetting.value == 1);

            pbSetting = SystemSetModel.ins().getSystemSetInfoByID(2);
            // 自动队伍统一
            mSwitchIntegrateTeam.isOn = (pbSetting.value == 1);

            pbSetting = SystemSetModel.ins().getSystemSetInfoByID(3);
            // 替补统一
            mSwitchReserve.isOn = (pbSetting.value == 1);

            pbSetting = SystemSetModel.ins().getSystemSetInfoByID(4);

            // The subscription toggle follows the same rule: value 1 means on.
            pbSetting = SystemSetModel.ins().getSystemSetInfoByID((int)eSetType.eSubAuto);
            // 自动队伍显示
            this.mSwitchTeam.isOn = (pbSetting.value == 1);

            // 镜头类型
            pbSetting = SystemSetModel.ins().getSystemSetInfoByID((int)eSetType.eCameraSwitch);
            // Only the camera-mode setting is null-checked. If it is missing, both toggles keep
            // their prefab state. Otherwise value 1 turns follow on, and lock is always set to the
            // opposite.
            if (null != pbSetting)
            {
                this.mSceneFollow.isOn = pbSetting.value == 1;
                this.mSceneLock.isOn = !this.mSceneFollow.isOn;
            }

            // These steps need the button fields and the language dropdown resolved above.
            // initForSteam also resolves the two Steam dropdowns.
            this.SetSliderBtnState();
            this.CreateLanguage();
            this.initForSteam();

            // Listeners are attached last. Setting isOn and the button states above therefore does
            // not run the handlers, which would write the same values back and set isChange.
            this.InitEvent();
        }

        /// <summary>
        /// On non-Steam builds this returns at once and leaves mScreenSelected and
        /// mResolutionSelected null. DropDownHide, OnHide and Dispose check for that.
        /// </summary>
        private void initForSteam()
        {
            if (!SystemSetModel.IsSteam)
            {
                return;
            }

            // 系统设置
            GameObject baseSet = this.mPanel.FindChildObj("BaseScrollView/ScroContains/BGImage");

            // The BGImage block is shown and its height set to 452 through sizeDelta, keeping its
            // width, with the Steam child enabled inside it.
            baseSet.SetActive2(true);
            RectTransform baseSetRect = baseSet.GetComponent<RectTransform>();
            Vector2 baseSetSize = baseSetRect.sizeDelta;
            baseSetSize.y = 452f;
            baseSetRect.sizeDelta = baseSetSize;

            GameObject tempObject = baseSet.FindChildObj("Steam");
            tempObject.SetActive2(true);
            Text rnote = baseSet.FindChildObj("Steam/RNote").GetComponent<Text>();
            Text snote = baseSet.FindChildObj("Steam/SNote").GetComponent<Text>();

            mScreenSelected = baseSet.FindChildObj("Steam/SDropdown").GetComponent<UGUIDropDown>();
            mResolutionSelected = baseSet.FindChildObj("Steam/RDropdown").GetComponent<UGUIDropDown>();

            Text recommend = baseSet.FindChildObj("Steam/RDropdown/Recommend/Text").GetComponent<Text>();
            recommend.SetTextById(11002);

            rnote.SetTextById(312);
            snote.SetTextById(313);
            // The options and current values are filled in before the select callbacks are
            // assigned.
            this.CreateScreenAndResolution();  // 窗口化 分辨率
            this.CreateScreenAndResolutionEvent();
                
        }
        
        /// <summary>
        /// 根据记录设置状态
        /// </summary>
        private void SetSliderBtnState()
        {
            // Graphics value 2 selects high, 1 selects medium and any other value selects low; for
            // example, a stored 5 shows the low button. These are the same ids the quality buttons
            // were tagged with.
            proto.PbSetting pb = SystemSetModel.ins().getSystemSetInfoByID((int)eSetType.eGraphics);
            float value = pb.value;
            GameObject obj;
            if (value == 2f)
            {
                obj = mHighQualityBtn;
            }
            else if (value == 1f)
            {
                obj = mMedQualityBtn;
            }
            else
            {
                obj = mLowQualityBtn;
            }
            SetQualityBtnState(obj);

            // Camera value 1 selects the high button; anything else selects low.
            pb = SystemSetModel.ins().getSystemSetInfoByID((int)eSetType.eDelEffect);
            value = pb.value;
            if (value == 1f)
            {
                obj = mHighCameraBtn;
            }
            else
            {
                obj = mLowCameraBtn;
            }
            SetCameraBtnState(obj);
            //显示角色名称控制

            pb = SystemSetModel.ins().getSystemSetInfoByID((int)eSetType.eDisplayName);
            // Display-name values 3, 2 and 1 select the Nei, Enemy and Fri buttons; any other
            // value selects BtnEvery, matching the NameSwich tags 0–3.
            value = pb.value;
            if (value == 3f)
            {
                obj = mNeibtn;
            }
            else if (value == 2f)
            {
                obj = mEnemybtn;
            }
            else if (value == 1f)
            {
                obj = mFribtn;
            }
            else
            {
                obj = mEverybtn;
            }
            SetDisplayNameBtnState(obj);
        }

        /// <summary>
        /// 初始化界面上的按键事件等
        /// </summary>
        public override void InitEvent()
        {
            // Each toggle writes its own setting. The lock and follow toggles also set each
            // other's state.
            mSwitchTeam.onValueChanged.AddListener(this.onTeamValueChange);
            mSwitchIntegrateTeam.onValueChanged.AddListener(this.onIntegrateTeamValueChange);
            mSwitchReserve.onValueChanged.AddListener(this.onReserveValueChange);

            mSceneLock.onValueChanged.AddListener(this.onSceneLockValueChanged);
            mSceneFollow.onValueChanged.AddListener(this.onSceneFollowValueChanged);

            mParticleSlider.onValueChanged.AddListener(this.onParticleValueChange);

            // Buttons in a group share one handler, which tells them apart by the clicked object
            // and its tagged id.
            UGUIClickHandler.Get(mLowCameraBtn).onPointerClick += OnCameraBtnClick;
            UGUIClickHandler.Get(mHighCameraBtn).onPointerClick += OnCameraBtnClick;
            UGUIClickHandler.Get(mLowQualityBtn).onPointerClick += OnQualityBtnClick;
            UGUIClickHandler.Get(mMedQualityBtn).onPointerClick += OnQualityBtnClick;
            UGUIClickHandler.Get(mHighQualityBtn).onPointerClick += OnQualityBtnClick;
            UGUIClickHandler.Get(mEverybtn).onPointerClick += OnDisplayNameBtnClick;
            UGUIClickHandler.Get(mFribtn).onPointerClick += OnDisplayNameBtnClick;
            UGUIClickHandler.Get(mEnemybtn).onPointerClick += OnDisplayNameBtnClick;
            UGUIClickHandler.Get(mNeibtn).onPointerClick += OnDisplayNameBtnClick;


            if (null != mDisabelBattleUI)
            {
                mDisabelBattleUI.onValueChanged.AddListener(this.onDisabelBattleUIChange);
            }
            this.CreateLanguageEvent();

            // A click on the language dropdown's DropPanl closes every open choice list.
            UGUIClickHandler.Get(mLansDropdown.DropPanl).onPointerPanelClick += this.OnPanlClick;
        }

        /// <summary>
        /// The screen and resolution dropdowns exist only on Steam builds, so they are closed only
        /// when IsSteam is true.
        /// </summary>
        private void DropDownHide()
        {
            mLansDropdown.ChoicesZone.SetActive2(false);
            if (SystemSetModel.IsSteam)
            {
                mScreenSelected.ChoicesZone.SetActive2(false);
                mResolutionSelected.ChoicesZone.SetActive2(false);
            }
            mLansDropdown.DropPanl.SetActive2(false);
        }

        private bool OnPanlClick(GameObject obj, PointerEventData data)
        {
            this.DropDownHide();
            return true; 
        }

        /// <summary>
        /// Reads the clicked button's CameraSwich tag, updates the group's visuals and stores the
        /// id. For example, BtnHigh stores 1 under eDelEffect, which SetSliderBtnState later maps
        /// back to mHighCameraBtn.
        /// </summary>
        private bool OnCameraBtnClick(GameObject obj, PointerEventData data)
        {
            int id = UIGlobalFunction.Instance.GetDataByObj(obj, "CameraSwich");
            SetCameraBtnState(obj);
            SystemSetModel.ins().setInfoByID((int)eSetType.eDelEffect, (uint)id);
            return true;
        }

        /// <summary>
        /// Same flow for quality: BtnMed carries tag 1, so clicking it stores 1 under eGraphics and
        /// shows the medium button as pressed.
        /// </summary>
        private bool OnQualityBtnClick(GameObject obj, PointerEventData data)
        {
            int id = UIGlobalFunction.Instance.GetDataByObj(obj, "QualitySwich");
            SetQualityBtnState(obj);
            SystemSetModel.ins().setInfoByID((int)eSetType.eGraphics, (uint)id);
            return true;
        }

        /// <summary>
        /// Besides saving the setting, the id is copied to DataManager's GlobalData.DisplayName.
        /// </summary>
        private bool OnDisplayNameBtnClick(GameObject obj, PointerEventData data)
        {
            int id = UIGlobalFunction.Instance.GetDataByObj(obj, "NameSwich");
            SetDisplayNameBtnState(obj);
            SystemSetModel.ins().setInfoByID((int)eSetType.eDisplayName, (uint)id);
            SimpleSingleton<DataManager>.Instance.GlobalData.DisplayName = id;
            return true;
        }

        /// <summary>
        /// Snaps the slider to the nearest of three stops: below 0.25 goes to 0, 0.25 up to 0.75
        /// goes to 0.5, and the rest goes to 1. For example, 0.3 becomes 0.5 and is stored as 1.
        /// Setting Slider.value here raises onValueChanged again with the snapped value. Each stop
        /// snaps to itself, so that nested call stops after one write of the same value.
        /// </summary>
        private void onParticleValueChange(float value)
        {
            if (value < 0.25)
            {
                mParticleSlider.value = 0;
            }
            else if (0.25 <= value && value < 0.75)
            {
                mParticleSlider.value = 0.5f;
            }
            else
            {
                mParticleSlider.value = 1;
            }

            // The stops 0, 0.5 and 1 are stored as the particle quality's low, medium and high (0, 1, 2).
            SystemSetModel.ins().setInfoByID(SystemSetLogic.ESystemSetInfoID.PARTICLE_QUALITY, (uint)(mParticleSlider.value * 2));
        }

        /// <summary>
        /// Sets the inherited isChange flag and stores 1 for on and 0 for off under eSubAuto.
        /// </summary>
        private void onTeamValueChange(bool b)
        {
            isChange = true;
            int val = b ? 1 : 0;
            SystemSetModel.ins().setInfoByID((int)eSetType.eSubAuto, (uint)val);
        }

        /// <summary>
        /// 队伍统一修改变量
        /// </summary>
        private void onIntegrateTeamValueChange(bool b)
        {
            isChange = true;
            int val = b ? 1 : 0;
            SystemSetModel.ins().setInfoByID((int)eSetType.eSubTeamE, (uint)val);
        }

        /// <summary>
        /// 替补统一修改变量
        /// </summary>
        private void onReserveValueChange(bool b)
        {
            isChange = true;
            int val = b ? 1 : 0;
            SystemSetModel.ins().setInfoByID((int)eSetType.eSubHero, (uint)val);
        }

        /// <summary>
        /// Lock and follow are kept opposite. Turning lock on sets follow off, which runs
        /// onSceneFollowValueChanged(false). That handler sets lock on, which is already on and so
        /// raises no event, and stores 0. This handler then stores 0 again.
        /// </summary>
        private void onSceneLockValueChanged(bool b)
        {
            isChange = true;
            this.mSceneFollow.isOn = !b;
            int val = (b ? 0 : 1);
            SystemSetModel.ins().setInfoByID((int)eSetType.eCameraSwitch, (uint)val);
        }

        /// <summary>
        /// Mirror of the lock handler: follow on stores 1 under eCameraSwitch and turns lock off.
        /// </summary>
        private void onSceneFollowValueChanged(bool b)
        {
            isChange = true;
            this.mSceneLock.isOn = !b;
            int val = (b ? 1 : 0);
            SystemSetModel.ins().setInfoByID((int)eSetType.eCameraSwitch, (uint)val);
        }

        /// <summary>
        /// The choice is kept in GameConfig.bDisableBattleUI and is not saved through
        /// SystemSetModel.
        /// </summary>
        private void onDisabelBattleUIChange(bool b)
        {
            this.mDisabelBattleUI.isOn = b;
            GameConfig.bDisableBattleUI = b;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void onShow()
        {
            // Each show resets the content position and reapplies the stored button states, so
            // values changed since Init appear.
            mPanelView.transform.SetAnchoridPositionY(0);
            base.onShow();
            SetSliderBtnState();
        }

        /// <summary>
        /// 设置显示角色名称按钮状态
        /// </summary>
        private void SetDisplayNameBtnState(GameObject obj)
        {
            // If obj is not a key in the group, every button is set to NORMAL. The camera and
            // quality setters below follow the same pattern over their own dictionaries.
            var list = this.mDisplayNameDic.GetList();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var item = list[i];
                if (item.Key == obj)
                    item.Value.SetState(BtnStateController.E_BtnState.PRESSED);
                else
                    item.Value.SetState(BtnStateController.E_BtnState.NORMAL);
            }
        }

        /// <summary>
        /// 设置镜头按钮状态
        /// </summary>
        private void SetCameraBtnState(GameObject obj)
        {
            var list = this.mCameraBtnDic.GetList();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var item = list[i];
                if (item.Key == obj)
                    item.Value.SetState(BtnStateController.E_BtnState.PRESSED);
                else
                    item.Value.SetState(BtnStateController.E_BtnState.NORMAL);
            }
        }

        /// <summary>
        /// 设置画质按钮状态
        /// </summary>
        private void SetQualityBtnState(GameObject obj)
        {
            var list = this.mQualityBtnDic.GetList();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var item = list[i];
                if (item.Key == obj)
                    item.Value.SetState(BtnStateController.E_BtnState.PRESSED);
                else
                    item.Value.SetState(BtnStateController.E_BtnState.NORMAL);
            }
        }

        /// <summary>
        /// Empty override; listener removal happens in RemoveEvents, which Dispose calls.
        /// </summary>
        public override void removeAllEvent()
        {
        }

        /// <summary>
        /// 界面关闭就做相应的数据存储
        /// 存档，关闭界面清除部分临时数据等
        /// </summary>
        public override void OnHide()
        {
            // The Steam dropdowns are null on non-Steam builds, so each dropdown is closed only
            // when present.
            base.OnHide();

            if (null != this.mResolutionSelected)
            {
                mResolutionSelected.OnHide();
            }

            if (null != this.mScreenSelected)
            {
                mScreenSelected.OnHide();
            }           

            if (null != this.mLansDropdown)
            {
                mLansDropdown.OnHide();
            }
        }

        /// <summary>
        /// Closes the panel through OnHide, removes the toggle and slider listeners, then clears
        /// the control references.
        /// </summary>
        public void OnDestory()
        {
            this.OnHide();


            mSwitchTeam.onValueChanged.RemoveAllListeners();
            mSwitchIntegrateTeam.onValueChanged.RemoveAllListeners();
            mSwitchReserve.onValueChanged.RemoveAllListeners();

            mSceneLock.onValueChanged.RemoveAllListeners();
            mSceneFollow.onValueChanged.RemoveAllListeners();

            mParticleSlider.onValueChanged.RemoveAllListeners();

            mSwitchTeam = null;
            mSwitchIntegrateTeam = null;
            mSwitchReserve = null;
            mPanelView = null;

            mSceneLock = null;
            mSceneFollow = null;

            mParticleSlider = null;

            mScreenSelected = null;
            mResolutionSelected = null;

            mLansDropdown = null;
        }

        /// <summary>
        /// Removes all UnityEvent listeners from the toggles and slider, and from the battle-UI
        /// toggle when it exists.
        /// </summary>
        void RemoveEvents()
        {
            mSwitchTeam.onValueChanged.RemoveAllListeners();
            mSwitchIntegrateTeam.onValueChanged.RemoveAllListeners();
            mSwitchReserve.onValueChanged.RemoveAllListeners();

            mSceneLock.onValueChanged.RemoveAllListeners();
            mSceneFollow.onValueChanged.RemoveAllListeners();

            mParticleSlider.onValueChanged.RemoveAllListeners();

            if (null != mDisabelBattleUI)
            {
                mDisabelBattleUI.onValueChanged.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Guard that makes repeated Dispose calls return without doing anything.
        /// </summary>
        private bool mDisposed = false;
        public override void Dispose()
        {
            if (mDisposed)
                return;
            else
                mDisposed = true;

            // After the base clean-up and listener removal, each control field is replaced by what
            // TryDispose returns. The dropdowns, which may be null on non-Steam builds, get an
            // explicit Dispose first.
            base.Dispose();
            this.RemoveEvents();

            this.mSwitchTeam = mSwitchTeam.TryDispose();
            this.mSwitchIntegrateTeam = mSwitchIntegrateTeam.TryDispose();
            this.mSwitchReserve = mSwitchReserve.TryDispose();
            this.mPanelView = null;
            this.mSceneLock = mSceneLock.TryDispose();
            this.mSceneFollow = mSceneFollow.TryDispose();
            this.mParticleSlider = mParticleSlider.TryDispose();
            if (null != mLansDropdown)
            {
                mLansDropdown.Dispose();
                mLansDropdown = mLansDropdown.TryDispose();
            }

            if (null != mScreenSelected)
            {
                mScreenSelected.Dispose();
                mScreenSelected = mScreenSelected.TryDispose();
            }

            if (null != mResolutionSelected)
            {
                mResolutionSelected.Dispose();
                mResolutionSelected = mResolutionSelected.TryDispose();
            }
        }

        /// <summary>
        /// 语言列表
        /// </summary>
        private void CreateLanguage()
        {
            // Builds one option per entry of MultiLansMgr.Ins.All, in the same order, each
            // labelled by its TextId, so option i stands for entry i. The selected index comes
            // from MultiLansMgr.Ins.Index of the current language, and CreateLanguageEvent
            // converts an index back with MultiLansMgr.Ins.Value.
            mLansDropdown.ClearOptions();
            List<X_Language.Data.Values> option = MultiLansMgr.Ins.All;
            List<UGUIDropDown.OptionDataExtern> optionDataList = new List<UGUIDropDown.OptionDataExtern>();
            for (int i = 0, max = option.Count; i < max; i++)
            {
                UGUIDropDown.OptionDataExtern optionData = new UGUIDropDown.OptionDataExtern();
                optionData.itemLabelid = option[i].TextId;
                optionDataList.Add(optionData);
            }

            mLansDropdown.AddOptions(optionDataList);
            mLansDropdown.Create();
            mLansTitle.SetTextByUpperChar(2067);
            mLansText.SetTextById(2068);

            mLansDropdown.Value = MultiLansMgr.Ins.Index(MultiLansMgr.Ins.Language);
        }

        /// <summary>
        /// 窗口化和分辨率列表,注意分辨率具有唯一性
        /// </summary>
        private void CreateScreenAndResolution()
        {
            // Returns early on non-Steam builds, matching the guard in initForSteam.
            if (!SystemSetModel.IsSteam)
            {
                return;
            }
            mResolutionSelected.ClearOptions();
            List<UGUIDropDown.OptionDataExtern> optionData = new List<UGUIDropDown.OptionDataExtern>();

            //创建分辨率列表
            List<Resolution> list = new List<Resolution>();
            list = ScreenResolutionMgr.Ins.ResolutionList;
            // The last resolution in the list is marked as recommended; with five entries that is
            // index 4.
            mResolutionSelected.mRecommendnum = ScreenResolutionMgr.Ins.ResolutionList.Count - 1;
            for (int i = 0, max = list.Count; i < max; i++)
            {
                UGUIDropDown.OptionDataExtern option = new UGUIDropDown.OptionDataExtern();
                // Labels are width and height joined by '*', for example 1920*1080.
                option.itemLabeltext = string.Format("{0}*{1}", list[i].width, list[i].height);
                optionData.Add(option);
            }

            mResolutionSelected.AddOptions(optionData);
            mResolutionSelected.Create();
            // The dropdown index and ScreenResolutionMgr.Ins.Resolution are treated as the same
            // position in ResolutionList.
            mResolutionSelected.Value = ScreenResolutionMgr.Ins.Resolution;

            //创建窗口化选项
            mScreenSelected.ClearOptions();
            optionData.Clear();
            // Two screen-mode options, labelled with text ids 314 and 315; the FullScreen value is
            // used directly as the option index.
            int idOffset = 314;
            for (int i = 0; i < 2; i++)
            {
                UGUIDropDown.OptionDataExtern option = new UGUIDropDown.OptionDataExtern();
                option.itemLabelid = idOffset;
                optionData.Add(option);
                idOffset++;
            }

            mScreenSelected.AddOptions(optionData);
            mScreenSelected.Create();
            mScreenSelected.Value = ScreenResolutionMgr.Ins.FullScreen;
        }

        /// <summary>
        /// 往UGUIDropDown里面添加代理
        /// </summary>
        private void CreateScreenAndResolutionEvent()
        {
            // Each selection stores the chosen index in ScreenResolutionMgr and then applies
            // screen mode and resolution together.
            mScreenSelected.SelectItemCallBack =  (int index) =>
            {
                ScreenResolutionMgr.Ins.FullScreen = index;
                ScreenResolutionMgr.Ins.setScreenAndResolution();/*无法知道是否修改过，发生事件了还是有修改吧*/
            };

            mResolutionSelected.SelectItemCallBack =  (int index) =>
            {
                ScreenResolutionMgr.Ins.Resolution = index;
                ScreenResolutionMgr.Ins.setScreenAndResolution();/*无法知道是否修改过，发生事件了还是有修改吧*/
            };
        }

        /// <summary>
        /// 往UGUIDropDown里面添加代理
        /// </summary>
        private void CreateLanguageEvent()
        {
            // Switches the language to the entry at the chosen index, then dispatches
            // LANGUAGE_CHANGED on PanelEvents.notifier for any registered listeners.
            mLansDropdown.SelectItemCallBack = (int index) =>
            {
               
                MultiLansMgr.Ins.Language = MultiLansMgr.Ins.Value(index);
                PanelEvents.notifier.DispatchCmd("LANGUAGE_CHANGED");
            };
        }
    }
}
