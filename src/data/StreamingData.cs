/*
 * Holds one process-wide list of banned words and answers whether a text contains any of them. A
 * coroutine fills the list by reading a text resource from a jar record. Until that coroutine
 * finishes, the list stays empty, so every check returns false.
 */
using System.Collections;
using bririlin.unity.io;
using bririlin.unity.util;

namespace data
{
	/// <summary>
	/// 起動後に読み込む追加データ (禁止ワード)。
	/// 禁止ワードはリソースのjar (レコード(1,14)) の banword.txt で、一行に一語です。
	/// </summary>
	public class StreamingData
	{
		private static StreamingData instance_;

		/// <summary>
		/// Starts empty so checks work before loading, and it is replaced as a whole only when the
		/// resource yields an array.
		/// </summary>
		private string[] banWords_ = new string[0];

		public static StreamingData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new StreamingData();
			}
			return instance_;
		}

		/// <summary>
		/// 禁止ワードを読み込む (コルーチン)
		/// </summary>
		public IEnumerator LoadBanWordData()
		{
			// The coroutine yields once before doing any work, so reading starts on its next step.
			yield return null;
			JarInflater ji = null;
			try
			{
				ji = new JarInflater(RecordStore.ReadRecord(1, 14));
				string[] words = StringUtil.LoadStringArray(ji, "banword.txt");
				if (words != null)
				{
					for (int i = 0; i < words.Length; i++)
					{
						words[i] = words[i].Trim();
					}
					banWords_ = words;
				}
			}
			finally
			{
				if (ji != null)
				{
					ji.Close();
				}
			}
		}

		/// <summary>
		/// 禁止ワードを含んでいればtrue
		/// </summary>
		public bool CheckIfHaveBanWord(string text)
		{
			for (int i = 0; i < banWords_.Length; i++)
			{
				// Empty entries, such as blank lines left after trimming, are skipped because an
				// empty word would match every text at index 0; ordinal comparison matches the
				// characters exactly, without culture rules.
				if (banWords_[i].Length > 0 && text.IndexOf(banWords_[i], System.StringComparison.Ordinal) >= 0)
				{
					return true;
				}
			}
			return false;
		}
	}
}
