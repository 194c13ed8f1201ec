/*
 * Builds local, public and FTP paths for a person's profile picture, stored under
 * Persons/{id}/Profiles and named after the same id. The extension is resolved on each path call,
 * so one recorder can serve a remote download, built with the remote-file constructor, or a base64
 * upload that sets the extension.
 */
using System;
using System.Configuration;
using System.IO;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;

namespace Common.Core.Images.Recorders
{
    public class ProfilePhotoImageLocalRecorder : ImageLocalRecorder
    {
        private readonly Person _person;

        public ProfilePhotoImageLocalRecorder(Person person)
        {
            _person = person;
        }

        public ProfilePhotoImageLocalRecorder(Person person, string remoteFile):base(remoteFile)
        {
            _person = person;
        }

        public override string GetLocalPathFile()
        {
            return string.Format("{0}\\Persons\\{1}\\Profiles\\{2}{3}", ConfigurationManager.AppSettings["images-local-location"], _person.Id, _person.Id, GetExtension());
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Persons/{1}/Profiles/{2}{3}", ConfigurationManager.AppSettings["images-public-location"], _person.Id, _person.Id, GetExtension());
        }

        protected override string GetExtension()
        {
            // An explicit extension wins, so jpg becomes .jpg; otherwise the source path is used,
            // so a remote file ending photo.png gives .png; with neither, every path call throws.
            if (!Extension.IsNullOrEmpty()) return string.Format(".{0}", Extension);
            if (!FilePath.IsNullOrEmpty()) return Path.GetExtension(FilePath);
            throw new Exception("missing file extension");
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Persons/{1}/Profiles", ConfigurationManager.AppSettings["ftp-host"], _person.Id);
        }

        public override string GetFtpFilePath()
        {
            return string.Format("{0}/{1}{2}", GetFtpDirectoryPath(), _person.Id, GetExtension());
        }
    }
}
