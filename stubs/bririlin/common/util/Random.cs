// Stands in for the maker's bririlin Random (bririlin.common.util): AppData.cs names it in an alias;
// the game calls none of its members (its random numbers come from java.util.JRandom).
namespace bririlin.common.util
{
	public class Random
	{
	}
}
