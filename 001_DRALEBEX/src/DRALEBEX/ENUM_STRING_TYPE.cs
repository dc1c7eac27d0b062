using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Implicit values 0 to 5 follow the declaration order.
    /// </summary>
    public enum ENUM_STRING_TYPE
    {
        eStr_PhoneNumber,   //电话
        eStr_URL,           //域名
        eStr_EMail,			//Email
        eStr_PassWord,		//密码
        eStr_VerifyCode,    //验证码
        eStr_Chinese,       //纯中文
    }
}
