/*
 * Declares a callback delegate with no parameters and no return value.
 */
namespace Fish
{
    public delegate void MessageCallback();
}
