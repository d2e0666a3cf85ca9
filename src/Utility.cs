using System;

namespace JalraLix
{
    public static class Utility
    {
        /// <summary>
        /// A page title as it goes into a URL: "Main Page" gives "Main_Page", "A&amp;B" gives "A%26B".
        /// </summary>
        public static string EncodeWikiPageName(string title)
        {
            return Uri.EscapeDataString(title.Replace(' ', '_'));
        }
    }
}
