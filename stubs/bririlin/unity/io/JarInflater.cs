// Stands in for the maker's bririlin JarInflater (bririlin.unity.io): opens the jar (zip) held in a record
// and gives its files as streams.
using System.IO;
using System.IO.Compression;
using java.io;

namespace bririlin.unity.io
{
	public class JarInflater
	{
		private ZipArchive zip_;

		public JarInflater(byte[] jar)
		{
			zip_ = new ZipArchive(new MemoryStream(jar), ZipArchiveMode.Read);
		}

		// The file's bytes as a stream, or null when the jar has no such file.
		public InputStream GetInputStream(string name)
		{
			ZipArchiveEntry entry = zip_.GetEntry(name);
			if (entry == null)
			{
				return null;
			}
			MemoryStream ms = new MemoryStream();
			using (Stream s = entry.Open())
			{
				s.CopyTo(ms);
			}
			return new ByteArrayInputStream(ms.ToArray());
		}

		public void Close()
		{
			if (zip_ != null)
			{
				zip_.Dispose();
				zip_ = null;
			}
		}
	}
}
