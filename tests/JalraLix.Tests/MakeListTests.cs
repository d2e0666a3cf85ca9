/*
 * Tests that building the article list from a page's links works against a wiki stub server on a
 * loopback port, that Stop ends a build stuck waiting for the server, and that failures give their
 * own errors. Each UI test opens the main window through the base class, fills the wiki box and
 * the source combo, and clicks the make button. Results are read from the list box and the status
 * bar.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using JalraLix.ArticleList;
using Xunit;

namespace JalraLix.Tests
{
    public class MakeListTests : WindowTest
    {
        private static int FreePort()
        {
            // Port 0 makes the system pick an unused port; the listener is stopped again so the
            // caller can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the wiki stand-in on the pages that the README tries it with.
        /// </summary>
        private static int StartWikiStub()
        {
            int port = FreePort();
            string pages = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/pages");
            Thread server = new Thread(() => WikiStub.Program.Main(new[] { port.ToString(), pages }));
            server.IsBackground = true;
            server.Start();
            // Polls about every 50 ms, up to 100 times, until a connection succeeds or the server
            // thread ends; a SocketException means the stub is not listening yet.
            for (int tries = 0; tries < 100 && !server.Join(50); ++tries)
            {
                try
                {
                    new TcpClient("localhost", port).Close();
                    break;
                }
                catch (SocketException)
                {
                }
            }
            return port;
        }

        private void Make(int port, string page)
        {
            Find<TextBox>("WikiTextBox").Text = "localhost:" + port;
            Find<ComboBox>("SelectSource").Text = page;
            Find<Button>("btnMakeList").PerformClick();
        }

        [Fact]
        public void MakeAddsTheLinksOnAPageAndKeepsThePageInTheHistoryAfterARestart()
        {
            int port = StartWikiStub();
            Open();
            Make(port, "Main Page");
            Assert.Equal(new[] { "Category:Lists", "Category:Pages", "Free content", "Help:Contents#Editing",
                "Hypertext", "link", "Q&A", "Wiki" }, Titles());
            Assert.Equal("Ready", StatusBarText("StatusLabel"));
            Assert.Equal("8 pages", StatusBarText("PagesLabel"));
            Window.Close();
            // A fresh window reloads the saved settings, so the last page used should head the
            // source history and the wiki should persist.
            Open();
            Assert.Equal("Main Page", Find<ComboBox>("SelectSource").Items[0]);
            Assert.Equal("localhost:" + port, Window.CurrentWiki);
        }

        [Fact]
        public void StopEndsAMakeThatWaitsForTheServer()
        {
            // This listener is started but never accepts or answers, so a request to it keeps
            // waiting.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                Open();
                List.AddArticle("Kept");
                // The timer fires inside the message loop that runs while Make waits, so Stop is
                // clicked during the wait and Make then returns.
                Later(window => Find<Button>("StopButton").PerformClick());
                Make(((IPEndPoint)silent.LocalEndpoint).Port, "Main Page");
                // A stopped build leaves the articles already in the list as they were.
                Assert.Equal(new[] { "Kept" }, Titles());
                Assert.Equal("Ready", StatusBarText("StatusLabel"));
                Assert.True(Find<Button>("btnMakeList").Enabled);
            }
            finally
            {
                silent.Stop();
            }
        }

        /// <summary>
        /// Hands a list source the given page as the one it fetched.
        /// </summary>
        private class Fetched : IArticleListSource.IOwner
        {
            /// <summary>
            /// Returned for every url asked for.
            /// </summary>
            private string html_;
            public Fetched(string html) { html_ = html; }
            public string GetWeb(string url) { return html_; }
            public void SetBusyState(bool busy) { }
            public void BeginUpdate() { }
            public bool ContainsArticle(string name) { return false; }
            public void AddArticle(string name) { }
        }

        [Fact]
        public void AFailedRequestOrAPageWithoutEditBoxGivesItsErrorInsteadOfLookingLikeAStop()
        {
            Open();
            // FreePort's port has nothing listening on it, so the request fails.
            Assert.Throws<WebException>(() => List.GetWeb("http://localhost:" + FreePort() + "/index.php"));
            // Assert.Throws needs exactly Exception here, not a subclass of it.
            Exception error = Assert.Throws<Exception>(() => new LinksOnPage(new Fetched(
                "<html><head><title>Login required</title></head></html>")).Get("en", "Secret"));
            Assert.Equal("\"Secret\" could not be read: the wiki sent no edit box.", error.Message);
        }
    }
}
