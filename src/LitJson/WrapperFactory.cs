/*
 * Delegate that produces a new IJsonWrapper instance, so callers choose which container type is
 * built.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory();
}
