/*
 * Runs the title screen as a form with two states: a start menu and a two-slot save picker. Update
 * advances the logo animation and reads input for the current state. It then acts on any dialog
 * result held in dialog_ and either starts a new game, continues a save, clears a slot or switches
 * forms. Draw paints the background, the logo and the widgets for the current state, and registers
 * touch areas. GetTouchValue and SetTouchValue feed those touch areas back into selMenu_ and
 * selectSaveType_. The title resources live in apdat_.resTitle_; Init or Update load them lazily,
 * and Finish releases them.
 */
namespace form
{
	using AppData = main.AppData;
	using data = data;
	using game = game;
	using Character = data.Character;
	using StreamingData = data.StreamingData;
	using Human = game.Human;
	using MyFormBase = bririlin.unity.form.MyFormBase;
	using JLong = java.lang.JLong;
	using JString = java.lang.JString;
	using Graph = bririlin.unity.graph.Graph;
	using Canvas = bririlin.unity.ui.Canvas;
	using Graphics = bririlin.unity.ui.Graphics;
	using IApplication = bririlin.unity.ui.IApplication;
	using ResourceManager = bririlin.unity.ui.ResourceManager;
	using Seb = bririlin.unity.ui.Seb;
	using SoundPlayer = bririlin.unity.ui.SoundPlayer;
	using FastMath = bririlin.unity.m3d4.util3d.FastMath;
	using RecordStore = bririlin.unity.io.RecordStore;
	using Language = bririlin.unity.util.Language;
	using Log = bririlin.unity.util.Log;
	using Property = bririlin.unity.util.Property;
	using StringUtil = bririlin.unity.util.StringUtil;
	using GameView = surface.GameView;
	using TouchOption = bririlin.unity.surface.TouchOption;
	using TouchEvent = bririlin.unity.surface.TouchEvent;
	using Config = bririlin.common.cfg.Config;
	using LanguageForm = system.form.LanguageForm;
	using GameDefines = main.GameDefines;
	using UnityEngine;

	using Linq = System.Linq.Enumerable;
	using System;


	public class TitleForm : MyFormBase
	{

		/// <summary>
		/// Indices into apdat_.resTitle_.seb; Draw reads index 6 as a literal and img[5] for the
		/// logo instead of these names.
		/// </summary>
		private const int RESTITLE_SEB_HATO = 0;
		private const int RESTITLE_SEB_FLOWER = 1;
		private const int RESTITLE_SEB_START = 2;
		private const int RESTITLE_SEB_LOGO = 3;
		private const int RESTITLE_SEB_BACK_BIG = 4;
		private const int RESTITLE_SEB_FINGER_L = 5;
		private const int RESTITLE_SEB_TOP_OVERSIZE = 6;
		/// <summary>
		/// Row indices into softLabels_, so ChangeState picks the soft-label pair for each state by
		/// value.
		/// </summary>
		private const int STATE_MENU = 0;
		private const int STATE_SAVESLOT = 1;

		/// <summary>
		/// Per state, two indices into AppData.softLabels_: the menu uses entries 10 and 2, and the
		/// slot screen uses 0 and 1. These are the same ids Update polls with IsPushSoftLabel.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][] {new int[] {10, 2}, new int[] {0, 1}};
		public string newGameName_ = "ほがらか公園";
		private int state_;
		/// <summary>
		/// Static, so the highlighted menu entry is shared by all instances; Init resets it to 0,
		/// and only entry 0 reacts to the confirm key.
		/// </summary>
		public static int selMenu_;
		public const int MENU_START = 0;
		public const int MENU_MANUAL = 1;
		public const int MENU_SITE = 2;
		public const int MENU_END = 3;

		public int frame_;

		/// <summary>
		/// Static, so a failed load stays flagged after this form is left. While it is set, the
		/// slot screen redirects to SpForm on every update and ignores confirm.
		/// </summary>
		public static bool nowLoadFailed_ = false;
		public int logoFrame_;
		public int logoY_;

