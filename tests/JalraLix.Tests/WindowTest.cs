using System;
using System.Windows.Forms;
using JalraLix.Properties;
using Xunit;
using ListControl = JalraLix.ArticleList.ListControl;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalraLix.Tests
{
    /// <summary>
    /// Starts each test from the default settings, with the main window opened as the program opens it.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        protected MainForm Window;

        protected WindowTest()
        {
            Settings.Default.Reset();
            Settings.Default.DontAskForTerminate = true;
        }

        protected MainForm Open()
        {
            Window = new MainForm();
            Window.Show();
            return Window;
        }

        protected static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        protected T Find<T>(string name) where T : Control
        {
            return Find<T>(Window, name);
        }

        protected ListControl List { get { return Find<ListControl>("listControl"); } }

        protected string[] Titles()
        {
            ListBox box = Find<ListBox>("lbArticles");
            string[] titles = new string[box.Items.Count];
            box.Items.CopyTo(titles, 0);
            return titles;
        }

        protected string StatusBarText(string label)
        {
            return Find<StatusStrip>("StatusBar").Items[label].Text;
        }

        /// <summary>
        /// Runs the action on the topmost open window a moment later, from inside the message loop
        /// that runs then: a modal window's, or that of a wait for the server.
        /// </summary>
        protected static void Later(Action<Form> action)
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                timer.Stop();
                action(Application.OpenForms[Application.OpenForms.Count - 1]);
            };
            timer.Start();
        }

        public void Dispose()
        {
            if (Window != null)
                Window.Dispose();
        }
    }
}
