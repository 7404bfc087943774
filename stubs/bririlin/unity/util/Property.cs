// Stands in for the maker's bririlin Property (bririlin.unity.util): a save-data container of ints, longs,
// strings and byte blocks, starting from given defaults, turned into bytes and back. The bytes begin
// with the property's name, so Load refuses the bytes of another kind of property.
using System.IO;
using java.io;

namespace bririlin.unity.util
{
	public class Property
	{
		private readonly string name_;

		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;

		public Property(string name, int[] defInts, long[] defLngs, string[] defStrs, byte[][] defBins)
		{
			name_ = name;
			ints = (int[])defInts.Clone();
			lngs = (long[])defLngs.Clone();
			strs = (string[])defStrs.Clone();
			bins = (byte[][])defBins.Clone();
		}

		// Takes the values in data; values data lacks keep their defaults, values beyond the defaults are left.
		public void Load(byte[] data)
		{
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			if (StreamUtil.ReadString(stream) != name_)
			{
				throw new IOException("not a " + name_ + " property");
			}
			int n = StreamUtil.ReadInt(stream);
			for (int i = 0; i < n; i++)
			{
				int v = StreamUtil.ReadInt(stream);
				if (i < ints.Length)
				{
					ints[i] = v;
				}
			}
			n = StreamUtil.ReadInt(stream);
			for (int i = 0; i < n; i++)
			{
				long v = StreamUtil.ReadLong(stream);
				if (i < lngs.Length)
				{
					lngs[i] = v;
				}
			}
			n = StreamUtil.ReadInt(stream);
			for (int i = 0; i < n; i++)
			{
				string v = StreamUtil.ReadString(stream);
				if (i < strs.Length)
				{
					strs[i] = v;
				}
			}
			n = StreamUtil.ReadInt(stream);
			for (int i = 0; i < n; i++)
			{
				byte[] v = StreamUtil.Read(stream, true);
				if (i < bins.Length)
				{
					bins[i] = v;
				}
			}
		}

		public byte[] ToByteArray()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteString(os, name_);
			StreamUtil.WriteInt(os, ints.Length);
			foreach (int v in ints)
			{
				StreamUtil.WriteInt(os, v);
			}
			StreamUtil.WriteInt(os, lngs.Length);
			foreach (long v in lngs)
			{
				StreamUtil.WriteLong(os, v);
			}
			StreamUtil.WriteInt(os, strs.Length);
			foreach (string v in strs)
			{
				StreamUtil.WriteString(os, v);
			}
			StreamUtil.WriteInt(os, bins.Length);
			foreach (byte[] v in bins)
			{
				StreamUtil.Write(os, v, true);
			}
			return os.ToByteArray();
		}
	}
}
