/*
 * Shows a new Form1 and checks that it is visible and borderless, and that its icon, background,
 * description text, store button backgrounds, link and title-bar pictures and folder button
 * caption are all present.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DaldaDor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsWithItsResources()
        {
            Ui.Run(ui =>
            {
                // The link list address points at a port where nothing listens, since only what
                // the form shows without links is checked.
                Form1 form = ui.ShowForm("http://127.0.0.1:" + LinkList.FreePort() + "/links.txt");
                Assert.True(form.Visible);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.NotNull(form.Icon);
                Assert.NotNull(form.BackgroundImage);
                Assert.NotEmpty(Ui.Get<Label>(form, "oyunaçıklaması").Text);
                foreach (string button in new[] { "steamButton", "epicButton", "gamepassButton" })
                    Assert.NotNull(Ui.Get<Button>(form, button).BackgroundImage);
                foreach (string icon in new[] { "discordlogo", "youtubelogo", "sitelogo", "kapatmabutonresmi", "altaalmabutonresmi" })
                    Assert.NotNull(Ui.Get<PictureBox>(form, icon).Image);
                Assert.Equal("Dosya Seç", Ui.Get<Button>(form, "dosyaseç").Text);
            });
        }
    }
}
