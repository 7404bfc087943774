// The start (Unity's part): filled in when main.Main compiles.
public static class Program
{
	public static int Main(string[] args)
	{
		System.Console.WriteLine("the game does not build yet: see README.md");
		return 1;
	}
}
