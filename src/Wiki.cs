namespace JalraLix
{
    public static class Wiki
    {
        /// <summary>
        /// The address of a wiki's index.php folder, without "http://". A language code such as
        /// "en" names that Wikipedia; a name holding a '.' or ':' is an address already.
        /// </summary>
        public static string URL(string wiki)
        {
            if (wiki.IndexOf('.') >= 0 || wiki.IndexOf(':') >= 0)
                return wiki;
            return wiki + ".wikipedia.org/w";
        }
    }
}
