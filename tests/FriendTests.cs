/*
 * Tests the friend feature end to end. Two players with separate save folders share one service
 * folder and a controllable clock while they register, search, apply, approve, then compare play
 * time, bonuses and ranking. Play clears the service and friend singletons by reflection and
 * rebuilds the game save before each turn. A second test drives the interface through GameRun to
 * reach the about-friends window. Parallel runs are disabled because environment variables and
 * AppData are shared by the whole process.
 */
using System;
using System.IO;
using System.Reflection;
using bririlin.unity.io;
using bririlin.unity.util;
using system.friend;
using Xunit;

namespace Game.Tests
{
	// run alone: it sets the save settings and AppData that other tests also reach
	[CollectionDefinition("friends", DisableParallelization = true)]
	public class FriendsCollection
	{
	}

	// Two players, each with a save folder, share one service folder (GAME_SERVICE_DIR).
	[Collection("friends")]
	public class FriendTests
	{
		/// <summary>
		/// A new GUID per run keeps each run's player and service folders apart from earlier runs.
		/// </summary>
		private static readonly string root_ = Path.Combine(Path.GetTempPath(), "friendtests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// JSystem.Clock reads this field through a lambda on every call, so advancing clock_ moves
		/// the time both players see.
		/// </summary>
		private static long clock_ = 1000000L;

		// as if the player's game started: its own save folder, a fresh service login and friend data
		private static FriendData Play(string player, string park, long visitors)
		{
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(root_, player));
			Environment.SetEnvironmentVariable("GAME_SERVICE_DIR", Path.Combine(root_, "service"));
			java.lang.JSystem.Clock = () => clock_;
			// The folders are set first; clearing both singletons then makes
			// FriendData.GetInstance at the end build friend data for this player.
			typeof(BririlinService).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(FriendData).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			main.AppData apdat = main.AppData.GetInstance();
			// A fresh game save from the defaults, with the park name in string slot 0 and the
			// visitor count in secureUserCount_.
			apdat.save_ = new Property(main.AppData.defSaveP_, main.AppData.defSaveI_, main.AppData.defSaveL_, main.AppData.defSaveS_, main.AppData.defSaveB_);
			apdat.save_.strs[0] = park;
			apdat.secureUserCount_ = new SecureLong(visitors);
			return FriendData.GetInstance();
		}

		[Fact]
		public void PlayersFindApplyApproveAndSeeEachOtherInTheirListsBonusesAndRanking()
		{
			// Saves the previous save folder so that it can be restored. The service folder and
			// clock are reset to null afterwards.
			string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			try
			{
				TwoPlayers();
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_SAVE_DIR", save);
				Environment.SetEnvironmentVariable("GAME_SERVICE_DIR", null);
				java.lang.JSystem.Clock = null;
			}
		}

		// ﾌﾚﾝﾄﾞ説明 in the friend list (ｼｽﾃﾑ 招待, a nickname first) opens フレンドについて with its text
		[Fact]
		public void TheAboutFriendsWindowExplainsThem()
		{
			// Resets the friend singletons so that this test does not pick up state left by the
			// two-player test.
			typeof(BririlinService).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(FriendData).GetField("instance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			GameRun.NewPark("説明公園");
			string s = GameRun.Run("tap 10 147", "wait 10", "tap 156 234", "wait 10", "tap 156 234", "wait 10", "text あき", "tap 120 135", "wait 5",
				"tap 120 135", "wait 5", "tap 120 190", "wait 5", "tap 120 190", "wait 20", "tap 70 242", "wait 5", "tap 70 242", "wait 10", "screen");
			Assert.Contains("フレンドについて", s);
			Assert.Contains("ﾌﾚﾝﾄﾞIDで相手を探して申請し", s);
		}

		private static void TwoPlayers()
		{
			FriendData p1 = Play("p1", "はなまる公園", 120);
			p1.Regist("あき");
			string id1 = p1.GetFriendID();

			FriendData p2 = Play("p2", "そよかぜ公園", 80);
			p2.Regist("ゆう");
			Assert.NotEqual(id1, p2.GetFriendID());
			// An unknown ID throws ConnectionException and leaves an error text that PopErrorText
			// takes.
			Assert.Throws<ConnectionException>(() => p2.Search("999"));
			Assert.Equal("IDが見つかりませんでした。", Http.PopErrorText());
			Friend found = p2.Search(id1);
			Assert.Equal("あき", found.name_.ToString());
			p2.Apply(found);

			// Back as player 1: Update fetches player 2's pending application.
			p1 = Play("p1", "はなまる公園", 120);
			p1.Update();
			Assert.Equal("ゆう", ((Friend)p1.applyList_.FirstElement()).name_.ToString());
			p1.Answer((Friend)p1.applyList_.FirstElement(), true);
			Assert.Equal(0, p1.applyList_.Size());
			Assert.Equal("ゆう", p1.friendList_.ElementAt(0).name_.ToString());
			Assert.Equal(1, p1.newFriendList_.Size());

			p2 = Play("p2", "そよかぜ公園", 80);
			// Player 2 sees no friend until Update pulls player 1's approval.
			Assert.Equal(0, p2.friendList_.Size());
			p2.Update();
			Assert.Equal("あき", p2.friendList_.ElementAt(0).name_.ToString());
			clock_ += 3 * 60000L;	// player 2 plays 3 minutes
			p2.Update();

			p1 = Play("p1", "はなまる公園", 120);
			clock_ += 25 * 60000L;	// player 1 plays 25 minutes
			p1.Update();
			// After 25 minutes of its own play, player 1 reads 3 minutes for player 2 and gets no
			// bonus, while player 2 below reads 25 and gets a bonus of 2.
			Assert.Equal(3, p1.friSave_.ints[3].Get());
			Assert.Equal(0, p1.GetPlayBonus());

			p2 = Play("p2", "そよかぜ公園", 80);
			p2.Update();
			Assert.Equal(25, p2.friSave_.ints[3].Get());
			Assert.Equal(2, p2.GetPlayBonus());

			GameDataRecord[][] ranking = BririlinService.GetInstance().ConnectGameDataRanking(p2.GetFriendID(),
				"friendid, number, v0, t_user.name, s0", "pid=" + bririlin.common.cfg.Config.PID + ", ban=0, is_alive=1", "v0", "7", true, null);
			// Both players are in the first result set, with player 1's park first, and the second
			// result set reports rank 2.
			Assert.Equal(2, ranking[0].Length);
			Assert.Equal("はなまる公園", ranking[0][0].GetString("s0"));
			Assert.Equal("あき", ranking[0][0].GetString("t_user.name"));
			Assert.Equal(2L, ranking[1][0].GetValue("_rank"));
		}
	}
}
