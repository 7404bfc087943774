// Stands in for the maker's bririlin RecordStore (bririlin.unity.io): numbered records kept as files.
// Store 1 is the shipped resources, res/ beside the build output; store 0 is the saves, in the folder
// named by the environment variable GAME_SAVE_DIR (default save/ in the working directory).
// Record i of a store is the file "<i>.bin" in the store's folder.
using System;
using System.IO;
using java.io;

namespace bririlin.unity.io
{
	public class RecordStore
	{
		private static RecordStoreListener listener_;

		private readonly int store_;

		private RecordStore(int store)
		{
			store_ = store;
		}

		internal static string GetResourceDir()
		{
			return Path.Combine(AppContext.BaseDirectory, "res");
		}

		internal static string GetSaveDir()
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			if (string.IsNullOrEmpty(dir))
			{
				dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
			}
			return dir;
		}

		private static string GetPath(int store, int index)
		{
			return Path.Combine(store == 0 ? GetSaveDir() : GetResourceDir(), index + ".bin");
		}

		// Makes the save store (its folder) if it is not there yet.
		public static void CreateRecordStore()
		{
			Directory.CreateDirectory(GetSaveDir());
		}

		public static RecordStore OpenRecordStore(int store)
		{
			if (store == 0)
			{
				CreateRecordStore();
			}
			return new RecordStore(store);
		}

		// Called when writing a record fails; it may free memory and flush the stream again.
		public static void SetListener(RecordStoreListener listener)
		{
			listener_ = listener;
		}

		public static byte[] ReadRecord(int store, int index)
		{
			return System.IO.File.ReadAllBytes(GetPath(store, index));
		}

		public static void WriteRecord(int store, int index, byte[] data)
		{
			if (store == 0)
			{
				CreateRecordStore();
			}
			DataOutputStream dos = new DataOutputStream(new RecordOutputStream(GetPath(store, index)));
			dos.Write(data, 0, data.Length);
			try
			{
				dos.Flush();
			}
			catch (Exception err)
			{
				if (listener_ == null || !listener_.OnWriteRecordError(dos, err))
				{
					throw;
				}
			}
		}

		// The records are 0, 1, 2, ... as far as the files go without a gap.
		public int GetNumRecords()
		{
			int n = 0;
			while (System.IO.File.Exists(GetPath(store_, n)))
			{
				n++;
			}
			return n;
		}

		// Adds an empty record after the last one; a file needs no space kept for it, so size is not used.
		public int AddRecord(int size)
		{
			int index = GetNumRecords();
			System.IO.File.WriteAllBytes(GetPath(store_, index), new byte[0]);
			return index;
		}

		public byte[] ReadRecord(int index)
		{
			return ReadRecord(store_, index);
		}

		public void WriteRecord(int index, byte[] data)
		{
			WriteRecord(store_, index, data);
		}

		public int GetRecordSize(int index)
		{
			return (int)new FileInfo(GetPath(store_, index)).Length;
		}

		// Each read and write opens and closes its file; nothing stays open.
		public void CloseRecordStore()
		{
		}

		// Collects the bytes of a record and puts them in its file on Flush.
		private class RecordOutputStream : OutputStream
		{
			private readonly string path_;
			private readonly MemoryStream buf_ = new MemoryStream();

			public RecordOutputStream(string path)
			{
				path_ = path;
			}

			public override void Write(int b)
			{
				buf_.WriteByte((byte)b);
			}

			public override void Write(byte[] b, int off, int len)
			{
				buf_.Write(b, off, len);
			}

			public override void Flush()
			{
				System.IO.File.WriteAllBytes(path_, buf_.ToArray());
			}
		}
	}
}
