/*
 * Game language codes, with English as the only value.
 */
namespace Zaltanix
{
    public enum LanguageCode
    {
        EN
    }
}
