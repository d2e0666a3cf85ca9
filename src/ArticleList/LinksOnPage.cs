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
                    string html = Owner.GetWeb(url);
                    if (html == null)
                    {
                        return;
                    }
                    // check for non-existent page
                    if (html.Contains("<title>Article not found - Wikipedia, the free encyclopedia</title>"))
                    {
                        Owner.SetBusyState(false);
                        MessageBox.Show("\"" + source + "\" does not exist. " +
                            "Make sure it is spelt correctly.");
                        return;
                    }
                    // A page without the edit box, such as a login or denied page, holds no source.
                    if (!html.Contains("<textarea"))
                        throw new Exception("\"" + source + "\" could not be read: the wiki sent no edit box.");
                    // trim page
                    html = html.Substring(html.IndexOf("<textarea"));
                    html = html.Substring(0, html.IndexOf("</textarea>"));
                    // The edit box holds the source HTML-escaped, so "Q&A" arrives as "Q&amp;A".
                    html = System.Net.WebUtility.HtmlDecode(html);

                    // Ended in the caller's finally block.
                    Owner.BeginUpdate();

                    // get article links
                    string target = "";
                    foreach (Match mat in wikiLinkReg.Matches(html)) 
                    {
                        target = mat.Groups[1].Value;
                        // Skips empty targets, section links starting with "#", "simple:" links
                        // and targets with a two- or three-letter lowercase prefix and a colon.
                        if (target != "" && !Regex.IsMatch(target, @"(^[a-z]{2,3}:)|(simple:)") && !target.StartsWith("#"))
                        {
                            // strip any beginning colon as it can conflict when
                            // constructing url queries.
                            if (target.Length >= 2 && target[0] == ':')
                                target = target.Substring(1);
                            if (!Owner.ContainsArticle(target))
                                Owner.AddArticle(target);
                        }
                    }
        }
    }
}
