/*
 * Applies a finished touch on the 60 by 60 map to whatever build mode is active: laying roads,
 * digging or filling a selected area, placing challenge items, or digging a single tile. The rest
 * of the file reads and rebuilds the static grids and lists that all instances share (allBlock_,
 * depthMap_, allAnimal_, allChips_, allHumans_ and the per-cell stat maps). It also draws night
 * overlays, light sprites and the monthly banner, all keyed to the hour from time / 3600. Some
 * grids must be rebuilt before they are read: CulcAnimalMap before GetAnimalFromAnimalMap, and
 * MakeLightMap, which DrawAllLight calls itself.
 */
using System;

using UnityEngine;
using bririlin.unity.ui;
using bririlin.unity.graph;

using game;
using data;
using surface;
using bririlin.common.cfg;
using java.util;
using java.lang;
using bririlin.common.util;
using bririlin.unity.util;
using bririlin.unity.form;
namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Checks run in a fixed order: the one-shot block flag, the dig countdown, road mode, area
		/// mode, challenge placement, then single-tile actions on a block touched twice. Road mode
		/// always returns once entered, so later branches only run outside it.
		/// </summary>
		public void TouchAction() {
			// This flag swallows exactly one touch and then clears itself.
			if (blockTouchCantUse_) {
				blockTouchCantUse_ = false;
				return;
			}
			// digFrame_ goes down by one on each call, and placement happens only on the call that
			// brings it to zero. Tabs below 4 place a chip and tab 4 places a block, in both cases
			// at targetBlock_'s array cell.
			if (digFrame_ > 0) {
				digFrame_--;
				if (digFrame_ == 0) {
					if (buildSelect_ == 2 && tabChipSelect_ < 4) {
						if (targetBlock_ != null && nowSetChip_ != null && select_ >= 0) {
							// The new chip is built from select_, so the facing of the previous
							// preview chip is copied onto it.
							int dir_ = nowSetChip_.dir_;
							if (select_ >= 0) {
								nowSetChip_ = new data.Chip(select_, (double)targetBlock_.arrayX_, (double)targetBlock_.arrayY_);
								nowSetChip_.dir_ = dir_;
								nowSetChip_.SetSize();
								SetChipAction();
							}
						}
					} else {
						if (buildSelect_ == 2 && tabChipSelect_ == 4) {
							bririlin.unity.util.Log.Print(" @@@@ 3 @@@@ ");
							if (targetBlock_ != null && nowSetBlock_ != null && select_ >= 0 && select_ >= 0) {
								nowSetBlock_ = new data.Block();
								nowSetBlock_.kind_ = select_;
								nowSetBlock_.x_ = targetBlock_.arrayX_;
								nowSetBlock_.y_ = targetBlock_.arrayY_;
								SetBlockAction();
								targetBlock_ = null;
								apdat_.PlaySe(10);
							}
						}
					}
				}
			}
			// Touching the same block again while constNow_ is set ends the touch here.
			if (targetBlock_ == targetBlockTemp_ && targetBlock_ != null && constNow_) {
				return;
			}
			// Road mode is active when setRoadModeVal_ >= 0. If any of the four checks fails, the
			// start point is restored from resetRoadX_/resetRoadY_, those are set back to -1, and
			// the end point is cleared.
			if (setRoadModeVal_ >= 0) {
				bool flag = IsSetOkRoad();
				bool flag2 = IsWaterRoad();
				bool flag3 = IsUnExplorerRoad();
				bool flag4 = IsOnAreaRoad();
				if ((!flag) || flag2 || flag3 || flag4) {
					resetRoad_ = false;
					SetRoadStart(resetRoadX_, resetRoadY_);
					resetRoadX_ = (resetRoadY_ = -1);
					SetRoadEnd(-1, -1);
					return;
				}
				if (resetRoad_) {
					resetRoad_ = false;
					SetRoadStart(resetRoadX_, resetRoadY_);
					resetRoadX_ = (resetRoadY_ = -1);
					SetRoadEnd(-1, -1);
					return;
				}
				// This does the same restore as above and also clears the rectangle selection and
				// the paint state.
				if (cantSelectCursor_) {
					resetRoad_ = false;
					SetRoadStart(resetRoadX_, resetRoadY_);
					resetRoadX_ = (resetRoadY_ = -1);
					SetRoadEnd(-1, -1);
					InitTargetRectBlock();
					buildPaintMode_ = 0;
					showInfoPopup_ = 0;
					placeBlock_ = null;
					changePaintModeRect_ = false;
					return;
				}
				// Without an end point there is no road to commit yet.
				if (setRoadEndY_ < 0 || setRoadEndX_ < 0) {
					return;
				}
				if (dontSetRoad2_) {
					return;
				}
				int num = 0;
				// Runs only when SubDigPoint returns true. The first pass crashes the top block of
				// each selected cell and removes it from allBlock_, counting how many it removed.
				if (SubDigPoint(needSetRoadDig)) {
					for (int i = 0; i < 60; i++) {
						for (int j = 0; j < 60; j++) {
							int posDepth = depthMap_[i][j];
							if (targetBlockRectTemp_[i][j]) {
								data.Block block = allBlock_[i][j][posDepth];
								if (block != null) {
									block.Crash(block, false);
									num++;
									setRoadEndFlag_ = false;
									allBlock_[i][j][posDepth] = null;
								}
							}
						}
					}
					// This must run between the two passes so that depthMap_ points at the block
					// each removal has exposed. The second pass then sets road only on cells that
					// still hold a block at that new depth.
					CulcDepthTopKindMap();
					for (int k = 0; k < 60; k++) {
						for (int l = 0; l < 60; l++) {
							int posDepth2 = depthMap_[k][l];
							if (targetBlockRectTemp_[k][l]) {
								data.Block block2 = allBlock_[k][l][posDepth2];
								if (block2 != null) {
									int kind_ = nowSetRoadKind_;
									nowSetBlock_ = main.AppData.GetTargetBlock(kind_);
									SetBlock(kind_, k, l, true);
									SetRoadMap(k, l, nowSetRoadKind_);
								}
							}
						}
					}
					apdat_.PlaySe(10);
					InitTargetRectBlock();
					setRoadStartX_ = (setRoadStartY_ = -1);
					setRoadEndX_ = (setRoadEndY_ = -1);
					buildPaintMode_ = 0;
					showInfoPopup_ = 0;
					placeBlock_ = null;
					changePaintModeRect_ = false;
					BlockUpdateOnce();
				} else {
					resetRoad_ = false;
					SetRoadStart(resetRoadX_, resetRoadY_);
					resetRoadX_ = (resetRoadY_ = -1);
					SetRoadEnd(-1, -1);
					InitTargetRectBlock();
					buildPaintMode_ = 0;
					showInfoPopup_ = 0;
					placeBlock_ = null;
					changePaintModeRect_ = false;
				}
				// With 25 removals this gives 25 / 6 = 4. It stays 0 when fewer than 6 were
				// removed or when the dig failed.
				crashPerFrame_ = num / 6;
				return;
			}
			// The area action runs when the touch ends inside the selected rectangle in paint mode
			// 1. touchAreaActionEnable_ is cleared here, so the action fires once each time it is
			// enabled.
			if (CheckBlockIsInRectArea(targetBlockTemp_) && targetBlock_ != null && buildPaintMode_ == 1 && touchAreaActionEnable_) {
				changePaintModeRect_ = false;
				touchAreaActionEnable_ = false;
				if (buildPaintMode_ != 1) {
					return;
				}
				switch (buildSelect_) {
				case 0: {
					int num2 = 0;
					// Only cells that pass GetCheckChipSetablePoint are crashed. Unlike in road
					// mode, their slots in allBlock_ are not set to null here.
					if (SubDigPoint(needDigAreaPower_)) {
						for (int m = 0; m < 60; m++) {
							for (int n = 0; n < 60; n++) {
								int posDepth3 = depthMap_[m][n];
								if (targetBlockRectTemp_[m][n] && GetCheckChipSetablePoint(m, n)) {
									data.Block block3 = allBlock_[m][n][posDepth3];
									if (block3 != null) {
										block3.Crash(block3, true);
										num2++;
									}
								}
							}
						}
					}
					crashPerFrame_ = num2 / 6;
					break;
				}
				case 1:
					SetBlockAction();
					break;
				}
				targetBlock_ = null;
				InitTargetRectBlock();
				return;
			} else if (targetBlock_ == targetBlockTemp_ && nowSetChallengeEgg_ && targetBlock_ != null) {
				if (IsSetChallengeOK((int)targetBlock_.x_, (int)targetBlock_.y_) && CheckSetEggOk((int)targetBlock_.x_, (int)targetBlock_.y_)) {
					GenerateChallengeEgg((int)targetBlock_.x_, (int)targetBlock_.y_);
					nowSetChallengeEgg_ = false;
					apdat_.AddEffectSetBlock(targetBlock_.GetQuaX(), targetBlock_.GetQuaY());
					apdat_.AddPopup("ﾁｬﾚﾝｼﾞが始まりました", 90);
					targetBlock_ = null;
					targetBlockTemp_ = null;
					SetSoftLabel(0, 0);
					return;
				}
			} else if (targetBlock_ == targetBlockTemp_ && nowSetChallengeNaegi_ && targetBlock_ != null) {
				// This mirrors the egg branch but checks IsNaegiEnable on the block instead of
				// CheckSetEggOk.
				if (IsSetChallengeOK((int)targetBlock_.x_, (int)targetBlock_.y_) && targetBlock_.IsNaegiEnable()) {
					GenerateChallengeNaegi((int)targetBlock_.x_, (int)targetBlock_.y_);
					nowSetChallengeNaegi_ = false;
					apdat_.AddEffectSetBlock(targetBlock_.GetQuaX(), targetBlock_.GetQuaY());
					apdat_.AddPopup("ﾁｬﾚﾝｼﾞが始まりました", 90);
					targetBlock_ = null;
					targetBlockTemp_ = null;
					SetSoftLabel(0, 0);
					return;
				}
			} else if (targetBlock_ == targetBlockTemp_ && targetBlock_ != null) {
				changePaintModeRect_ = false;
				if (buildPaintMode_ != 0) {
					return;
				}
				switch (tabChipSelect_) {
				case 0:
				case 1:
				case 2:
				case 3:
					break;
				case 4:
					SetBlockAction();
					targetBlock_ = null;
					targetBlockTemp_ = null;
					break;
				case 5:
					if (!GetCheckChipSetablePoint((int)targetBlock_.x_, (int)targetBlock_.y_)) {
						break;
					}
					if (buildPaintMode_ == 0) {
						bool checkChipSetablePoint = GetCheckChipSetablePoint((int)targetBlock_.x_, (int)targetBlock_.y_);
						if (checkChipSetablePoint) {
							int num3 = 0;
							// Cost is the kind's digCost_ plus GetDigNeedAdjust; for example 10 +
							// 5 deducts 15. SubDigPoint is the last operand of the && chain, so no
							// points are deducted when IsKaitakuOK or the cursor check fails.
							num3 = main.AppData.blockData_[targetBlock_.kind_].digCost_;
							num3 += targetBlock_.GetDigNeedAdjust();
							if (IsKaitakuOK((int)targetBlock_.x_, (int)targetBlock_.y_) && !cantSelectCursor_ && SubDigPoint(num3)) {
								// On a cell that is already open the block is crashed. Otherwise
								// the cell is opened and the static ids of layers z - 1, z and z +
								// 1 are reset.
								if (GetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_)) {
									targetBlock_.Crash(targetBlock_, true);
								} else {
									SetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_, true, true);
									ResetStaticId((int)targetBlock_.z_);
									ResetStaticId((int)targetBlock_.z_ + 1);
									ResetStaticId((int)targetBlock_.z_ - 1);
								}
								targetBlock_ = null;
								targetBlockTemp_ = null;
								touchBlockList_ = null;
							}
						}
					} else if (SubDigPoint(needDigAreaPower_)) {
						targetBlock_.Crash(targetBlock_, true);
					}
					break;
				default:
					break;
				}
			}
		}
		/// <summary>
		/// Returns true for hours 19 to 22 inclusive. For example, time 70000 gives hour 19 (true)
		/// and time 82800 gives hour 23 (false).
		/// </summary>
		public static bool NightLightNow() {
			bool result = false;
			int time = main.AppData.GetInstance().GetTime();
			int num = time / 3600;
			if (num >= 19 && num <= 22) {
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Draws only on high screen quality, outside tab 4 and with no selection. Before hour 10
		/// the offset comes from save_.ints[6], from hour 16 on it comes from ints[7], and hours 10
		/// to 15 draw nothing.
		/// </summary>
		public void DrawNightBlack(bririlin.unity.ui.Graphics g) {
			if (!apdat_.IsScreenQualityHigh()) {
				return;
			}
			if (tabChipSelect_ != 4 && select_ < 0) {
				surface.GameView instance = surface.GameView.GetInstance();
				int time = apdat_.GetTime();
				int num = time / 3600;
				// The origin is set to 0,0 so the overlay ignores the camera, and it is restored
				// afterwards so later drawing still uses the camera.
				if (num < 10 && alphaEnable_) {
					int originX = g.GetOriginX();
					int originY = g.GetOriginY();
					g.SetOrigin(0, 0);
					// Integer steps: a stored 255 gives 0, 192 gives 63 * 100 / 126 = 50, then 50
					// * 1300 / 100 = 650, and 129 gives 1300.
					int num2 = (255 - apdat_.save_.ints[6]) * 100 / 126 * 1300 / 100;
					apdat_.resGame_.DrawSeb(g, 0f, (float)num2, 23);
					g.SetOrigin(originX, originY);
					return;
				}
				if (num >= 16 && alphaEnable_) {
					int originX2 = g.GetOriginX();
					int originY2 = g.GetOriginY();
					g.SetOrigin(0, 0);
					int num3 = (255 - apdat_.save_.ints[7]) * 100 / 126 * 1300 / 100;
					apdat_.resGame_.DrawSeb(g, 0f, (float)num3, 23);
					g.SetOrigin(originX2, originY2);
				}
			}
		}
		public void SummonSuzume() {
			int num = 0;
			int num2 = 3000;
			if (num2 < 1000) {
				return;
			}
			if (num2 < 2000) {
				num = 1;
			} else {
				if (num2 < 2500) {
					num = 2;
				} else {
					if (num2 < 3000) {
						num = 3;
					} else {
						num = 4;
					}
				}
			}
		}
		/// <summary>
		/// Counts by scanning the whole shared allAnimal_ list. The six counters below work the
		/// same way and differ only in the predicate.
		/// </summary>
		public static int GetAnimalDogAmount() {
			int num = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				if (allAnimal_.ElementAt(i).IsDog()) {
					num++;
				}
			}
			return num;
		}
		public static int GetAnimalBirdAmount() {
			int num = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				if (allAnimal_.ElementAt(i).IsBird()) {
					num++;
				}
			}
			return num;
		}
		public static int GetAnimalCatAmount() {
			int num = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				if (allAnimal_.ElementAt(i).IsCat()) {
					num++;
				}
			}
			return num;
		}
		public static int GetAnimalDuckAmount() {
			int num = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				if (allAnimal_.ElementAt(i).IsDuck()) {
					num++;
				}
			}
			return num;
		}
		public static int GetAnimalTonboAmount() {
			int num = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				if (allAnimal_.ElementAt(i).IsTonbo()) {
					num++;
				}
			}
			return num;
		}
		public static int GetAnimalTyoutyoAmount() {
			int num = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				if (allAnimal_.ElementAt(i).IsTyoutyo()) {
					num++;
				}
			}
			return num;
		}
		public static int GetAnimalFishAmount() {
			int num = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				if (allAnimal_.ElementAt(i).IsFish()) {
					num++;
				}
			}
			return num;
		}
		/// <summary>
		/// Every cell is first reset to -1. Then each cell gets the kind_ of the first animal in
		/// list order whose truncated position falls on it; later animals on the same cell and
		/// positions outside 0..59 are ignored.
		/// </summary>
		public void CulcAnimalMap() {
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					animalMap_[i][j] = -1;
				}
			}
			for (int k = 0; k < allAnimal_.Size(); k++) {
				int num = (int)allAnimal_.ElementAt(k).x_;
				int num2 = (int)allAnimal_.ElementAt(k).y_;
				int kind_ = allAnimal_.ElementAt(k).kind_;
				if (num >= 0 && num < 60 && num2 >= 0 && num2 < 60 && animalMap_[num][num2] == -1) {
					animalMap_[num][num2] = kind_;
				}
			}
		}
		/// <summary>
		/// animalMap_ is used as a quick reject, so it must be current and x, y must lie in 0..59.
		/// The list scan compares x_ and y_ to the integers without truncating them, and also
		/// requires IsComeHumanAnimal.
		/// </summary>
		public static data.Animal GetAnimalFromAnimalMap(int x, int y) {
			if (GameForm.animalMap_[x][y] == -1) {
				return null;
			}
			for (int i = 0; i < GameForm.allAnimal_.Size(); i++) {
				data.Animal animal = GameForm.allAnimal_.ElementAt(i);
				if (animal.x_ == x && animal.y_ == y && animal.IsComeHumanAnimal()) {
					return animal;
				}
			}
			return null;
		}
		/// <summary>
		/// There is no animalMap_ shortcut here; the first fish at the exact position is returned.
		/// </summary>
		public static data.Animal GetFishFromAnimalMap(int x, int y) {
			for (int i = 0; i < GameForm.allAnimal_.Size(); i++) {
				data.Animal animal = GameForm.allAnimal_.ElementAt(i);
				if (animal.x_ == x && animal.y_ == y && animal.IsFish()) {
					return animal;
				}
			}
			return null;
		}
		/// <summary>
		/// -1 means no id and returns null. Otherwise the first animal with that productId_ is
		/// returned.
		/// </summary>
		public static data.Animal GetAnimalFromProductId(int id) {
			if (id == -1) {
				return null;
			}
			for (int i = 0; i < GameForm.allAnimal_.Size(); i++) {
				if (GameForm.allAnimal_.ElementAt(i).productId_ == id) {
					return GameForm.allAnimal_.ElementAt(i);
				}
			}
			return null;
		}
		/// <summary>
		/// The first pass marks the light chips so the exact row count is known before the array is
		/// allocated. Each row holds GetQuaX() + 6, GetQuaY() - 30 and z_.
		/// </summary>
		public void MakeLightMap() {
			bool[] array = new bool[allChips_.Size()];
			for (int i = 0; i < array.Length; i++) {
				array[i] = false;
			}
			int num = allChips_.Size();
			int num2 = 0;
			for (int j = 0; j < num; j++) {
				if (allChips_.ElementAt(j).IsLight()) {
					num2++;
					array[j] = true;
				}
			}
			GameForm.lightMap_ = java.util.JTool.MakeArray<int[][]>(new int[]{
				num2,
				3
			});
			int num3 = 0;
			for (int k = 0; k < num2; k++) {
				// num3 resumes the scan just past the previous hit, so rows keep list order and
				// the list is walked only once overall.
				for (int l = num3; l < array.Length; l++) {
					if (array[l]) {
						GameForm.lightMap_[k][0] = allChips_.ElementAt(l).GetQuaX() + 6;
						GameForm.lightMap_[k][1] = allChips_.ElementAt(l).GetQuaY() - 30;
						GameForm.lightMap_[k][2] = (int)allChips_.ElementAt(l).z_;
						array[l] = false;
						num3 = l + 1;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Runs only in night-light hours and rebuilds lightMap_ on every call. For example, x 200,
		/// camX 100 and scale_ 150 give (200 - 100 + 7) * 150 / 100 = 160.
		/// </summary>
		public void DrawAllLight(bririlin.unity.ui.Graphics g, int camX, int camY) {
			if (!NightLightNow()) {
				return;
			}
			MakeLightMap();
			g.BeginGLRender(true);
			for (int i = 0; i < GameForm.lightMap_.Length; i++) {
				int num = GameForm.lightMap_[i][0] - camX + 7;
				int num2 = GameForm.lightMap_[i][1] - camY + 4;
				num = num * GameForm.scale_ / 100;
				num2 = num2 * GameForm.scale_ / 100;
				float num3 = (float)GameForm.scale_;
				apdat_.DrawSebScale(g, (float)num, (float)num2, apdat_.resGame_.seb[24], 0, num3);
			}
			g.EndGLRender(false);
		}
		/// <summary>
		/// -1 marks a cell with no entry, and DrawConstMap skips those cells.
		/// </summary>
		public void InitConstMapAll() {
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					InitConstMap(i, j);
				}
			}
		}
		public void InitConstMap(int x, int y) {
			GameForm.constMap_[x][y] = -1;
		}
		/// <summary>
		/// Each marked cell must hold a block at GetPosDepth. The object is inserted one past that
		/// block's depth plus AdditionalDepth for its layer.
		/// </summary>
		public void DrawConstMap() {
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					if (GameForm.constMap_[i][j] != -1) {
						data.Block block = GameForm.allBlock_[i][j][GetPosDepth(i, j)];
						int num = block.CulcDepth();
						num += AdditionalDepth((int)block.z_) + 1;
						apdat_.InsertGameObject(17, i, (float)num, 0, 0, block.GetQuaX() - (int)GameForm.camX_, block.GetQuaY() - (int)GameForm.camY_);
					}
				}
			}
		}
		public static void MakeVariousMapAll() {
			ResetOffscreenId(8, 8);
		}
		/// <summary>
		/// Matches only a chip's truncated origin cell, unlike GetPosChip, which checks the whole
		/// footprint.
		/// </summary>
		public static data.Chip SeekChipAtPos(int x, int y) {
			for (int i = 0; i < GameForm.allChips_.Size(); i++) {
				if ((int)GameForm.allChips_.ElementAt(i).x_ == x && (int)GameForm.allChips_.ElementAt(i).y_ == y) {
					return GameForm.allChips_.ElementAt(i);
				}
			}
			return null;
		}
		/// <summary>
		/// Hours 7 to 18 always give 0. At other hours the stored value is truncated to int.
		/// </summary>
		public static int GetBrightMap(int x, int y) {
			int time = main.AppData.GetInstance().GetTime();
			int num = time / 3600;
			if (num >= 7 && num <= 18) {
				return 0;
			}
			return (int)GameForm.brightMap_[x][y];
		}
		/// <summary>
		/// Sums over x below RESTRICT_AREA_X and y from RESTRICT_AREA_Y to 59, in float, and
		/// truncates at the end. Spot index 0 is nature; comfort, fun and sport use 1, 2 and 3, and
		/// clean adds no chip term.
		/// </summary>
		public static int GetAllBlockNatureSum() {
			float num = 0f;
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++) {
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++) {
					num += GameForm.natureMap_[i][j];
				}
			}
			num += GetAllChipSpotParam(0);
			return (int)num;
		}
		public static int GetAllBlockCleanSum() {
			float num = 0f;
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++) {
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++) {
					num += GameForm.cleanMap_[i][j];
				}
			}
			return (int)num;
		}
		public static int GetAllBlockComfortSum() {
			float num = 0f;
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++) {
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++) {
					num += GameForm.comfortMap_[i][j];
				}
			}
			num += GetAllChipSpotParam(1);
			return (int)num;
		}
		public static int GetAllBlockFunSum() {
			float num = 0f;
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++) {
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++) {
					num += GameForm.funMap_[i][j];
				}
			}
			num += GetAllChipSpotParam(2);
			return (int)num;
		}
		public static int GetAllBlockSportSum() {
			float num = 0f;
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++) {
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++) {
					num += GameForm.sportMap_[i][j];
				}
			}
			num += GetAllChipSpotParam(3);
			return (int)num;
		}
		/// <summary>
		/// Sums the same region but adds no chip spot terms, and AllBlockBright_ stays 0, so these
		/// totals can differ from the GetAllBlock*Sum results.
		/// </summary>
		public static void CulcAllBlockStatus() {
			GameForm.AllBlockBright_ = 0f;
			GameForm.AllBlockNature_ = 0f;
			GameForm.AllBlockClean_ = 0f;
			GameForm.AllBlockComfort_ = 0f;
			GameForm.AllBlockFun_ = 0f;
			GameForm.AllBlockSport_ = 0f;
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++) {
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++) {
					GameForm.AllBlockNature_ += GameForm.natureMap_[i][j];
					GameForm.AllBlockClean_ += GameForm.cleanMap_[i][j];
					GameForm.AllBlockComfort_ += GameForm.comfortMap_[i][j];
					GameForm.AllBlockFun_ += GameForm.funMap_[i][j];
					GameForm.AllBlockSport_ += GameForm.sportMap_[i][j];
				}
			}
		}
		/// <summary>
		/// Runs only with Config.DEBUG set. It recomputes the totals each frame and draws them in
		/// rows 14 pixels apart starting at y 48.
		/// </summary>
		public void DrawAllBlockStatus(bririlin.unity.ui.Graphics g) {
			if (bririlin.common.cfg.Config.DEBUG && GameForm.drawAllBlockStatusFlag_) {
				CulcAllBlockStatus();
				int num = 14;
				apdat_.DrawNumImage(g, 10, (long)((int)GameForm.AllBlockBright_), 10, 48 + num * 0);
				apdat_.DrawNumImage(g, 10, (long)((int)GameForm.AllBlockNature_), 10, 48 + num * 1);
				apdat_.DrawNumImage(g, 10, (long)((int)GameForm.AllBlockClean_), 10, 48 + num * 2);
				apdat_.DrawNumImage(g, 10, (long)((int)GameForm.AllBlockComfort_), 10, 48 + num * 3);
				apdat_.DrawNumImage(g, 10, (long)((int)GameForm.AllBlockFun_), 10, 48 + num * 4);
				apdat_.DrawNumImage(g, 10, (long)((int)GameForm.AllBlockSport_), 10, 48 + num * 5);
				g.SetColor(20, 20, 20);
				g.FillRect(5f, (float)(44 + num * 0 - 18), 80f, 20f);
			}
		}
		/// <summary>
		/// Takes the highest threshold that val reaches. For example, 420 gives 3, 1000 or more
		/// gives 7, and a negative value keeps the initial 0.
		/// </summary>
		public static int GetGrade(int val) {
			int result = 0;
			if (val >= 1000) {
				result = 7;
			} else {
				if (val >= 800) {
					result = 6;
				} else {
					if (val >= 650) {
						result = 5;
					} else {
						if (val >= 500) {
							result = 4;
						} else {
							if (val >= 350) {
								result = 3;
							} else {
								if (val >= 200) {
									result = 2;
								} else {
									if (val >= 100) {
										result = 1;
									} else {
										if (val >= 0) {
											result = 0;
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Uses the same ladder as GetGrade but tops out at 6 from 1500; for example, 1200 gives 5.
		/// </summary>
		public static int GetGradeStatus(int val) {
			int result = 0;
			if (val >= 1500) {
				result = 6;
			} else {
				if (val >= 800) {
					result = 5;
				} else {
					if (val >= 500) {
						result = 4;
					} else {
						if (val >= 350) {
							result = 3;
						} else {
							if (val >= 200) {
								result = 2;
							} else {
								if (val >= 100) {
									result = 1;
								} else {
									if (val >= 0) {
										result = 0;
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Resets every animal and chip first, then clears the event areas and runs the reset
		/// helpers in this order.
		/// </summary>
		public void OpenInit() {
			for (int i = 0; i < allAnimal_.Size(); i++) {
				allAnimal_.ElementAt(i).OpenInit();
			}
			for (int j = 0; j < allChips_.Size(); j++) {
				allChips_.ElementAt(j).OpenInit();
			}
			allEventArea_.RemoveAllElements();
			AllBlockBuryItem();
			DeleteEgg();
			DelAllWaterlessFish();
			AdjustAllCompItemAmount();
			InitUseFishPoint();
			ResetAllChallengeRandomSeed();
			SetSoftLabel(0, 0);
		}
		/// <summary>
		/// Only humans in a reset-ok state whose GetBackTime() is at or before hour are sent home,
		/// after their target and script are cleared.
		/// </summary>
		public static void CheckAllHumanGoToHome(int hour) {
			for (int i = 0; i < allHumans_.Size(); i++) {
				game.Human human = (game.Human)allHumans_.ElementAt(i);
				if (human.IsResetOKState()) {
					if (hour >= human.GetBackTime()) {
						human.ResetTarget();
						human.ClearScript();
						human.GoToHome();
						human.ignoreHeight_ = true;
					}
				}
			}
		}
		public static void AllHumanGoToHome() {
			for (int i = 0; i < allHumans_.Size(); i++) {
				HumanGoToHome(i);
			}
		}
		/// <summary>
		/// humanElementAt must be a valid index into allHumans_.
		/// </summary>
		public static void HumanGoToHome(int humanElementAt) {
			game.Human human = (game.Human)allHumans_.ElementAt(humanElementAt);
			if (human == null) {
				return;
			}
			((game.Human)allHumans_.ElementAt(humanElementAt)).ClearScript();
			((game.Human)allHumans_.ElementAt(humanElementAt)).GoToHome(true);
			((game.Human)allHumans_.ElementAt(humanElementAt)).ignoreHeight_ = true;
		}
		/// <summary>
		/// Each call moves at most one human from state 0 to 1 and starts at most one state-1 human
		/// who has not returned, moving them to 2. Repeated calls release humans one at a time, and
		/// a human flagged in the first loop can start in the same call.
		/// </summary>
		public static void AllHumanGoHomeCheck2() {
			for (int i = 0; i < allHumans_.Size(); i++) {
				if (((game.Human)allHumans_.ElementAt(i)).reservGoHome_ == 0) {
					((game.Human)allHumans_.ElementAt(i)).reservGoHome_ = 1;
					break;
				}
			}
			for (int j = 0; j < allHumans_.Size(); j++) {
				game.Human human = (game.Human)allHumans_.ElementAt(j);
				if (human.reservGoHome_ == 1 && !human.returnHome_) {
					human.GoToHome(false);
					human.reservGoHome_ = 2;
					break;
				}
			}
		}
		public static void AllHumanInitForGoHome() {
		}
		public static void AllHumanGoToHomeForce() {
			for (int i = 0; i < allHumans_.Size(); i++) {
				((game.Human)allHumans_.ElementAt(i)).CheckForceGoHome();
			}
		}
		public static void AllHumanClearScript() {
			for (int i = 0; i < allHumans_.Size(); i++) {
				((game.Human)allHumans_.ElementAt(i)).ClearScript();
			}
		}
		/// <summary>
		/// Returns true as soon as any human has live_ false. An empty list gives false.
		/// </summary>
		public bool CheckHumanExist() {
			for (int i = 0; i < allHumans_.Size(); i++) {
				game.Human human = (game.Human)allHumans_.ElementAt(i);
				if (!human.live_) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// No new cloud is added while allCloud_ is 1 or more. Its third argument is
		/// main.AppData.Random(40) plus 2.
		/// </summary>
		public void GenerateCloud() {
			if (allCloud_ >= 1) {
				return;
			}
			int type_ = 0;
			dangeonTools_.AddElement(new data.DangeonTool(2, 50.0, (double)(main.AppData.Random(40) + 2), 3.0, type_, null));
			allCloud_++;
		}
		/// <summary>
		/// Out-of-range cells give 0. Otherwise it returns waterAmount_ of the lowest non-null
		/// layer among the 6, whatever that block's kind.
		/// </summary>
		public static int GetPointWaterAmount(int x, int y) {
			if (x < 0 || x >= 60 || y < 0 || y >= 60) {
				return 0;
			}
			int num = 0;
			for (int i = 0; i < 6; i++) {
				data.Block block = GameForm.allBlock_[x][y][i];
				if (block != null) {
					return block.waterAmount_;
				}
			}
			return num;
		}
		/// <summary>
		/// x and y must lie in 0..59. Returns true if any of the 6 layers holds a kind 3 block.
		/// </summary>
		public static bool IsExistWater(int x, int y) {
			bool flag = false;
			for (int i = 0; i < 6; i++) {
				data.Block block = GameForm.allBlock_[x][y][i];
				if (block != null && block.kind_ == 3) {
					return true;
				}
			}
			return flag;
		}
		/// <summary>
		/// Counts layers holding kind 3 with a positive waterAmount_, so the result is between 0
		/// and 6.
		/// </summary>
		public static int GetPointWaterBlockAmount(int x, int y) {
			if (x < 0 || x >= 60 || y < 0 || y >= 60) {
				return 0;
			}
			int num = 0;
			for (int i = 0; i < 6; i++) {
				data.Block block = GameForm.allBlock_[x][y][i];
				if (block != null) {
					if (block.kind_ == 3) {
						if (block.waterAmount_ > 0) {
							num++;
						}
					}
				}
			}
			return num;
		}
		/// <summary>
		/// A chip covers x from x_ up to but not including x_ + width, and y from y_ - height + 1
		/// up to y_. For example, a 2x3 chip at (10,20) covers x 10 to 11 and y 18 to 20. The first
		/// match in list order wins.
		/// </summary>
		public static data.Chip GetPosChip(int x, int y) {
			data.Chip chip = null;
			for (int i = 0; i < GameForm.allChips_.Size(); i++) {
				data.Chip chip2 = GameForm.allChips_.ElementAt(i);
				int num = (int)chip2.x_;
				if (x >= num) {
					int num2 = (int)chip2.y_;
					if (y <= num2) {
						int sizeW = chip2.GetSizeW();
						int sizeH = chip2.GetSizeH();
						if (x >= num && x < num + sizeW && y > num2 - sizeH && y <= num2) {
							chip = chip2;
							break;
						}
					}
				}
			}
			return chip;
		}
		/// <summary>
		/// Uses a fixed 1x1 footprint, so only a chip's origin cell matches.
		/// </summary>
		public static data.Chip GetPosChip2(int x, int y) {
			data.Chip chip = null;
			for (int i = 0; i < GameForm.allChips_.Size(); i++) {
				data.Chip chip2 = GameForm.allChips_.ElementAt(i);
				int num = (int)chip2.x_;
				int num2 = (int)chip2.y_;
				int num3 = 1;
				int num4 = 1;
				if (x >= num && x < num + num3 && y > num2 - num4 && y <= num2) {
					chip = chip2;
					break;
				}
			}
			return chip;
		}
		/// <summary>
		/// souhyouNow_ is cleared on each call and set again only while the banner shows. Hours 7
		/// to 8 ease it out with souhyouEndFrame_, hours 0 to 7 ease it in with drawSouhyouFrame_,
		/// and any other hour resets monthNewsFrame_.
		/// </summary>
		public void DrawMonthlyNewsOnlyString2(bririlin.unity.ui.Graphics g, bool black) {
			GameForm.souhyouNow_ = false;
			if (drawSouhyouFrame_ == -1) {
				return;
			}
			if (nowSouhyouType_ == -1) {
				return;
			}
			int time = apdat_.GetTime();
			int num = time / 3600;
			int num2 = 0;
			int num3 = 8;
			if (num >= num3 - 1 && num <= num3) {
				GameForm.souhyouNow_ = true;
				int num4 = bririlin.unity.graph.Graph.Easing(0, 22, 20, GameForm.souhyouEndFrame_, 90);
				apdat_.resGame_.DrawSeb(g, 0f, (float)(22 - num4), 47);
				apdat_.resGame_.DrawSeb(g, 0f, (float)(view_.GetGameHeight() + bririlin.unity.graph.Graph.Easing(0, 64, 20, GameForm.souhyouEndFrame_, 90) - 64), 39);
				this.DrawSouhyouString(g, -bririlin.unity.graph.Graph.Easing(0, 64, 20, GameForm.souhyouEndFrame_, 90) + 64);
			} else {
				if (num >= num2 && num < num3) {
					GameForm.souhyouNow_ = true;
					int num5 = bririlin.unity.graph.Graph.Easing(0, 22, 20, GameForm.drawSouhyouFrame_, 90);
					apdat_.resGame_.DrawSeb(g, 0f, (float)num5, 47);
					int num6 = bririlin.unity.graph.Graph.Easing(0, 64, 20, GameForm.drawSouhyouFrame_, 90);
					int barY = view_.GetGameHeight() - num6;
					apdat_.resGame_.DrawSeb(g, 0f, (float)barY, 39);
					if (num == num2) {
						// During hour 0 the text fades in. Time 900 gives 900 * 127 / 1800 = 63,
						// doubled to 126, and the value is capped at 255.
						int num7 = (time - 3600 * num2) * 127 / 1800;
						num7 *= 2;
						if (num7 > 255) {
							num7 = 255;
						}
						g.SetRenderMode(1, num7, 255 - num7);
						this.DrawSouhyouString(g, num6);
						g.SetRenderMode(0, 255, 0);
					} else {
						if (num != num3) {
							this.DrawSouhyouString(g, num6);
							g.SetRenderMode(0, 255, 0);
						}
					}
				} else {
					GameForm.monthNewsFrame_ = 0;
				}
			}
			// The frame index cycles 5, 4, 3, 2, 1; for example, frame 9 gives 5 - (3 % 5) = 2.
			if (drawSouhyouHanabiFrame_ > 2) {
				int num8 = 5 - GameForm.drawSouhyouHanabiFrame_ / 3 % 5;
				apdat_.resEffect_.DrawSeb(g, 23f, (float)(GameForm.height_ - 28), 3, num8);
			}
		}
	}
}
