/*
 * Declares a parameterless, void-returning callback delegate in the Facebook namespace.
 */
namespace Facebook
{
    public delegate void Callback();
}
