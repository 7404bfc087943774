namespace cfg
{
	/// <summary>
	/// 自社サイトの接続先
	/// </summary>
	public class MyConfig
	{
		public const string URL_GETSELFSITE = "http://127.0.0.1/site/getselfsite.php?";	// + "pid=..&channel=.."
		public const string URL_SITECLICK = "http://127.0.0.1/site/siteclick.php?act=click";	// + "&pid=..&channel=..&roleid=..&buttonid=..&isclick=.."
	}
}
