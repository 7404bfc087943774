/*
 * Game-state helpers on the partial GameForm, mostly static and working on static fields shared
 * across the form, that cover digging and bombing, fever points, yearly money totals, band
 * arrivals, chip list tallies and assorted counters and flags. DoBomb counts digFrame_ down and,
 * on the call that reaches zero, spends one comp item and runs DigTargetBlock over a w-by-h grid
 * around placeBlock_. Each in-bounds grid cell feeds AddFever, which can start a fever through
 * DoFever, and UpdateFever then drains feverTime_. ReservReCulcChip queues chip kinds that
 * ReCulcChipParam later applies and clears. Most lookups index arrays directly, so callers must
 * pass ids that are in range.
 */
using System;
using System.Linq;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.util;
using data;
using game;
using main;
using Assets.Scripts.data;
using bririlin.unity.form;

namespace form {
    public partial class GameForm : MyFormBase {

        /// <summary>
        /// Rebuilds areaParamMax_ from scratch by zeroing it and then taking running maxima over
        /// every area in nowExistAreaProductId_, skipping -1 entries. The slots do not match one to
        /// one: areaParam[4] goes to slot 1, [3] to slot 5, [5] to slot 4 and [6] to slot 3, while
        /// slots 0 and 2 stay 0. With no areas, every slot ends at 0.
        /// </summary>
        public static void CheckAllAreaParamMax() {
            for (int i = 0; i < areaParamMax_.Length; i++) {
                areaParamMax_[i] = 0;
            }
            for (int i = 0; i < nowExistAreaProductId_.Size(); i++) {
                int targetAreaKind = nowExistAreaProductId_.ElementAt(i);
                if (targetAreaKind == -1) {
                    continue;
                }
                int[] areaParam = GetTargetProductIdAreaParam(targetAreaKind);
                if (areaParam[4] > areaParamMax_[1]) {
                    areaParamMax_[1] = areaParam[4];
                }
                if (areaParam[3] > areaParamMax_[5]) {
                    areaParamMax_[5] = areaParam[3];
                }
                if (areaParam[5] > areaParamMax_[4]) {
                    areaParamMax_[4] = areaParam[5];
                }
                if (areaParam[6] > areaParamMax_[3]) {
                    areaParamMax_[3] = areaParam[6];
                }
            }
        }

        /// <summary>
        /// Returns the value last stored by CheckAllAreaParamMax, so it is stale until that method
        /// runs again. paramType must index areaParamMax_.
        /// </summary>
        public static int GetAreaMaxParam(int paramType) {
            int max = 0;
            max = areaParamMax_[paramType];
            return max;
        }

        /// <summary>
        /// Counts per block kind and rarity, clamped at 100: a counter already at 100 goes to 101
        /// and is set straight back to 100. InitDigBlockAndRare puts it back to 0.
        /// </summary>
        public static void CountDigBlockAndRare(int kind, int rare) {
            digBlockDontGetItem_[kind][rare]++;
            if (digBlockDontGetItem_[kind][rare] > 100) {
                digBlockDontGetItem_[kind][rare] = 100;
            }
        }

        public static int GetDigBlockAndRare(int kind, int rare) {
            return digBlockDontGetItem_[kind][rare];
        }
        public static void InitDigBlockAndRare(int kind, int rare) {
            digBlockDontGetItem_[kind][rare] = 0;
        }
        /// <summary>
        /// Sets every band to flag 0, hour -1 and value 0, so CheckBandPermit matches none of them
        /// until SetBandPermit turns one on again.
        /// </summary>
        public static void InitAllBand() {
            for (int i = 0; i < bandPermitFlag_.Length; i++) {
                SetBandPermit(i, false, -1, 0);
            }
        }

        //	チャレンジ以外の乱入まわりのチェック
        public static void SetBandPermit(int bandId, bool come, int hour, int comp) {
            // Each band entry holds three ints: [0] is the come flag as 1 or 0, [1] is the hour
            // CheckBandPermit compares against, and [2] is the value it passes to RandPer. bandId
            // must index bandPermitFlag_.
            int vFlag = 0;
            if (come) {
                vFlag = 1;
            }

            bandPermitFlag_[bandId][0] = vFlag;
            bandPermitFlag_[bandId][1] = hour;
            bandPermitFlag_[bandId][2] = comp;
        }

