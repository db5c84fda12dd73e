/*
 * Tray balloon icon flags: one value from 0 to 3, optionally OR-ed with NIIF_NOSOUND (0x10).
 */
using System;
using System.Security.Permissions;
using System.Resources;
using System.Windows.Forms;

namespace vbAccelerator.Components.Shell
{
    [Flags]
    public enum NotifyIconBalloonIconFlags : int
    {
        NIIF_NONE = 0x00000000,
        NIIF_INFO = 0x00000001,
        NIIF_WARNING = 0x00000002,
        NIIF_ERROR = 0x00000003,
        NIIF_NOSOUND = 0x00000010,
    }
}
