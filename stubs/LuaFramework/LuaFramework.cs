// Stand-in for the LuaFramework library: MonsterManager only imports the namespace.
namespace LuaFramework
{
}
