/*
 * Builds the storage locations for one image on a user's role note for a series episode: a local
 * path with backslashes, and a public URL and FTP paths with forward slashes. Each location is
 * nested by user, series, season, episode and role note, then Images and the photo id. InitData
 * stores these ids and every path method reads them, so it has to run first. A field left unset is
 * interpolated as empty text.
 */
using Evrifen.Service.Utilities;
using System;
using System.Configuration;
using System.IO;

namespace Common.Core.Images.Recorders
{
	public class UserEpisodeRoleImageLocalRecorder : ImageLocalRecorder,
		IUserEpisodeRoleImageLocalRecorder
	{
		private string _userId;
		private string _seriesId;
		private string _seasonId;
		private string _episodeId;
		private string _roleNoteId;
		private string _photoId;


		public void InitData(string userId, string seriesId, string seasonId, string episodeId, string roleNoteId, string photoId)
		{
			_userId = userId;
			_seriesId = seriesId;
			_seasonId = seasonId;
			_episodeId = episodeId;
			_roleNoteId = roleNoteId;
			_photoId = photoId;
		}

		/// <summary>
		/// Returns the suffix with its dot. An Extension of "png" gives ".png"; otherwise the
		/// suffix comes from FilePath, so "a\b.jpg" gives ".jpg". Throws when both are empty, which
		/// makes every path method fail.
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
				$@"{ConfigurationManager.AppSettings["images-local-location"]}\Users\{_userId}\Series\{_seriesId}\Seasons\{_seasonId}\Episodes\{_episodeId}\RoleNotes\{_roleNoteId}" +
				$@"\Images\{_photoId}{GetExtension()}";
		}

		public override string GetPublicPathFile()
		{
			return
				$@"{ConfigurationManager.AppSettings["images-public-location"]}/Users/{_userId}/Series/{_seriesId}/Seasons/{_seasonId}/Episodes/{_episodeId}/RoleNotes/{_roleNoteId}/Images/{_photoId}{GetExtension()}";
		}

		public override string GetFtpDirectoryPath()
		{
			return $@"{ConfigurationManager.AppSettings["ftp-host"]}/Users/{_userId}/Series/{_seriesId}/Seasons/{_seasonId}/Episodes/{_episodeId}/RoleNotes/{_roleNoteId}/Images";
		}

		public override string GetFtpFilePath()
		{
			// Joins the directory path with the file name, e.g. photo id "p1" and Extension "png"
			// end in "/Images/p1.png".
			return $@"{GetFtpDirectoryPath()}/{_photoId}{GetExtension()}";
		}
	}
}
