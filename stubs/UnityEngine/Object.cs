// Stand-in for the Unity engine (UnityEngine): the object model with Unity's null semantics.
namespace UnityEngine
{
}
