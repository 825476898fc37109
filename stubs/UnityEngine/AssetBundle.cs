// Stands in for the engine's AssetBundle. The stand-in cannot read engine bundles, so no bundle is ever made (WWW's
// assetBundle is null) and the code's own fallback runs; the members below are those the code calls on one.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public bool Contains(string name) { return false; }
		public Object Load(string name) { return null; }
	}
}
