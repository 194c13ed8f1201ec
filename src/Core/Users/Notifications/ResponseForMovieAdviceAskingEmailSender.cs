/*
 * Sends the email telling the user who asked for advice how another user answered. Send picks a
 * French sentence from the response type and uses it both in the subject and in the {{sentence}}
 * placeholder. It then downloads the response template from the configured location, fills its
 * placeholders and hands the message to EmailManager.Instance.
 */
using System;
using System.Configuration;
using System.Net;

using Common.Core.Users.ResponseAskAdvices;
using Common.Email.Service;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

using Microsoft.AspNet.Identity;

namespace Common.Core.Users.Notifications
{
	public class ResponseForMovieAdviceAskingEmailSender : EmailSender, IResponseForMovieAdviceAskingEmailSender
	{
		/// <summary>
		///     Send email
		/// </summary>
		public void Send(UserConversations userSender, string userRecieverEmail, Cinema movie, ResponseForMovieAdviceAskingType type)
		{
			if (userSender == null) throw new ArgumentNullException("userSender");
			if (userRecieverEmail == null) throw new ArgumentNullException("userRecieverEmail");
			if (movie == null) throw new ArgumentNullException("movie");

			string sentence;

			switch(type)
			{
				case ResponseForMovieAdviceAskingType.Recommend:
					sentence = " vous recommande le film ";
					break;

				case ResponseForMovieAdviceAskingType.NoRecommend:
					sentence = " ne vous recommande pas le film ";
					break;

				// Any value other than Recommend or NoRecommend, including values outside the
				// enum, falls here and gets the not-yet-seen sentence.
				default:
					sentence = " n'a pas encore vu le film ";
					break;
			}
			var message = new IdentityMessage
			{
				Destination = userRecieverEmail,
				Subject = string.Format("{0} {1} {2}", userSender.Name, sentence, movie.Name)
			};

			var publicClientEndpoint = ConfigurationManager.AppSettings["public-client-location"];

			using(var client = new WebClient())
			{
				// A failed template download throws before anything is sent. The links join the
				// endpoint setting straight to "profil/" or "film/".
				message.Body =
					client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/response.for.movie.advice.asking.html")
						.Replace("{{user.url}}", string.Format("{0}profil/{1}" ,publicClientEndpoint, userSender.Id))
						.Replace("{{user.photo}}", WebUtility.HtmlEncode(userSender.Photo))
						.Replace("{{user.name}}", WebUtility.HtmlEncode(userSender.Name))
						.Replace("{{movie.name}}", WebUtility.HtmlEncode(movie.Name))
						.Replace("{{movie.image}}", WebUtility.HtmlEncode(movie.Photo))
						.Replace("{{movie.date}}", movie.ReleaseDate.ToString("dd/MM/yyyy"))
						.Replace("{{movie.link}}", string.Format("{0}film/{1}" ,publicClientEndpoint, movie.Id))
						.Replace("{{movie.synopsis}}", movie.Synopsis)
						.Replace("{{sentence}}", sentence);
			}
			
			EmailManager.Instance.Send(message);
		}
	}
}
