namespace data.Generator
{
	/// <summary>
	/// 発電 (AppData.Effects.cs が using の別名で名前を付けているだけで、メンバーはまだ使われていません)
	/// </summary>
	public class Electric
	{
	}
}
