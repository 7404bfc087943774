/*
 * Builds two HTTPS URL prefixes on the shared host Config.HOST, one fetching the site listing and
 * one reporting clicks; callers append the parameters shown.
 */
namespace cfg
{
	/// <summary>
	/// 自社サイトの接続先 (ゲームサーバーと同じホスト: Config.HOST)
	/// </summary>
	public class MyConfig
	{
		public static readonly string URL_GETSELFSITE = "https://" + bririlin.common.cfg.Config.HOST + "/site/getselfsite.php?";	// + "pid=..&channel=.."
		public static readonly string URL_SITECLICK = "https://" + bririlin.common.cfg.Config.HOST + "/site/siteclick.php?act=click";	// + "&pid=..&channel=..&roleid=..&buttonid=..&isclick=.."
	}
}
