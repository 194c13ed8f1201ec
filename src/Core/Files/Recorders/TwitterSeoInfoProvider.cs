/*
 * Chooses the image and Twitter card type for an SEO page from one of three inputs: an actor with
 * a note, a note with a fallback image, or raw HTML text with a fallback image. Each GetInfo
 * overload tries its image sources in a fixed order and keeps the first non-empty one. When a
 * source yields several images, the widest one wins. The chosen image's dimensions then decide
 * between the large summary card and the plain summary card.
 */
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Common.Containers;
using Common.Core.Activities.Builders;
using Common.Resources;
using Unity;

namespace Common.Core.Files.Recorders
{
	public class TwitterSeoInfoProvider: ITwitterSeoInfoProvider
	{
		#region ATTRIBUTES
		private readonly IUnityContainer _container;

		#endregion

		#region CONSTRUCTORS
		public TwitterSeoInfoProvider()
		{
			_container = UnityContainerCommon.GetContainer();
				
		}
		#endregion

		#region METHODS

		#region ACTION
		/// <summary>
		/// Image order is the actor's role photo, then the widest image in the note's HTML comment,
		/// then the widest of the note photos and role photos combined, then the actor's own image.
		/// </summary>
		public TwitterSeoInfo GetInfo(IEntityPersonPhotos entity, EvaluatedItem note, Actor actor)
		{
			TwitterSeoInfo twitterInfo = new TwitterSeoInfo();

			if(actor.RoleEntity != null)
			{
				twitterInfo.Image = actor.RoleEntity.Photo;
			}

			if (!note.Comment.IsNullOrEmpty() && twitterInfo.Image.IsNullOrEmpty())
			{
				var htmlProvider = _container.Resolve<IImagesFromHtmlProvider>();
				var images = htmlProvider.GetImages(note.Comment);
				if (images.Any())
				{
					twitterInfo.Image = images.OrderByDescending(a => a.Width).FirstOrDefault().Image;
				}
			}

			if (twitterInfo.Image.IsNullOrEmpty())
			{
				var itemRolePhotosProvider = _container.Resolve<IItemRolePhotosProvider>();
				var roleFilmPhotos = itemRolePhotosProvider.GetPhotos(entity, actor.Id);
				// Union drops images that appear in both note photos and role photos. When
				// note.Photos is null, the role photos are used alone.
				var entityImages = note.Photos?.Union(roleFilmPhotos).ToList() ?? roleFilmPhotos;
				if (entityImages.Any())
				{
					twitterInfo.Image = entityImages.OrderByDescending(a => a.Width).FirstOrDefault().Image;
				}
			}

			if (twitterInfo.Image.IsNullOrEmpty())
			{
				twitterInfo.Image = actor.GetImage();
			}

			// The large card is used only when Item2 > 300, Item1 > 160 and Item2 > Item1. For
			// example, 400 and 800 give SummaryLarge, while 400 and 350 give Summary. Null
			// dimensions also give Summary.
			var heigthWidthImage = twitterInfo.Image.GetHeigthWidthImage();
			if (heigthWidthImage != null && heigthWidthImage.Item2 > 300 && heigthWidthImage.Item1 > 160 && heigthWidthImage.Item2 > heigthWidthImage.Item1)
			{
				twitterInfo.CardType = TwitterSeoInfoCardConst.SummaryLarge;
			}
			else
			{
				twitterInfo.CardType = TwitterSeoInfoCardConst.Summary;
			}

			return twitterInfo;
		}

		/// <summary>
		/// No role photos are consulted here. The order is the widest image in the comment, then
		/// the widest note photo, then defaultImage.
		/// </summary>
		public TwitterSeoInfo GetInfo(IEntityPersonPhotos entity, EvaluatedItem note, string defaultImage)
		{
			TwitterSeoInfo seoInfo = new TwitterSeoInfo();
			if (!note.Comment.IsNullOrEmpty())
			{
				var htmlProvider = _container.Resolve<IImagesFromHtmlProvider>();
				var images = htmlProvider.GetImages(note.Comment);
				if (images.Any())
				{
					seoInfo.Image = images.OrderByDescending(a => a.Width).FirstOrDefault().Image;
				}
			}

			if (seoInfo.Image.IsNullOrEmpty() && note.Photos?.Any() == true)
			{
				seoInfo.Image = note.Photos.OrderByDescending(a => a.Width).FirstOrDefault().Image;
			}

			if (seoInfo.Image.IsNullOrEmpty())
			{
				seoInfo.Image = defaultImage;
			}

			var heigthWidthImage = seoInfo.Image.GetHeigthWidthImage();
			if(heigthWidthImage != null)
			{
				if(heigthWidthImage.Item2 > 300 && heigthWidthImage.Item1 > 160 && heigthWidthImage.Item2 > heigthWidthImage.Item1)
				{
					seoInfo.CardType = TwitterSeoInfoCardConst.SummaryLarge;
				}
				else
				{
					seoInfo.CardType = TwitterSeoInfoCardConst.Summary;
				}

			}
			else
			{
				// When the dimensions cannot be read, the image itself is replaced by the empty
				// movie poster, not only the card type.
				seoInfo.Image = ImagesResources.MoviePosterEmpty;
				seoInfo.CardType = TwitterSeoInfoCardConst.Summary;
			}

			return seoInfo;
		}

		/// <summary>
		/// Uses the widest image embedded in the text, otherwise defaultImage. The image is kept
		/// even when its dimensions are unreadable.
		/// </summary>
		public TwitterSeoInfo GetInfo(string text, string defaultImage)
		{
			TwitterSeoInfo seoInfo = new TwitterSeoInfo();
			var htmlProvider = _container.Resolve<IImagesFromHtmlProvider>();
			var images = htmlProvider.GetImages(text);
			if (images.Any())
			{
				seoInfo.Image = images.OrderByDescending(a => a.Width).FirstOrDefault().Image;
			}

			if (seoInfo.Image.IsNullOrEmpty())
			{
				seoInfo.Image = defaultImage;
			}
			var heigthWidthImage = seoInfo.Image.GetHeigthWidthImage();
			if(heigthWidthImage != null && heigthWidthImage.Item2 > 300 && heigthWidthImage.Item1 > 160 && heigthWidthImage.Item2 > heigthWidthImage.Item1)
			{
				seoInfo.CardType = TwitterSeoInfoCardConst.SummaryLarge;
			}
			else
			{
				seoInfo.CardType = TwitterSeoInfoCardConst.Summary;
			}
			
			return seoInfo;
		}
		#endregion

		#endregion
	}
}
