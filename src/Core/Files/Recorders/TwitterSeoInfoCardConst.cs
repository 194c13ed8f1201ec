/*
 * Holds the two Twitter card type values as constant strings.
 */
namespace Common.Core.Files.Recorders
{
    public static class TwitterSeoInfoCardConst
    {
        public const string SummaryLarge = "summary_large_image";
        public const string Summary = "summary";
    }
}
