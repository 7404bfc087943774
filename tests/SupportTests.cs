using System;
using System.IO;
using System.Text;
using bririlin.common.cfg;
using Xunit;

namespace Game.Tests
{
	// the support screen (SpForm): a save that fails to load is sent; a sent save is received back by its code
	[Collection("game")]
	public class SupportTests : IDisposable
	{
		// the title's load failure is a static: the next test starts as a new process, without it
		public void Dispose()
		{
			// The flag is static, so a failure left by one test would carry into the next.
			form.TitleForm.nowLoadFailed_ = false;
		}

		private static string Dir()
		{
			return Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		}

		// a park in slot 1 saved (ｼｽﾃﾑ, セーブ; opening ｼｽﾃﾑ also saves the interrupted data), then its save broken on disk
		private static void BrokenSave()
		{
			GameRun.NewPark("一番公園");
			GameRun.Run("tap 10 227", "wait 12", "tap 156 130", "wait 2", "tap 156 130", "wait 12", "key select", "wait 5");
			// Both files are overwritten with text that cannot load.
			File.WriteAllText(Path.Combine(Dir(), "1.bin"), "broken");
			File.WriteAllText(Path.Combine(Dir(), "11.bin"), "broken");
		}

		// the game started again (a new process: the title's load failure forgotten), slot 1's save continued (続きから)
		private string Continue(int frames)
		{
			// The static is cleared first, as a new process would start without it.
			Dispose();
			Program.Start();
			return GameRun.Run("wait 20", "tap 120 200", "wait 15", "tap 120 170", "wait 2", "tap 120 170", "wait 12",
				"tap 100 185", "wait 2", "tap 100 185", "wait " + frames, "screen");
		}

		// the save fails to load; 了解 opens the support screen
		private string ToSupport()
		{
			Assert.Contains("ロードに失敗しました", Continue(12));
			return GameRun.Run("tap 120 147", "wait 5", "screen");
		}

		[Fact]
		public void ASaveThatFailsToLoadOpensTheSupportScreenAndIsSent()
		{
			BrokenSave();
			Assert.Contains("SpForm", ToSupport());
			// ｾｰﾌﾞﾃﾞｰﾀ1, はい
			Assert.Contains("送信を完了しました", GameRun.Run("key down", "key select", "wait 12", "tap 74 147", "wait 5"));
			// The sent file ends with the slot's bytes, the text written by BrokenSave.
			Assert.EndsWith("broken", Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(Dir(), "server", "sp", "1.bin"))));
		}

		// receiving is offered on the support screen of a debug build only (Config.DEBUG)
		private string Receive(string code)
		{
			// Restored in finally, since Config.DEBUG is shared by all tests.
			bool debug = Config.DEBUG;
			Config.DEBUG = true;
			try
			{
				ToSupport();
				return GameRun.Run("tap 120 218", "wait 2", "dialog no", "text " + code, "key select", "wait 10");
			}
			finally
			{
				Config.DEBUG = debug;
			}
		}

		[Fact]
		public void ASentSaveIsReceivedByItsCodeIntoTheSlotWhichThenContinues()
		{
			BrokenSave();
			ToSupport();
			// 中断ﾃﾞｰﾀ1 (still whole), はい: kept under code 1
			GameRun.Run("key select", "wait 12", "tap 74 147", "wait 5");
			// Code 1 is the code the send above kept the data under.
			Assert.Contains("受信完了しました", Receive("1"));
			// the title's slot 1 shows the received save's money
			Dispose();
			Program.Start();
			Assert.Contains("201,175 50,000Ｇ", GameRun.Run("wait 20", "tap 120 200", "wait 15", "screen"));
			string s = Continue(30);
			Assert.Contains("GameForm", s);
			Assert.Contains("50,000Ｇ", s);
			// The same date and money a new park shows, so the received data continues in place.
			Assert.Contains("58,6 4", s);
		}

		[Fact]
		public void ACodeWithNothingSentIsNotFound()
		{
			BrokenSave();
			Assert.Contains("ファイルが見つかりません", Receive("7"));
			// Nothing received: slot 1 still fails to load.
			Assert.Contains("ロードに失敗しました", Continue(12));
		}
	}
}
