using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MongoDB.Bson;

namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// Common helpers of the services: checks on strings and identifiers, html text cleaning,
    /// images and urls helpers, enums and objects helpers.
    /// Every method can be called in its static form (Utility.IsNullOrEmpty(value)) or as an extension (value.IsNullOrEmpty()).
    /// </summary>
    public static class Utility
    {
        #region Attributes

        private static readonly Random Random = new Random();

        private static readonly object RandomLock = new object();

        private static readonly Regex SpacesRegex = new Regex(@"\s+", RegexOptions.Compiled);

        #endregion

        #region Strings

        /// <summary>
        /// To know if a string is null or empty
        /// </summary>
        /// <param name="value">The string to check</param>
        /// <returns>True when there is no text</returns>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// To know if a string is a MongoDB identifier (24 hexadecimal characters)
        /// </summary>
        /// <param name="value">The string to check</param>
        /// <returns>True when the string is an ObjectId</returns>
        public static bool IsObjectId(this string value)
        {
            if (value == null || value.Length != 24)
            {
                return false;
            }
            return ObjectId.TryParse(value, out _);
        }

        /// <summary>
        /// To know if a string is a number (integer or decimal, with a point or a comma)
        /// </summary>
        /// <param name="value">The string to check</param>
        /// <returns>True when the string is a number</returns>
        public static bool IsNumeric(this string value)
        {
            if (value.IsNullOrEmpty())
            {
                return false;
            }
            var text = value.Trim().Replace(',', '.');
            return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// To replace every character out of ASCII (accents, typographic signs...) by its numeric html code (&amp;#233; for é),
        /// so that a text put into an html file keeps its characters whatever the file encoding is read as
        /// </summary>
        /// <param name="value">The text (html encoded already or plain)</param>
        /// <returns>The text with only ASCII characters</returns>
        public static string ReplaceAccentsByIsoCode(this string value)
        {
            if (value.IsNullOrEmpty())
            {
                return value;
            }
            var builder = new StringBuilder(value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                var c = value[i];
                if (c < 128)
                {
                    builder.Append(c);
                    continue;
                }
                var code = char.IsHighSurrogate(c) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1])
                    ? char.ConvertToUtf32(c, value[++i])
                    : c;
                builder.Append("&#").Append(code).Append(';');
            }
            return builder.ToString();
        }

        /// <summary>
        /// To clean the inner text of an html document: html entities decoded, spaces and new lines collapsed, trimmed
        /// </summary>
        /// <param name="innerText">The inner text of an html node</param>
        /// <returns>The cleaned text</returns>
        public static string InnerTextCleaner(this string innerText)
        {
            if (innerText == null)
            {
                return string.Empty;
            }
            var text = WebUtility.HtmlDecode(innerText).Replace('\u00A0', ' ');
            return SpacesRegex.Replace(text, " ").Trim();
        }

        /// <summary>
        /// To get the user name part of an email (the part before the @)
        /// </summary>
        /// <param name="email">The email</param>
        /// <returns>The user name of the email</returns>
        public static string GetUserNameOfEmail(this string email)
        {
            if (email.IsNullOrEmpty())
            {
                return string.Empty;
            }
            var index = email.IndexOf('@');
            return (index < 0 ? email : email.Substring(0, index)).Trim();
        }

        #endregion

        #region Lists

        /// <summary>
        /// To write a list of words as a sentence: "a", "a et b", "a, b et c"
        /// </summary>
        /// <param name="items">The words (empty ones are left out)</param>
        /// <returns>The sentence, empty when there are no words</returns>
        public static string ListToSentence(this IEnumerable<string> items)
        {
            var words = items?.Where(a => !a.IsNullOrEmpty()).Select(a => a.Trim()).ToList() ?? new List<string>();
            if (words.Count < 2)
            {
                return words.FirstOrDefault() ?? string.Empty;
            }
            return $"{string.Join(", ", words.Take(words.Count - 1))} et {words.Last()}";
        }

        /// <summary>
        /// To get the items of a sequence without its last one
        /// </summary>
        /// <typeparam name="T">The type of the items</typeparam>
        /// <param name="items">The items</param>
        /// <returns>Every item but the last one</returns>
        public static IEnumerable<T> WithoutLast<T>(this IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }
            return WithoutLastIterator(items);
        }

        private static IEnumerable<T> WithoutLastIterator<T>(IEnumerable<T> items)
        {
            using (var enumerator = items.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                {
                    yield break;
                }
                var previous = enumerator.Current;
                while (enumerator.MoveNext())
                {
                    yield return previous;
                    previous = enumerator.Current;
                }
            }
        }

        /// <summary>
        /// To get a copy of a list with its items in a random order
        /// </summary>
        /// <typeparam name="T">The type of the items</typeparam>
        /// <param name="items">The items</param>
        /// <returns>The shuffled list, an empty list when there are no items</returns>
        public static List<T> ToRandom<T>(this IEnumerable<T> items)
        {
            var result = items?.ToList() ?? new List<T>();
            lock (RandomLock)
            {
                for (var i = result.Count - 1; i > 0; i--)
                {
                    var j = Random.Next(i + 1);
                    var tmp = result[i];
                    result[i] = result[j];
                    result[j] = tmp;
                }
            }
            return result;
        }

        #endregion

        #region Enums

        /// <summary>
        /// To get all the values of an enum
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <returns>The list of values</returns>
        public static List<T> GetEnumList<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }

        #endregion

        #region Objects

        /// <summary>
        /// To copy the values of the public readable properties of a source into the writable properties of the same name and type of a destination
        /// </summary>
        /// <param name="source">The object to copy from</param>
        /// <param name="destination">The object to copy to</param>
        public static void TransfertProperties(object source, object destination)
        {
            if (source == null || destination == null)
            {
                return;
            }
            var destinationProperties = destination.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(a => a.CanWrite && a.GetIndexParameters().Length == 0).ToList();
            foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(a => a.CanRead && a.GetIndexParameters().Length == 0))
            {
                var target = destinationProperties.FirstOrDefault(a => a.Name == property.Name && a.PropertyType.IsAssignableFrom(property.PropertyType));
                target?.SetValue(destination, property.GetValue(source));
            }
        }

        #endregion

        #region Web

        /// <summary>
        /// To know if an address answers: a web address (http, https, ftp) is asked, a local path or a file address is looked for on the disk
        /// </summary>
        /// <param name="url">The address</param>
        /// <returns>True when the address exists</returns>
        public static bool URLExists(this string url)
        {
            if (url.IsNullOrEmpty())
            {
                return false;
            }
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || uri.IsFile)
            {
                var path = uri != null && uri.IsFile ? uri.LocalPath : url;
                return File.Exists(path) || Directory.Exists(path);
            }
            try
            {
                var request = WebRequest.Create(uri);
                request.Timeout = 15000;
                if (request is HttpWebRequest httpRequest)
                {
                    httpRequest.Method = "HEAD";
                    using (var response = (HttpWebResponse)httpRequest.GetResponse())
                    {
                        return (int)response.StatusCode < 400;
                    }
                }
                if (request is FtpWebRequest ftpRequest)
                {
                    ftpRequest.Method = WebRequestMethods.Ftp.GetFileSize;
                }
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>
        /// To get the height and the width of an image from its address (web address or local path)
        /// </summary>
        /// <param name="image">The address of the image</param>
        /// <returns>Item1: the height, Item2: the width; null when the image cannot be read</returns>
        public static Tuple<int, int> GetHeigthWidthImage(this string image)
        {
            if (image.IsNullOrEmpty())
            {
                return null;
            }
            try
            {
                byte[] data;
                if (Uri.TryCreate(image, UriKind.Absolute, out var uri) && !uri.IsFile)
                {
                    using (var client = new WebClient())
                    {
                        data = client.DownloadData(uri);
                    }
                }
                else
                {
                    var path = uri != null && uri.IsFile ? uri.LocalPath : image;
                    if (!File.Exists(path))
                    {
                        return null;
                    }
                    data = File.ReadAllBytes(path);
                }
                using (var stream = new MemoryStream(data))
                using (var bitmap = Image.FromStream(stream, false, false))
                {
                    return new Tuple<int, int>(bitmap.Height, bitmap.Width);
                }
            }
            catch (Exception e) when (e is WebException || e is IOException || e is ArgumentException || e is NotSupportedException || e is UnauthorizedAccessException)
            {
                // unreachable address, unreadable file or data that is not an image
                return null;
            }
        }

        #endregion
    }
}
