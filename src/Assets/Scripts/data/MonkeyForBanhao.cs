/*
 * Keeps the state used by the USEBANHAO handling: the names as they were before replacement, a
 * flag for a newly created save area, and a single instance made on first GetInstance.
 * FirstTimeCopyStorage is a coroutine that waits one yield, then copies the save kept in the
 * extern folder into record (0,1), but only when the flag is set and the file exists.
 * SaveStreamDownloadData writes received data beside that save.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using bririlin.unity.io;

namespace Assets.Scripts.data
{
	/// <summary>
	/// 版号版 (審査版) の対応。
	/// ・人や掲示板の名前を置き換える時、元の名前を控えておく (USEBANHAO の時)
	/// ・初めての起動で、外部フォルダに控えたセーブをセーブ領域に戻す
	/// ・受信したセーブデータを外部フォルダに控える
	/// </summary>
	public class MonkeyForBanhao
	{
		public const string DOWNLOAD_FILE = "download.dat";

		public static bool USEBANHAO = main.GameDefines.ISForShenHe;

		// BootForm がセーブ領域を新しく作った時にtrue (初めての起動)
		public static bool IsCreateRecordStoreOK = false;

		// 置き換える前の名前
		public static List<string> HumanNameList = new List<string>();
		public static List<string> HumanExplainList = new List<string>();
		public static List<string> BBSDataList = new List<string>();

		private static MonkeyForBanhao instance_;

		public static MonkeyForBanhao GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new MonkeyForBanhao();
			}
			return instance_;
		}

		/// <summary>
		/// 初めての起動なら、外部フォルダのセーブを空のセーブ枠1へ写す (コルーチン)
		/// </summary>
		public IEnumerator FirstTimeCopyStorage()
		{
			// 起動の次のフレーム (BootForm がセーブ領域を作った後)
			yield return null;
			if (!IsCreateRecordStoreOK)
			{
				yield break;
			}
			string path = Path.Combine(MonkeyData.GetExternDir(), MonkeyData.SAVE_FILE);
			if (!File.Exists(path))
			{
				yield break;
			}
			// A save that is already in record (0,1) is never overwritten.
			if (RecordStore.ReadRecord(0, 1).Length == 0)
			{
				RecordStore.WriteRecord(0, 1, File.ReadAllBytes(path));
			}
		}

		/// <summary>
		/// 受信したデータ ("save" で始まるセーブの束) を外部フォルダに控える
		/// </summary>
		public static void SaveStreamDownloadData(byte[] data)
		{
			string dir = MonkeyData.GetExternDir();
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(Path.Combine(dir, DOWNLOAD_FILE), data);
		}
	}
}
