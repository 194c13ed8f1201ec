/*
 * Attaches an uploaded image to a user's category note on a series episode, and removes it again.
 * Upload and Delete both check the identifiers, then resolve the user, the series and the nested
 * season and episode, and throw a specific not-exist exception at the first miss. The photo is
 * kept in two places: the user's own note item and, when one matches, the category note in the
 * episode's local critics. Each place is committed through its own updater, user first. The
 * photo's Image holds its public URL, and both methods use that URL to tell photos apart.
 */
using System;
using System.Drawing;
using System.Linq;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.Updaters._Series;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using MoreLinq;
using NLog;
using Unity;

namespace Common.Core.Images.Recorders
{
	public class UserEpisodeCategoryImageHandler : ItemImageHandler, IUserEpisodeCategoryImageHandler
	{
		public UserEpisodeCategoryImageHandler(ILogger logger) : base(logger)
		{
		}

		/// <summary>
		/// Returns the new photo with its public URL, height and width set; imageUriData is handed
		/// to the recorder's base64 FTP save.
		/// </summary>
		public Photo Upload(string userId, string seriesId, string seasonId, string episodeId, System.Guid categoryNoteId, string imageUriData)
		{
			try
			{
				if (Utility.IsNullOrEmpty(userId))
				{
					throw new System.ArgumentNullException(nameof(userId));
				}

				if (Utility.IsNullOrEmpty(seriesId))
				{
					throw new System.ArgumentNullException(nameof(seriesId));
				}

				if (Utility.IsNullOrEmpty(seasonId))
				{
					throw new System.ArgumentNullException(nameof(seasonId));
				}

				if (Utility.IsNullOrEmpty(episodeId))
				{
					throw new System.ArgumentNullException(nameof(episodeId));
				}

				if (Utility.IsNullOrEmpty(imageUriData))
				{
					throw new System.ArgumentNullException(nameof(imageUriData));
				}

				// An empty Guid counts as missing, like a null or empty string, and is also
				// reported with ArgumentNullException.
				if (categoryNoteId.Equals(System.Guid.Empty))
				{
					throw new System.ArgumentNullException(nameof(categoryNoteId));
				}

				var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

				if (user == null)
					throw new UserNotExistException(userId);

				var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);

				if (series == null)
					throw new SeriesNotExistException(seriesId);


				// A null Seasons list also gives a null season here, so it raises the same
				// not-exist exception as an unknown id; the same holds for Episodes below.
				var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);

				if (season == null)
					throw new SeasonNotExistException(seriesId, seasonId);

				var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);

				if (episode == null)
					throw new EpisodeNotExistException(seriesId, seasonId, episodeId);

				var recorder = Container.Resolve<IUserEpisodeCategoryImageLocalRecorder>();

				// The photo is created before InitData because its Id names the stored file, e.g.
				// ".../Images/{photo.Id}.png".
				var photo = Container.Resolve<IPhotoFactory>().CreatePhoto();

				Logger.Info("Initialize recorder data...");

				recorder.InitData(userId, seriesId, seasonId, episodeId, categoryNoteId.ToString(), photo.Id);

				Logger.Info("Saving image by ftp");

				recorder.SaveFileByFtpFromBase64(imageUriData);

				// Image is set from the public path only after the save, and the size is then read
				// from that URL; Item1 is taken as height and Item2 as width.
				photo.Image = recorder.GetPublicPathFile();

				var heigthWidth = Utility.GetHeigthWidthImage(photo.Image);
				photo.Height = heigthWidth.Item1;
				photo.Width = heigthWidth.Item2;

				var episodeLike = Container.Resolve<IEpisodeItemFinder>().Find(user, seriesId, seasonId, episodeId, categoryNoteId);


				if (episodeLike.Photos == null)
					episodeLike.Photos = new System.Collections.Generic.List<Photo>();

				// Adds the photo only when no photo with the same Image URL is present, so a
				// repeated URL leaves a single entry.
				if (episodeLike.Photos.All(a => a.Image != photo.Image))
					episodeLike.Photos.Add(photo);

				Logger.Info("adding image on user note");
				// Commits the user before the series is touched, so an exception after this point
				// leaves the user change committed.
				Container.Resolve<IUserUpdater>().UpdateUser(user);

