namespace SyriTor
{
    /// <summary>
    /// Where the mouse is on a borderless window's edge: a resize handle, the drag area, or (for
    /// the top border's control panel) its close button. The template designer keeps its own
    /// nested copy without MouseClose.
    /// </summary>
    public enum EnumMousePointPosition
    {
        MouseSizeNone,
        MouseSizeRight,
        MouseSizeLeft,
        MouseSizeBottom,
        MouseSizeTop,
        MouseSizeTopLeft,
        MouseSizeTopRight,
        MouseSizeBottomLeft,
        MouseSizeBottomRight,
        MouseDrag,
        MouseClose
    }
}
