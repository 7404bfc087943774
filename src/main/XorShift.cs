namespace main
{
	/// <summary>
	/// XorShift 乱数 (SubForm.4.cs が using の別名で名前を付けているだけで、メンバーはまだ使われていません)
	/// </summary>
	public class XorShift
	{
	}
}
