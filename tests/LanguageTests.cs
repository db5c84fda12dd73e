/*
 * Checks that a language chosen in one window outlives it. fr-FR is picked and the window closed,
 * then the thread cultures are reset to en-US, yet a new window still shows French texts, and so
 * do the xAnimeStrings resources. The finally block restores en-US so later tests run in English.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace xAnime.Tests
{
    public class LanguageTests : Helpers
    {
        [Fact]
        public void FrenchChosenInOptionsIsUsedByTheNextWindow()
        {
            CultureInfo english = new CultureInfo("en-US");
            try
            {
                Main first = new Main();
                first.Show();
                Get<ComboBox>(first, "comboBoxLanguage").SelectedItem = "fr-FR";
                first.Close();
                // Resetting here shows that the French texts come from the saved choice, not from
                // the thread's culture.
                Thread.CurrentThread.CurrentCulture = english;
                Thread.CurrentThread.CurrentUICulture = english;

                using (Main main = new Main())
                {
                    Assert.Equal("Fichiers", Get<TabPage>(main, "tabPage1").Text);
                    Assert.Equal("Démarrer", Get<Button>(main, "buttonStart").Text);
                    Assert.Equal("Page d'accueil", Get<ListView>(main, "listView1").Items[0].Text);
                    Assert.Equal("Basse", Get<ComboBox>(main, "cboVQuality").Text);
                }
                Assert.Equal("La liste des fichiers est vide.", xAnimeStrings.FileListEmpty);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = english;
                Thread.CurrentThread.CurrentUICulture = english;
            }
        }
    }
}
