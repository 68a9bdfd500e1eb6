/*
 * Declares an empty class with no members in this namespace.
 */
namespace Keyword_Research
{
    class Placeholder
    {
    }
}
