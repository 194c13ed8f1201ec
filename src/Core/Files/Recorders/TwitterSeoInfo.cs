namespace Common.Core.Files.Recorders
{
    /// <summary>
    /// Twitter card meta values, one property per "twitter:" tag.
    /// </summary>
    public class TwitterSeoInfo
    {
        /// <summary>
        /// ex: twitter:image => Image
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// twitter:card => CardType
        /// </summary>
        public string CardType { get; set; }

    }
}
