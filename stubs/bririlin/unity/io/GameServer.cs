// Stands in for the maker's game server (Lib.ConnectPHP: http://<host>/android/gm<PID>/cgi/<name>.php),
// answered in-process through Http.Connect. The host is the setting GAME_SERVER_HOST (Config.HOST,
// default localhost); nothing is sent over the network. Its data is kept under the save folder,
// in server/.
//   regist.php: registers an install; answers "OK" and the new install's number on the second line.
//   site/getselfsite.php: the maker's other sites, "state~label~url" joined by '@', from server/site.txt
//   (none when the file is not there); site/siteclick.php: counts a click in server/siteclick.txt.
using System;
using System.IO;
using System.Text;
using bririlin.common.cfg;

namespace bririlin.unity.io
{
	internal static class GameServer
	{
		internal static string GetFolder()
		{
			string dir = Path.Combine(RecordStore.GetSaveDir(), "server");
			Directory.CreateDirectory(dir);
			return dir;
		}

		// the answer to a request for the game server, or null when the address is not its own
		internal static byte[] Answer(string url, byte[] data)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.Authority != Config.HOST)
			{
				return null;
			}
			string name = uri.AbsolutePath.Substring(uri.AbsolutePath.LastIndexOf('/') + 1);
			if (name == "regist.php")
			{
				string file = Path.Combine(GetFolder(), "regist.txt");
				int id = File.Exists(file) ? int.Parse(File.ReadAllText(file).Trim()) + 1 : 1;
				File.WriteAllText(file, id.ToString());
				return Encoding.UTF8.GetBytes("OK\n" + id + "\n");
			}
			if (name == "getselfsite.php")
			{
				string file = Path.Combine(GetFolder(), "site.txt");
				return File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
			}
			if (name == "siteclick.php")
			{
				File.AppendAllText(Path.Combine(GetFolder(), "siteclick.txt"), uri.Query + "\n");
				return Encoding.UTF8.GetBytes("OK");
			}
			return null;
		}
	}
}
