// Stand-in for the More Effective Coroutines plug-in (MEC): FileUtils only imports the namespace.
namespace MEC
{
}
