namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// A validator of a value typed by a user (email, phone number...), registered in the container under a <see cref="ValidatorType"/> name
    /// </summary>
    public interface IValidator
    {
        /// <summary>
        /// To know if a value is valid
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <returns>True when the value is valid</returns>
        bool IsValid(string value);
    }
}
