/*
 * Exercises Form1's link handling through the Ui harness. Private methods such as GetLinks and
 * IsWebLink are called by reflection, and click and hover handlers are reached by raising each
 * control's own On methods. Each test runs on the shared UI thread, with LinkList serving the
 * lines it chooses from 127.0.0.1. Assertions read the message boxes the harness records in
 * ui.Messages and the exceptions it records in ui.Errors, since no dialog is left open.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace DaldaDor.Tests
{
    public class LinkTests
    {
        /// <summary>
        /// GetLinks returns a Task&lt;string&gt;, and Await keeps pumping the message loop until it
        /// completes, because blocking on Result here would stop continuations posted back to this
        /// same UI thread from ever running.
        /// </summary>
        private static string GetLinks(Ui ui, Form1 form, string url, int line)
        {
            var task = (Task<string>)Ui.Call(form, "GetLinks", url, line);
            ui.Await(task);
            return task.Result;
        }

        [Fact]
        public void GetLinksReadsTheNumberedLine()
        {
            using (var links = new LinkList("sıfır", "bir", "iki"))
            {
                Ui.Run(ui =>
                {
                    var form = new Form1();
                    // Line numbers are zero-based: index 1 of the three served lines is the second
                    // one, and index 3 lies past the end, giving null without any message box.
                    Assert.Equal("bir", GetLinks(ui, form, links.Url, 1));
                    Assert.Null(GetLinks(ui, form, links.Url, 3));
                    Assert.Empty(ui.Messages);

                    // FreePort hands back a port that was just released, so nothing answers; the
                    // failure comes back as null plus a message box whose text is recorded once
                    // the harness timer closes it.
                    Assert.Null(GetLinks(ui, form, "http://127.0.0.1:" + LinkList.FreePort() + "/links.txt", 0));
                    ui.Pump(() => ui.Messages.Count == 1);
                    Assert.StartsWith("Link çekme hatası: ", ui.Messages[0]);
                });
            }
        }

        [Fact]
        public void IsWebLinkTakesOnlyHttpAndHttps()
        {
            // IsWebLink is static, hence the null owner; surrounding spaces and a trailing
            // carriage return are accepted, while ftp, file paths, bare names and null are
            // refused.
            Assert.True((bool)Ui.Call(null, "IsWebLink", "http://127.0.0.1:8765/?site"));
            Assert.True((bool)Ui.Call(null, "IsWebLink", "  https://127.0.0.1/discord \r"));
            Assert.False((bool)Ui.Call(null, "IsWebLink", "ftp://127.0.0.1/dosya"));
            Assert.False((bool)Ui.Call(null, "IsWebLink", "/tmp/FHUOR2.exe"));
            Assert.False((bool)Ui.Call(null, "IsWebLink", "sayfa.html"));
            Assert.False((bool)Ui.Call(null, "IsWebLink", new object[] { null }));
        }

        /// <summary>
        /// Only the control's own line is a web link, so Process.Start is reached only when the
        /// click reads that line. Under Mono it throws Win32Exception for a web address.
        /// </summary>
        [Theory]
        [InlineData("discordlogo", 0)]
        [InlineData("youtubelogo", 1)]
        [InlineData("sitelogo", 2)]
        [InlineData("sponsorPictureBox", 4)]
        public void IconOpensItsLineOfTheLinkList(string control, int line)
        {
            // Of eight lines only the control's own becomes an http address on the local server
            // and every other line is ftp, so a click that read the wrong line would not reach
            // Process.Start and Pump would time out after ten seconds.
            using (var links = new LinkList(Enumerable.Range(0, 8).Select(i => i == line ? "{root}sayfa" + i : "ftp://127.0.0.1/" + i).ToArray()))
            {
                Ui.Run(ui =>
                {
                    Form1 form = ui.ShowForm(links.Url);
                    Ui.Raise(Ui.Get<Control>(form, control), "OnClick");
                    ui.Pump(() => ui.Errors.Count > 0, 10);
                    // Single also checks that exactly one exception was recorded.
                    Assert.IsType<Win32Exception>(ui.Errors.Single());
                    Assert.Contains("System.Diagnostics.Process.Start", ui.Errors[0].StackTrace);
                });
            }
        }

        [Fact]
        public void LoadShowsLineThreeAsTheSponsorImage()
        {
            using (var links = new LinkList("yok", "yok", "yok", "{root}sponsor.png"))
            {
                Ui.Run(ui =>
                {
                    PictureBox sponsor = Ui.Get<PictureBox>(ui.ShowForm(links.Url), "sponsorPictureBox");
                    // The served PNG is 3 by 5 pixels, so reaching that size shows the image at
                    // index 3 was downloaded and displayed.
                    ui.Pump(() => sponsor.Image?.Size == new System.Drawing.Size(3, 5), 10);
                });
            }
        }

        [Fact]
        public void DosyaSeçPutsThePickedFolderInTheBox()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "oyun-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Ui.Run(ui =>
                {
                    Form1 form = ui.ShowForm("http://127.0.0.1:" + LinkList.FreePort() + "/links.txt");
                    // The harness timer passes each new modal form that is not a message box to
                    // OnDialog; here that is the folder picker, whose TreeView holds the
                    // FolderBrowserDialog in its parentDialog field.
                    ui.OnDialog = dialog =>
                    {
                        FolderBrowserDialog picker = Ui.Get<FolderBrowserDialog>(dialog.Controls.OfType<TreeView>().Single(), "parentDialog");
                        picker.SelectedPath = folder;
                        Ui.Get<Button>(picker, "okButton").PerformClick();
                    };
                    // PerformClick returns only after the modal picker closes, so the text box can
                    // be checked straight away.
                    Ui.Get<Button>(form, "dosyaseç").PerformClick();
                    Assert.Equal(folder, Ui.Get<TextBox>(form, "dosyakonumu").Text);
                });
            }
            finally
            {
                // The folder is never filled, so a non-recursive delete is enough.
                Directory.Delete(folder);
            }
        }

        [Fact]
        public void HoverGrowsIconsAndBordersButtons()
        {
            Ui.Run(ui =>
            {
                Form1 form = ui.ShowForm("http://127.0.0.1:" + LinkList.FreePort() + "/links.txt");
                Control Find(string name) => Ui.Get<Control>(form, name);

                Ui.Raise(Find("discordlogo"), "OnMouseEnter");
                Ui.Raise(Find("sitelogo"), "OnMouseEnter");
                Assert.Equal(50, Find("discordlogo").Width);
                Assert.Equal(50, Find("sitelogo").Width);
                // Entering altkaplama returns both enlarged icons to 48 without any MouseLeave on
                // them.
                Ui.Raise(Find("altkaplama"), "OnMouseEnter");
                Assert.Equal(48, Find("discordlogo").Width);
                Assert.Equal(48, Find("sitelogo").Width);

                Ui.Raise(Find("youtubelogo"), "OnMouseEnter");
                Assert.Equal(50, Find("youtubelogo").Height);
                Ui.Raise(Find("youtubelogo"), "OnMouseLeave");
                Assert.Equal(48, Find("youtubelogo").Height);

                foreach (string name in new[] { "steamButton", "epicButton", "gamepassButton" })
                {
                    var button = (Button)Find(name);
                    Ui.Raise(button, "OnMouseEnter");
                    Assert.Equal(1, button.FlatAppearance.BorderSize);
                    Ui.Raise(button, "OnMouseLeave");
                    Assert.Equal(0, button.FlatAppearance.BorderSize);
                }
            });
        }

        [Fact]
        public void TitleBarPicturesCloseAndMinimize()
        {
            Ui.Run(ui =>
            {
                string url = "http://127.0.0.1:" + LinkList.FreePort() + "/links.txt";
                Form1 closed = ui.ShowForm(url);
                Ui.Raise(Ui.Get<Control>(closed, "kapatmabutonresmi"), "OnClick");
                // Closing takes effect at once, while minimizing is awaited by pumping until the
                // window state changes.
                Assert.True(closed.IsDisposed);

                Form1 minimized = ui.ShowForm(url);
                Ui.Raise(Ui.Get<Control>(minimized, "altaalmabutonresmi"), "OnClick");
                ui.Pump(() => minimized.WindowState == FormWindowState.Minimized, 10);
            });
        }
    }
}