        /// <summary>
        /// Every band whose flag is 1 and whose stored hour equals hour gets its own RandPer roll,
        /// so several bands can come in one call. newPlayChallenge is true only when
        /// AppData.Random(2) returns 1.
        /// </summary>
        public static void CheckBandPermit(int hour) {
            for (int i = 0; i < bandPermitFlag_.Length; i++) {
                int[] targetbandData = bandPermitFlag_[i];
                if (targetbandData[0] == 1 && targetbandData[1] == hour) {
                    // 確率チェック
                    if (AppData.GetInstance().RandPer(targetbandData[2])) {
                        bool newPlayChallenge = false;
                        if (AppData.Random(2) == 1) {
                            newPlayChallenge = true;
                        }
                        MakeComeBand(i, newPlayChallenge);
                    }
                }
            }
        }

        /// <summary>
        /// Takes a passer id for the hour from GetComePasserId and hands it to SummonChara with the
        /// fixed arguments shown.
        /// </summary>
        public void MakeSingleBand(int hour) {
            int passerId = GetComePasserId(hour, true);
            SummonChara(passerId, -1, -1, true, true);
        }


        /// <summary>
        /// Clears both yearly totals. Income then changes only through AddYearIncome and
        /// SubYearIncome, and upkeep only through CulcUpkeepAll.
        /// </summary>
        public static void InitYearData() {
            yearIncome_ = 0;
            yearUpkeep_ = 0;
        }

        public static void AddYearIncome(int add) {
            yearIncome_ += add;
        }
        public static void SubYearIncome(int sub) {
            yearIncome_ -= sub;
        }
        public static int GetYearIncome() {
            return yearIncome_;
        }
        public static int GetUpkeepAll() {
            return yearUpkeep_;
        }

        //	維持費の計算
        public static void CulcUpkeepAll() {
            // Upkeep is recomputed from zero on each call, so repeated calls never double-count.
            // It sums GetMaintCost over chips whose CheckEnable is true.
            yearUpkeep_ = 0;
            for (int i = 0; i < allChips_.Size(); i++) {
                Chip c = (Chip)allChips_.ElementAt(i);
                if (c.CheckEnable()) {
                    int maint = c.GetMaintCost();
                    yearUpkeep_ += maint;
                }
            }
        }

        //	コンプアイテム所持数調整関連
        public static bool SubCompItem(int id, int amount) {
            // Spends the items only when enough are held and otherwise leaves the count alone and
            // returns false. For example, holding 2 and asking for 3 returns false and the count
            // stays 2, so this path never drives a count below zero.
            if (haveCompItemAll_[id] >= amount) {
                haveCompItemAll_[id] -= amount;
                return true;
            } else {
                return false;
            }
        }
        public static int GetHaveCompItem(int id) {
            return haveCompItemAll_[id];
        }

        /// <summary>
        /// Digs without the rare boost.
        /// </summary>
        public void DigTargetBlock(Block digBlock, bool dontSubDig) {
            DigTargetBlock(digBlock, dontSubDig, false);
        }

