/*
 * Names the numeric Win32 window message codes, so a message number passed to a window procedure
 * can be compared by name rather than as a raw value.
 */
namespace Pack
{
    /// <summary>
    /// Win32 window messages (WM_*), as passed to a window procedure.
    /// </summary>
    internal enum WM
    {
        NULL = 0x0000,
        CREATE = 0x0001,
        DESTROY = 0x0002,
        MOVE = 0x0003,
        SIZE = 0x0005,
        ACTIVATE = 0x0006,
        SETFOCUS = 0x0007,
        KILLFOCUS = 0x0008,
        ENABLE = 0x000A,
        SETTEXT = 0x000C,
        GETTEXT = 0x000D,
        PAINT = 0x000F,
        CLOSE = 0x0010,
        QUIT = 0x0012,
        ERASEBKGND = 0x0014,
        SHOWWINDOW = 0x0018,
        ACTIVATEAPP = 0x001C,
        SETCURSOR = 0x0020,
        GETMINMAXINFO = 0x0024,
        WINDOWPOSCHANGING = 0x0046,
        WINDOWPOSCHANGED = 0x0047,
        COPYDATA = 0x004A,
        NCCALCSIZE = 0x0083,
        /// <summary>
        /// Asks which part of the window lies under the cursor; the answer decides whether the
        /// system drags, resizes or passes the click on.
        /// </summary>
        NCHITTEST = 0x0084,
        NCPAINT = 0x0085,
        NCACTIVATE = 0x0086,
        KEYDOWN = 0x0100,
        KEYUP = 0x0101,
        CHAR = 0x0102,
        SYSKEYDOWN = 0x0104,
        SYSKEYUP = 0x0105,
        SYSCOMMAND = 0x0112,
        TIMER = 0x0113,
        MOUSEMOVE = 0x0200,
        LBUTTONDOWN = 0x0201,
        LBUTTONUP = 0x0202,
        LBUTTONDBLCLK = 0x0203,
        RBUTTONDOWN = 0x0204,
        RBUTTONUP = 0x0205,
        MOUSEWHEEL = 0x020A,
        DEVICECHANGE = 0x0219,
        DWMCOMPOSITIONCHANGED = 0x031E,
        /// <summary>
        /// From here up to 0x7FFF the numbers are for a window class's own private messages.
        /// </summary>
        USER = 0x0400,
        /// <summary>
        /// From here up to 0xBFFF the numbers are for messages the application defines.
        /// </summary>
        APP = 0x8000
    }
}
