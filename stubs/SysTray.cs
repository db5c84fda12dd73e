// Stand-in for vbAccelerator's SysTray component (a tray icon tied to a form's window), which
// can't be had here. It hands on to System.Windows.Forms.NotifyIcon and has only the members
// that Main calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace vbAccelerator.Components.Shell
{
    public class SysTray
    {
        private NotifyIcon notifyIcon = new NotifyIcon();
        private ImageList iconImageList;
        private int iconIndex = -1;

        public event EventHandler Click;

        public SysTray(Form owner)
        {
            notifyIcon.Text = owner.Text;
            notifyIcon.Click += delegate(object sender, EventArgs e)
            {
                if (Click != null) Click(this, e);
            };
        }

        public ImageList IconImageList
        {
            get { return iconImageList; }
            set { iconImageList = value; ShowIcon(); }
        }

        public int IconIndex
        {
            get { return iconIndex; }
            set { iconIndex = value; ShowIcon(); }
        }

        public bool ShowInSysTray
        {
            get { return notifyIcon.Visible; }
            set { notifyIcon.Visible = value; }
        }

        public void ShowBalloonTip(string text, NotifyIconBalloonIconFlags flags, string title)
        {
            ToolTipIcon icon = ToolTipIcon.None;
            switch ((NotifyIconBalloonIconFlags)((int)flags & 0x0F))
            {
                case NotifyIconBalloonIconFlags.NIIF_INFO: icon = ToolTipIcon.Info; break;
                case NotifyIconBalloonIconFlags.NIIF_WARNING: icon = ToolTipIcon.Warning; break;
                case NotifyIconBalloonIconFlags.NIIF_ERROR: icon = ToolTipIcon.Error; break;
            }
            notifyIcon.ShowBalloonTip(5000, title, text, icon);
        }

        /// <summary>
        /// NotifyIcon keeps a window of its own, so the form's messages stay with the form.
        /// </summary>
        public void AssignHandle(IntPtr handle)
        {
        }

        private void ShowIcon()
        {
            if (iconImageList != null && iconIndex >= 0 && iconIndex < iconImageList.Images.Count)
            {
                notifyIcon.Icon = Icon.FromHandle(((Bitmap)iconImageList.Images[iconIndex]).GetHicon());
            }
        }
    }
}