		private bool pulse;
		/// <summary>
		/// Vertical bounce offsets for the logo; Draw steps one entry every 3 frames, so the 26
		/// entries loop every 78 frames.
		/// </summary>
		public int[] offAnimY = new int[] {2, 3, 3, 4, 4, 4, 4, 4, 4, 4, 3, 2, 0, -2, -3, -3, -4, -4, -4, -4, -4, -4, -4, -3, -2, 0};
		private string buildTimeStr_ = string.Empty;
		/// <summary>
		/// 0 selects the suspended-data row and 1 the save-data row, matching isInteruptData in
		/// ContinueGame.
		/// </summary>
		private int selectSaveType_;
		/// <summary>
		/// Slot number, 0 or 1. It is added to base indices of sysSave_ and record ids, so it must
		/// stay below 2.
		/// </summary>
		private int selectSave_;
		public static int boxOffY_ = 0;

		public static int boxOffY_ALL_ = 0;

		private int currentSave_;

		private System.Exception e_;
		public TitleForm() : base(1)
		{
		}

		public override string ToString()
		{
			return "TitleForm:" + state_;
		}

		/// <summary>
		/// Resets the animation counters, places the logo 200 pixels above its rest position,
		/// ensures title resources exist and enters the menu. It then applies the stored channel
		/// levels and starts title music.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			frame_ = 0;
			logoFrame_ = 0;
			logoY_ = -200;
			selMenu_ = 0;
			canvas_.SetBackground(Graphics.GetColorOfRGB(255, 255, 255));
			if (apdat_.resTitle_ == null)
			{
				apdat_.resTitle_ = new ResourceManager(null, null, null, null, null, null, null).SetRecordNameBits(0);
				apdat_.resTitle_.Load(RecordStore.ReadRecord(1, 10), 3);
			}

			ChangeState(STATE_MENU);
			SoundPlayer instance = SoundPlayer.GetInstance();
			// Stored levels are scaled by 51, so a level of 5 gives 255; a level of 0 also mutes
			// the channel.
			instance.SetVolume(0, apdat_.sysSave_.ints[3] * 51);
			instance.SetMute(0, apdat_.sysSave_.ints[3] == 0);
			instance.SetVolume(1, apdat_.sysSave_.ints[4] * 51);
			instance.SetMute(1, apdat_.sysSave_.ints[4] == 0);
			apdat_.PlayBgm(5);
			return true;
		}


		/// <summary>
		/// Rebuilds the shared GameForm.allHumansBaseData_ list with 97 placeholder humans, one per
		/// character index. Linq ElementAt throws if AppData.characters_ holds fewer than 97
		/// entries.
		/// </summary>
		public static void CreateAllCharaData()
		{
			GameForm.allHumansBaseData_.RemoveAllElements();
			for (int i = 0;i < 97;i++)
			{
				Human human = new Human();
				human.exist_ = false;
				Character character = Linq.ElementAt<Character>(AppData.characters_, i);

				human.SetCharacter(character);
				GameForm.allHumansBaseData_.AddElement(human);
			}
		}


