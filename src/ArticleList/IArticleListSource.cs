namespace JalraLix.ArticleList
{
    /// <summary>
    /// A way of making the list: a source reads pages from the wiki and adds them to its owner.
    /// </summary>
    public abstract class IArticleListSource
    {
        /// <summary>
        /// What a source calls back into: the list control.
        /// </summary>
        public interface IOwner
        {
            string GetWeb(string url);
            void SetBusyState(bool busy);
            void BeginUpdate();
            bool ContainsArticle(string name);
            void AddArticle(string name);
        }

        private IOwner Owner_;

        protected IArticleListSource(IOwner owner)
        {
            Owner_ = owner;
        }

        protected IOwner Owner { get { return Owner_; } }

        /// <summary>
        /// Shown in the source kind box.
        /// </summary>
        public abstract string Name { get; }

        public virtual bool NeedsSourceParam { get { return true; } }

        public virtual bool RequiresLogin { get { return false; } }

        public abstract void Get(string wiki, string source);
    }
}
