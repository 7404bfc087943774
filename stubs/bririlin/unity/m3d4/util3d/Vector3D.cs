// Stand-in for the maker's bririlin Vector3D (bririlin.unity.m3d4.util3d): a 3D vector.

namespace bririlin.unity.m3d4.util3d
{
	public class Vector3D
	{
		private float x_;
		private float y_;
		private float z_;

		public void Set(float x, float y, float z)
		{
			x_ = x;
			y_ = y;
			z_ = z;
		}

		public void Normalize()
		{
			float len = (float)System.Math.Sqrt(x_ * x_ + y_ * y_ + z_ * z_);
			if (len > 0f)
			{
				x_ /= len;
				y_ /= len;
				z_ /= len;
			}
		}

		public float GetX()
		{
			return x_;
		}

		public float GetY()
		{
			return y_;
		}
	}
}
