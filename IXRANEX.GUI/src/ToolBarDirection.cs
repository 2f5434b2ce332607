namespace IXRANEX.GUI
{
    /// <summary>
    /// The direction in which a tool bar lays out its items.
    /// </summary>
    public enum ToolBarDirection
    {
        Horizontal,
        Vertical
    }
}
