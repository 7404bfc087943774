namespace main
{
	/// <summary>
	/// ビルドごとの設定 (配信先や審査版の切り替え) と、自社サイト案内の状態
	/// </summary>
	public class GameDefines
	{
		public const int GAME_ID = 1;					// 自社サイトに送るゲームID
		public const int IsForeign = 0;					// 1 : 海外版 (起動時に広告を呼ぶ)
		public const bool ISForShenHe = false;			// 中国の審査版 (表示を中国語にする)
		public const bool B_NeedCallSDKQuit = false;	// 終了を配信SDKに任せる
		public const bool NoLanguageFrom = false;		// タイトルに言語選択を出さない
		public const bool ISSaveOut = false;			// セーブを端末の外部フォルダにも書く

		public static readonly string URL_SITE = "http://" + bririlin.common.cfg.Config.HOST + "/site/";	// 公式サイト

		// 自社サイトの案内 (BootForm.getSelfSite が受け取る "状態~表示~URL")
		public static string[] siteArr = new string[0];
		public static string ButtonsURL_SeltSite = URL_SITE;

		public static bool canclickbutton = false;		// QRコード画面のボタンを押せる
		public static int nowScreen = 0;				// QRコード画面の前の画面の向き
	}
}
