/*
 * A debug menu screen with seven pages of rows. Each row is either a label and value pair or a
 * command that edits shared game state held statically on GameForm and main.AppData. Each frame,
 * Update runs the handler whose position in the current page's if/else chain equals select_, then
 * handles row movement, page switching and closing. Draw picks the GetTextPageN array for page_,
 * lists its rows with one touch region per row, draws the bottom button bar, and adds one preview
 * per page: a balloon, character sprites, animals, or an image atlas. Touch input on a row reaches
 * select_ through SetTouchValue, so tapping and key movement share one cursor.
 */
namespace form
{
	using System;
	using data;
	using game;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using main;
	using Assets.Scripts.data;
	using surface;
	using bririlin.unity.form;
	using Language = bririlin.unity.util.Language;
	/// <summary>
	/// The row order of each GetTextPageN array has to match the order of the select_ == id_++
	/// tests for the same page in Update. A row inserted in one place but not the other shifts
	/// every later label onto the wrong handler.
	/// </summary>
	public class DebugForm : MyFormBase
	{
		/// <summary>
		/// Cursor row within the current page; row 0 of every page is the page-switch row. Update
		/// moves it without bounds, so an index past the last row matches no branch and no action
		/// runs.
		/// </summary>
		private int select_;
		public string text_ = string.Empty;
		public int wait_;
		public int stage_;
		public int lock_;
		public int weeklyFirst_;
		public int area_;
		public int talk_;
		public int event_;
		/// <summary>
		/// Animation state given to the five preview humans on page index 3. Update keeps it
		/// between 0 and resBody_.seb.Length - 1 once it is changed.
		/// </summary>
		public int charaState = 1;
		/// <summary>
		/// Zero-based page index from 0 to 6. The page label shows this raw value, so the first
		/// page reads as 0, and Draw's switch maps 0 to GetTextPage1, 1 to GetTextPage2, and so on.
		/// </summary>
		public int page_;
		/// <summary>
		/// Index of the atlas shown on page index 6. Update wraps it modulo the atlas count, so it
		/// stays in range while the count is unchanged.
		/// </summary>
		private int atlasIndex_;
		public static int tempGetItemId_;
		public static int tempMakeBandId_;
		public static int tempConcId_;
		public static int eventNo_;
		public static int keepPushing_;
		/// <summary>
		/// These statics keep the chosen news, talk and balloon ids across separate openings of the
		/// debug form, because each new instance shares them.
		/// </summary>
		public static int newsId_;
		public static int talkId_;
		/// <summary>
		/// The tag of the talk entry at index talkId_. It is recomputed in Update every frame while
		/// a talk row is selected, and it is what the talk rows display and open.
		/// </summary>
		public static int tTalkId;
		public static int tFukidashiId;
		public static int openChipId_ = 0;
		public int charaSelect;
		/// <summary>
		/// Five preview characters for consecutive ids charaSelect to charaSelect + 4. Update
		/// rebuilds all five when the id or the state changes, and DrawHumanFishing creates any
		/// that are still null.
		/// </summary>
		private Human tempH;
		private Human tempH_2;
		private Human tempH_3;
		private Human tempH_4;
		private Human tempH_5;
		private int tFrame;
		internal DebugForm() : base(9)
		{
		}
		/// <summary>
		/// Rows for page index 0; each entry is {label, value}. The 18 rows pair one to one with
		/// the 18 branches of the page_ == 0 chain in Update. Both talk rows display the same
		/// tTalkId.
		/// </summary>
		internal string[][] GetTextPage1()
		{
			return new string[][]{new string[]{"左右でﾍﾟｰｼﾞ切替", page_ + "ﾍﾟｰｼﾞ"}, new string[]{"所持金", string.Empty + this.apdat_.secureMoney_.Get()}, new string[]{"所持メダル", string.Empty + GameForm.GetWanpakuMedal()}, new string[]{"所持掘ﾎﾟｲﾝﾄ", string.Empty + GameForm.GetDigPower()}, new string[]{"年", string.Empty + main.AppData.GetInstance().GetYear()}, new string[]{"月", string.Empty + main.AppData.GetInstance().GetMonth()}, new string[]{"ﾌﾗｸﾞ全追加", string.Empty}, new string[]{"コンクール開始", "ｴﾝﾄﾘｰID : " + main.AppData.GetInstance().save_.ints[12]}, new string[]{"コンクール選択", string.Empty}, new string[]{"チャレンジ開く", string.Empty}, new string[]{"客全員パラメータ999", string.Empty}, new string[]{"合成ウインドウ開く", string.Empty}, new string[]{"14時にする", string.Empty}, new string[]{"ふきだし確認", string.Empty + tFukidashiId}, new string[]{"年末コンテスト開催", string.Empty}, new string[]{"新聞作成", string.Empty + newsId_}, new string[]{"会話作成 Id+1", string.Empty + tTalkId}, new string[]{"会話作成 Id+20", string.Empty + tTalkId}};
		}
		/// <summary>
		/// Rows for page index 1, eight of them, paired with the eight branches of the page_ == 1
		/// chain. The X-limit label includes 60, the same ceiling that Update clamps
		/// RESTRICT_AREA_X to.
		/// </summary>
		internal string[][] GetTextPage2()
		{
			return new string[][]{new string[]{"左右でﾍﾟｰｼﾞ切替", page_ + "ﾍﾟｰｼﾞ"}, new string[]{"施設用ﾜｰﾙﾄﾞ変更 : " + GameForm.changeDebugChipMap_, string.Empty}, new string[]{"合成アイテム全部+1", string.Empty}, new string[]{"Yｴﾘｱ制限(0でMAX)", string.Empty + GameForm.RESTRICT_AREA_Y}, new string[]{"Xｴﾘｱ制限(" + 60 + "でMAX)", string.Empty + GameForm.RESTRICT_AREA_X}, new string[]{"施設利用吹き出し作成テスト", string.Empty}, new string[]{"全魚削除", string.Empty}, new string[]{"全客LV50", string.Empty}};
		}
		/// <summary>
		/// Rows for page index 2, seven of them, paired with the seven branches of the page_ == 2
		/// chain.
		/// </summary>
		internal string[][] GetTextPage3()
		{
			return new string[][]{new string[]{"左右でﾍﾟｰｼﾞ切替", page_ + "ﾍﾟｰｼﾞ"}, new string[]{"引き継ぎﾃﾞｰﾀ作成", string.Empty}, new string[]{"全施設１個＋所持", string.Empty}, new string[]{"施設ランダム所持", string.Empty}, new string[]{"全ﾌﾞﾛｯｸたくさん所持", string.Empty}, new string[]{"全ﾌﾞﾛｯｸたくさん所持2", string.Empty}, new string[]{"ｱｲﾃﾑ全部所持+1", string.Empty}};
		}
		/// <summary>
		/// Rows for page index 3: the page switch plus the character id and state that Update
		/// changes and DrawHumanFishing previews.
		/// </summary>
		internal string[][] GetTextPage4()
		{
			return new string[][]{new string[]{"左右でﾍﾟｰｼﾞ切替", page_ + "ﾍﾟｰｼﾞ"}, new string[]{"キャラID", string.Empty + charaSelect}, new string[]{"キャラstate", string.Empty + charaState}};
		}
		/// <summary>
		/// Pages 4 to 6 have only the page-switch row; their content is drawn by DrawAllAnimal, by
		/// nothing, or by DrawAtlasInfo.
		/// </summary>
		internal string[][] GetTextPage5()
		{
			return new string[][]{new string[]{"左右でﾍﾟｰｼﾞ切替", page_ + "ﾍﾟｰｼﾞ"}};
		}
		internal string[][] GetTextPage6()
		{
			return new string[][]{new string[]{"左右でﾍﾟｰｼﾞ切替", page_ + "ﾍﾟｰｼﾞ"}};
		}
		internal string[][] GetTextPage7()
		{
			return new string[][]{new string[]{"左右でﾍﾟｰｼﾞ切替", page_ + "ﾍﾟｰｼﾞ"}};
		}
		/// <summary>
		/// Each time the form starts it goes back to page 0 and runs CulcUseChipFukidashi, the same
		/// call that row 5 of page index 1 offers on demand.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[1], null, null);
			page_ = 0;
			main.AppData.CulcUseChipFukidashi();
			return true;
		}
		/// <summary>
		/// Handles one frame of input. The page chains run first, then cursor movement, then the
		/// soft labels. A branch that returns a Push or Pop result ends the frame at once, so
		/// cursor and page keys are ignored on that frame.
		/// </summary>
		public override bool Update()
		{
			base.Update();
			// Stored on GameForm every frame because Draw places the bottom button bar from
			// GameForm.height_ rather than from the view.
			GameForm.height_ = view_.GetGameHeight();
			// Row counter. Each id_++ test compares select_ with the next row index, so the
			// position of a branch in its chain is its row number.
			int id_ = 0;
			if (page_ == 0)
			{
				// On the first page the switch row only moves forward, because there is no page
				// before it.
				if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						page_++;
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyRepeat(65536))
					{
						// Money is converted to long, changed by 10000 per repeat, and wrapped
						// back into SecureLong. There is no clamp, so repeated decreases can take
						// it below zero.
						apdat_.secureMoney_ = (SecureLong)((long)apdat_.secureMoney_ - 10000L);
					}
					if (canvas_.CheckKeyRepeat(262144))
					{
						apdat_.secureMoney_ = (SecureLong)((long)apdat_.secureMoney_ + 10000L);
					}
					if (canvas_.CheckKeyPulse(1048576))
					{
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyRepeat(65536))
					{
						GameForm.AddMedal(-10);
					}
					if (canvas_.CheckKeyRepeat(262144))
					{
						GameForm.AddMedal(10);
					}
					// The medal count is clamped to 0 to 999 after AddMedal has run, so a step of
					// 10 from 995 stores 999.
					if (GameForm.wanpakuMedal_ < 0)
					{
						GameForm.wanpakuMedal_ = 0;
					}
					if (GameForm.wanpakuMedal_ > 999)
					{
						GameForm.wanpakuMedal_ = 999;
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyRepeat(65536))
					{
						GameForm.AddDigPoint(-10);
					}
					if (canvas_.CheckKeyRepeat(262144))
					{
						GameForm.AddDigPoint(10);
					}
					// The dig points are clamped to 0 to 9999 in the same way after AddDigPoint.
					if (GameForm.digPoint_ < 0)
					{
						GameForm.digPoint_ = 0;
					}
					if (GameForm.digPoint_ > 9999)
					{
						GameForm.digPoint_ = 9999;
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						apdat_.save_.ints[0]++;
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						apdat_.save_.ints[0]--;
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						apdat_.save_.ints[1]++;
						// SeasonChange runs right after each step of save_.ints[1], one call per
						// step, so anything derived from that value follows the change.
						GameForm.SeasonChange();
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						apdat_.save_.ints[1]--;
						GameForm.SeasonChange();
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						GameForm.AllFlagOpen();
					}
				}
				else if (select_ == id_++)
				{
					// The contest can only start while save_.ints[12] is 0 or more; the row's
					// value column shows this same entry id.
					if (main.AppData.GetInstance().save_.ints[12] >= 0 && canvas_.CheckKeyPulse(1048576))
					{
						// Returning Push's result ends Update here, so the newly pushed form takes
						// over before any more input is read on this frame.
						return Push(SubForm.MakeConcourForm());
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						return Push(SubForm.MakeConcourSelectForm());
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Unlike the contest rows, this Push is not returned, so the rest of
						// Update still runs on this frame.
						Push(new SubForm(51));
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Both the live humans in allHumans_ and their base data records get 999
						// in all four stats, so the values hold even where one is rebuilt from the
						// other.
						for (int i = 0; i < GameForm.allHumans_.Size(); i++)
						{
							GameForm.allHumans_.ElementAt(i).staSense_ = 999;
							GameForm.allHumans_.ElementAt(i).staIQ_ = 999;
							GameForm.allHumans_.ElementAt(i).staCharm_ = 999;
							GameForm.allHumans_.ElementAt(i).staSport_ = 999;
						}
						for (int i = 0; i < GameForm.allHumansBaseData_.Size(); i++)
						{
							GameForm.GetHumanBaseData(i).staSense_ = 999;
							GameForm.GetHumanBaseData(i).staIQ_ = 999;
							GameForm.GetHumanBaseData(i).staCharm_ = 999;
							GameForm.GetHumanBaseData(i).staSport_ = 999;
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Here formMan_.Pop() is called before the composition form is pushed,
						// unlike the other form-opening rows, and Push's result is returned.
						this.formMan_.Pop();
						return Push(SubForm.MakeItemCompositionForm());
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Writes a fixed value into save_.ints[3]; the row label names the result.
						apdat_.save_.ints[3] = 28700;
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyRepeat(262144))
					{
						tFukidashiId++;
					}
					if (canvas_.CheckKeyRepeat(65536))
					{
						tFukidashiId--;
					}
					// The lower clamp runs before the upper one. With 40 balloons, an id stepped
					// up to 40 becomes 39, and a step down from 0 becomes 0. DrawFukidashi reads
					// this id on page 0.
					int amount = main.AppData.GetAllFukidashiAmount();
					if (tFukidashiId < 0)
					{
						tFukidashiId = 0;
					}
					if (tFukidashiId >= amount)
					{
						tFukidashiId = amount - 1;
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						Push(SubForm.MakeRankingSaitenForm());
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						newsId_++;
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						newsId_--;
					}
					// The news id is clamped to the range of newsTypes_ before MakeNews reads it
					// on the same frame.
					int newsAmount = apdat_.newsTypes_.Length;
					if (newsId_ < 0)
					{
						newsId_ = 0;
					}
					if (newsId_ >= newsAmount)
					{
						newsId_ = newsAmount - 1;
					}
					if (canvas_.CheckKeyPulse(1048576))
					{
						apdat_.MakeNews(newsId_);
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyRepeat(262144))
					{
						talkId_++;
					}
					if (canvas_.CheckKeyRepeat(65536))
					{
						talkId_--;
					}
					// The talk index is clamped to the talkData_ range, and then tTalkId is read
					// from the entry at that index. The talk id and the list index are two
					// separate values.
					int talkAmount = main.AppData.talkData_.Size();
					if (talkId_ < 0)
					{
						talkId_ = 0;
					}
					if (talkId_ >= talkAmount)
					{
						talkId_ = talkAmount - 1;
					}
					tTalkId = main.AppData.talkData_.ElementAt(talkId_).talkTag_;
					if (canvas_.CheckKeyPulse(1048576))
					{
						DebugMakeTalkForm2(tTalkId);
					}
				}
				else if (select_ == id_++)
				{
					// Same as the previous row but in steps of 20. With 130 entries, index 120
					// plus 20 is clamped back to 129.
					if (canvas_.CheckKeyRepeat(262144))
					{
						talkId_ += 20;
					}
					if (canvas_.CheckKeyRepeat(65536))
					{
						talkId_ -= 20;
					}
					int talkAmount = main.AppData.talkData_.Size();
					if (talkId_ < 0)
					{
						talkId_ = 0;
					}
					if (talkId_ >= talkAmount)
					{
						talkId_ = talkAmount - 1;
					}
					tTalkId = main.AppData.talkData_.ElementAt(talkId_).talkTag_;
					if (canvas_.CheckKeyPulse(1048576))
					{
						DebugMakeTalkForm2(tTalkId);
					}
				}
			}
			// This test is a separate if rather than an else-if. When page 0's switch row moves
			// page_ to 1, this chain also runs on the same frame, but id_ has already passed row
			// 0, so none of its branches match select_ 0.
			if (page_ == 1)
			{
				if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						page_++;
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						page_--;
					}
				}
				else if (select_ == id_++)
				{
					// Either direction key flips the flag, so left and right behave the same here.
					if (canvas_.CheckKeyPulse(65536) || canvas_.CheckKeyPulse(262144))
					{
						if (!GameForm.changeDebugChipMap_)
						{
							GameForm.changeDebugChipMap_ = true;
						}
						else
						{
							GameForm.changeDebugChipMap_ = false;
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Adds one to every composite item count in haveCompItemAll_, from index 0
						// up to COMPITEM_ALL - 1.
						for (int i = 0; i < CompItem.COMPITEM_ALL; i++)
						{
							GameForm.haveCompItemAll_[i]++;
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(65536))
					{
						GameForm.RESTRICT_AREA_Y--;
						if (GameForm.RESTRICT_AREA_Y < 0)
						{
							GameForm.RESTRICT_AREA_Y = 0;
						}
						// After every change to the area limit the offscreen state is reset first
						// and then MakeDijkstraMap runs, so pathing follows the new limit.
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if (canvas_.CheckKeyPulse(262144))
					{
						GameForm.RESTRICT_AREA_Y++;
						if (GameForm.RESTRICT_AREA_Y > 40)
						{
							GameForm.RESTRICT_AREA_Y = 40;
						}
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if (canvas_.CheckKeyPulse(1048576))
					{
						// The select key sets Y to 0, which the row label gives as the maximum.
						GameForm.RESTRICT_AREA_Y = 0;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(65536))
					{
						GameForm.RESTRICT_AREA_X--;
						if (GameForm.RESTRICT_AREA_X < 0)
						{
							GameForm.RESTRICT_AREA_X = 0;
						}
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if (canvas_.CheckKeyPulse(262144))
					{
						GameForm.RESTRICT_AREA_X++;
						if (GameForm.RESTRICT_AREA_X > 60)
						{
							GameForm.RESTRICT_AREA_X = 60;
						}
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
					if (canvas_.CheckKeyPulse(1048576))
					{
						// The select key sets X to 60, its upper clamp, which the row label gives
						// as the maximum.
						GameForm.RESTRICT_AREA_X = 60;
						GameForm.ResetOffscreenAll();
						GameForm.MakeDijkstraMap();
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						main.AppData.CulcUseChipFukidashi();
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// The loop walks backwards so that RemoveElementAt only shifts elements
						// that have already been visited; a forward walk would skip the animal
						// right after each removed fish.
						for (int i = GameForm.allAnimal_.Size() - 1; i >= 0; i--)
						{
							Animal animal = GameForm.allAnimal_.ElementAt(i);
							if (animal.IsFish())
							{
								GameForm.allAnimal_.RemoveElementAt(i);
							}
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						for (int i_2 = 0; i_2 < GameForm.allHumansBaseData_.Size(); i_2++)
						{
							// This sets lv_ only on allHumansBaseData_; allHumans_ is not changed
							// here.
							GameForm.allHumansBaseData_.ElementAt(i_2).lv_ = 50;
						}
					}
				}
			}
			else if (page_ == 2)
			{
				if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						page_++;
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						page_--;
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Runs MakeInheritData on the app data.
						apdat_.MakeInheritData();
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Chip kinds whose rare_ is negative are skipped; every other kind is
						// given one chip.
						for (int i = 0; i < Chip.KIND_CHIP_ALL; i++)
						{
							if (main.AppData.chipData_[i].rare_ < 0)
							{
								continue;
							}
							GameForm.AddHaveChip(i, 1);
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Random(5) + 1 is evaluated once, in the loop initializer, so the number
						// of iterations is fixed before the first random chip is drawn.
						for (int amount = main.AppData.Random(5) + 1, i = 0; i < amount; i++)
						{
							int chipId = main.AppData.Random(Chip.KIND_CHIP_ALL, true);
							GameForm.AddHaveChip(chipId, 1);
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						for (int i = 0; i < Block.KIND_ALL; i++)
						{
							// Every block kind is set to 99; the count is assigned outright, not
							// added.
							GameForm.haveBlockAll_[i] = 99;
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Starts at kind 16, so kinds 0 to 15 keep their current counts.
						for (int i = 16; i < Block.KIND_ALL; i++)
						{
							GameForm.haveBlockAll_[i] = 99;
						}
					}
				}
				else if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						for (int i = 0; i < Item.ITEM_ALL; i++)
						{
							// Every item id from 0 to ITEM_ALL - 1 gets one more through
							// AddHaveItem.
							GameForm.AddHaveItem(i, 1);
						}
					}
				}
			}
			else if (page_ == 3)
			{
				if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						page_++;
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						page_--;
					}
				}
				else if (select_ == id_++)
				{
					// Steps the id by 5 so that the five previews show the next group. The test
					// charaSelect + 5 < 97 lets 90 move to 95, but stops at 95, which would become
					// 100; the highest group is therefore 95 to 99.
					if (canvas_.CheckKeyPulse(262144) && charaSelect + 5 < 97)
					{
						charaSelect += 5;
						tempH = new Human();
						tempH.exist_ = true;
						Character chara = apdat_.GetCharaData(charaSelect);
						tempH.SetCharacter(chara);
						tempH.state_ = this.charaState;
						tempH.direction_ = 2;
						tempH_2 = new Human();
						tempH_2.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 1);
						tempH_2.SetCharacter(chara);
						tempH_2.state_ = this.charaState;
						tempH_2.direction_ = 2;
						tempH_3 = new Human();
						tempH_3.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 2);
						tempH_3.SetCharacter(chara);
						tempH_3.state_ = this.charaState;
						tempH_3.direction_ = 2;
						tempH_4 = new Human();
						tempH_4.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 3);
						tempH_4.SetCharacter(chara);
						tempH_4.state_ = this.charaState;
						tempH_4.direction_ = 2;
						tempH_5 = new Human();
						tempH_5.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 4);
						tempH_5.SetCharacter(chara);
						tempH_5.state_ = this.charaState;
						tempH_5.direction_ = 2;
					}
					// The downward step needs the result to be 0 or more, so from 3 the id stays
					// at 3.
					if (canvas_.CheckKeyPulse(65536) && charaSelect - 5 >= 0)
					{
						charaSelect -= 5;
						tempH = new Human();
						tempH.exist_ = true;
						Character chara = apdat_.GetCharaData(charaSelect);
						tempH.SetCharacter(chara);
						tempH.state_ = this.charaState;
						tempH.direction_ = 2;
						tempH_2 = new Human();
						tempH_2.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 1);
						tempH_2.SetCharacter(chara);
						tempH_2.state_ = this.charaState;
						tempH_2.direction_ = 2;
						tempH_3 = new Human();
						tempH_3.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 2);
						tempH_3.SetCharacter(chara);
						tempH_3.state_ = this.charaState;
						tempH_3.direction_ = 2;
						tempH_4 = new Human();
						tempH_4.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 3);
						tempH_4.SetCharacter(chara);
						tempH_4.state_ = this.charaState;
						tempH_4.direction_ = 2;
						tempH_5 = new Human();
						tempH_5.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 4);
						tempH_5.SetCharacter(chara);
						tempH_5.state_ = this.charaState;
						tempH_5.direction_ = 2;
					}
				}
				else if (select_ == id_++)
				{
					// The state only goes up while the next value is still a valid index into
					// resBody_.seb, so the highest state is Length - 1. All five previews are
					// rebuilt with the new state.
					if (canvas_.CheckKeyPulse(262144) && charaState + 1 < apdat_.resBody_.seb.Length)
					{
						charaState++;
						tempH = new Human();
						tempH.exist_ = true;
						Character chara = apdat_.GetCharaData(charaSelect);
						tempH.SetCharacter(chara);
						tempH.state_ = this.charaState;
						tempH.direction_ = 2;
						tempH_2 = new Human();
						tempH_2.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 1);
						tempH_2.SetCharacter(chara);
						tempH_2.state_ = this.charaState;
						tempH_2.direction_ = 2;
						tempH_3 = new Human();
						tempH_3.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 2);
						tempH_3.SetCharacter(chara);
						tempH_3.state_ = this.charaState;
						tempH_3.direction_ = 2;
						tempH_4 = new Human();
						tempH_4.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 3);
						tempH_4.SetCharacter(chara);
						tempH_4.state_ = this.charaState;
						tempH_4.direction_ = 2;
						tempH_5 = new Human();
						tempH_5.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 4);
						tempH_5.SetCharacter(chara);
						tempH_5.state_ = this.charaState;
						tempH_5.direction_ = 2;
					}
					// The state only goes down while it is above 0. Each rebuild also resets
					// direction_ to 2, but DrawHumanFishing sets it again for every drawn facing.
					if (canvas_.CheckKeyPulse(65536) && charaState > 0)
					{
						charaState--;
						tempH = new Human();
						tempH.exist_ = true;
						Character chara = apdat_.GetCharaData(charaSelect);
						tempH.SetCharacter(chara);
						tempH.state_ = this.charaState;
						tempH.direction_ = 2;
						tempH_2 = new Human();
						tempH_2.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 1);
						tempH_2.SetCharacter(chara);
						tempH_2.state_ = this.charaState;
						tempH_2.direction_ = 2;
						tempH_3 = new Human();
						tempH_3.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 2);
						tempH_3.SetCharacter(chara);
						tempH_3.state_ = this.charaState;
						tempH_3.direction_ = 2;
						tempH_4 = new Human();
						tempH_4.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 3);
						tempH_4.SetCharacter(chara);
						tempH_4.state_ = this.charaState;
						tempH_4.direction_ = 2;
						tempH_5 = new Human();
						tempH_5.exist_ = true;
						chara = apdat_.GetCharaData(charaSelect + 4);
						tempH_5.SetCharacter(chara);
						tempH_5.state_ = this.charaState;
						tempH_5.direction_ = 2;
					}
				}
			}
			else if (page_ == 4)
			{
				if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						page_++;
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						page_--;
					}
				}
			}
			else if (page_ == 5)
			{
				if (select_ == id_++)
				{
					if (canvas_.CheckKeyPulse(262144))
					{
						page_++;
					}
					if (canvas_.CheckKeyPulse(65536))
					{
						page_--;
					}
				}
			}
			else if (page_ == 6)
			{
				if (select_ == id_++)
				{
					// On this last page the switch row only goes back. The same repeat key also
					// steps the atlas index just below, so one press does both.
					if (canvas_.CheckKeyRepeat(65536))
					{
						page_--;
					}
				}
				ImageAtlasManager imanager = ImageAtlasManager.GetInstance();
				if (imanager.GetAtlasCount() > 0)
				{
					if (canvas_.CheckKeyRepeat(65536))
					{
						// Adding the count before the modulo keeps the result non-negative. With 4
						// atlases, index 0 minus 1 gives (0 - 1 + 4) % 4 = 3, and index 3 plus 1
						// gives (3 + 1 + 4) % 4 = 0.
						atlasIndex_ = (atlasIndex_ - 1 + imanager.GetAtlasCount()) % imanager.GetAtlasCount();
					}
					if (canvas_.CheckKeyRepeat(262144))
					{
						atlasIndex_ = (atlasIndex_ + 1 + imanager.GetAtlasCount()) % imanager.GetAtlasCount();
					}
				}
			}
			// Row movement runs after the page handlers, so the row that acted on this frame is
			// the one selected before the move.
			if (canvas_.CheckKeyRepeat(131072))
			{
				select_--;
			}
			if (canvas_.CheckKeyRepeat(524288))
			{
				select_++;
			}
			// Soft label 1 closes the form, and its Pop result is returned.
			if (this.apdat_.IsPushSoftLabel(1))
			{
				return formMan_.Pop();
			}
			// Soft labels 17 and 18 switch pages within 0 to 6; select_ stays as it was across the
			// switch.
			if (this.apdat_.IsPushSoftLabel(17) && page_ < 6)
			{
				page_++;
			}
			if (this.apdat_.IsPushSoftLabel(18) && page_ > 0)
			{
				page_--;
			}
			return true;
		}
		/// <summary>
		/// The text page is chosen from page_ first; the whole screen is then filled blue before
		/// anything else is drawn.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			string[][] ss = null;
			switch (page_)
			{
				case 0:
				{
					ss = GetTextPage1();
					break;
				}

				case 1:
				{
					ss = GetTextPage2();
					break;
				}

				case 2:
				{
					ss = GetTextPage3();
					break;
				}

				case 3:
				{
					ss = GetTextPage4();
					break;
				}

				case 4:
				{
					ss = GetTextPage5();
					break;
				}

				case 5:
				{
					ss = GetTextPage6();
					break;
				}

				case 6:
				{
					ss = GetTextPage7();
					break;
				}
			}
			int dely = 14;
			g.SetColor(Graphics.GetColorOfRGB(0x3c, 0x3c, 0xff));
			g.FillRect(0.0f, 0.0f, this.view_.GetGameWidth(), this.view_.GetGameHeight());
			// When another form is on top, only the blue fill is drawn; rows, buttons and previews
			// are skipped, which leaves the pushed form's screen clear.
			if (this.formMan_.GetTopForm() != this)
			{
				return;
			}
			for (int n = 0; n < ss.Length; n++)
			{
				int num;
				num = n;
				if (num < ss.Length)
				{
					if (this.select_ == n)
					{
						// The selected row gets a marker sprite at y 15 + n * 14, 5 pixels below
						// its text line, and its text is drawn in orange instead of white.
						apdat_.resCom_.DrawSeb(g, 10.0f, 15 + (n * dely), 8);
						g.SetColor(Graphics.GetColorOfRGB(0xff, 0x65, 0x0c));
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
					}
					g.DrawString(ss[n][0], 20.0f, 10 + (n * dely));
					g.DrawString(ss[n][1], 120.0f, 10 + (n * dely));
					// Each row registers a touch area whose type is 131072 | n. GetTouchValue and
					// SetTouchValue mask off the low 16 bits to recognise these, so tapping row n
					// can set select_.
					GameView.AddTouch(g, 4, 0, 10 + (n * dely), 120, 18, 131072 | n, bririlin.unity.surface.TouchOption.Create().Margin(0, 0, 0, 4));
				}
			}
			// Six on-screen buttons, each 40 pixels wide, along the bottom edge. Their label order
			// matches the key ids registered below, from the down key at x 0 to the back soft key
			// at x 200.
			string[] onbutton1 = new string[]{" ↓ ", " ← ", "決定", " → ", " ↑ ", "戻る"};
			int wide = 40;
			for (int n = 0; n < onbutton1.Length; n++)
			{
				g.SetColor(Graphics.GetColorOfRGB(0x3c, 0xff, 0x3c));
				g.DrawRectPoint(n * wide, GameForm.height_ - 30, (n + 1) * wide, 350.0f);
				g.DrawString(onbutton1[n], (n * wide) + 20, GameForm.height_ - 30 + 10, 2);
			}
			switch (page_)
			{
				case 0:
				{
					this.DrawFukidashi(g, 200, 200);
					break;
				}

				case 1:
				{
					break;
				}

				case 2:
				{
					break;
				}

				case 3:
				{
					this.DrawHumanFishing(g);
					break;
				}

				case 4:
				{
					this.DrawAllAnimal(g);
					break;
				}

				case 5:
				{
					break;
				}

				case 6:
				{
					DrawAtlasInfo(g);
					break;
				}
			}
			// These touches are added after the previews so that they cover the same 40 by 30
			// cells that hold the drawn labels.
			GameView.AddTouch(g, 5, wide * 0, GameForm.height_ - 30, wide, 30, GameView.KEYID_DOWN);
			GameView.AddTouch(g, 5, wide * 1, GameForm.height_ - 30, wide, 30, GameView.KEYID_LEFT);
			GameView.AddTouch(g, 4, wide * 2, GameForm.height_ - 30, wide, 30, GameView.KEYID_SELECT);
			GameView.AddTouch(g, 5, wide * 3, GameForm.height_ - 30, wide, 30, GameView.KEYID_RIGHT);
			GameView.AddTouch(g, 5, wide * 4, GameForm.height_ - 30, wide, 30, GameView.KEYID_UP);
			GameView.AddTouch(g, 4, wide * 5, GameForm.height_ - 30, wide, 30, GameView.KEYID_SOFT2);
		}
		public override bool Resume()
		{
			base.Resume();
			return true;
		}
		/// <summary>
		/// Draws five consecutive characters, one per column at x 20, 60, 100, 140 and 180, each in
		/// four facings, together with the name of the current animation state. Previews that are
		/// still null are created here with the current id and state.
		/// </summary>
		public void DrawHumanFishing(Graphics g)
		{
			if (tempH == null)
			{
				tempH = new Human();
				tempH.exist_ = true;
				Character chara = apdat_.GetCharaData(charaSelect);
				tempH.SetCharacter(chara);
				tempH.state_ = this.charaState;
			}
			if (tempH_2 == null)
			{
				tempH_2 = new Human();
				tempH_2.exist_ = true;
				Character chara = apdat_.GetCharaData(charaSelect + 1);
				tempH_2.SetCharacter(chara);
				tempH_2.state_ = this.charaState;
			}
			if (tempH_3 == null)
			{
				tempH_3 = new Human();
				tempH_3.exist_ = true;
				Character chara = apdat_.GetCharaData(charaSelect + 2);
				tempH_3.SetCharacter(chara);
				tempH_3.state_ = this.charaState;
			}
			if (tempH_4 == null)
			{
				tempH_4 = new Human();
				tempH_4.exist_ = true;
				Character chara = apdat_.GetCharaData(charaSelect + 3);
				tempH_4.SetCharacter(chara);
				tempH_4.state_ = this.charaState;
			}
			if (tempH_5 == null)
			{
				tempH_5 = new Human();
				tempH_5.exist_ = true;
				Character chara = apdat_.GetCharaData(charaSelect + 4);
				tempH_5.SetCharacter(chara);
				tempH_5.state_ = this.charaState;
			}
			// Taking the modulo by int.MaxValue wraps the counter to 0 instead of letting it
			// overflow: a frame of int.MaxValue - 1 plus 1 gives int.MaxValue, and the modulo
			// turns that into 0.
			tempH.frame_ = (tempH.frame_ + 1) % int.MaxValue;
			tempH_2.frame_ = (tempH_2.frame_ + 1) % int.MaxValue;
			tempH_3.frame_ = (tempH_3.frame_ + 1) % int.MaxValue;
			tempH_4.frame_ = (tempH_4.frame_ + 1) % int.MaxValue;
			tempH_5.frame_ = (tempH_5.frame_ + 1) % int.MaxValue;
			int height_ = 30;
			string name = string.Empty;
			// The name starts as the resource's own name for the state and is replaced by the
			// switch for states 0 to 103; a higher state keeps the resource name.
			name = apdat_.resBody_.seb[charaState].GetName();
			switch (this.charaState)
			{
				case 0:
				{
					name = "move_top00.seb";
					break;
				}

				case 1:
				{
					name = "move_right00.seb";
					break;
				}

				case 2:
				{
					name = "move_bottom00.seb";
					break;
				}

				case 3:
				{
					name = "move_left00.seb";
					break;
				}

				case 4:
				{
					name = "dig_top00.seb";
					break;
				}

				case 5:
				{
					name = "dig_right00.seb";
					break;
				}

				case 6:
				{
					name = "dig_bottom00.seb";
					break;
				}

				case 7:
				{
					name = "dig_left00.seb";
					break;
				}

				case 8:
				{
					name = "drill_top00.seb";
					break;
				}

				case 9:
				{
					name = "drill_right00.seb";
					break;
				}

				case 10:
				{
					name = "drill_bottom00.seb";
					break;
				}

				case 11:
				{
					name = "drill_left00.seb";
					break;
				}

				case 12:
				{
					name = "interact_right00.seb";
					break;
				}

				case 13:
				{
					name = "sit_top00.seb";
					break;
				}

				case 14:
				{
					name = "sit_right00.seb";
					break;
				}

				case 15:
				{
					name = "sit_bottom00.seb";
					break;
				}

				case 16:
				{
					name = "sit_left00.seb";
					break;
				}

				case 17:
				{
					name = "fishing_top00.seb";
					break;
				}

				case 18:
				{
					name = "fishing_right00.seb";
					break;
				}

				case 19:
				{
					name = "fishing_bottom00.seb";
					break;
				}

				case 20:
				{
					name = "fishing_left00.seb";
					break;
				}

				case 21:
				{
					name = "kick_top.seb";
					break;
				}

				case 22:
				{
					name = "kick_right.seb";
					break;
				}

				case 23:
				{
					name = "kick_bottom.seb";
					break;
				}

				case 24:
				{
					name = "kick_left.seb";
					break;
				}

				case 25:
				{
					name = "wait_top00.seb";
					break;
				}

				case 26:
				{
					name = "wait_right00.seb";
					break;
				}

				case 27:
				{
					name = "wait_bottom00.seb";
					break;
				}

				case 28:
				{
					name = "wait_left00.seb";
					break;
				}

				case 29:
				{
					name = "dig_left00_arm.seb";
					break;
				}

				case 30:
				{
					name = "getitem_left00.seb";
					break;
				}

				case 31:
				{
					name = "suberidai_left.seb";
					break;
				}

				case 32:
				{
					name = "suberidai_down.seb";
					break;
				}

				case 33:
				{
					name = "rideon_left.seb";
					break;
				}

				case 34:
				{
					name = "rideon_down.seb";
					break;
				}

				case 35:
				{
					name = "sit_rest_left.seb";
					break;
				}

				case 36:
				{
					name = "sit_rest_down.seb";
					break;
				}

				case 37:
				{
					name = "sit_ground_left.seb";
					break;
				}

				case 38:
				{
					name = "sit_ground_left.seb";
					break;
				}

				case 39:
				{
					name = "tennis_right.seb";
					break;
				}

				case 40:
				{
					name = "tennis_right.seb";
					break;
				}

				case 41:
				{
					name = "tennis_left.seb";
					break;
				}

				case 42:
				{
					name = "tennis_left.seb";
					break;
				}

				case 43:
				{
					name = "sit_shadow.seb";
					break;
				}

				case 44:
				{
					name = "tennis_noswing_left.seb";
					break;
				}

				case 45:
				{
					name = "tennis_noswing_right.seb";
					break;
				}

				case 46:
				{
					name = "buy_top.seb";
					break;
				}

				case 47:
				{
					name = "buy_right.seb";
					break;
				}

				case 48:
				{
					name = "enter_top.seb";
					break;
				}

				case 49:
				{
					name = "enter_right.seb";
					break;
				}

				case 50:
				{
					name = "take_use_top.seb";
					break;
				}

				case 51:
				{
					name = "take_use_right.seb";
					break;
				}

				case 52:
				{
					name = "vending_top.seb";
					break;
				}

				case 53:
				{
					name = "vending_right.seb";
					break;
				}

				case 54:
				{
					name = "tetubou_top.seb";
					break;
				}

				case 55:
				{
					name = "tetubou_right.seb";
					break;
				}

				case 56:
				{
					name = "see_top.seb";
					break;
				}

				case 57:
				{
					name = "see_right.seb";
					break;
				}

				case 58:
				{
					name = "crimb_right.seb";
					break;
				}

				case 59:
				{
					name = "bird_watch_right.seb";
					break;
				}

				case 60:
				{
					name = "bird_watch_top.seb";
					break;
				}

				case 61:
				{
					name = "water_top.seb";
					break;
				}

				case 62:
				{
					name = "water_right.seb";
					break;
				}

				case 63:
				{
					name = "jabujabu_down.seb";
					break;
				}

				case 64:
				{
					name = "jabujabu_left.seb";
					break;
				}

				case 65:
				{
					name = "phone_top.seb";
					break;
				}

				case 66:
				{
					name = "phone_right.seb";
					break;
				}

				case 67:
				{
					name = "tramporin.seb";
					break;
				}

				case 68:
				{
					name = "sunaba_right.seb";
					break;
				}

				case 69:
				{
					name = "sunaba_top.seb";
					break;
				}

				case 70:
				{
					name = "domu_top.seb";
					break;
				}

				case 71:
				{
					name = "domu_right.seb";
					break;
				}

				case 72:
				{
					name = "enter_short_top.seb";
					break;
				}

				case 73:
				{
					name = "enter_short_right.seb";
					break;
				}

				case 74:
				{
					name = "kaizokusen_right.seb";
					break;
				}

				case 75:
				{
					name = "kaizokusen_top.seb";
					break;
				}

				case 76:
				{
					name = "kaizokusen_top.seb";
					break;
				}

				case 77:
				{
					name = "gateball_down.seb";
					break;
				}

				case 78:
				{
					name = "gateball_top.seb";
					break;
				}

				case 79:
				{
					name = "baseball_bat_down.seb";
					break;
				}

				case 80:
				{
					name = "baseball_catcher_left.seb";
					break;
				}

				case 81:
				{
					name = "baseball_pitcher_left.seb";
					break;
				}

				case 82:
				{
					name = "water_feed_left.seb";
					break;
				}

				case 83:
				{
					name = "jump_left.seb";
					break;
				}

				case 84:
				{
					name = "jumpmiss_left.seb";
					break;
				}

				case 85:
				{
					name = "fishing_wait_left.seb";
					break;
				}

				case 86:
				{
					name = "hulahoop_down.seb";
					break;
				}

				case 87:
				{
					name = "vehicle_ride_top.seb";
					break;
				}

				case 88:
				{
					name = "vehicle_ride_right.seb";
					break;
				}

				case 89:
				{
					name = "vehicle_ride_down.seb";
					break;
				}

				case 90:
				{
					name = "vehicle_ride_left.seb";
					break;
				}

				case 91:
				{
					name = "vehicle_bicycle_top.seb";
					break;
				}

				case 92:
				{
					name = "vehicle_bicycle_right.seb";
					break;
				}

				case 93:
				{
					name = "vehicle_bicycle_down.seb";
					break;
				}

				case 94:
				{
					name = "vehicle_bicycle_left.seb";
					break;
				}

				case 95:
				{
					name = "vehicle_board_top.seb";
					break;
				}

				case 96:
				{
					name = "vehicle_board_right.seb";
					break;
				}

				case 97:
				{
					name = "vehicle_board_down.seb";
					break;
				}

				case 98:
				{
					name = "vehicle_board_left.seb";
					break;
				}

				case 99:
				{
					name = "chip_steel_bar.seb";
					break;
				}

				case 100:
				{
					name = "havemove_top.seb";
					break;
				}

				case 101:
				{
					name = "havemove_right.seb";
					break;
				}

				case 102:
				{
					name = "havemove_bottom.seb";
					break;
				}

				case 103:
				{
					name = "havemove_left.seb";
					break;
				}
			}
			g.SetColor(255, 255, 255);
			g.DrawString(name, 100.0f, 45.0f);
			int tempx = 20;
			int tempx2 = 60;
			int tempx3 = 100;
			int tempx4 = 140;
			int tempx5 = 180;
			tempH.fishDir_ = 0;
			tempH.direction_ = 0;
			// Each character is drawn four times with fishDir_ and direction_ both set to 0, 1, 2
			// and 3, at y 120, 150, 180 and 210, since height_ is 30.
			tempH.Draw(g, tempx, 120 + (height_ * 0), 0, false);
			tempH.fishDir_ = 1;
			tempH.direction_ = 1;
			tempH.Draw(g, tempx, 120 + (height_ * 1), 0, false);
			tempH.fishDir_ = 2;
			tempH.direction_ = 2;
			tempH.Draw(g, tempx, 120 + (height_ * 2), 0, false);
			tempH.fishDir_ = 3;
			tempH.direction_ = 3;
			tempH.Draw(g, tempx, 120 + (height_ * 3), 0, false);
			g.SetColor(255, 255, 255);
			// Name labels alternate between y 220 and y 240 from column to column; columns 1, 3
			// and 5 use 220, and columns 2 and 4 use 240.
			g.DrawString(tempH.name_, tempx + 20, 220.0f, 2);
			// ｰｰｰｰｰｰｰｰｰｰｰｰｰｰ次
			tempH_2.fishDir_ = 0;
			tempH_2.direction_ = 0;
			tempH_2.Draw(g, tempx2, 120 + (height_ * 0), 0, false);
			tempH_2.fishDir_ = 1;
			tempH_2.direction_ = 1;
			tempH_2.Draw(g, tempx2, 120 + (height_ * 1), 0, false);
			tempH_2.fishDir_ = 2;
			tempH_2.direction_ = 2;
			tempH_2.Draw(g, tempx2, 120 + (height_ * 2), 0, false);
			tempH_2.fishDir_ = 3;
			tempH_2.direction_ = 3;
			tempH_2.Draw(g, tempx2, 120 + (height_ * 3), 0, false);
			g.SetColor(255, 255, 255);
			g.DrawString(tempH_2.name_, tempx2 + 20, 240.0f, 2);
			// ｰｰｰｰｰｰｰｰｰｰｰｰｰｰ次
			tempH_3.fishDir_ = 0;
			tempH_3.direction_ = 0;
			tempH_3.Draw(g, tempx3, 120 + (height_ * 0), 0, false);
			tempH_3.fishDir_ = 1;
			tempH_3.direction_ = 1;
			tempH_3.Draw(g, tempx3, 120 + (height_ * 1), 0, false);
			tempH_3.fishDir_ = 2;
			tempH_3.direction_ = 2;
			tempH_3.Draw(g, tempx3, 120 + (height_ * 2), 0, false);
			tempH_3.fishDir_ = 3;
			tempH_3.direction_ = 3;
			tempH_3.Draw(g, tempx3, 120 + (height_ * 3), 0, false);
			g.SetColor(255, 255, 255);
			g.DrawString(tempH_3.name_, tempx3 + 20, 220.0f, 2);
			// ｰｰｰｰｰｰｰｰｰｰｰｰｰｰ次
			tempH_4.fishDir_ = 0;
			tempH_4.direction_ = 0;
			tempH_4.Draw(g, tempx4, 120 + (height_ * 0), 0, false);
			tempH_4.fishDir_ = 1;
			tempH_4.direction_ = 1;
			tempH_4.Draw(g, tempx4, 120 + (height_ * 1), 0, false);
			tempH_4.fishDir_ = 2;
			tempH_4.direction_ = 2;
			tempH_4.Draw(g, tempx4, 120 + (height_ * 2), 0, false);
			tempH_4.fishDir_ = 3;
			tempH_4.direction_ = 3;
			tempH_4.Draw(g, tempx4, 120 + (height_ * 3), 0, false);
			g.SetColor(255, 255, 255);
			g.DrawString(tempH_4.name_, tempx4 + 20, 240.0f, 2);
			// ｰｰｰｰｰｰｰｰｰｰｰｰｰｰ次
			tempH_5.fishDir_ = 0;
			tempH_5.direction_ = 0;
			tempH_5.Draw(g, tempx5, 120 + (height_ * 0), 0, false);
			tempH_5.fishDir_ = 1;
			tempH_5.direction_ = 1;
			tempH_5.Draw(g, tempx5, 120 + (height_ * 1), 0, false);
			tempH_5.fishDir_ = 2;
			tempH_5.direction_ = 2;
			tempH_5.Draw(g, tempx5, 120 + (height_ * 2), 0, false);
			tempH_5.fishDir_ = 3;
			tempH_5.direction_ = 3;
			tempH_5.Draw(g, tempx5, 120 + (height_ * 3), 0, false);
			g.SetColor(255, 255, 255);
			g.DrawString(tempH_5.name_, tempx5 + 20, 220.0f, 2);
		}
		/// <summary>
		/// Draws the first 20 animal templates from animalData_ in two columns of 10, each in four
		/// directions 20 pixels apart, and stops early if there are fewer templates.
		/// </summary>
		public void DrawAllAnimal(Graphics g)
		{
			int height_ = 22;
			int row = 0;
			int tempDirx = 0;
			for (int i = 0; i < 20; i++)
			{
				// The check runs before the draw, so animal 10 finds row 10, drops to row 0, and
				// moves to x offset 80. Animals 0 to 9 fill the left column and 10 to 19 the
				// right.
				if (row >= 10)
				{
					row -= 10;
					tempDirx = 80;
				}
				if (i >= main.AppData.animalData_.Length)
				{
					break;
				}
				Animal animal = main.AppData.animalData_[i];
				// Advances the template's own frame counter, so the animation moves on by one step
				// per Draw call for as long as this page is open.
				animal.frame_++;
				animal.dir_ = 0;
				animal.Draw(g, 0 + tempDirx, 40 + (height_ * row));
				animal.dir_ = 1;
				animal.Draw(g, 20 + tempDirx, 40 + (height_ * row));
				animal.dir_ = 2;
				animal.Draw(g, 40 + tempDirx, 40 + (height_ * row));
				animal.dir_ = 3;
				animal.Draw(g, 60 + tempDirx, 40 + (height_ * row));
				row++;
			}
		}
		/// <summary>
		/// Shows the atlas at atlasIndex_ scaled over a checkerboard, with a line of usage figures,
		/// and then draws the atlas id line highlighted when row 1 is selected.
		/// </summary>
		public void DrawAtlasInfo(Graphics g)
		{
			ImageAtlasManager imanager = ImageAtlasManager.GetInstance();
			if (imanager.GetAtlasCount() > 0)
			{
				ImageAtlas atlas = imanager.GetAtlas(atlasIndex_);
				if (atlas != null)
				{
					Image img = atlas.GetImage();
					// 描画用サイズ
					int drawWidth = 240;
					int drawHeight = 240;
					// Only the width is scaled and the height stays 240. A 512 by 256 image gives
					// drawWidth 240 * 256 / 512 = 120, and so does a 256 by 512 one. A square
					// image keeps 240 by 240.
					if (img.GetWidth() > img.GetHeight())
					{
						drawWidth = drawWidth * img.GetHeight() / img.GetWidth();
					}
					if (img.GetWidth() < img.GetHeight())
					{
						drawWidth = drawWidth * img.GetWidth() / img.GetHeight();
					}
					int drawX = 0;
					int drawY = 30;
					int px = 8;
					int li = 0;
					// li starts each 8-pixel row at uu / 8 and increases per cell, so neighbouring
					// cells and rows alternate between white and 240 gray. Row 0 starts white and
					// row 1 starts gray.
					for (int uu = 0; uu < drawHeight; uu += px)
					{
						li = uu / px;
						for (int ss = 0; ss < drawWidth; ss += px)
						{
							int x = drawX + ss;
							int y = drawY + uu;
							if (li % 2 == 0)
							{
								g.SetColor(255, 255, 255);
							}
							else
							{
								g.SetColor(240, 240, 240);
							}
							g.FillRect(x, y, px, px);
							li++;
						}
					}
					// The whole source image is scaled into the drawWidth by drawHeight box at (0,
					// 30), on top of the checkerboard.
					g.DrawScaledImage(img, drawX, drawY, drawWidth, drawHeight, 0, 0, img.GetWidth(), img.GetHeight());
					int areaSize;
					int usingSize;
					int usingAmount;
					int amount;
					int placedAmount;
					atlas.GetAtlasInfo(out areaSize, out usingSize, out usingAmount, out amount, out placedAmount);
					g.SetColor(255, 255, 255);
					// The pixel use is integer percent, usingSize * 100 / areaSize, so 3000 of
					// 4096 shows 73. The over count is shown only while placedAmount is below
					// amount.
					g.DrawString("pixel[" + MyFormBase.Format(usingSize * 100 / areaSize, 3) + "%] images[" + placedAmount + "/" + amount + "枚] " + ((placedAmount >= amount) ? string.Empty : (" over[" + (amount - placedAmount) + "枚]")), 1.0f, this.view_.GetGameHeight() - 30 - 40 - 50 - 1, 64);
				}
			}
			// Page index 6 has only one row, so select_ can equal 1 only when the cursor has moved
			// past it. The atlas line is red in that case and white otherwise.
			if (this.select_ != 1)
			{
				g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
			}
			else
			{
				g.SetColor(Graphics.GetColorOfRGB(0xff, 0x00, 0x00));
			}
			g.DrawString("アトラスID  " + "<< " + this.atlasIndex_ + "/" + ImageAtlasManager.GetInstance().GetAtlasCount() + " >>", 20.0f, 30.0f);
			if (this.select_ == 1)
			{
				g.DrawString("●", 20.0f, 30.0f, 4);
			}
			g.SetColor(Graphics.GetColorOfRGB(0xff, 0x00, 0x00));
		}
		public override bool Finish()
		{
			base.Finish();
			return true;
		}
		/// <summary>
		/// Only the upper 16 bits of the type are compared. Row touches are registered as 131072 |
		/// n, so row 3's type 131075 masks to 131072 and returns the current select_; the index
		/// argument is not used.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			type = (int)(type & 0xffff0000L);
			switch (type)
			{
				case 131072:
				{
					return select_;
				}
			}
			return base.GetTouchValue(type, index);
		}
		/// <summary>
		/// Row touches mask to 131072, and their value is stored straight into select_. Any other
		/// type goes to the base class with its masked type.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			type = (int)(type & 0xffff0000L);
			switch (type)
			{
				case 131072:
				{
					select_ = value;
					break;
				}

				default:
				{
					base.SetTouchValue(type, value);
					break;
				}
			}
		}
		/// <summary>
		/// Opens the talk whose tag is talkId. Tags from 5000 to 5999 open an event form with true,
		/// tags from 6000 to 6999 open one with false, and all others open a normal talk form. When
		/// no talk is found, the error is logged and nothing is pushed.
		/// </summary>
		public void DebugMakeTalkForm2(int talkId)
		{
			Talk k = main.AppData.GetTargetTalk(talkId);
			if (k == null)
			{
				Log.Print("◆◆◆ MakeTalkForm エラー talkId : " + talkId + " ◆◆◆");
				return;
			}
			// Both range tests are half-open, so 6000 falls into the second range and 7000 is a
			// normal talk.
			if ((talkId >= 5000) && (talkId < 6000))
			{
				Push(SubForm.MakeEventForm(k.text_, string.Empty, true));
				return;
			}
			else
			{
				if ((talkId >= 6000) && (talkId < 7000))
				{
					Push(SubForm.MakeEventForm(k.text_, string.Empty, false));
					return;
				}
			}
			// ｰｰｰｰ 通常の会話
			Push(SubForm.MakeTalkForm(k));
		}
		/// <summary>
		/// Draws the balloon selected by tFukidashiId at (x, y); Draw calls it at (200, 200) on
		/// page 0.
		/// </summary>
		public void DrawFukidashi(Graphics g, int x, int y)
		{
			string str = string.Empty;
			// Ids of 31 and above index useChipFukidashi_ from its start, so id 33 reads element
			// 2. Lower ids come from GetFukidashiStr. Either string passes through Language.LT and
			// is trimmed.
			if (tFukidashiId >= 31)
			{
				int count = tFukidashiId - 31;
				str = Language.LT(main.AppData.useChipFukidashi_.ElementAt(count), string.Empty).Trim();
			}
			else
			{
				str = Language.LT(main.AppData.GetFukidashiStr(tFukidashiId), string.Empty).Trim();
			}
			// The hex literal is larger than int.MaxValue and so has type uint in C#; the
			// unchecked cast keeps its bits as a negative int for the Balloon constructor.
			Balloon bal = new Balloon(str, unchecked((int)0xff0c45fb));
			bal.Draw(g, x, y);
		}
	}
}
