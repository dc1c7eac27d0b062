using System.Collections.Generic;

namespace FastBuf
{
    /// <summary>
    /// The boxes of one building.
    /// </summary>
    public class VBuildingConfigDataList : List<VBuildingConfigData>
    {
    }
}
