// Stand-in for the maker's bririlin MeshManager (bririlin.unity.ui): the depth used to sort
// what is drawn next. Nothing is drawn; the depth settings are kept.

namespace bririlin.unity.ui
{
	public class MeshManager
	{
		private int depth_;
		private bool relative_;
		private int layer_;

		public void SetDepth(int depth, bool relative)
		{
			depth_ = depth;
			relative_ = relative;
		}

		// what is drawn next goes in front of everything
		public void SetDepthFront()
		{
			depth_ = int.MinValue;
			relative_ = false;
		}

		public void SetDepthLayer(int layer)
		{
			layer_ = layer;
		}
	}
}
