// Stands in for the maker's game server (Lib.ConnectPHP: https://<host>/android/gm<PID>/cgi/<name>.php),
// answered in-process through Http.Connect. The host is the setting GAME_SERVER_HOST (Config.HOST,
// default localhost); nothing is sent over the network. Its data is kept under the save folder,
// in server/.
//   regist.php: registers an install; answers "OK" and the new install's number on the second line.
//   site/getselfsite.php: the maker's other sites, "state~label~url" joined by '@', from server/site.txt
//   (none when the file is not there); site/siteclick.php: counts a click in server/siteclick.txt.
// It also stands in for the maker's support server (Config.URL_SP, the path /sp/, SpForm), in sp/:
//   &file=info&index=0 starts an upload under the next number N (N.txt); &file=save&index=I adds the
//   I-th piece to N.bin. N is the code the save is received back with (N.bin, or save.bin for none).
//   &load=NAME&size=1 answers NAME's size ("0" when there is none); &load=NAME&pos=&len= its bytes;
//   &delete=NAME removes it. A request it does not know is answered "NG".
using System;
using System.Collections.Generic;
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
			if (uri.AbsolutePath.StartsWith("/sp/"))
			{
				return Support(uri.Query, data);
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

		private static byte[] Support(string query, byte[] data)
		{
			Dictionary<string, string> q = new Dictionary<string, string>();
			foreach (string pair in query.TrimStart('?').Split('&'))
			{
				int eq = pair.IndexOf('=');
				q[eq < 0 ? pair : pair.Substring(0, eq)] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
			string dir = Path.Combine(GetFolder(), "sp");
			Directory.CreateDirectory(dir);
			string last = Path.Combine(dir, "last.txt");
			string file;
			if (q.TryGetValue("file", out file) && q.ContainsKey("index"))
			{
				bool first = q["index"] == "0";
				int id = File.Exists(last) ? int.Parse(File.ReadAllText(last).Trim()) : 0;
				if (file == "info" && first)
				{
					File.WriteAllText(last, (++id).ToString());
				}
				string path = Path.Combine(dir, id + (file == "info" ? ".txt" : ".bin"));
				using (FileStream fs = new FileStream(path, first ? FileMode.Create : FileMode.Append))
				{
					fs.Write(data, 0, data.Length);
				}
				return Encoding.UTF8.GetBytes("OK");
			}
			if (q.TryGetValue("delete", out file))
			{
				File.Delete(Path.Combine(dir, Path.GetFileName(file)));
				return Encoding.UTF8.GetBytes("OK");
			}
			if (!q.TryGetValue("load", out file) || !q.ContainsKey("size") && !q.ContainsKey("pos"))
			{
				return Encoding.UTF8.GetBytes("NG");
			}
			string load = Path.Combine(dir, Path.GetFileName(file));
			byte[] saved = File.Exists(load) ? File.ReadAllBytes(load) : new byte[0];
			if (q.ContainsKey("size"))
			{
				return Encoding.UTF8.GetBytes(saved.Length.ToString());
			}
			int pos = int.Parse(q["pos"]);
			int len = Math.Min(int.Parse(q["len"]), saved.Length - pos);
			byte[] part = new byte[len];
			Array.Copy(saved, pos, part, 0, len);
			return part;
		}
	}
}
