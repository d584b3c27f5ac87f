/*
 * Custom import hooks that turn a JSON-side input into a target value, typed public and untyped
 * internal.
 */
namespace LitJson
{
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal delegate object ImporterFunc(object input);
}
