namespace JalneBex.UnifiedConnectorModel.UI
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;

    /// <summary>
    /// This is a general purpose utility class for managing windows, aimend at application developers
    /// </summary>
    public class WindowHelper
    {
        /// <summary>
        /// Passing this index makes GetWindowLong and SetWindowLong work on the window style word
        /// instead of extra window memory.
        /// </summary>
        private const int GWL_STYLE = -16; // Index to window styles

        /// <summary>Retrieves information about the specified window. The function also retrieves the 32-bit (DWORD) value at a specified offset into the extra window memory.</summary>
        /// <param name="hWnd">A handle to the window.</param>
        /// <param name="nIndex">The zero-based offset to the value to be retrieved. Valid values are in the range zero through the number of bytes of extra window memory, minus four; for example, if you specified 12 or more bytes of extra memory, a value of 8 would be an index to the third 32-bit integer. To retrieve any other value, specify one of the following values.</param>
        [DllImport("user32.dll")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>Changes an attribute of the specified window. The function also sets the 32-bit (long) value at the specified offset into the extra window memory.</summary>
        /// <param name="hWnd">A handle to the window and, indirectly, the class to which the window belongs.</param>
        /// <param name="nIndex">The zero-based offset to the value to be set.</param>
        /// <param name="dwNewLong">The replacement value.</param>
        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>Operates on a specified window style by removing and/or adding the specified styles.</summary>
        /// <param name="handle">The handle of the window whose style you want to modify.</param>
        /// <param name="remove">The styles you want to remove.</param>
        /// <param name="add">The styles you want to add.</param>
        /// <returns>
        ///   <c>true</c> if the window's style is changed; otherwise <c>false</c>.
        /// </returns>
        /// <remarks>
        /// When both <paramref name="remove"/> and <paramref name="add"/> are applicable to a given style
        /// <paramref name="remove"/> has a higher precedence, i.e. given a style that is both removed and added
        /// the style ends up removed.
        /// </remarks>
        public static bool ModifyStyle(IntPtr handle, int remove, int add)
        {
            var oldStyles = GetWindowLong(handle, GWL_STYLE);
            // Bits in remove are cleared before add is OR-ed in, so a bit named in both ends up
            // set; for example old 0x0F, remove 0x03, add 0x01 gives 0x0D.
            var newStyles = (oldStyles & ~remove) | add;

            // Skipping the write when nothing changes lets callers use the return value to tell
            // whether the style was altered.
            if (oldStyles == newStyles)
                return false;

            // The result of SetWindowLong is not checked, so true means a change was requested,
            // not confirmed.
            SetWindowLong(handle, GWL_STYLE, newStyles);

            return true;
        }

        public static Window LastOpenedPage
        {
            get
            {
                // This needs a running WPF Application on its dispatcher thread, because
                // Application.Current and its Windows collection are read here.
                return LastOpenedWindow(Application.Current.Windows.Cast<Window>(), Application.Current.MainWindow);
            }
        }
        
        /// <summary>
        /// This picks the first window that has an owner and owns no windows, in the order the
        /// sequence gives them. It falls back to root when no window qualifies, including when the
        /// sequence is empty.
        /// </summary>
        public static Window LastOpenedWindow(System.Collections.Generic.IEnumerable<Window> windows, Window root)
        {
            
            // A window without an owner is never chosen, so a root window on its own is reached
            // only through the fallback.
            var lastOpenedWindow =  windows.Cast<Window>().Where(w => w.Owner != null && w.OwnedWindows.Count == 0).FirstOrDefault();

            return lastOpenedWindow ?? root;
        }
    }
}
