using System.IO;
using bririlin.unity.io;

namespace Assets.Scripts.data
{
	/// <summary>
	/// セーブの控えを端末の外部フォルダに置く (GameDefines.ISSaveOut の時)。
	/// 外部フォルダはセーブ領域の横の extern/ です。
	/// </summary>
	public class MonkeyData
	{
		public const string SAVE_FILE = "save.dat";

		internal static string GetExternDir()
		{
			return Path.Combine(RecordStore.GetSaveDir(), "extern");
		}

		/// <summary>
		/// セーブデータ (AppData.save_ の中身) を外部フォルダに書く
		/// </summary>
		public static void SaveDataToAndroidExternDir(byte[] data)
		{
			string dir = GetExternDir();
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(Path.Combine(dir, SAVE_FILE), data);
		}
	}
}
