/*
 * Builds the storage locations of a person's photo for one role in one movie: a local path with
 * backslashes, and a public URL and FTP paths with forward slashes. The three entities come in
 * through the constructor, and the role entity's Id becomes the file name. Each person, movie and
 * role therefore maps to exactly one image location.
 */
using System.Configuration;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;

namespace Common.Core.Images.Recorders
{
	public class PersonRolePhotoLocalRecorder : ImageLocalRecorder
	{
		private readonly Cinema _movie;
		private readonly Person _person;
		private readonly RoleEntity _roleEntity;

		public PersonRolePhotoLocalRecorder(Person person, Cinema movie, RoleEntity roleEntity)
		{
			_person = person;
			_movie = movie;
			_roleEntity = roleEntity;
		}

		public override string GetLocalPathFile()
		{
			// The person, movie and role entity must be non-null, since their Id is read on every
			// call.
			return $@"{ConfigurationManager.AppSettings["images-local-location"]}\Persons\{_person.Id}\Movies\{_movie.Id}\Roles\{_roleEntity.Id}{GetExtension()}";
		}

		public override string GetPublicPathFile()
		{
			return $@"{ConfigurationManager.AppSettings["images-public-location"]}/Persons/{_person.Id}/Movies/{_movie.Id}/Roles/{_roleEntity.Id}{GetExtension()}";
		}

		/// <summary>
		/// Same rule as the other recorders: an Extension of "jpg" yields ".jpg", otherwise
		/// FilePath's suffix is used, otherwise it throws.
		/// </summary>
		protected override string GetExtension()
		{
			if (!Utility.IsNullOrEmpty(Extension))
			{
				return $@".{Extension}";
			}

			if (!Utility.IsNullOrEmpty(FilePath))
			{
				return System.IO.Path.GetExtension(FilePath);
			}

			throw new System.Exception("missing file extension");
		}

		public override string GetFtpDirectoryPath()
		{
			return $@"{ConfigurationManager.AppSettings["ftp-host"]}/Persons/{_person.Id}/Movies/{_movie.Id}/Roles";
		}

		public override string GetFtpFilePath()
		{
			return $@"{GetFtpDirectoryPath()}/{_roleEntity.Id}{GetExtension()}";
		}
	}
}
