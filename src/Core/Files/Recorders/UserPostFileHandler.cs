/*
 * Generates and uploads the shareable HTML page for a user's post. Upload loads the user and the
 * post, derives the card type and image from the post's HTML body with the SeoPost resource as
 * fallback image, and extracts plain text from that body as the description. It then fills the SEO
 * template and sends the page by FTP through the post recorder, keyed by user id and post id.
 */
using Unity;
using Evrifen.Service.Utilities;
using Common.Exceptions;
using Common.Providers.Users;
using Common.Resources;
using System;
using System.Net;
using NLog;

namespace Common.Core.Files.Recorders
{
    public class UserPostFileHandler : SeoFileLocalHandler, IUserPostFileHandler
    {
        public UserPostFileHandler(ILogger logger) : base(logger)
        {
        }

        public void Upload(string userId, string postId, string activityId)
        {
            if (userId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(userId));
            }

            if (postId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(postId));
            }

            // first, get user and post.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            var post = Container.Resolve<IUserPostsProvider>().GetUserPost(postId);
            if (post == null)
            {
                throw new UserPostNotExistException(userId, postId);
            }

            // get the content to save
            var fileContent = GetSeoTemplateContent();

            // define the seo info
            var title = post.Title.IsNullOrEmpty() ? "Publication dans lacritico" : post.Title;
            var defaultImage = ImagesResources.SeoPost;
            var cardInfo = Container.Resolve<ITwitterSeoInfoProvider>().GetInfo(post.Description, defaultImage);
            var description = Container.Resolve<ITextFromHtmlProvider>().GetText(post.Description);
            // The title, which falls back to a fixed French label when the post has none, stands
            // in when the text extracted from the post body is empty.
            if (description.IsNullOrEmpty())
            {
                description = title;
            }

            fileContent = fileContent
                .Replace("{{card_type}}", cardInfo.CardType)
                .Replace("{{title}}", WebUtility.HtmlEncode(title).ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                .Replace("{{image}}", WebUtility.HtmlEncode(cardInfo.Image))
                .Replace("{{redirect_url}}", GetActivityRedirectUrl(userId, activityId));

            var recorder = Container.Resolve<IUserPostFileRecorder>(GetLoggerParam());
            Logger.Info("Initialize recorder data...");
            // The file key is the Id of the loaded post, not the postId argument.
            recorder.InitData(userId, post.Id);
            Logger.Info("Saving file by ftp");
            recorder.SaveFileByFtp(fileContent);
        }
    }
}
