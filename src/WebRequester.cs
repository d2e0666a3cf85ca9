using System;
using System.IO;
using System.Net;

namespace JalraLix
{
    /// <summary>
    /// One asynchronous HTTP GET: Request starts it, Done tells when it has finished.
    /// </summary>
    public class WebRequester
    {
        private WebRequest request_;
        private volatile bool done_;
        private string text_;
        private Exception error_;

        public void Request(string url)
        {
            request_ = WebRequest.Create(url);
            request_.BeginGetResponse(Finish, null);
        }

        private void Finish(IAsyncResult result)
        {
            try
            {
                using (WebResponse response = request_.EndGetResponse(result))
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    text_ = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                error_ = e;
            }
            done_ = true;
        }

        public bool Done()
        {
            return done_;
        }

        public void Abort()
        {
            request_.Abort();
        }

        /// <summary>
        /// The body of the answer; a request that failed throws its error here.
        /// </summary>
        public string Text
        {
            get
            {
                if (error_ != null)
                    throw error_;
                return text_;
            }
        }
    }
}
