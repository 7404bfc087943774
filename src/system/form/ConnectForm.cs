/*
 * Dims the whole game screen with translucent black (alpha 160 of 255) and centers a white
 * localized "connecting" label. It registers no touch areas.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using surface;

namespace system.form
{
	// 通信中の画面: 通信を待つフォームが自分の代わりに描く
	public class ConnectForm
	{
		public static void DrawConnect(Graphics g)
		{
			GameView view = GameView.GetInstance();
			g.SetColor(0, 0, 0, 160);
			g.FillRect(0, 0, view.GetGameWidth(), view.GetGameHeight());
			g.SetColor(255, 255, 255);
			g.DrawString(Language.LT("通信中...", null), view.GetGameWidth() / 2, view.GetGameHeight() / 2, Graphics.HCENTER);
		}
	}
}
