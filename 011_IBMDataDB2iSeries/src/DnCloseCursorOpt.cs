/*
 * Options for closing cursors: all of them, only the current one, or unspecified.
 */
namespace IBM.Data.DB2.iSeries
{
    internal enum DnCloseCursorOpt
    {
        DnCloseCursorUnspecified = 0,
        DnCloseAllCursors = 1,
        DnCloseCurrentCursor = 2
    }
}
