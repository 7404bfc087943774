/*
 * Rounds a float to the nearest int with halves going up: 2.5 gives 3, and -2.5 gives -2 because
 * Floor(-2.0) is -2.
 */
namespace main
{
	public class Util
	{
		/// <summary>
		/// 四捨五入して整数にする
		/// </summary>
		public static int Around(float value)
		{
			return (int)System.Math.Floor(value + 0.5f);
		}
	}
}
