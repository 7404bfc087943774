// Stands in for the maker's bririlin Log (bririlin.unity.util): debug output to standard error, written
// only when the PRINT debug switch is on (see Config).
using System;
using bririlin.common.cfg;

namespace bririlin.unity.util
{
	public static class Log
	{
		public static void Print(object msg)
		{
			if (Config.PRINT)
			{
				Console.Error.Write(msg);
			}
		}

		public static void Println(object msg)
		{
			if (Config.PRINT)
			{
				Console.Error.WriteLine(msg);
			}
		}

		public static void Info(object msg)
		{
			Println(msg);
		}

		public static void Info(string msg, Exception e)
		{
			Println(e == null ? msg : msg + "\n" + e);
		}
	}
}
