/*
 * Shows the local player's business card and switches it between a read-only show state and an
 * edit state. mCurState holds the state: the edit button toggles between the two states, and the
 * hide button, when pressed in the edit state, returns to the show state. Each switch updates both
 * button labels, shows or hides the editor and sets whether the signature field takes input. Init
 * finds the child components, fills the dropdown options, sets the labels and wires the two
 * buttons. OnShow resets to the show state and fills level, rank level, gender sprite and name
 * from DataManager's RoleInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// The constructor takes the card's root object and runs Init at once, so the view is usable as
    /// soon as it is built.
    /// </summary>
    public class PanelFriendsBusinessCard : BasePanelSubPageView
    {
        //当前状态 
        private int mCurState;//当前的状态  0代表ShowInfo 1代表EditInfo

        //控制按钮组件
        private GameObject mBtnEdit;                    //编辑按钮
        private GameObject mBtnHide;                    //隐藏玩家信息Obj
        private Text mBtnEditText;                      //编辑按钮文字
        private Text mBtnHideText;                      //隐藏玩家信息按钮文字

        //编辑面板组件
        private GameObject mEditPanelObj;               //编辑面板Obj
        private Dropdown mDropPlayerType;               //玩家类型组件
        private Dropdown mDropSpecialty1;               //第一项专精
        private Dropdown mDropSpecialty2;               //第二项专精
        private Dropdown mDropProvince;                 //所在省
        private Dropdown mDropCity;                     //所在城市
        private Dropdown mDropOnLineDay;                //上线时间段
        private Dropdown mDropOnLinePeriod;             //上线时间段
        private GameObject mBtnAutoGetAddress;          //自动获取地址
        /// <summary>
        /// Editable only in the edit state: EditData turns interactable on, and every path back to
        /// the show state turns it off.
        /// </summary>
        private InputField mInputQ;                     //个性签名


        //玩家数据
        private Image mPlayerIcon;                      //玩家头像
        private Image mSex;                             //性别
        private Image mSpecialtyIcon1;                  //第一项特长组件
        private Image mSpecialtyIcon2;                  //第二项特长组件
        private Text mLeve;                             //等级
        private Text mDuangwei;                         //段位
        private Text mPlayerName;                       //玩家名称
        private Text mPlayerType;                       //玩家类型
        private Text mPlayerSpecialty1;                 //第一项专精
        private Text mPlayerSpecialty2;                 //第二项专精
        private Text mAddress;                          //地区
        private Text mOnlinePeriod;                     //上线时间段



        /// <summary>
        /// Lets Dispose run only once.
        /// </summary>
        private bool mDisposed;

        //子界面类型
        private class CurState
        {
            public const int ShowInfo = 0;//好友列表界面
            public const int EditInfo = 1;//设置数据界面
        }

        //-----------------------------view_functions-------------------------------
        /// <summary>
        /// 使用平台方需求的面板用此构造函数
        /// </summary>
        public PanelFriendsBusinessCard(GameObject tran)
        {
            // RootObj must be set before Init, because every lookup in Init is relative to it.
            RootObj = tran;
            Init();
        }
        public override void Dispose()
        {
            // A repeat call returns here. On the first call base.Dispose runs before the fields
            // are released.
            if (mDisposed)
                return;
            mDisposed = true;

            base.Dispose();
            mBtnEdit = mBtnEdit.TryDispose();                                                       //编辑按钮
            mBtnHide = mBtnHide.TryDispose();                                                       //隐藏玩家信息Obj
            mBtnEditText = mBtnEditText.TryDispose();                                               //编辑按钮文字
            mBtnHideText = mBtnHideText.TryDispose();                                               //隐藏玩家信息按钮文字

            //编辑面板组件
            mEditPanelObj = mEditPanelObj.TryDispose();                                             //编辑面板Obj
            mDropPlayerType = mDropPlayerType.TryDispose();                                         //玩家类型组件
            mDropSpecialty1 = mDropSpecialty1.TryDispose();                                         //第一项专精
            mDropSpecialty2 = mDropSpecialty2.TryDispose();                                         //第二项专精
            mDropProvince = mDropProvince.TryDispose();                                             //所在省
            mDropCity = mDropCity.TryDispose();                                                     //所在城市
            mDropOnLineDay = mDropOnLineDay.TryDispose();                                           //上线时间段
            mDropOnLinePeriod = mDropOnLinePeriod.TryDispose();                                     //上线时间段
            mBtnAutoGetAddress = mBtnAutoGetAddress.TryDispose();                                   //自动获取地址
            mInputQ = mInputQ.TryDispose();                                                         //个性签名

            //玩家数据
            mPlayerIcon = mPlayerIcon.TryDispose();                                                 //玩家头像
            mSex = mSex.TryDispose();                                                               //性别
            mSpecialtyIcon1 = mSpecialtyIcon1.TryDispose();                                         //第一项特长组件
            mSpecialtyIcon2 = mSpecialtyIcon2.TryDispose();                                         //第二项特长组件
            mLeve = mLeve.TryDispose();                                                             //等级
            mDuangwei = mDuangwei.TryDispose();                                                     //段位
            mPlayerName = mPlayerName.TryDispose();                                                 //玩家名称
            mPlayerType = mPlayerType.TryDispose();                                                 //玩家类型
            mPlayerSpecialty1 = mPlayerSpecialty1.TryDispose();                                     //第一项专精
            mPlayerSpecialty2 = mPlayerSpecialty2.TryDispose();                                     //第二项专精
            mAddress = mAddress.TryDispose();                                                       //地区
            mOnlinePeriod = mOnlinePeriod.TryDispose();
        }

        /// <summary>
        /// Looks up all components by paths under RootObj, then fills the dropdowns, sets the
        /// labels and wires the events. Those last three steps need the lookups done first.
        /// </summary>
        public override void Init()
        {
            //玩家数据
            mPlayerIcon = RootObj.GetChildUIScript<Image>("LeftBg/PlayerIcon");                     //玩家头像
            mSex = RootObj.GetChildUIScript<Image>("LeftBg/Sex");                                   //性别
            mSpecialtyIcon1 = RootObj.GetChildUIScript<Image>("LeftBg/IconCareer1");                //第一项特长组件
            mSpecialtyIcon2 = RootObj.GetChildUIScript<Image>("LeftBg/IconCareer1");                //第二项特长组件
            mLeve = RootObj.GetChildUIScript<Text>("LeftBg/Level");                                 //等级
            mDuangwei = RootObj.GetChildUIScript<Text>("LeftBg/Segment");                           //段位
            mPlayerName = RootObj.GetChildUIScript<Text>("LeftBg/Name");                            //玩家名称
            mPlayerType = RootObj.GetChildUIScript<Text>("LeftBg/PlayerType");                      //玩家类型
            mPlayerSpecialty1 = RootObj.GetChildUIScript<Text>("LeftBg/IconCareer1");               //第一项专精
            mPlayerSpecialty2 = RootObj.GetChildUIScript<Text>("LeftBg/IconCareer2");               //第二项专精
            mAddress = RootObj.GetChildUIScript<Text>("LeftBg/Address");                            //地区
            mOnlinePeriod = RootObj.GetChildUIScript<Text>("LeftBg/OnLine");                        //上线时间段

            //控制按钮组件
            mBtnEdit = RootObj.FindChildObj("BtnModify");                                           //编辑按钮
            mBtnHide = RootObj.FindChildObj("BtnHide");                                             //隐藏玩家信息Obj
            mBtnEditText = RootObj.GetChildUIScript<Text>("BtnModify/Text");                        //编辑按钮文字
            mBtnHideText = RootObj.GetChildUIScript<Text>("BtnHide/Text");                          //隐藏玩家信息按钮文字

            //编辑面板组件
            mEditPanelObj = RootObj.FindChildObj("LeftBg/Editor");                                  //编辑面板Obj
            mDropPlayerType = RootObj.GetChildUIScript<Dropdown>("LeftBg/Editor/PlayerType");       //玩家类型组件
            mDropSpecialty1 = RootObj.GetChildUIScript<Dropdown>("LeftBg/Editor/Career1");          //第一项专精
            mDropSpecialty2 = RootObj.GetChildUIScript<Dropdown>("LeftBg/Editor/Career2");          //第二项专精
            mDropProvince = RootObj.GetChildUIScript<Dropdown>("LeftBg/Editor/Address1");           //所在省
            mDropCity = RootObj.GetChildUIScript<Dropdown>("LeftBg/Editor/Address2");               //所在城市
            mDropOnLineDay = RootObj.GetChildUIScript<Dropdown>("LeftBg/Editor/OnLineDay");         //上线时间段
            mDropOnLinePeriod = RootObj.GetChildUIScript<Dropdown>("LeftBg/Editor/OnLinePeriod");   //上线时间段
            mBtnAutoGetAddress = RootObj.FindChildObj("LeftBg/Editor/GetAddress");                  //自动获取地址
            mInputQ = RootObj.GetChildUIScript<InputField>("LeftBg/Signature");                     //个性签名
            SetChoicesItems();
            InitComponentText();
            InitEvent();
        }

        private void InitComponentText()
        {
            // Text ids 382 and 383 are the show-state labels; ResetData and both cancel paths set
            // them back to the same ids.
            mBtnEditText.SetTextById(382);
            mBtnHideText.SetTextById(383);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnEdit).onPointerClick += EditData;
            UGUIClickHandler.Get(mBtnHide).onPointerClick += HideCard;
        }

        /// <summary>
        /// Toggles the state. From the show state it switches to edit: labels 58 and 57, editor
        /// visible, signature editable. From the edit state it undoes all four changes.
        /// </summary>
        private bool EditData(GameObject obj, PointerEventData data)
        {
            if (mCurState == CurState.ShowInfo)//进入编辑状态
            {
                mCurState = CurState.EditInfo;
                mBtnEditText.SetTextById(58);
                mBtnHideText.SetTextById(57);
                mEditPanelObj.SetActive2(true);
                mInputQ.interactable = true;
            }
            else//取消编辑
            {
                // Restores exactly what ResetData sets, so cancelling and reopening the page leave
                // the card in the same state.
                mCurState = CurState.ShowInfo;
                mBtnEditText.SetTextById(382);
                mBtnHideText.SetTextById(383);
                mEditPanelObj.SetActive2(false);
                mInputQ.interactable = false;
            }
            return true;
        }

        /// <summary>
        /// Works only in the edit state. There, pressing the hide button acts as a cancel, in the
        /// same way as the second branch of EditData.
        /// </summary>
        private bool HideCard(GameObject obj, PointerEventData data)
        {
            if (mCurState == CurState.ShowInfo)//隐藏自己的名片
            {

            }
            else//取消操作
            {
                // Returns to the show state with labels 382 and 383, hides the editor and makes
                // the signature field read-only again.
                mCurState = CurState.ShowInfo;
                mBtnEditText.SetTextById(382);
                mBtnHideText.SetTextById(383);
                mEditPanelObj.SetActive2(false);
                mInputQ.interactable = false;
            }
            return true;
        }

        public override void OnShow()
        {
            // ResetData runs after base.OnShow, so each showing starts in the show state whatever
            // state the card was left in.
            base.OnShow();
            ResetData();             //重置当前状态         
            mEditPanelObj.SetActive2(false);
            mInputQ.interactable = false;
            // The player data is read again on each show, so the card reflects RoleInfo at the
            // time it opens.
            SetPlayerData();
        }

        private void SetPlayerData()
        {
            // Reads the current role from DataManager. Level and rank level are shown as plain
            // numbers through ToString, and the gender value is cast to int to choose the sprite.
            PbRoleInfo roleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
            mLeve.SetText(roleInfo.basic_info.level.ToString());
            mDuangwei.SetText(roleInfo.rank_info.level.ToString());
            mSex.sprite = UIGlobalFunction.Instance.GetSpriteByGender((int)roleInfo.desc_info.gender);
            // The name goes through GetEffectiveStr together with its Text component before it is
            // shown.
            mPlayerName.SetText(UIGlobalFunction.Instance.GetEffectiveStr(mPlayerName, roleInfo.desc_info.name));
        }

        /// <summary>
        /// One string list is refilled for each dropdown. Dropdown.AddOptions(List&lt;string&gt;)
        /// builds its own option entries from the strings, so clearing the list afterwards leaves
        /// the dropdown's options unchanged.
        /// </summary>
        private void SetChoicesItems()
        {
            List<string> choicesContent = new List<string>();
            choicesContent.Add(ExtensionMethods.GetStringById(362));
            choicesContent.Add(ExtensionMethods.GetStringById(363));
            choicesContent.Add(ExtensionMethods.GetStringById(364));
            choicesContent.Add(ExtensionMethods.GetStringById(365));
            // ClearOptions runs before AddOptions, so calling this again replaces the four
            // player-type choices instead of appending more.
            mDropPlayerType.ClearOptions();
            mDropPlayerType.AddOptions(choicesContent);
            // Setting value to 0 selects the first option, text id 362.
            mDropPlayerType.value = 0;
            
            choicesContent.Clear();
            choicesContent.Add(ExtensionMethods.GetStringById(104));
            choicesContent.Add(ExtensionMethods.GetStringById(105));
            choicesContent.Add(ExtensionMethods.GetStringById(106));
            choicesContent.Add(ExtensionMethods.GetStringById(107));
            mDropSpecialty1.ClearOptions();
            // Both specialty dropdowns get the same four choices, text ids 104 to 107, and both
            // start on the first.
            mDropSpecialty2.ClearOptions();
            mDropSpecialty1.AddOptions(choicesContent);
            mDropSpecialty2.AddOptions(choicesContent);
            mDropSpecialty1.value = 0;
            mDropSpecialty2.value = 0;

            choicesContent.Clear();
            choicesContent.Add(ExtensionMethods.GetStringById(104));
            choicesContent.Add(ExtensionMethods.GetStringById(105));
            choicesContent.Add(ExtensionMethods.GetStringById(106));
            choicesContent.Add(ExtensionMethods.GetStringById(107));
        }


        public override void OnHide()
        {
            base.OnHide();
        }

        /// <summary>
        /// Removes the click handlers from the edit and hide buttons that InitEvent added.
        /// </summary>
        public override void OnDestroy()
        {
             UGUIClickHandler.Get(mBtnEdit).RemoveAllHandler(true);
             UGUIClickHandler.Get(mBtnHide).RemoveAllHandler(true);
        }

        public override void UpdateRedPointer()
        {

        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Called from OnShow; it sets the same state, labels, editor visibility and signature lock
        /// as the cancel branch of EditData.
        /// </summary>
        private void ResetData()//重置界面显示
        {
            mCurState = CurState.ShowInfo;
            mBtnEditText.SetTextById(382);
            mBtnHideText.SetTextById(383);
            mEditPanelObj.SetActive2(false);
            mInputQ.interactable = false;
            
        }

    }
}
