using System;
using System.Text;
using NLog;

namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Logger that writes into an NLog logger and, when the process runs as a TeamCity build step
    /// (environment variable TEAMCITY_VERSION set), also writes each message as a TeamCity service message on the console
    /// </summary>
    public class TeamcityLogger : IProviderLogger
    {
        #region Attributes

        private readonly ILogger _logger;

        #endregion

        #region Constructors

        /// <summary>
        /// To initialize the logger over an NLog logger
        /// </summary>
        /// <param name="logger">The NLog logger</param>
        public TeamcityLogger(ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        #endregion

        #region Public methods

        /// <inheritdoc />
        public void Info(string message)
        {
            _logger.Info(message);
            WriteServiceMessage(message, "NORMAL");
        }

        /// <inheritdoc />
        public void Error(string message)
        {
            _logger.Error(message);
            WriteServiceMessage(message, "ERROR");
        }

        #endregion

        #region Private methods

        private static void WriteServiceMessage(string message, string status)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TEAMCITY_VERSION")))
            {
                return;
            }
            Console.WriteLine($"##teamcity[message text='{Escape(message)}' status='{status}']");
        }

        /// <summary>
        /// To escape a value of a TeamCity service message
        /// </summary>
        private static string Escape(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var builder = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '|': builder.Append("||"); break;
                    case '\'': builder.Append("|'"); break;
                    case '\n': builder.Append("|n"); break;
                    case '\r': builder.Append("|r"); break;
                    case '[': builder.Append("|["); break;
                    case ']': builder.Append("|]"); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }

        #endregion
    }
}
