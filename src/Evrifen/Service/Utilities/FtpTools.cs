using System;
using System.Net;

namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// Helpers for the files sent by ftp
    /// </summary>
    public static class FtpTools
    {
        /// <summary>
        /// Creates each missing folder of an ftp path (ftp://host/folder/subfolder)
        /// </summary>
        /// <param name="ftpDirectoryPath">The ftp path of the folder to create</param>
        /// <param name="user">The ftp user</param>
        /// <param name="password">The ftp password</param>
        /// <param name="proxy">The proxy to go through, none when null</param>
        public static void MakeFtpDir(string ftpDirectoryPath, string user, string password, IWebProxy proxy = null)
        {
            var uri = new Uri(ftpDirectoryPath);
            var currentPath = string.Format("{0}://{1}", uri.Scheme, uri.Authority);

            foreach (var folder in uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                currentPath = string.Format("{0}/{1}", currentPath, folder);

                var request = (FtpWebRequest)WebRequest.Create(currentPath);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                request.Credentials = new NetworkCredential(user, password);
                if (proxy != null)
                {
                    request.Proxy = proxy;
                }

                try
                {
                    using (var response = (FtpWebResponse)request.GetResponse())
                    {
                    }
                }
                catch (WebException e)
                {
                    var response = e.Response as FtpWebResponse;
                    if (response == null || response.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable)
                    {
                        throw;
                    }
                    response.Close();
                }
            }
        }
    }
}
