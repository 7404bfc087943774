// Stand-in for the maker's bririlin DepthInfo (bririlin.unity.ui): a run of sprites of a
// Seb frame drawn at one depth.

namespace bririlin.unity.ui
{
	public class DepthInfo
	{
		public int depth;
		public int start;
		public int length;
	}
}
