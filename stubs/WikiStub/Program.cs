// A stand-in for a wiki server, for trying and testing JalraLix where no wiki can be reached.
// It answers only the edit form that JalraLix reads: GET /index.php?title=T&action=edit, with the
// wikitext of page T read from the file "<T, spaces as underscores>.txt" in a folder of pages.
// Usage: WikiStub.exe PORT PAGES-FOLDER
using System;
using System.IO;
using System.Net;
using System.Text;

namespace WikiStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Serving the pages in " + args[1] + " at http://localhost:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string title = context.Request.QueryString["title"] ?? "";
                string file = Path.Combine(args[1], title.Replace(' ', '_') + ".txt");
                string html;
                if (File.Exists(file))
                    html = "<html><head><title>Editing " + WebUtility.HtmlEncode(title) + "</title></head><body>"
                        + "<form action=\"/index.php?title=" + WebUtility.UrlEncode(title) + "&amp;action=submit\" method=\"post\">"
                        + "<textarea name=\"wpTextbox1\" rows=\"25\" cols=\"80\">"
                        + WebUtility.HtmlEncode(File.ReadAllText(file)) + "</textarea></form></body></html>";
                else
                    html = "<html><head><title>Article not found - Wikipedia, the free encyclopedia</title></head>"
                        + "<body>There is no page titled " + WebUtility.HtmlEncode(title) + ".</body></html>";
                byte[] body = Encoding.UTF8.GetBytes(html);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
