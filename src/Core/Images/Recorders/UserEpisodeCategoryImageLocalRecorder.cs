/*
 * Builds the storage locations for one image on a user's category note for a series episode: a
 * local path with backslashes, and a public URL and FTP directory and file paths with forward
 * slashes. Each is nested by user, series, season, episode and category note, then Images and the
 * photo id. InitData must run before any path method, because every path is built from the fields
 * it sets. The handler passes the note's Guid as text together with the new photo's Id.
 */
using System;
using System.Configuration;
using System.IO;
using Evrifen.Service.Utilities;

namespace Common.Core.Images.Recorders
{
	public class UserEpisodeCategoryImageLocalRecorder : ImageLocalRecorder,
		IUserEpisodeCategoryImageLocalRecorder
	{
		private string _userId;
		private string _seriesId;
		private string _seasonId;
		private string _episodeId;
		private string _categoryNoteId;
		private string _photoId;


		public void InitData(string userId, string seriesId, string seasonId, string episodeId, string categoryNoteId, string photoId)
		{
			_userId = userId;
			_seriesId = seriesId;
			_seasonId = seasonId;
			_episodeId = episodeId;
			_categoryNoteId = categoryNoteId;
			_photoId = photoId;
		}

		/// <summary>
		/// Yields a dotted suffix. Extension "png" gives ".png"; otherwise FilePath's suffix, such
		/// as ".jpg", is used; otherwise an exception stops every path method.
		/// </summary>
		protected override string GetExtension()
		{
			if (!Utility.IsNullOrEmpty(Extension))
			{
				return $@".{Extension}";
			}

			if (!Utility.IsNullOrEmpty(FilePath))
			{
				return Path.GetExtension(FilePath);
			}

			throw new Exception("missing file extension");
		}

		public override string GetLocalPathFile()
		{
			return
				$@"{ConfigurationManager.AppSettings["images-local-location"]}\Users\{_userId}\Series\{_seriesId}\Seasons\{_seasonId}\Episodes\{_episodeId}\CategoryNotes\{_categoryNoteId}" +
				$@"\Images\{_photoId}{GetExtension()}";
		}

		public override string GetPublicPathFile()
		{
			return
				$@"{ConfigurationManager.AppSettings["images-public-location"]}/Users/{_userId}/Series/{_seriesId}/Seasons/{_seasonId}/Episodes/{_episodeId}/CategoryNotes/{_categoryNoteId}/Images/{_photoId}{GetExtension()}";
		}

		public override string GetFtpDirectoryPath()
		{
			return $@"{ConfigurationManager.AppSettings["ftp-host"]}/Users/{_userId}/Series/{_seriesId}/Seasons/{_seasonId}/Episodes/{_episodeId}/CategoryNotes/{_categoryNoteId}/Images";
		}

		public override string GetFtpFilePath()
		{
			// For photo id "p1" and suffix ".png" this ends in
			// "/CategoryNotes/{note}/Images/p1.png".
			return $@"{GetFtpDirectoryPath()}/{_photoId}{GetExtension()}";
		}
	}
}
