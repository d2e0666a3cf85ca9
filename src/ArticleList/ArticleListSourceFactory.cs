namespace JalraLix.ArticleList
{
    public static class ArticleListSourceFactory
    {
        /// <summary>
        /// Hands every list source to the list control, in the order of the source kind box.
        /// </summary>
        public static void Populate(ListControl list)
        {
            list.Add(new LinksOnPage(list));
        }
    }
}
