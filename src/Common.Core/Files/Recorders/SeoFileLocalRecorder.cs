/*
 * Supplies the FTP user name and password from the app settings keys ftp-seo-user and
 * ftp-seo-password; the paths are left for subclasses to define.
 */
using NLog;
using System.Configuration;

namespace Common.Core.Files.Recorders
{
    public abstract class SeoFileLocalRecorder : FileLocalRecorder
    { 
       
        protected SeoFileLocalRecorder(ILogger logger)
            :base(logger)
        {

        }

        public override string GetFtpUser()
        {
            return ConfigurationManager.AppSettings["ftp-seo-user"];
        }

        public override string GetFtpPassword()
        {
            return ConfigurationManager.AppSettings["ftp-seo-password"];
        }

    }
}
