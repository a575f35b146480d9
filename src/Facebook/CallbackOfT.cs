/*
 * Declares a generic void callback delegate that receives one value of type T.
 */
namespace Facebook
{
    public delegate void Callback<T>(T value);
}
