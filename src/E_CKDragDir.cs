public enum E_CKDragDir
{
    /// <summary>
    /// Explicit 0 and 1 for the drag axis.
    /// </summary>
    Horizontal = 0,     //横向拖动
    Vertical = 1,       //纵向拖动
}
