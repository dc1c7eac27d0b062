namespace DRALEBEX
{
    /// <summary>
    /// A line drawer that DrawLineManager hands out; BezierPath takes one the first time it needs
    /// to draw its camera paths.
    /// </summary>
    public class LineTool
    {
    }
}
