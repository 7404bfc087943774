// Stands in for the maker's bririlin ConnectionException (bririlin.unity.io): a failed connection, with
// its status number.
using System;

namespace bririlin.unity.io
{
	public class ConnectionException : Exception
	{
		private readonly int status_;

		public ConnectionException(int status, string message) : base(message)
		{
			status_ = status;
		}

		public int GetStatus()
		{
			return status_;
		}
	}
}
