using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The callbacks waiting on WWW downloads; TableManager drops them before a table load pass.
    /// </summary>
    public class WWWAsyncProcess
    {
        public List<Action<WWW>> WWWCallbacks = new List<Action<WWW>>();
    }
}
