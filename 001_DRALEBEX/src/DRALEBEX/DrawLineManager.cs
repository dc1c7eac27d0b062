using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Hands out the line drawers of the scene and keeps each one it made.
    /// </summary>
    public class DrawLineManager : SimpleSingleton<DrawLineManager>
    {
        private List<LineTool> mTools = new List<LineTool>();

        public LineTool GetLineTool()
        {
            LineTool tool = new LineTool();
            mTools.Add(tool);
            return tool;
        }
    }
}
