// Stands in for the maker's Java-compatibility runtime, java.util: JRandom, JTool (array maker),
// JCalendar and JDate. Vector is in Vector.cs.
using System;

namespace java.util
{
	// java.util.Random: the same 48-bit linear congruential generator, so a seed gives Java's sequence.
	public class JRandom
	{
		private const long MULTIPLIER = 0x5DEECE66DL;
		private const long MASK = (1L << 48) - 1;
		private static long seedUniquifier_ = 8682522807148012L;

		private long seed_;

		public JRandom()
			: this(NextSeedUniquifier() ^ DateTime.UtcNow.Ticks)
		{
		}

		private static long NextSeedUniquifier()
		{
			lock (typeof(JRandom))
			{
				seedUniquifier_ = unchecked(seedUniquifier_ * 181783497276652981L);
				return seedUniquifier_;
			}
		}

		public JRandom(long seed)
		{
			seed_ = (seed ^ MULTIPLIER) & MASK;
		}

		private int Next(int bits)
		{
			lock (this)
			{
				seed_ = (seed_ * MULTIPLIER + 0xBL) & MASK;
				return (int)((ulong)seed_ >> (48 - bits));
			}
		}

		public int NextInt()
		{
			return Next(32);
		}

		// Uniform in [0, bound).
		public int NextInt(int bound)
		{
			if (bound <= 0)
			{
				throw new ArgumentException("bound must be positive");
			}
			if ((bound & -bound) == bound)
			{
				return (int)((bound * (long)Next(31)) >> 31);
			}
			int bits;
			int val;
			do
			{
				bits = Next(31);
				val = bits % bound;
			}
			while (bits - val + (bound - 1) < 0);
			return val;
		}
	}

	public static class JTool
	{
		// Makes a jagged array of type T (e.g. int[][]) with the given lengths, like Java's new int[a][b].
		public static T MakeArray<T>(params int[] lengths)
		{
			return (T)(object)Make(typeof(T), lengths, 0);
		}

		private static Array Make(Type arrayType, int[] lengths, int depth)
		{
			Type elem = arrayType.GetElementType();
			Array a = Array.CreateInstance(elem, lengths[depth]);
			if (depth + 1 < lengths.Length && elem.IsArray)
			{
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(Make(elem, lengths, depth + 1), i);
				}
			}
			return a;
		}
	}

	public class JDate
	{
		internal readonly long millis_;

		public JDate(long millis)
		{
			millis_ = millis;
		}
	}

	// java.util.Calendar in local time; Get takes Java's field numbers.
	public class JCalendar
	{
		private DateTime time_ = DateTime.Now;

		public static JCalendar GetInstance()
		{
			return new JCalendar();
		}

		public void SetTime(JDate date)
		{
			time_ = DateTimeOffset.FromUnixTimeMilliseconds(date.millis_).LocalDateTime;
		}

		public int Get(int field)
		{
			switch (field)
			{
			case 1: return time_.Year;
			case 2: return time_.Month - 1;
			case 5: return time_.Day;
			case 11: return time_.Hour;
			case 12: return time_.Minute;
			case 13: return time_.Second;
			}
			throw new ArgumentException("unsupported calendar field " + field);
		}
	}
}
