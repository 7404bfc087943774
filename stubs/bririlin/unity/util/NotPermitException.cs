// Stands in for the maker's bririlin NotPermitException (bririlin.unity.util): the app may not start;
// DisplayMessage is the reason shown to the player.
using System;

namespace bririlin.unity.util
{
	public class NotPermitException : Exception
	{
		public NotPermitException(string displayMessage) : base(displayMessage)
		{
			DisplayMessage = displayMessage;
		}

		public string DisplayMessage { get; private set; }
	}
}