		public override bool Update()
		{
			// Reloads resources here as well as in Init, because Finish nulls them and this form
			// may be updated again without a fresh Init.
			if (apdat_.resTitle_ == null)
			{
				apdat_.resTitle_ = new ResourceManager(null, null, null, null, null, null, null).SetRecordNameBits(0);
				apdat_.resTitle_.Load(RecordStore.ReadRecord(1, 10), 3);
			}
			base.Update();
			GameForm.gameNow_ = false;
			frame_++;
			logoFrame_++;
			// logoFrame_ is 1000 or more once the drop-in has finished. Past that point the logo
			// rests at 0 plus a small sine oscillation, and elapsed counts frames since the
			// landing.
			if (logoFrame_ >= 1000)
			{
				int elapsed = logoFrame_ - 1000;
				logoY_ = 0;
				if (elapsed > 0)
				{
					logoY_ += main.Util.Around(FastMath.Sin(elapsed * 4) * 4f);
				}
			}
			else if (2 <= logoFrame_)
			{
				// Drop-in starts at logoFrame_ 2. It eases from -200 to -100 over 40 frames, then
				// from -100 to 0 over the next 40. At elapsed 80 it snaps to 0 and jumps
				// logoFrame_ to 1000 to enter the idle branch.
				int elapsed = logoFrame_ - 2;
				if (elapsed < 40)
				{
					this.logoY_ = Graph.Easing(-200, -100, 40, elapsed, -80);
				}
				else
				{
					this.logoY_ = Graph.Easing(-100, 0, 40, elapsed - 40, 80);
				}
				if (elapsed >= 80)
				{
					this.logoY_ = 0;
					this.logoFrame_ = 1000;
				}
			}

			if (state_ == STATE_MENU)
			{
				apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Frame();
				if (canvas_.CheckKeyRepeat(131072))
				{
					// Wraps within three entries: from 0 one step back gives (0-1+3)%3 = 2.
					selMenu_ = (selMenu_ - 1 + 3) % 3;
				}
				if (canvas_.CheckKeyRepeat(524288))
				{
					selMenu_ = (selMenu_ + 1 + 3) % 3;
				}

				// value1_ records which dialog was opened: 0 for the exit confirmation and 1 for
				// the browser prompt. result_ 0 accepts either one, and the reference is dropped
				// either way.
				if (dialog_ != null)
				{
					if (dialog_.value1_ == 0 && dialog_.result_ == 0)
					{
						dialog_ = null;
						return formMan_.RemoveAllForms();
					}
					if (dialog_.value1_ == 1 && dialog_.result_ == 0)
					{
						dialog_ = null;
						Canvas.OpenBrowser(main.AppData.SITE_URL);
					}
					dialog_ = null;
				}

				if (apdat_.IsPushSoftLabel(2))
				{
					// When the build flag asks for it, quitting goes through the SDK call and this
					// update reports false instead of showing the confirm dialog.
					if (GameDefines.B_NeedCallSDKQuit)
					{
						TalkingDataGA.DoSDKCallQuit();
						return false;
					}
					dialog_ = SubForm.MakeDialog("ゲームを終了します", "はい\tいいえ");
					dialog_.value1_ = 0;
					return formMan_.Push(dialog_);
				}
				else if (apdat_.IsPushSoftLabel(10))
				{
					Canvas.OpenBrowser(GameDefines.URL_SITE);
				}
				else if (canvas_.CheckKeyPulse(1048576) && selMenu_ == 0)
				{
					ChangeState(STATE_SAVESLOT);
				}
			}
			else if (state_ == STATE_SAVESLOT)
			{
				apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Frame();
				if (canvas_.CheckKeyRepeat(65536))
				{
					// Slot and row selections each wrap within two values, so either key direction
					// toggles between 0 and 1.
					selectSave_ = (selectSave_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(262144))
				{
					selectSave_ = (selectSave_ + 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(131072))
				{
					selectSaveType_ = (selectSaveType_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(524288))
				{
					selectSaveType_ = (selectSaveType_ + 1 + 2) % 2;
				}
				// With no suspended data in this slot (marker -1), the selection is forced onto
				// the save-data row, because the suspended row can't be chosen.
				if (this.selectSaveType_ == 0 && apdat_.sysSave_.ints[8 + selectSave_] == -1)
				{
					selectSaveType_ = 1;
				}

				if (nowLoadFailed_)
				{
					FormManager instance = FormManager.GetInstance();
					instance.RemoveAllForms();
					instance.Push(new SpForm());
				}
				// result_ codes: 0 continues, 1 starts a new game, 2 clears the selected slot's
				// marker, 3 goes to save sending. Code 3 is also preset by ContinueGame's failure
				// dialog. The dialog is cleared and the update returns false.
				if (dialog_ != null)
				{
					if (dialog_.result_ == 0 && nowLoadFailed_ == false)
					{
						ContinueGame();
					}
					else if (dialog_.result_ == 1)
					{
						// The loop body runs once because of the break, so this is a single
						// NewGame call.
						for (int i = 0;i <= 1;i++)
						{
							NewGame();
							break;
						}
					}
					else if (dialog_.result_ == 2)
					{
						// Marker base is 8 for suspended data and 6 for save data, plus the slot.
						// Writing -1 marks the slot empty, and a failure to persist it is ignored.
						apdat_.sysSave_.ints[((this.selectSaveType_ == 0) ? 8 : 6) + selectSave_] = -1;
						try
						{
							apdat_.SaveSystem();
						}
						catch (Exception unused)
						{
						}
					}
					else if (dialog_.result_ == 3)
					{
						SendSaveData();
					}
					dialog_ = null;
					return false;
				}
				else if (canvas_.CheckKeyPulse(1048576) && nowLoadFailed_ == false)
				{
					// An occupied suspended row continues at once. An occupied save row first
					// opens a SubForm tagged with the slot, and an empty row starts a new game.
					if (apdat_.sysSave_.ints[((this.selectSaveType_ == 0) ? 8 : 6) + selectSave_] != -1)
					{
						if (this.selectSaveType_ == 0)
						{
							ContinueGame();
						}
						else
						{
							this.dialog_ = new SubForm(74, 136, 50);
							this.dialog_.value1_ = selectSave_;
							return Push(this.dialog_);
						}
					}
					else
					{
						NewGame();
					}
				}
				else if (apdat_.IsPushSoftLabel(1))
				{
					ChangeState(STATE_MENU);
				}
			}
			return true;
		}

		/// <summary>
		/// Asks for a park name, prefilled with the last one, then starts a fresh game in the
		/// selected slot. A null name means the prompt was dismissed and nothing happens. A banned
		/// name only shows a message. Any exception clears apdat_.save_, shows a failure dialog and
		/// returns before switching to the game form.
		/// </summary>
		public void NewGame()
		{
			new panel.MainPanel("公園の名前", LT(newGameName_)).Show(canvas_, delegate (string name)
			{
				try
				{
					if (name == null)
					{
						return;
					}
					StreamingData instance = StreamingData.GetInstance();
					if (instance.CheckIfHaveBanWord(name))
					{
						Push("不可使用禁用词，请重试");
						return;
					}
					newGameName_ = name;
					GameForm.InitGameStart(selectSave_, newGameName_, true);
					GameForm.gameNow_ = true;
				}
				catch (Exception ex)
				{
					if (Config.PRINT)
					{
						Log.Info(ex);
					}
					apdat_.save_ = null;
					Push(SubForm.MakeDialog("ゲーム開始に失敗しました"));
					return;
				}
				formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
			});
		}

		/// <summary>
		/// Loads the selected slot and row into the game form. Nothing happens when that row's
		/// marker is -1. If the normal load throws, the raw records are tried as described below.
		/// </summary>
		public void ContinueGame()
		{
			if (apdat_.sysSave_.ints[((this.selectSaveType_ == 0) ? 8 : 6) + selectSave_] != -1)
			{
				try
				{
					// Cleared before the attempt so that a retry after a failure starts unflagged;
					// the soft labels are blanked because the game form takes over.
					nowLoadFailed_ = false;
					canvas_.SetSoftLabel(string.Empty, string.Empty, null, null);
					canvas_.UpdateSoftLabel();
					GameForm.InitGameStart(selectSave_, string.Empty, false);
					bool isInteruptData = this.selectSaveType_ == 0;
					apdat_.LoadGame(selectSave_, isInteruptData, null);
					formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
					GameForm.gameNow_ = true;
				}
				catch (Exception ex)
				{
					// Record ids for the retry: suspended data tries 13+slot then 8+slot, and save
					// data tries 11+slot then 6+slot. For example, suspended data in slot 1 tries
					// record 14, then 9.
					int firstRecordId = ((this.selectSaveType_ == 0) ? 13 : 11) + selectSave_;
					int secondRecordId = ((this.selectSaveType_ == 0) ? 8 : 6) + selectSave_;
					byte[] saveBytes = null;
					bool loaded = false;//ロードできたかどうか
					for (int i = 0;i < 2;i++)//値が不正になっていることがおかしくなることがあるため、1つ前の値を使ってロードしてみる。
					{
						try
						{
							if (i == 0)
							{
								saveBytes = RecordStore.ReadRecord(0, firstRecordId);
							}
							if (i == 1)
							{
								saveBytes = RecordStore.ReadRecord(0, secondRecordId);
							}
							if (saveBytes == null || saveBytes.Length == 0)
							{
								continue;
							}
							// Parsing into a Property is used only as a check: if the bytes don't
							// load, the exception skips to the next candidate before the game is
							// touched.
							Property property = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
							property.Load(saveBytes);
							property = null;
							canvas_.SetSoftLabel(string.Empty, string.Empty, null, null);
							canvas_.UpdateSoftLabel();
							apdat_.LoadGame(selectSave_, this.selectSaveType_ == 0, saveBytes);
							apdat_.frmGame_ = new GameForm();
							formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							// After a successful retry the recovered bytes are copied to record
							// 3+slot for suspended data or 1+slot for save data. For example,
							// suspended slot 1 writes record 4.
							RecordStore.WriteRecord(0, ((this.selectSaveType_ == 0) ? 3 : 1) + selectSave_, saveBytes);
							loaded = true;
							break;
						}
						catch (Exception retryEx)
						{
							apdat_.save_ = null;
							if (Config.PRINT)
							{
								Log.Info(retryEx);
							}
						}
					}
					// Both candidates failed. The failure is flagged and a dialog is pushed with
					// result_ already 3, so closing it routes Update into save sending.
					if (!loaded)
					{
						apdat_.save_ = null;
						if (Config.PRINT)
						{
							Log.Info(ex);
						}
						nowLoadFailed_ = true;
						dialog_ = SubForm.MakeDialog("ロードに失敗しました。\nセーブ送信画面に移ります");
						dialog_.result_ = 3;
						formMan_.Push(dialog_);
					}
				}
			}
		}

		/// <summary>
		/// Draws with the origin moved to 0,0 and restores the caller's origin at the end. Layout
		/// is anchored to the bottom of the game height, and sprite sheets are drawn at half scale.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			int heightOffset = view_.GetGameHeight() - 400;
			g.SetOrigin(0, 0);
			int gameHeight = view_.GetGameHeight();
			Seb seb = apdat_.resTitle_.seb[RESTITLE_SEB_BACK_BIG];
			int maxFrame = seb.GetMaxFrame();
			int layersNum = seb.GetLayersNum();
			int backFrame = frame_ % maxFrame;
			int baseHeight = 400;
			// Background art is 400 units tall at half scale and pinned to the bottom edge. With a
			// game height of 480, baseY is 80, so a sprite at y 40 lands at 20+80 = 100.
			int baseY = gameHeight - baseHeight;
			for (int i = 0;i < layersNum;i++)
			{
				int[] sprite = seb.GetSprite(backFrame, i);
				int imageIndex = sprite[1];
				int dstX = sprite[6];
				int dstY = sprite[7];
				int srcW = sprite[4];
				int srcH = sprite[5];
				int srcX = sprite[2];
				int srcY = sprite[3];
				g.DrawScaledImage(apdat_.resTitle_.img[imageIndex], (float)dstX * 0.5f, (float)dstY * 0.5f + (float)baseY, (float)srcW * 0.5f, (float)srcH * 0.5f, srcX, srcY, srcW, srcH);
			}
			apdat_.resTitle_.seb[6].Draw(g, 0f, (float)(baseY - 50), apdat_.resTitle_.img, -1);
			Seb hatoSeb = apdat_.resTitle_.seb[RESTITLE_SEB_HATO];
			int hatoMaxFrame = hatoSeb.GetMaxFrame();
			int hatoLayersNum = hatoSeb.GetLayersNum();
			int hatoFrame = frame_ % hatoMaxFrame;
			for (int j = 0;j < hatoLayersNum;j++)
			{
				int[] hatoSprite = hatoSeb.GetSprite(hatoFrame, j);
				int imageIndex = hatoSprite[1];
				int x = hatoSprite[6];
				int y = 0;
				int srcW = hatoSprite[4];
				int srcH = hatoSprite[5];
				int srcX = hatoSprite[2];
				int srcY = hatoSprite[3];
				// Sprites in this layer ignore their own y: each is placed so its half-scale
				// bottom touches the bottom of the screen.
				y = gameHeight - srcH / 2;
				g.DrawScaledImage(apdat_.resTitle_.img[imageIndex], (float)x * 0.5f, (float)y, (float)srcW * 0.5f, (float)srcH * 0.5f, srcX, srcY, srcW, srcH);
			}
			int logoW = apdat_.resTitle_.img[5].GetWidth();
			int logoH = apdat_.resTitle_.img[5].GetHeight();
			int bounce = offAnimY[(frame_ / 3 % 26)];
			// Logo top follows the bottom edge, 378 above it. When the game height is 360 or less
			// it moves down 70 more: at 360 it is -18+70 = 52.
			int logoBaseY = gameHeight - 378;
			if (gameHeight <= 360)
			{
				logoBaseY += 70;
			}
			g.DrawScaledImage(apdat_.resTitle_.img[5], 9f, 4 + bounce + logoBaseY, logoW * 0.5f, logoH * 0.5f, 0, 0, logoW, logoH);
			if (state_ == STATE_MENU)
			{
				int startY = 175;
				// Start button and its 240x50 touch area sit at 205 below the logo base; the touch
				// area gets extra margins so near misses still register.
				apdat_.resTitle_.DrawSeb(g, 0f, startY + 30 + logoBaseY, RESTITLE_SEB_START);
				string text = "スタート";
				GameView.AddTouch(g, STATE_MENU, 0, startY + 30 + logoBaseY, 240, 50, 0, TouchOption.Create().Margin(30, 30, 10, 10));
				g.SetColor(255, 255, 255);
				g.DrawString(text, 120f, (float)(startY + 22 + 30 + logoBaseY), 2);
			}
			else if (state_ == STATE_SAVESLOT)
			{
				GameForm.width_ = view_.GetGameWidth();
				GameForm.height_ = view_.GetGameHeight();
				// Vertically centres a 240-unit-tall window. The arrow touch areas move outward by
				// frame_%20/5, which cycles through 0 to 3.
				int windowTop = (view_.GetGameHeight() - 240) / 2;
				apdat_.DrawWindow(g, 198, 146, 0, LT("セーブスロット") + " " + (selectSave_ + 1) + "/2");
				if (Active())
				{
					GameView.AddTouch(g, 1, 34 - (frame_ % 20 / 5) + 2, windowTop + 7 + 47, apdat_.resCom_.seb[4], 3, GameView.KEYID_LEFT);
					GameView.AddTouch(g, 1, 203 + (frame_ % 20 / 5) - 7, windowTop + 7 + 47, apdat_.resCom_.seb[4], 1, GameView.KEYID_RIGHT);
				}
				int rowY = windowTop + 74 + 6;
				g.SetColor(60, 100, 200);
				if (selectSaveType_ == 0)
				{
					g.DrawString("中断データから再開", 120f, (float)(rowY - 11), 2);
				}
				else
				{
					g.DrawString("セーブデータを読込", 120f, (float)(rowY - 11), 2);
				}
				int boxX = 29;
				int boxW = 181;
				int boxH = 41;
				rowY += 4;
				// Row k also serves as the selectSaveType_ value: row 0 is suspended data (marker
				// ints[8+slot]) and row 1 is save data (marker ints[6+slot]). Rows are 47 units
				// apart.
				for (int k = 0;k < 2;k++)
				{
					apdat_.DrawBox(g, boxX, rowY, boxX + boxW, rowY + boxH);
					int slotValue = apdat_.sysSave_.ints[((k == 0) ? 8 : 6) + selectSave_];
					if (slotValue == -1 && k == 0)//中断データなし
					{
						apdat_.resCom_.DrawSeb(g, (float)boxX + 10f, (float)rowY + 15f, 247, 1);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("中断データなし", (float)(boxX + 7 + boxW / 2), (float)rowY + 15f, 2);
						// Covers the empty suspended row with black under render mode (1, 128),
						// then restores the default mode. This branch adds no touch area, so the
						// row can't be tapped.
						g.SetRenderMode(1, 128);
						g.SetColor(0, 0, 0);
						g.FillRect(boxX, rowY, boxW, boxH);
						g.SetRenderMode();
						if (selectSaveType_ == k && apdat_.IsTopForm(this))
						{
							apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Draw(g, (float)(boxX + 7 + boxW - 40), (float)(rowY + 21), apdat_.resTitle_.img, -1);
						}
					}
					else if (slotValue == -1 && k == 1)//空きスロット
					{
						if (this.selectSaveType_ == k)
						{
							g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
							g.FillRect((float)(boxX + 7 + boxW / 2 - 36 - 5), (float)rowY + 15f - 1f, 82f, 14f);
						}
						// Touch type 131072|k: Get/SetTouchValue mask off the low 16 bits, so both
						// rows reach the 131072 case that reads or writes selectSaveType_.
						GameView.AddTouch(g, 3, 0, rowY - 5, 240, boxH + 10, 131072 | k);
						this.apdat_.resCom_.DrawSeb(g, (float)boxX + 10f, (float)rowY + 15f, 247, 0);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("空きスロット", (float)(boxX + 7 + boxW / 2), (float)rowY + 15f, 2);
						if (selectSaveType_ == k && apdat_.IsTopForm(this))
						{
							apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Draw(g, (float)(boxX + 7 + boxW - 40), (float)(rowY + 21), apdat_.resTitle_.img, -1);
						}
					}
					else//もとからデータあり
					{
						if (selectSaveType_ == k)
						{
							g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
							g.FillRect((float)boxX + 7f + 90f - 42f - 5f, (float)rowY + 7f - 1f, 94f, 14f);
						}
						GameView.AddTouch(g, 3, 0, rowY - 5, 240, boxH + 10, 131072 | k);
						this.apdat_.resCom_.DrawSeb(g, (float)boxX + 10f, (float)rowY + 6f, 247, ((k == 0) ? 1 : 0));
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(apdat_.sysSave_.strs[((k == 0) ? 8 : 4) + selectSave_], (float)boxX + 7f + 90f, (float)rowY + 7f, 2);
						// The marker packs a date as year*10000 + month*100 + day, and the screen
						// shows year+1 and month+1. For example, 20305 is shown as year 3, month
						// 4.
						int year = slotValue / 10000;
						int month = slotValue % 10000 / 100;
						int day = slotValue % 100;
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LF("10,,+2"), LT("<0>年<1>月", StringUtil.FormatString(JString.ValueOf(year + 1), 2, ' ') + "\t" + StringUtil.FormatString(JString.ValueOf(month + 1), 2, ' ', false)), (float)boxX + 7f + (float)70 - 72f, (float)rowY + 24f);
						// Money for the slot is stored as a decimal string in strs[6+slot] or
						// strs[2+slot], parsed to a long and shown with comma grouping and the
						// currency suffix.
						g.DrawString(main.AppData.CommaSeparate(JLong.ParseLong(apdat_.sysSave_.strs[((k == 0) ? 6 : 2) + selectSave_])) + main.AppData.YEN_STR_LAN, (float)(boxX + 172), (float)rowY + 24f, 4);
						if (selectSaveType_ == k && apdat_.IsTopForm(this))
						{
							apdat_.resTitle_.seb[RESTITLE_SEB_FINGER_L].Draw(g, (float)(boxX + 7 + 145), (float)(rowY + 12), apdat_.resTitle_.img, -1);
						}
					}
					rowY += 47;
				}
				rowY -= 2;
				g.SetColor(Graphics.GetColorOfRGB(22, 22, 22));
				g.DrawString("データを選択してください", 120f, (float)rowY, 2);
			}
			if (Config.TRIAL_VERSION)
			{
				g.PushOrigin(0, 0, false);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawStringBold("Lite版", 235f, 5f, Graphics.GetColorOfRGB(0, 0, 0), 4);
				g.PopOrigin();
			}
			if (!formMan_.IsPause())
			{
				string text = string.Empty;
				if (!GameDefines.ISForShenHe)
				{
					text = "ver [" + 3 + "." + StringUtil.FormatString(JString.ValueOf((int)0), 2, '0') + "]";
				}
				else
				{
					text = "版本 [" + 3 + "." + StringUtil.FormatString(JString.ValueOf((int)0), 2, '0') + "]";
				}
				g.PushFont(10);
				g.SetColor(255, 255, 255);
				g.DrawStringBold(text, 2f, 2f, main.AppData.COLOR_BLACK);
				g.PopFont();
			}
			// Whole seconds of the build time are passed back as milliseconds. A -1 failure result
			// becomes 0 after the division, which formats as the Unix epoch in local time.
			long buildSeconds = GetBuildTime() / 1000L;
			this.buildTimeStr_ = FormatDateString(buildSeconds * 1000L, "yyyy-MM-dd HH:mm:ss");
			if (Config.DEBUG && !formMan_.IsPause())
			{
				g.SetColor(0, 0, 0);
				g.DrawString("DEBUG MODE", 238f, 2f, 4);
				g.DrawString("__BUILD_TIMESTAMP__", 238f, 19f, 4);
				g.DrawString("APK TIMESTAMP:" + buildTimeStr_, 238f, 35f, 4);
			}
			if (!GameDefines.NoLanguageFrom)
			{
				// Language button switches back to the boot form unless the build disables
				// language selection.
				LanguageForm.DrawButton(g, delegate
				{
					formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
				},
				20);
			}

			g.SetOrigin(originX, originY);
		}

		/// <summary>
		/// Reads the modification time of the APK's META-INF/MANIFEST.MF through Unity's Java
		/// bridge, in milliseconds since the Unix epoch. Each Java object is disposed through the
		/// using blocks and the zip is closed in finally. Any exception is logged, and the method
		/// returns -1.
		/// </summary>
		public static long GetBuildTime()
		{
			try
			{
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext", new object[0]))
						{
							using (AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager", new object[0]))
							{
								using (AndroidJavaObject appInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", new object[]
								{
								IApplication.GetCurrentApp().GetPackageName(),
								0
								}))
								{
									using (AndroidJavaObject apkFile = new AndroidJavaObject("java.io.File", new object[]
									{
									appInfo.Get<string>("sourceDir")
									}))
									{
										using (AndroidJavaObject zipFile = new AndroidJavaObject("java.util.zip.ZipFile", new object[]
										{
										apkFile
										}))
										{
											using (AndroidJavaObject manifestEntry = zipFile.Call<AndroidJavaObject>("getEntry", new object[]
											{
											"META-INF/MANIFEST.MF"
											}))
											{
												long result;
												try
												{
													long time = manifestEntry.Call<long>("getTime", new object[0]);
													result = time;
												}
												catch (Exception ex)
												{
													Log.Println(ex.Message);
													return -1L;
												}
												finally
												{
													if (zipFile != null)
													{
														zipFile.Call("close", new object[0]);
													}
												}
												return result;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception outerEx)
			{
				Log.Println(outerEx.Message);
				return -1L;
			}
		}

		/// <summary>
		/// Converts epoch milliseconds to local time text. Sub-second parts are dropped: 1500
		/// becomes 1 second, that is 00:00:01 UTC on the epoch day, before conversion to local
		/// time.
		/// </summary>
		public static string FormatDateString(long timeVal, string format = "yyyy-MM-dd HH:mm:ss")
		{
			long seconds = timeVal / 1000L;
			DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)seconds).ToLocalTime();
			return dateTime.ToString(format);
		}

		/// <summary>
		/// Releases the title resources and nulls the shared reference, so the next Init or Update
		/// loads them again.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			if (apdat_.resTitle_ != null)
			{
				apdat_.resTitle_.Dispose();
			}
			apdat_.resTitle_ = null;
			return true;
		}

		/// <summary>
		/// Applies the soft-label pair for the new state before recording it; the state value must
		/// be 0 or 1 to index softLabels_.
		/// </summary>
		private void ChangeState(int state)
		{
			int[] array = softLabels_[state];
			if (array != null)
			{
				SetSoftLabel(main.AppData.softLabels_[array[0]], main.AppData.softLabels_[array[1]], null, null);
			}
			state_ = state;
		}

		public override bool Resume()
		{
			base.Resume();
			return true;
		}
		/// <summary>
		/// Only the upper 16 bits of type choose the value: 196608 maps to selMenu_ and 131072 to
		/// selectSaveType_, and other types go to the base form.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			type = (int)(type & 4294901760L);
			int result;
			switch (type)
			{
				case 196608:
					result = TitleForm.selMenu_;
					break;
				case 131072:
					result = selectSaveType_;
					break;
				default:
					result = base.GetTouchValue(type, index);
					break;
			}
			return result;
		}

		/// <summary>
		/// Uses the same mask as GetTouchValue, so a tapped save row stores its value into
		/// selectSaveType_.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			type = (int)(type & 4294901760L);
			switch (type)
			{
				case 196608:
					TitleForm.selMenu_ = value;
					break;
				case 131072:
					selectSaveType_ = value;
					break;
				default:
					base.SetTouchValue(type, value);
					break;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public void DrawNewWindow(int window_w, int window_h, Graphics g, int x, int box_y, int w, int h, string title)
		{
			DrawNewWindow(window_w, window_h, g, x, box_y, w, h, title, true);
		}

		/// <summary>
		/// Draws a window whose box sits 28 units below the window top plus the shared boxOffY_ALL_
		/// shift, under an origin moved 12 down. boxOffY_ is recomputed to the vertically centred
		/// top plus 28. The clip is cleared afterwards.
		/// </summary>
		public void DrawNewWindow(int window_w, int window_h, Graphics g, int x, int box_y, int w, int h, string title, bool closeEnable)
		{
			int style = 0;
			style = 0;
			boxOffY_ = (view_.GetGameHeight() - 240) / 2 + 28;
			g.SetOrigin(0, 12);
			apdat_.DrawWindow(g, window_w, window_h, style, title, closeEnable);
			apdat_.DrawBox(g, x, box_y + 12 * 2 + 4 + boxOffY_ALL_, x + w, box_y + h + 12 * 2 + 4 + boxOffY_ALL_);
			g.ClearClip();
		}

		/// <summary>
		/// Returns false exactly when LanguageForm.OnTouchEvent does, and true otherwise.
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e)
		{
			if (!LanguageForm.OnTouchEvent(e))
			{
				return false;
			}
			return true;
		}

		public void SendSaveData()
		{
		}
	}
}
