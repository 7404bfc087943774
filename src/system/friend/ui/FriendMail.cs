/*
 * Builds a mailto link with the subject and body escaped, and throws InvalidOperationException
 * when OpenBrowser returns false.
 */
using bririlin.unity.ui;

namespace system.friend.ui {
	// フレンドへの紹介メール: 端末のメール画面を件名と本文を入れて開く
	public class FriendMail
	{
		public static void Open(string subject, string text) {
			if(!Canvas.OpenBrowser("mailto:?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(text))) {
				throw new System.InvalidOperationException("no mailer");
			}
		}
	}
}
