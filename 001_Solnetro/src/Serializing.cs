/*
 * Declares an empty public class with no members of its own.
 */
namespace Solnetro
{
    public class Serializing
    {
    }
}
