using System.Windows.Forms;
using ListControl = JalraLix.ArticleList.ListControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalraLix.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartsWithItsListControlJoinedAsOwner()
        {
            using (MainForm form = new MainForm())
            {
                ListControl list = (ListControl)form.Controls.Find("listControl", true)[0];
                list.AddArticle("Foo");
                list.SetSaved(false);
                Assert.Equal("List*", form.ListTabText);
                Assert.Equal("1 pages", ((StatusStrip)form.Controls["StatusBar"]).Items["PagesLabel"].Text);
            }
        }
    }
}
