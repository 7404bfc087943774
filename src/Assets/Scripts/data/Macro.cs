namespace Assets.Scripts.data
{
	/// <summary>
	/// マクロ (AppData.cs が using の別名で名前を付けているだけで、メンバーはまだ使われていません)
	/// </summary>
	public class Macro
	{
	}
}
