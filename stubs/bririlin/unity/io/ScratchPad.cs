// Stands in for the maker's bririlin ScratchPad (bririlin.unity.io): the i-appli scratch pads, each a file
// "sp<index>.bin" in the save folder (see RecordStore).
using System;
using System.IO;

namespace bririlin.unity.io
{
	public static class ScratchPad
	{
		private static string GetPath(int index)
		{
			return Path.Combine(RecordStore.GetSaveDir(), "sp" + index + ".bin");
		}

		public static int GetSPSize(int index)
		{
			FileInfo fi = new FileInfo(GetPath(index));
			return fi.Exists ? (int)fi.Length : 0;
		}

		public static byte[] ReadByteArray(int index, int offset, int length)
		{
			byte[] buf = new byte[length];
			string path = GetPath(index);
			if (File.Exists(path))
			{
				byte[] all = File.ReadAllBytes(path);
				int n = Math.Max(0, Math.Min(length, all.Length - offset));
				Array.Copy(all, offset, buf, 0, n);
			}
			return buf;
		}

		public static void WriteByteArray(int index, int offset, byte[] data)
		{
			RecordStore.CreateRecordStore();
			string path = GetPath(index);
			byte[] all = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
			if (all.Length < offset + data.Length)
			{
				Array.Resize(ref all, offset + data.Length);
			}
			Array.Copy(data, 0, all, offset, data.Length);
			File.WriteAllBytes(path, all);
		}
	}
}
