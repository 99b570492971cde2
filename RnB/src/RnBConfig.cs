/*
 * Declares a public class with no members beyond an empty constructor.
 */
namespace RnB
{
    public class RnBConfig
    {
        public RnBConfig()
        {
        }
    }
}
