/*
 * Context states LitJson tracks while writing: inside an array or object, expecting a property, or
 * a value.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
