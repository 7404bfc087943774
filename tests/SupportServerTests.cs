using System.IO;
using System.Text;
using bririlin.common.cfg;
using bririlin.unity.io;
using Xunit;

namespace Game.Tests
{
	public class SupportServerTests
	{
		private static string Text(byte[] b)
		{
			return Encoding.UTF8.GetString(b);
		}

		[Fact]
		public void SentSaveIsKeptUnderItsCodeAndReceivedBackInPiecesThenDeleted()
		{
			string dir = Path.Combine(Path.GetTempPath(), "sp-test-" + Path.GetRandomFileName());
			System.Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			string url = Config.URL_SP + "&ver=300";
			// as SpForm.Run sends: the info first, then the save in pieces
			Http.Connect(url + "&file=info&index=0&date=(2024.05.01_12.00.00)", Encoding.UTF8.GetBytes("dev=android"), true);
			Http.Connect(url + "&file=save&index=0&date=(2024.05.01_12.00.00)", Encoding.UTF8.GetBytes("save0"), true);
			Http.Connect(url + "&file=save&index=1&date=(2024.05.01_12.00.00)", new byte[] { 2, 255 }, true);
			Assert.True(File.Exists(Path.Combine(dir, "server", "sp", "1.txt")));

			string load = url + "&load=1.bin";
			Assert.Equal("7", Text(Http.Connect(load + "&size=1", null, false)));
			Assert.Equal(new byte[] { 48, 2 }, Http.Connect(load + "&pos=4&len=2", null, false));
			Assert.Equal("OK", Text(Http.Connect(url + "&delete=1.bin", null, true)));
			Assert.Equal("0", Text(Http.Connect(load + "&size=1", null, false)));
			Assert.Equal("NG", Text(Http.Connect(url + "&load=1.bin", null, false)));
			Assert.Throws<ConnectionException>(() => Http.Connect("http://support.example/sp/gm0.php?pid=0&size=1", null, false));
			Directory.Delete(dir, true);
		}
	}
}
