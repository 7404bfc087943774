// Stands in for the maker's bririlin Http (bririlin.unity.io): this host makes no network connections.
// The maker's servers are answered in-process (GameServer); every other Connect fails with a
// ConnectionException; the failure is kept for the error screens
// (GetErrorUrl/GetErrorCode read it, the Pop calls read and clear it).
using bririlin.unity.util;

namespace bririlin.unity.io
{
	public static class Http
	{
		// Status of a connection that could not be made at all.
		internal const int STATUS_NO_CONNECTION = -1;

		private static readonly object lock_ = new object();
		private static string errorUrl_;
		private static int errorCode_;
		private static string errorText_;

		public static byte[] Connect(string url, byte[] data, bool post)
		{
			byte[] answer = GameServer.Answer(url, data);
			if (answer != null)
			{
				return answer;
			}
			SetError(url, STATUS_NO_CONNECTION, Language.LT("通信に失敗しました。", null));
			throw new ConnectionException(STATUS_NO_CONNECTION, "no network: " + url);
		}

		// Keeps a failure of a connection (also of the local game-server stand-in, BririlinService).
		internal static void SetError(string url, int code, string text)
		{
			lock (lock_)
			{
				errorUrl_ = url;
				errorCode_ = code;
				errorText_ = text;
			}
		}

		public static string GetErrorUrl()
		{
			return errorUrl_;
		}

		public static int GetErrorCode()
		{
			return errorCode_;
		}

		public static int PopErrorCode()
		{
			lock (lock_)
			{
				int code = errorCode_;
				errorCode_ = 0;
				return code;
			}
		}

		public static string PopErrorText()
		{
			lock (lock_)
			{
				string text = errorText_;
				errorText_ = null;
				return text;
			}
		}
	}
}
