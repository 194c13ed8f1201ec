/*
 * Sends the email telling a receiver that a user suggests a movie. Send checks its arguments, sets
 * the recipient and a French subject built from the sender's and movie's names, downloads an HTML
 * template from the configured templates location, fills its placeholders and hands the message to
 * EmailManager.Instance.
 */
using System;
using System.Configuration;
using System.Net;
using Common.Email.Service;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Microsoft.AspNet.Identity;


namespace Common.Core.Users.Notifications
{
	public class AdviseMovieToEmailSender : IAdviseMovieToEmailSender
	{
		/// <summary>
		///     Send email
		/// </summary>
		public void Send(UserConversations userSender, string userRecieverEmail, Cinema movie)
		{
			if (userSender == null) throw new ArgumentNullException("userSender");
			if (userRecieverEmail == null) throw new ArgumentNullException("userRecieverEmail");
			if (movie == null) throw new ArgumentNullException("movie");

			var message = new IdentityMessage
			{
				Destination = userRecieverEmail,
				Subject = string.Format("{0} vous suggère le film {1}", userSender.Name, movie.Name)
			};

			var publicClientEndpoint = ConfigurationManager.AppSettings["public-client-location"];

			// DownloadString blocks, and a failed download throws before any email is sent.
			using(var client = new WebClient())
			{
				// Each Replace swaps every occurrence of one placeholder. The profile and film
				// links join the public-client setting straight to "profil/" or "film/" with no
				// separator added. The date has a two-digit day and month and a four-digit year,
				// and its separator comes from the current culture.
				message.Body =
					client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/advise.movie.to.html").Replace("{{user.url}}",
						string.Format("{0}profil/{1}", publicClientEndpoint, userSender.Id))
						.Replace("{{user.photo}}", WebUtility.HtmlEncode(userSender.Photo))
						.Replace("{{user.name}}", WebUtility.HtmlEncode(userSender.Name))
						.Replace("{{movie.name}}", WebUtility.HtmlEncode(movie.Name))
						.Replace("{{movie.image}}", WebUtility.HtmlEncode(movie.Photo))
						.Replace("{{movie.date}}", movie.ReleaseDate.ToString("dd/MM/yyyy"))
						.Replace("{{movie.link}}", string.Format("{0}film/{1}", publicClientEndpoint, movie.Id))
						.Replace("{{movie.synopsis}}", movie.Synopsis);
			}

			EmailManager.Instance.Send(message);
		}
	}
}