				var evaluatedItem = Container.Resolve<IEvaluatedItemFinder>().FindCategoryNote(episode.LocalCritics, categoryNoteId);
				// With no matching category note in the episode, the photo stays on the user side
				// only and the series is not updated.
				if (evaluatedItem == null) return photo;

				if (evaluatedItem.Photos == null)
					evaluatedItem.Photos = new System.Collections.Generic.List<Photo>();

				if (evaluatedItem.Photos.All(a => a.Image != photo.Image))
					evaluatedItem.Photos.Add(photo);

				Logger.Info("adding image on series data");

				Container.Resolve<ISeriesUpdater>(nameof(EntityUpdaterType.Normal)).Update(series);

				return photo;
			}
			catch (Exception e)
			{
				// Every failure, the argument checks included, is logged and then rethrown with
				// its original stack.
				Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Only logs when imageUrl matches no photo. Unlike Upload, imageUrl itself is not checked
		/// for null or empty.
		/// </summary>
		public void Delete(string userId, string seriesId, string seasonId, string episodeId, System.Guid categoryNoteId, string imageUrl)
		{
			try
			{
				if (Utility.IsNullOrEmpty(userId))
				{
					throw new System.ArgumentNullException(nameof(userId));
				}

				if (Utility.IsNullOrEmpty(seriesId))
				{
					throw new System.ArgumentNullException(nameof(seriesId));
				}

				if (Utility.IsNullOrEmpty(seasonId))
				{
					throw new System.ArgumentNullException(nameof(seasonId));
				}

				if (Utility.IsNullOrEmpty(episodeId))
				{
					throw new System.ArgumentNullException(nameof(episodeId));
				}

				if (categoryNoteId.Equals(System.Guid.Empty))
				{
					throw new System.ArgumentNullException(nameof(categoryNoteId));
				}

				var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

				if (user == null)
					throw new UserNotExistException(userId);

				var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);

				if (series == null)
					throw new SeriesNotExistException(seriesId);

				var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);

				if (season == null)
					throw new SeasonNotExistException(seriesId, seasonId);

				var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);

				if (episode == null)
					throw new EpisodeNotExistException(seriesId, seasonId, episodeId);

				var episodeLike = Container.Resolve<IEpisodeItemFinder>().Find(user, seriesId, seasonId, episodeId, categoryNoteId);

				var evaluatedItem = Container.Resolve<IEvaluatedItemFinder>().FindCategoryNote(episode.LocalCritics, categoryNoteId);

				Photo photo = null;

				// The episode's category note is searched first and the user's item second;
				// whichever matches supplies the photo whose Id and Image drive the deletion.
				if (evaluatedItem != null)
					photo = evaluatedItem.Photos?.FirstOrDefault(a => a.Image == imageUrl);

				if (photo == null)
					photo = episodeLike.Photos?.FirstOrDefault(a => a.Image == imageUrl);

				if (photo == null)
				{
					Logger.Error($"Photo {imageUrl} doesn't exist");
					return;
				}

				var recorder = Container.Resolve<IUserEpisodeCategoryImageLocalRecorder>();

				Logger.Info("Initialize recorder data...");

				// InitData gets the found photo's Id so the recorder's paths point at that photo's
				// file.
				recorder.InitData(userId, seriesId, seasonId, episodeId, categoryNoteId.ToString(), photo.Id);

				Logger.Info($"Delete photo {photo.Image}");

				recorder.DeleteFile(photo.Image);

				// Removes every entry with this Image URL; a null list stays null.
				episodeLike.Photos = episodeLike.Photos?.Where(a => a.Image != photo.Image).ToList();

				Logger.Info("commit user data");
				Container.Resolve<IUserUpdater>().UpdateUser(user);

				if (evaluatedItem != null)
					evaluatedItem.Photos = evaluatedItem.Photos?.Where(a => a.Image != photo.Image).ToList();

				Logger.Info("commit series data");
				// The series is committed even when no category note was found, unlike in Upload.
				Container.Resolve<ISeriesUpdater>(nameof(EntityUpdaterType.Normal)).Update(series);
			}
			catch (Exception e)
			{
				Logger.Error(e);
				throw;
			}
		}
	}
}
