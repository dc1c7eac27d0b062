/*
 * Text-input popup with a character limit, used for plain input and for two speaker modes.
 * ShowInputPanel packs the title, callback and input type into an argument array in that order,
 * and OnShow reads them back by index, so the two must stay in step. Every typed character passes
 * through OnTextInput, which rejects input that would go over the chat character limit, and
 * OnMsgChange redraws the remaining count. Send passes the text to the stored callback and closes
 * the panel only when it returns true; OnHide clears the text, title and callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    public class PanelInput : BasePanel
    {
        /// <summary>
        /// Created lazily by Ins(); ShowInputPanel is an instance method, so callers reach it
        /// through this instance.
        /// </summary>
        private static PanelInput mIns = null;
        private Text mTextTitle = null;        //标题
        private GameObject mTopRightFramIcon = null;//右上角喇叭框
        private InputField mTextMsg = null;    //输入框
        private Text mTextTips = null;         //文本提示
        private Text mTextSpeakerCount = null;
        private Text mTextWorldCount = null;   //世界聊天次数
        private GameObject mBigSpeakerTitile = null;
        private GameObject mSmallSpeakerTitile = null;

        private GameObject mBtnClose = null;    //关闭按钮
        private GameObject mBtnSend = null;     //发送按钮
        private Text mBtnSendText = null;		  //发送按钮的文本
        /// <summary>
        /// Set in OnShow from the arguments and cleared in OnHide; its return value decides whether
        /// Send closes the panel.
        /// </summary>
        private Func<string, bool> mCallBack = null;

        private int MaxCount = 0;

        //输入类型
        public enum EInputType
        {
            E_INPUT_TYPE_DEFAULT = 0,//用于常规的输入框,不需要游戏币购买的
            E_INPUT_TYPE_SMALL_SPEAKER = 1,//小喇叭
            E_INPUT_TYPE_BIG_SPEAKER = 2,  //大喇叭
        }

        public PanelInput()
        {
            panelType = EPanelType.Content;

            //注意这个路径
            SetPanelPrefabPath(UIPanelPrefabPathConfig.INPUT_PANEL);
        }

        /// <summary>
        /// The child paths must match the prefab at INPUT_PANEL; InitEvent attaches its handlers to
        /// the objects found here.
        /// </summary>
        public override void Init()
        {
            mTopRightFramIcon = FindChildObj("ImageBg/RightFram");
            mTextTitle = FindChildObj("ImageBg/root/TextTitle").GetComponent<Text>();
            mTextMsg = FindChildObj("ImageBg/InputField").GetComponent<InputField>();
            mTextTips = FindChildObj("ImageBg/InputField/Placeholder").GetComponent<Text>();
            mTextSpeakerCount = FindChildObj("ImageBg/TextSpeakerCount").GetComponent<Text>();
            mTextWorldCount = FindChildObj("ImageBg/ImgWorldCount").GetComponent<Text>();
            mBtnClose = FindChildObj("ImageBg/BtnClose");
            mBtnSend = FindChildObj("ImageBg/BtnSend");
            mBtnSendText = this.GetChildUIScript<Text>("ImageBg/BtnSend/Text");
            mBigSpeakerTitile = FindChildObj("ImageBg/ImgBigSpeaker");
            mSmallSpeakerTitile = FindChildObj("ImageBg/ImgSmallSpeaker");
            mBtnSendText.SetTextById(11010);

            MaxCount = UIGlobalFunction.Instance.GetMaxChatMsgCharCount();
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += OnCloseClick;
            UGUIClickHandler.Get(mBtnSend).onPointerClick += OnSendClick;

            mTextMsg.onValidateInput += OnTextInput;
            mTextMsg.onValueChanged.AddListener(OnMsgChange);

        }

        private void OnMsgChange(string msg)
        {
            // Remaining count is the limit minus the counted characters, clamped at 0: with a
            // limit of 50 and 12 counted, it shows 38.
            int count = UIGlobalFunction.Instance.GetCharCount(msg);
            int leftCount = UIGlobalFunction.Instance.GetMaxChatMsgCharCount() - count;
            leftCount = leftCount >= 0 ? leftCount : 0;
            mTextWorldCount.SetTextById(3009, leftCount.ToString());
        }


        private char OnTextInput(string msg, int charIndex, char addedChar)
        {
            // The count is taken on the text as it would look with the new character appended.
            // Over the limit, a tip shows the limit, the text is reset to msg, and returning '\0'
            // makes the InputField drop the character.
            string addMsg = msg + addedChar;

            int cCount = UIGlobalFunction.Instance.GetCharCount(addMsg);
            int max = UIGlobalFunction.Instance.GetMaxChatMsgCharCount();
            if (cCount > max)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(3008, max.ToString()));
                mTextMsg.text = msg;
                return '\0';
            }

            // With CNH selected, a typed space is replaced by U+00A0, a no-break space.
            if (addedChar.Equals(' ') && ExtensionMethods.sLan == ExtensionMethods.E_LAN.CNH)//中文输入空字符 会变成英文的字符造成不好的显示效果，这里替换一下
            {
                return (char)0xA0;
            }
            return addedChar;
        }

        private bool OnSendClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The callback returns true when the panel should close; on false the text stays so it
            // can be edited.
            bool bClose = mCallBack(mTextMsg.text);
            if (bClose)
            {
                UIPanelManager.HidePanelByTypeFromStack(this, true);
            }
            return true;
        }

        private bool OnCloseClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        public void ShowInputPanel(string title, Func<string, bool> callBack, EInputType type = EInputType.E_INPUT_TYPE_DEFAULT)
        {
            // The argument order is fixed as OnShow reads it: index 0 is the title, 1 the
            // callback, 2 the EInputType.
            object[] args = {
                               title,
                               callBack,
                               type
                       };
            UIPanelManager.ShowPanelByCanvas2("PanelInput", args);
        }

        private void RemoveEvent()
        {
            // The null checks let this run even when the input field was never assigned.
            if (mTextMsg != null)
            {
                if (mTextMsg.onValidateInput != null)
                {
                    mTextMsg.onValidateInput -= OnTextInput;
                }

                if (mTextMsg.onValueChanged != null)
                {
                    mTextMsg.onValueChanged.RemoveListener(OnMsgChange);
                }
            }

            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();

            UGUIClickHandler.Get(mBtnSend).RemoveAllHandler();
        }

        public override void OnBack()
        {
        }


        public override void OnDestroy()
        {
            RemoveEvent();
        }

        public override void OnHide()
        {
            // Resets the panel for its next use, including the counter back to the full limit.
            mTextTitle.text = string.Empty;
            mTextMsg.text = string.Empty;
            mCallBack = null;
            int max = UIGlobalFunction.Instance.GetMaxChatMsgCharCount();
            mTextWorldCount.SetTextById(3009, max.ToString()); ;
        }

        public override void OnShow()
        {
            // Both speaker titles start hidden. Only the one matching the input type is shown,
            // together with the backpack count of its item; the default type shows neither.
            mBigSpeakerTitile.SetActive(false);
            mSmallSpeakerTitile.SetActive(false);
            int count = 0;
            if ((EInputType)m_params[2] == EInputType.E_INPUT_TYPE_SMALL_SPEAKER)
            {
                mSmallSpeakerTitile.SetActive(true);
                count = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetBackPackItemCountById(6002);
                mTextSpeakerCount.SetTextById(3032, count.ToString());
            }
            else if ((EInputType)m_params[2] == EInputType.E_INPUT_TYPE_BIG_SPEAKER)
            {
                mBigSpeakerTitile.SetActive(true);
                count = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetBackPackItemCountById(6001);
                mTextSpeakerCount.SetTextById(3042, count.ToString());
            }
            mCallBack = (Func<string, bool>)m_params[1];
            mTextTitle.text = m_params[0].ToString();
            mTextTips.SetTextById(3003);
            int max = UIGlobalFunction.Instance.GetMaxChatMsgCharCount();
            mTextWorldCount.SetTextById(3009, max.ToString());


        }

        public override void Update()
        {
        }

        public static PanelInput Ins()
        {
            if (mIns == null)
            {
                mIns = new PanelInput();
            }
            return mIns;
        }
    }
}
