// Stand-in for the CS.FlickGesture gesture library: ChainModeManager.cs and ComboModeManager.cs
// import this namespace but use none of its members. A namespace without a type does not reach
// another assembly, so it holds one empty internal class.
namespace CS.FlickGesture
{
	internal static class FlickGesture
	{
	}
}
