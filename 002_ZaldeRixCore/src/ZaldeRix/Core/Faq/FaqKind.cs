/*
 * Distinguishes FAQ entries that are tours from those that are guides.
 */
namespace ZaldeRix.Core.Faq
{
    public enum FaqKind
    {
        Tour,
        Guide,
    }
}
