using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace xAnime.Tests
{
    public class LanguageTests : Helpers
    {
        [Fact]
        public void FrenchUiCultureGivesFrenchTextsAndMessages()
        {
            CultureInfo previous = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            try
            {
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
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }
    }
}