        public void DigTargetBlock(Block digBlock, bool dontSubDig, bool rareBoost) {
            // targetBlock_ is assigned before the null check, so a null argument also clears the
            // current target.
            targetBlock_ = digBlock;
            if (targetBlock_ == null) {
                return;
            }

            int digNeed = 0;
            // The cost is the per-kind digCost_ plus the block's own adjustment. For example, a
            // cost of 3 and an adjustment of -1 gives 2.
            digNeed = AppData.blockData_[targetBlock_.kind_].digCost_;
            digNeed += targetBlock_.GetDigNeedAdjust();

            // With dontSubDig set, a positive cost becomes 0 so the dig is free; DoBomb relies on
            // this. A negative total is left as is and still goes to SubDigPoint.
            if (dontSubDig && digNeed > 0) {
                digNeed = 0;
            }

            // Three gates must all pass in order: IsKaitakuOK at the block's cell, the cursor not
            // locked, and SubDigPoint accepting the cost. If any gate fails, nothing changes and
            // targetBlock_ keeps the block.
            if (IsKaitakuOK((int)targetBlock_.x_, (int)targetBlock_.y_)) {
                if (!cantSelectCursor_) {
                    if (SubDigPoint(digNeed)) {
                        int x = (int)targetBlock_.x_;
                        int y = (int)targetBlock_.y_;
                        if (GetOpenMap(x, y)) {
                            // When the cell is already open, the listed kinds are not crashed. A
                            // new Block of the kind found at index 4 of defAllBlock_ for this cell
                            // takes its place, copying the dug block's data, and the Dijkstra,
                            // road and Huti maps are refreshed for the cell.
                            if (targetBlock_.kind_ == 6 || targetBlock_.kind_ == SAVE_DATA_EX_17 ||
                                targetBlock_.kind_ == 35 || targetBlock_.kind_ == 39 || targetBlock_.kind_ == 40 ||
                                targetBlock_.kind_ == 41 || targetBlock_.kind_ == 42 || targetBlock_.kind_ == 43) {
                                int blockKind = defAllBlock_[x][y][4].kind_;
                                nowSetBlock_ = new Block(blockKind);
                                nowSetBlock_.Copy(targetBlock_);

                                resetAllStaticWait_ = 1;
                                AddUpdateDijkstraMapList(x, y);
                                SetRoadMap(x, y, -1);

                                UpdateHutiMap();

                                digBlockCount_++;
                            } else {
                                // Every other kind is crashed with rareBoost passed through, and
                                // kind 10 also raises digFlowerCount_.
                                targetBlock_.Crash(targetBlock_, true, true, rareBoost);
                                if (targetBlock_.kind_ == 10) {
                                    digFlowerCount_++;
                                }

                                digBlockCount_++;
                            }
                          
                            // This flag is set for both branches on an open cell but not when the
                            // cell was still closed.
                            SetExEventFlagTrue(10022);
                        } else {
                            // A closed cell is opened instead of being dug. Static ids are reset
                            // for the block's z layer and the layers on both sides of it.
                            SetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_, true, true);
                            ResetStaticId((int)targetBlock_.z_);
                            ResetStaticId((int)targetBlock_.z_ + 1);
                            ResetStaticId((int)targetBlock_.z_ - 1);
                            digBlockCount_++;
                        }

                        // The medal check runs whether or not the cell was open. A positive kind
                        // spawns a medal slightly offset from the cell and runs event 10029 once;
                        // ExEventFlag_ is indexed by the event id minus 10000.
                        int medalKind = GetDigAndGetMedal(x, y);
                        if (medalKind > 0) {
                            GenerateMedal(x - 0.1, y + 0.4, 0d, medalKind);
                            int eventId = 10029;
                            if (!ExEventFlag_[eventId - 10000]) {
                                FixEvent ev = AppData.GetTargetEvent(eventId);
                                ev.ExeEvent();
                                SetExEventFlagTrue(eventId);
                            }
                        }

                        // Selection state is cleared only after a successful dig, so the next
                        // touch starts from nothing.
                        targetBlock_ = null;
                        targetBlockTemp_ = null;
                        touchBlockList_ = null;

                        AppData.GetInstance().PlaySe(9);
                    }
                }
            }
        }

        public void DoBomb(int w, int h) {
            // Bombs without the rare boost.
            DoBomb(w, h, false);
        }

        public void DoBomb(int w, int h, bool rareBoost) {
            // Does nothing without a placed block or while bombInArea is set.
            Block digblock = placeBlock_;
            if (digblock == null) {
                return;
            }
            if (bombInArea) {
                return;
            }

            // Each call lowers digFrame_ by one, and only the call that brings it to exactly zero
            // spends the tool and digs.
            if (digFrame_ > 0) {
                digFrame_--;
                if (digFrame_ == 0) {
                    int toolKind = -1;

                    // Dig tools 1 to 4 map to comp items 0 to 3, and one of that item is spent per
                    // bomb.
                    if (nowSelectDigTool_ == 1) {
                            toolKind = 0;
                    }
                    if (nowSelectDigTool_ == 2) {
                            toolKind = 1;
                    }
                    if (nowSelectDigTool_ == 3) {
                            toolKind = 2;
                    }
                    if (nowSelectDigTool_ == 4) {
                            toolKind = 3;
                    }

                    if (SubCompItem(toolKind, 1)) {
                        int cx = (int)digblock.x_;
                        int cy = (int)digblock.y_;

                        // Integer halves centre the grid on the block. With w=3, h=3 at (10,20),
                        // the grid covers x 9..11 and y 19..21. With an even w=2, it covers only
                        // cx-1..cx.
                        int a = w / 2;
                        int b = h / 2;

                        for (int i = 0; i < w; i++) {
                            for (int j = 0; j < h; j++) {
                                int putx = cx - a + i;
                                int puty = cy - b + j;

                                // Cells with x beyond RESTRICT_AREA_X or y below RESTRICT_AREA_Y
                                // are skipped outright and add no fever.
                                if (putx > RESTRICT_AREA_X || puty < RESTRICT_AREA_Y) {
                                    continue;
                                }

                                // A default chip protects its cell from digging, while any other
                                // chip is removed before the block under it is dug for free.
                                // AddFever(10) still runs for every in-bounds cell, skipped or
                                // not.
                                bool skip = false;
                                Chip targetChip = GetPosChip(putx, puty);
                                if (targetChip != null) {
                                    if (targetChip.IsDefaultChip()) {
                                        skip = true;
                                    } else {
                                        RemoveChip(targetChip);
                                    }
                                }

                                if (!skip) {
                                    Block target = GetBlockPos2(putx, puty);
                                    digblock = target;
                                    DigTargetBlock(digblock, true, rareBoost);
                                }

                                AddFever(10);
                            }
                        }

                        // placeBlock_ is cleared only when the item was spent. If SubCompItem
                        // fails, the block stays placed but digFrame_ is already 0, so later calls
                        // do nothing until digFrame_ is set again.
                        placeBlock_ = null;
                    }
                }
            }
        }

