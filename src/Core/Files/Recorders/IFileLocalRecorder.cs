/*
 * Contract for a recorder that saves byte or string data by FTP, deletes the file and reports its
 * public path, FTP directory and FTP file path.
 */
namespace Common.Core.Files.Recorders
{
    public interface IFileLocalRecorder
    {
        void SaveFileByFtp(byte[] filedata);
        void SaveFileByFtp(string filedata);
        void DeleteFile();
        string GetPublicPathFile();
        string GetFtpDirectoryPath();
        string GetFtpFilePath();
    }
}
