namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// The kinds of <see cref="IValidator"/>: their names in the container
    /// </summary>
    public enum ValidatorType
    {
        Email,
        PhoneNumber
    }
}