        public static void ReCulcChipParam() {
            // For each queued kind, the level from the AppData chip template is copied onto every
            // placed chip of that kind, and the queue is emptied afterwards.
            for (int i = 0; i < nowReCulcChipKind_.Size(); i++) {
                int targetKind = nowReCulcChipKind_.ElementAt(i);
                for (int j = 0; j < allChips_.Size(); j++) {
                    Chip targetInstance = (Chip)allChips_.ElementAt(j);
                    if (targetInstance.kind_ == targetKind) {
                        Chip targetData = AppData.GetTargetChip(targetKind);
                        targetInstance.lv_ = targetData.lv_;
                    }
                }
            }

            nowReCulcChipKind_.RemoveAllElements();
        }

        public static void ReservReCulcChip(int kind) {
            // A kind is queued only if it is absent, so duplicate reservations collapse into one.
            for (int i = 0; i < nowReCulcChipKind_.Size(); i++) {
                if (nowReCulcChipKind_.ElementAt(i) == kind) {
                    return;
                }
            }
            nowReCulcChipKind_.Add(kind);
        }

        /// <summary>
        /// Calls InitBenefit on every placed chip.
        /// </summary>
        public void InitAllChipBenefit() {
            for (int i = 0; i < allChips_.Size(); i++) {
                Chip targetChip = (Chip)allChips_.ElementAt(i);
                targetChip.InitBenefit();
            }
        }

        public static int GetEnableDigToolAmount() {
            int count = 0;
            for (int i = 0; i < enableDigTool_.Length; i++) {
                if (enableDigTool_[i]) {
                    count++;
                }
            }

            return count;
        }

        public static void SetEnableDigTool(int digtoolKind) {
            // Enabling any tool other than 0 runs event 10038 the first time. Tool 0 is enabled
            // without the event.
            if (digtoolKind != 0) {
                int eventId = 10038;
                if (!ExEventFlag_[eventId - 10000]) {
                    FixEvent ev = AppData.GetTargetEvent(eventId);
                    ev.ExeEvent();
                    SetExEventFlagTrue(eventId);
                }
            }

            enableDigTool_[digtoolKind] = true;
        }

        public static bool IsEnableDigTool(int digtoolKind) {
            if (enableDigTool_[digtoolKind]) {
                return true;
            }

            return false;
        }

