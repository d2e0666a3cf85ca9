using System.Windows.Forms;
using System;
using System.Text.RegularExpressions;

namespace JalraLix.ArticleList
{
    /// <summary>
    /// Builds the list from the wiki links in a page's source, read from the page's edit form.
    /// </summary>
    public class LinksOnPage : IArticleListSource
    {
        public LinksOnPage(IOwner owner) : base(owner) { }
        
        public override string Name { get { return "From links on page"; } }
        
        /// <summary>
        /// Captures the text from "[[" up to the first "]]" or "|", so "[[Foo|bar]]" yields "Foo".
        /// </summary>
        readonly System.Text.RegularExpressions.Regex wikiLinkReg = new
            System.Text.RegularExpressions.Regex(@"\[\[(.*?)(\]\]|\|)",
                RegexOptions.Compiled);
        public override void Get(string wiki, string source)
        {
                    string encoded = Utility.EncodeWikiPageName(source);
                    // Get the page source from its edit form
                    string url = "http://" + Wiki.URL(wiki) +
                        "/index.php?title=" + encoded + "&action=edit";
                    // Null means the user stopped the request.
                    string our = Owner.GetWeb(url);
                    if (our == null)
                    {
                        return;
                    }
                    // check for non-existent page
                    if (our.Contains("<title>Article not found - Wikipedia, the free encyclopedia</title>"))
                    {
                        Owner.SetBusyState(false);
                        MessageBox.Show("\"" + source + "\" does not exist. " +
                            "Make sure it is spelt correctly.");
                        return;
                    }
                    // A page without the edit box, such as a login or denied page, holds no source.
                    if (!our.Contains("<textarea"))
                        throw new Exception("\"" + source + "\" could not be read: the wiki sent no edit box.");
                    // trim page
                    our = our.Substring(our.IndexOf("<textarea"));
                    our = our.Substring(0, our.IndexOf("</textarea>"));

                    // Ended in the caller's finally block.
                    Owner.BeginUpdate();

                    // get article links
                    string author = "";
                    foreach (Match mat in wikiLinkReg.Matches(our)) 
                    {
                        // The edit box holds the source HTML-escaped, so "Q&A" arrives as "Q&amp;A".
                        author = System.Net.WebUtility.HtmlDecode(mat.Groups[1].Value);
                        // Skips empty targets, section links starting with "#", "simple:" links
                        // and targets with a two- or three-letter lowercase prefix and a colon.
                        if (author != "" && !Regex.IsMatch(author, @"(^[a-z]{2,3}:)|(simple:)") && !author.StartsWith("#"))
                        {
                            // strip any beginning colon as it can conflict when
                            // constructing url queries.
                            if (author.Length >= 2 && author[0] == ':')
                                author = author.Substring(1);
                            if (!Owner.ContainsArticle(author))
                                Owner.AddArticle(author);
                        }
                    }
        }
    }
}
