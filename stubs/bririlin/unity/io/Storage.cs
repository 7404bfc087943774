// Stands in for the maker's bririlin Storage (bririlin.unity.io): named files shipped in res/ beside the
// build output (image and data packages such as load.dat).
using System.IO;

namespace bririlin.unity.io
{
	public static class Storage
	{
		// kind and cached come from the maker's storage kinds; every named file here is a file in res/.
		public static byte[] Read(int kind, bool cached, string name)
		{
			return File.ReadAllBytes(Path.Combine(RecordStore.GetResourceDir(), name));
		}
	}
}