        public static void SortChipForList() {
            // Builds listChipAll_ rows as [count, kind, summed benefit], indexed first by chip
            // kind and then packed so that the non-empty rows come first. Every chip kind must be
            // a valid row index.
            for (int i = 0; i < listChipAll_.Length; i++) {
                for (int j = 0; j < 3; j++) {
                    listChipAll_[i][j] = 0;
                }
            }

            for (int i = 0; i < allChips_.Size(); i++) {
                Chip targetChip = (Chip)allChips_.ElementAt(i);

                int x = (int)targetChip.x_;
                int y = (int)targetChip.y_;

                // Only chips that sit on an open cell, have x no greater than RESTRICT_AREA_X and
                // y no smaller than RESTRICT_AREA_Y, and pass CheckEnable2 are counted.
                if (!GetOpenMap(x, y)) {
                    continue;
                }
                if (x > RESTRICT_AREA_X) {
                    continue;
                }
                if (y < RESTRICT_AREA_Y) {
                    continue;
                }
                if (!targetChip.CheckEnable2()) {
                    continue;
                }

                // The kind is stored in the row itself so it survives the packing step below.
                listChipAll_[targetChip.kind_][1] = targetChip.kind_;

                listChipAll_[targetChip.kind_][0]++;
                listChipAll_[targetChip.kind_][2] += targetChip.GetBenefit();
            }

            // For each position, as long as the row there is empty, all later rows shift up by one
            // and the last row is zeroed. The it counter stops an all-empty tail from looping
            // forever. Counts [0,2,0,1] become [2,1,0,0], keeping the order of the non-empty rows.
            for (int i = 0; i < listChipAll_.Length - 1; i++) {
                int it = 0;
                while (listChipAll_[i][0] == 0) {
                    for (int j = i; j < listChipAll_.Length - 1; j++) {
                        listChipAll_[j][0] = listChipAll_[j + 1][0];
                        listChipAll_[j][1] = listChipAll_[j + 1][1];
                        listChipAll_[j][2] = listChipAll_[j + 1][2];
                    }
                    listChipAll_[listChipAll_.Length - 1][0] = 0;
                    listChipAll_[listChipAll_.Length - 1][1] = 0;
                    listChipAll_[listChipAll_.Length - 1][2] = 0;

                    it++;
                    if (it >= listChipAll_.Length) {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Confetti is drawn only during a fever, as two layers of sprite 108 clipped to a strip.
        /// The second layer uses (frame_+60)%40/4, a frame index from 0 to 9; for example, frame_=5
        /// gives 25/4 = 6.
        /// </summary>
        public void DrawPaperSnow(Graphics g) {
            // 紙吹雪の表示
            if (!nowFever_) {
                return;
            }

            int yp = 10;

            g.SetClip(0, 24, 240, 35 );
            apdat_.resGame_.DrawSeb(g, 0, -yp, 108, frame_ / 4);
            int hh = (frame_ + 20 + 40) % 40;
            apdat_.resGame_.DrawSeb(g, 0, -yp, 108, hh / 4);
            g.ClearClip();
        }

        /// <summary>
        /// The threshold rises by 200 for each past fever and is capped at 3000. For example, with
        /// feverCount_=3 the threshold is 600 + FEVER_TIME_MAX.
        /// </summary>
        public static int GetFeverMax() {
            int max = 0;
            max = feverCount_ * 200 + FEVER_TIME_MAX;
            if (max >= 3000) {
                max = 3000;
            }
            return max;
        }

        /// <summary>
        /// Runs event 10042 once, starts a fever of FEVER_TIME_MAX ticks, raises feverCount_ and so
        /// the next threshold, and zeroes the points.
        /// </summary>
        public static void DoFever() {
            int eventId = 10042;
            if (!ExEventFlag_[eventId - 10000]) {
                FixEvent ev = AppData.GetTargetEvent(eventId);
                ev.ExeEvent();
                SetExEventFlagTrue(eventId);
            }

            feverTime_ = FEVER_TIME_MAX;
            feverCount_++;
            InitFever();
        }

        public void UpdateFever() {
			// Fever time does not pass when timeControl_ is 1 or outside hours 8 to
			// SAVE_DATA_EX_21 inclusive. nowFever_ becomes true only on the first tick after
			// DoFever, and it turns false on the tick where feverTime_ reaches 0.
			if (timeControl_ == 1) {
				return;
			}

            int playHour = apdat_.GetHour();

            if (playHour >= 8 && playHour <= SAVE_DATA_EX_21) {
                if (feverTime_ > 0) {
                    nowFever_ = true;
                    feverTime_--;
                    if (feverTime_ <= 0) {
                        nowFever_ = false;
                    }
                }
            }
        }

        public static void AddFever(int add) {
            // No points are gained while a fever is active.
            if (nowFever_) {
                return;
            }

			// Each held comp item 27 and 28 adds its effVal_ to every gain. For example, 10 base
			// points, with item 27 at effVal_ 2 held 3 times and item 28 not held, gives 16.
			int itemId = 27;
			CompItem itemData = AppData.GetTargetCompItem(itemId);

			int haveAmount = GetHaveCompItem(itemId);
			add += itemData.effVal_ * haveAmount;

			itemId = 28;
			itemData = AppData.GetTargetCompItem(itemId);

			haveAmount = GetHaveCompItem(itemId);
			add += itemData.effVal_ * haveAmount;

			feverPoint_ += add;
            // Reaching the threshold clamps the points to it and starts a fever; DoFever then
            // resets the points to 0.
            if (feverPoint_ >= GetFeverMax()) {
                feverPoint_ = GetFeverMax();
                DoFever();
            }
        }

        public static void InitFever() {
            feverPoint_ = 0;
        }

        public void DrawFeverGauge(Graphics g) {
            int y = 92;
            int x = SAVE_DATA_EX_15;
            // During a fever the gauge shows the remaining feverTime_ out of FEVER_TIME_MAX with
            // frame 1. Otherwise it shows the points out of GetFeverMax with frame 0.
            if (nowFever_) {
                apdat_.DrawGauge(g, 110, y + 4, x, FEVER_TIME_MAX, feverTime_);

                int frameNumber = (0 + 1);
                apdat_.resGame_.DrawSeb(g, y, x, 109, frameNumber);
            } else {
                apdat_.DrawGauge(g, 110, y + 4, x, GetFeverMax(), feverPoint_);

                int frameNumber = (0 + 0);
                apdat_.resGame_.DrawSeb(g, y, x, 109, frameNumber);
            }
        }

        public void CheckDontCount() {
            bool isClosingDown = false;

            int totalConcourLv = 0;
            // A total level of 56 or more across allConcourLv_ resets the streak counter on every
            // call.
            for (int i = 0; i < allConcourLv_.Length; i++) {
                totalConcourLv += allConcourLv_[i];
            }

            if (totalConcourLv >= 56) {
                dontConcourCount_ = 0;
            }

            // The counter grows only when dontConcour_ is still true from the previous call and
            // menu 1 is enabled. At 5, talk 63 is shown and the counter restarts from 0.
            if (dontConcour_ && GetMenuEnableFlag(1)) {
                dontConcourCount_++;
                if (dontConcourCount_ >= 5) {
                    MakeTalkForm2(63);
                    dontConcourCount_ = 0;
                    isClosingDown = true;
                }
            }
            // dontConcour_ is set here for the next call, so the streak keeps growing only while
            // nothing clears it between calls.
            dontConcour_ = true;
        }

        public void HoldRanking(int month) {
            // Does nothing once contestClearCount_ reaches 5, and otherwise fires only when the
            // month argument is 11, which becomes 12 after the increment.
            if (contestClearCount_ >= 5) {
                return;
            }

            month++;

            if (month != 12) {
                return;
            }

            MakeTalkForm2(67);
            Push(SubForm.MakeRankingSaitenForm());
        }

        public void HoldChallenge(int year, int month) {
            // After the increment, year 0 month 4 is skipped and year 0 month 7 uses talk 68.
            // Months 1, 4, 7 and 10 otherwise use talk 69. Both branches push SubForm 51.
            month++;

            if (year == 0 && month == 4) {
                return;
            }

            if (year == 0 && month == 7) {
                MakeTalkForm2(68);
                Push(new SubForm(51));
            } else if (month == 4 || month == 7 || month == 10 || month == 1) {
                MakeTalkForm2(69);
                Push(new SubForm(51));
            }
        }

        public static void OpenSetChip(int tId) {
            // The chip is marked discovered, a flag array with only tId set is shown in the
            // develop-chip form along with a message naming the chip, and then the chip is
            // unlocked.
            SetDiscoverChip(tId);

            bool[] tChipFlags = new bool[Chip.KIND_CHIP_ALL];
            for (int i = 0; i < AppData.chipData_.Length; i++) {
                tChipFlags[i] = false;
            }
            tChipFlags[tId] = true;
            Chip targetChip = AppData.GetTargetChip(tId);

			string msg = StringUtil.Replace(LT("<0>\nが使用可能になりました"), targetChip.GetName());
            AppData.GetInstance().Push(SubForm.MakeDevelopChipForm(msg, string.Empty, tChipFlags));
            SetLockChip(tId, false);
        }

        public static void SetEndEvent(int eventId, bool val) {
            endEvent_[eventId] = val;
        }

        public static bool IsEndEvent(int eventId) {
            return endEvent_[eventId];
        }

        public static int GetCulcBuryItem() {
            int burylItem = 0;
            // The seed adds randomCount_, which is post-incremented, to secureUserCount_, so
            // successive calls draw differently. NextInt(200) yields 0..199: a roll of 1 picks
            // rare (1 in 200), 0 or 2..30 picks uncommon (30 in 200), and 31..199 picks common
            // (169 in 200).
            JRandom rb = new JRandom((long)((int)AppData.GetInstance().secureUserCount_.Get() + (int)randomCount_++));
            int rand = rb.NextInt(200);

            if (rand == 1) {
                burylItem = DigTableRare_[rb.NextInt(DigTableRare_.Length)];
            } else if (rand <= 30) {
                burylItem = DigTableUncommon_[rb.NextInt(DigTableUncommon_.Length)];
            } else {
                burylItem = DigTableCommon_[rb.NextInt(DigTableCommon_.Length)];
            }

            return burylItem;
        }

        public static int GetWaterSum() {
            int waterSum = 0;

            // Chips count only when x is below RESTRICT_AREA_X and y is at or above
            // RESTRICT_AREA_Y.
            for (int i = 0; i < allChips_.Size(); i++) {
                Chip targetChip = (Chip)allChips_.ElementAt(i);
                if ((int)targetChip.x_ < RESTRICT_AREA_X && (int)targetChip.y_ >= RESTRICT_AREA_Y) {
                    waterSum += targetChip.GetWaterAmount();
                }
            }

            // Each block cell in the same bounds, up to row 59, adds its water block amount times
            // 100.
            for (int i = 0; i < RESTRICT_AREA_X; i++) {
                for (int j = RESTRICT_AREA_Y; j < 60; j++) {
                    waterSum += GetPointWaterBlockAmount(i, j) * 100;
                }
            }

            return waterSum;
        }

        public static void CheckAreaChipSpot(int areaProductId) {
            // Gathers the chips on every cell of the 60-by-60 map whose area product id matches,
            // then clears and rebuilds each one's spot list. If the same chip is found on several
            // cells, it is simply rebuilt again with the same result.
            Vector<Chip> tAreaChips = new Vector<Chip>();
            tAreaChips.RemoveAllElements();

            for (int i = 0; i < 60; i++) {
                for (int j = 0; j < 60; j++) {
                    if (areaProductIdMap_[i][j] == areaProductId) {
                        Chip targetChip = GetPosChip2(i, j);
                        if (targetChip != null) {
                            tAreaChips.AddElement(targetChip);
                        }
                    }
                }
            }

            for (int i = 0; i < tAreaChips.Size(); i++) {
                ((Chip)tAreaChips.ElementAt(i)).haveSpot_.RemoveAllElements();
                ((Chip)tAreaChips.ElementAt(i)).CheckSpot();
            }
        }

        public static bool IsRoundPlay() {
            // True from round 2 onward.
            if (nowPlayRound_ >= 2) {
                return true;
            }
            return false;
        }

        public static void DeleteEgg() {
            // Iterates backwards so removing an element does not skip the next one. Tools of kind
            // 0 are removed.
            for (int i = dangeonTools_.Size() - 1; i >= 0; i--) {
                DangeonTool t = (DangeonTool)dangeonTools_.ElementAt(i);
                if (t.kind_ == 0) {
                    dangeonTools_.RemoveElementAt(i);
                }
            }
        }

        public void DrawHayaokuri(Graphics g) {
            int nowHour = apdat_.GetHour();

            if (!IsHayaokuriTime()) {
                return;
            }

            // The sprite blinks, hidden for 11 frames and shown for 11, and only from
            // CHALLENGE_STOP_HOUR onward.
            if (((frame_ / 11) % 2) == 0) {
                return;
            }

            apdat_.resGame_.DrawSeb(g, 221, 25, 113);
        }

        public static bool IsHayaokuriTime() {
            int playHour = AppData.GetInstance().GetHour();
            if (playHour < CHALLENGE_STOP_HOUR) {
                return false;
            }

            return true;
        }

        public static int GetNowAvailAnimalAmount() {
            int count = 0;
            for (int i = 0; i < zukanAnimal_.Length; i++) {
                if (zukanAnimal_[i]) {
                    count++;
                }
            }

            return count;
        }

        public static int GetBottomRaise() {
            return BOTTOM_RAISE;
        }

        public void GotoSetChip() {
            GotoSetChip(false);
        }

        public void GotoSetChip(bool ignoreLock) {
            // Only the array is cloned, so setChip is the same Chip object stored in chipData_.
            Chip setChip = ((Chip[])AppData.chipData_.Clone())[select_];

            // A locked chip opens the unlock form and drops the selection unless ignoreLock is
            // set. Otherwise settable positions and off-screen buffers are refreshed, and the soft
            // label depends on cantReflect_.
            if (GetLockChip(select_) && !ignoreLock) {
                Push(SubForm.MakeChipUnlockForm(setChip));
                select_ = -1;
            } else {
                ResetAllBlockOffScreen();
                CulcSetablePos();
                for (int i = 0; i < 6; i++) {
                    ResetOffscreenId(i, 11);
                }
                if (setChip.cantReflect_) {
                    SetSoftLabel(0, 1);
                } else {
                    SetSoftLabel(SAVE_DATA_EX_16, 1);
                }

                SubForm.CheckSetChipCaution(select_);
            }
        }

        public void ModoruFromBuild() {
            // The recompute flags are raised first, so the lists refresh whichever branch runs.
            // Tabs 0 to 2 clear their own new-badge slot, and tab 6 clears slot 3.
            countExistChipFlag_ = true;
            sortBuildListFlag_ = true;
            culcSettablePosFlag_ = true;

            if (tabChipSelect_ >= 0 && tabChipSelect_ < 3) {
                buildCategoryNew_[tabChipSelect_] = 0;
            } else if (tabChipSelect_ == 6) {
                buildCategoryNew_[3] = 0;
            }

            // Exactly one step back is taken, in this priority: close the sort menu, leave tab 5
            // for build select 2, clear the placement and then either return to main or drop the
            // current selection, or else exit to menu mode 0.
            if (showSortMenu_) {
                showSortMenu_ = false;
            } else if (tabChipSelect_ == 5) {
                menuMode_ = 1;
                buildSelect_ = -1;
                select_ = -1;
                buildSelectFrame_ = 0;
                targetBlockTemp_ = null;
                targetBlock_ = null;
                targetChip_ = null;
                SetStateSoftLabel(6);

                buildSelect_ = 2;
                tabChipSelect_ = 0;
            } else if (buildSelect_ > 0) {
                buryItemNow_ = null;
                nowSetArea_ = -1;
                InitTargetRectBlock();
                nowSetChip_ = null;
                if (select_ == -1) {
                    InitBackToMain();
                } else {
                    select_ = -1;
                    targetBlockTemp_ = null;
                    tempChipDir_ = 3;
                    replaceChipDir_ = -1;
                    replaceChipPID_ = -1;
                    readyValue_ = -1;
                }
            } else {
                buildSelect_ = -2;
                menuMode_ = 0;
                SetStateSoftLabel(1);
            }

            ResetAllBlockOffScreen();
        }

        public static void DelAllWaterlessFish() {
            // Iterates backwards so removal is safe, removing fish flagged nothingWater_.
            for (int i = allAnimal_.Size() - 1; i >= 0; i--) {
                Animal a = (Animal)allAnimal_.ElementAt(i);
                if (a.IsFish() && a.nothingWater_) {
                    allAnimal_.RemoveElementAt(i);
                }
            }
        }

        //	個数制限の着任された最大値以上のコンプアイテムを削除する
        public static void AdjustAllCompItemAmount() {
            // Lowers any held count above the item's buyLimit_ to that limit and never raises
            // counts.
            for (int i = 0; i < haveCompItemAll_.Length; i++) {
                CompItem c = AppData.GetTargetCompItem(i);
                if (haveCompItemAll_[i] > c.buyLimit_) {
                    haveCompItemAll_[i] = c.buyLimit_;
                }
            }
        }

        public static void SetUseFishPoint(int x, int y, bool set) {
            useFishPoint_[x][y] = set;
        }

        public static bool GetUseFishPoint(int x, int y) {
            return useFishPoint_[x][y];
        }

        public static void InitUseFishPoint() {
            // Clears the whole 60-by-60 grid.
            for (int i = 0; i < 60; i++) {
                for (int j = 0; j < 60; j++) {
                    useFishPoint_[i][j] = false;
                }
            }
        }

        public void ResetAllChallengeRandomSeed() {
            // Every available challenge gets a fresh random seed.
            for (int i = 0; i < nowAvailChallenge_.Size(); i++) {
                Challenge c = (Challenge)nowAvailChallenge_.ElementAt(i);
                c.randSeedVal_ = AppData.Random(int.MaxValue, true);
            }
        }

        public static void CheckAllHumanNotGetReward() {
            // Only humans whose charaComerFlag_ entry is 100 are checked, with the same index used
            // for allHumansBaseData_.
            for (int i = 0; i < allHumansBaseData_.Size(); i++) {
                if (charaComerFlag_[i] == 100) {
                    Human h = GetHumanBaseData(i);
                    int rewardType = -1;
                    int rewardEventId = -1;
                    // For each of rewards A, B and C that is flagged and of type 10, an event that
                    // has never run (exeCount_ 0) is run once for each entry in its moveScript_.
                    if (h.getReward_[0]) {
                        rewardType = h.reward_A_[0];
                        rewardEventId = h.reward_A_[1];
                        if (rewardType == 10) {
                            FixEvent ev = AppData.GetTargetEvent(rewardEventId);
                            if (ev.exeCount_ == 0) {
                                for (int j = 0; j < ev.moveScript_.Length; j++) { ev.ExeEvent(true); }
                            }
                        }
                    }
                    if (h.getReward_[1]) {
                        rewardType = h.reward_B_[0];
                        rewardEventId = h.reward_B_[1];
                        if (rewardType == 10) {
                            FixEvent ev = AppData.GetTargetEvent(rewardEventId);
                            if (ev.exeCount_ == 0) {
                                for (int j = 0; j < ev.moveScript_.Length; j++) { ev.ExeEvent(true); }
                            }
                        }
                    }
                    if (h.getReward_[2]) {
                        rewardType = h.reward_C_[0];
                        rewardEventId = h.reward_C_[1];
                        if (rewardType == 10) {
                            FixEvent ev = AppData.GetTargetEvent(rewardEventId);
                            if (ev.exeCount_ == 0) {
                                for (int j = 0; j < ev.moveScript_.Length; j++) { ev.ExeEvent(true); }
                            }
                        }
                    }
                }
            }

        }
    }
}
