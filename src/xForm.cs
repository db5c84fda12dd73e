using System.Windows.Forms;

namespace xAnime
{
    /// <summary>
    /// Base form of the main window: RestoreMe brings it back from the tray.
    /// </summary>
    public class xForm : Form
    {
        public void RestoreMe()
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }
    }
}
