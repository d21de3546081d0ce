namespace TestAutomation.Controls.ListViews
{
    /// <summary>
    /// Enumeration of column resize techniques for list views.
    /// </summary>
    public enum ListViewColumnResizeMethod
    {
        /// <summary>
        /// Size columns either by a set width or by the width of the cell contents.
        /// </summary>
        ByColumnWidth = 0,
        ByColumnCellContent = 1
    }
}
