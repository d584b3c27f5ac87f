/*
 * Token kinds the template engine distinguishes: Code, Eval and Text.
 */
namespace XLua.TemplateEngine
{
    public enum TokenType
    {
        Code, Eval, Text
    }
}
