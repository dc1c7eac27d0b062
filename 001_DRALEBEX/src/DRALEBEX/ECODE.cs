using proto;

namespace DRALEBEX
{
    /// <summary>
    /// Used by LoginMgr: the result codes it tests in ret, spelled as the server's result enums (RET) give them.
    /// </summary>
    public enum ECODE
    {
        ECODE_SUCCESS = (int)RET.Ret.SUCCESS,
        ECODE_ULTRAGUID_BINDED = (int)RET.AccountError.ERR_ACCOUNT_WHITELIST_ALREADY_BIND,
    }
}
