// Stand-in for the maker's bririlin Matrix (bririlin.unity.ui): a 2D drawing transform.

namespace bririlin.unity.ui
{
	public class Matrix
	{
		public float ScaleX = 1f;
		public float ScaleY = 1f;
		public float CenterX;
		public float CenterY;

		public static Matrix Scale(float sx, float sy, float cx, float cy)
		{
			Matrix m = new Matrix();
			m.ScaleX = sx;
			m.ScaleY = sy;
			m.CenterX = cx;
			m.CenterY = cy;
			return m;
		}
	}
}
