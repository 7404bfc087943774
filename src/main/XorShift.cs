namespace main
{
	/// <summary>
	/// XorShift 乱数 (SubForm.Factory.cs が using の別名で名前を付けているだけで、メンバーはまだ使われていません)
	/// </summary>
	public class XorShift
	{
	}
}
