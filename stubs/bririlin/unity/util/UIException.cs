// Stands in for the maker's bririlin UIException (bririlin.unity.util): a failure of the framework's
// screens, with a status number.
using System;

namespace bririlin.unity.util
{
	public class UIException : Exception
	{
		private readonly int status_;

		public UIException(int status, string message) : base(message)
		{
			status_ = status;
		}

		public int GetStatus()
		{
			return status_;
		}
	}
}
