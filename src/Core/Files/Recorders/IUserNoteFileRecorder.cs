/*
 * File recorder contract extended with InitData, which takes a user id and a note Guid.
 */
using System;

namespace Common.Core.Files.Recorders
{
    public interface IUserNoteFileRecorder: IFileLocalRecorder
    {
        void InitData(string userId, Guid noteId);
    }
}
