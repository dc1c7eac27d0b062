/// <summary>
/// Selects object kinds; All (3) equals U3dObj | NetObj (1 | 2).
/// </summary>
public enum ObjAmbig
{
    None = 0,
    U3dObj = 1,
    NetObj = 2,
    All = 3,
}
