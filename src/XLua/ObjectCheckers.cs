/*
 * Delegate answering a yes or no check on the Lua value at stack index idx of state L.
 */
using RealStatePtr = System.IntPtr;

namespace XLua {
	public delegate bool ObjectCheck(RealStatePtr L, int idx);
}
