/*
 * Declares the shared image storage steps: local and public paths, folder creation, FTP saves from
 * remote, bytes or base64, and deletion by URL.
 */
namespace Common.Core.Images.Recorders
{
    public interface IImageLocalRecorder
    {
        string GetLocalPathFile();
        string GetPublicPathFile();
        void CreateLocalPath();
        void SaveFileByFtpFromRemote();
        void SaveFileByFtp(byte[] filedata);
        void SaveFileByFtpFromBase64(string base64String);
        void DeleteFile(string imageUrl);
    }
}
