namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Logger of the providers, propagers and recorders run by the build server jobs
    /// </summary>
    public interface IProviderLogger
    {
        /// <summary>
        /// To log an information message
        /// </summary>
        /// <param name="message">The message</param>
        void Info(string message);

        /// <summary>
        /// To log an error message
        /// </summary>
        /// <param name="message">The message</param>
        void Error(string message);
    }
}
