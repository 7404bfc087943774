/*
 * Handles build-mode work on the 60x60 park grid: it places, moves and removes areas and chips,
 * hit-tests the bottom build list and shows the effects a chip has on its neighbours. It also
 * holds smaller helpers for bulletin-board entries, random item and block picks, yearly upkeep,
 * and the loading and display of spots and zones. All state sits in static GameForm fields shared
 * with the other partial files, so these methods talk to each other through those fields, not
 * through return values. An area move runs in two steps. SetNowSetChip calls StartReplaceArea when
 * the touched tile holds an area but no chip. ReplaceAreaActionEnd later reads oldAreaKind_,
 * oldAreaPosStart_ and tReplaceData_, removes the old area through RemoveAreaAction and rebuilds
 * it at the drop point.
 */
namespace form {
    using System;
    using Assets.Scripts.data;
    using game;
    using java.lang;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using main;
    using bririlin.unity.form;

    public partial class GameForm : MyFormBase {
        /// <summary>
        /// Finishes an area move by dropping the captured area at (x, y). If oldAreaKind_ is -1, no
        /// move is pending and nothing happens. Each tReplaceData_ entry is {x, y, a value for
        /// AppData.GetTargetChip or -1, direction}, and every entry is shifted by the same drop
        /// offset.
        /// </summary>
        public void ReplaceAreaActionEnd(int x, int y) {
            if (GameForm.oldAreaKind_ == -1) {
                return;
            }
            // The old area is removed before anything is placed, so its tiles and chips are
            // already cleared when the new position overlaps the old one.
            RemoveAreaAction(GameForm.oldAreaPosStart_[0], GameForm.oldAreaPosStart_[
                1]);
            var num = x;
            var num2 = y;
            // The offset is drop minus start. Example: start (10,10) and drop (13,8) give +3 and
            // -2, so an entry saved at (11,12) becomes (14,10).
            var num3 = num - GameForm.oldAreaPosStart_[0];
            var num4 = num2 - GameForm.oldAreaPosStart_[1];
            for (var i = 0; i < GameForm.tReplaceData_.Size(); i++) {
                GameForm.tReplaceData_.ElementAt(i)[0] += num3;
                GameForm.tReplaceData_.ElementAt(i)[1] += num4;
            }
            // The area is set at its new spot before the chips are put back, so the restored chips
            // land on tiles that already belong to the moved area.
            SetAreaPos(num, num2, GameForm.oldAreaKind_);
            for (var j = 0; j < GameForm.tReplaceData_.Size(); j++) {
                var array = GameForm.tReplaceData_.ElementAt(j);
                var num5 = array[0];
                var num6 = array[1];
                var num7 = array[2];
                // Entries with -1 in slot 2 mark cells that had no chip, and nothing is placed for
                // them.
                if (num7 != -1) {
                    // A fresh Chip receives a copy of the stored chip data. It is then set as
                    // nowSetChip_, with targetBlock_ pointing at the shifted tile and its surface
                    // depth, before SetChipAction is called.
                    GameForm.nowSetChip_ = new data.Chip();
                    AppData.GetTargetChip(num7).Copy(GameForm.nowSetChip_);
                    GameForm.targetBlock_.x_ = num5;
                    GameForm.targetBlock_.y_ = num6;
                    GameForm.targetBlock_.z_ = GetPosDepth(num5, num6);
                    SetChipAction();
                    // The saved direction is applied after placement, to the chip now found at
                    // that tile.
                    var posChip = GetPosChip2(num5, num6);
                    posChip.dir_ = array[3];
                }
            }
            // All area parameters, offscreen layers and the discover and quality values are
            // recomputed only once, after every chip has been restored.
            CulcAllAreaParam();
            ResetOffscreenAll(6);
            BlockUpdateOnce();
            CulcDiscoverUp();
            CulcQualityUp();
        }

        /// <summary>
        /// Deletes the whole area that covers (x, y). An area product id of -1 means no area is
        /// there, and the call does nothing. Otherwise the method drops the area's start position,
        /// count, icons and animals, then scans the full grid and resets every tile carrying that
        /// id.
        /// </summary>
        public void RemoveAreaAction(int x, int y) {
            var areaProductId = GetAreaProductId(x, y);
            if (areaProductId == -1) {
                return;
            }
            DeleteAreaStartPosFromProductId(areaProductId);
            // The kind is read here because the grid loop below sets every tile of the area to -1,
            // after which the kind could no longer be found.
            var areaKind = GetAreaKind(x, y);
            GameForm.allAreaAmountList_[areaKind]--;
            DeleteAnimalOKIcon(areaProductId);
            DeleteAreaIcon(areaProductId);
            RemoveAnimalOnArea(areaProductId);
            // Only the first matching id is removed from nowExistAreaProductId_, and the loop
            // stops there.
            for (var i = 0; i < GameForm.nowExistAreaProductId_.Size(); i++) {
                var num = GameForm.nowExistAreaProductId_.ElementAt(i);
                if (num != areaProductId) {
                    continue;
                }
                GameForm.nowExistAreaProductId_.RemoveElementAt(i);
                break;
            }
            // The loop runs backwards so that RemoveElementAt does not shift an unvisited fish
            // into the index just handled. Only fish bound to this area are removed, and each one
            // lowers the area's fish count.
            for (var j = GameForm.allAnimal_.Size() - 1; j >= 0; j--) {
                var animal = GameForm.allAnimal_.ElementAt(j);
                if (!animal.IsFish() || animal.GetAreaProductId() != areaProductId) {
                    continue;
                }
                SubAreaFishCount(areaProductId);
                GameForm.allAnimal_.RemoveElementAt(j);
            }
            // All 3600 cells are checked, because the area's tiles are found by their product id
            // and not by a stored shape.
            for (var k = 0; k < 60; k++) {
                for (var l = 0; l < 60; l++) {
                    if (GetAreaProductId(k, l) != areaProductId) {
                        continue;
                    }
                    SetKeepOut(false, k, l);
                    RemoveChip(GetPosChip(k, l), false);
                    InitAreaProductId(k, l);
                    SetAreaKind(k, l, -1);
                    // The surface block at the tile's depth is reset by copying its default block
                    // onto it, the same Copy direction used in ReplaceAreaActionEnd. This happens
                    // only when both the default and the live block exist.
                    var posDepth = GetPosDepth(k, l);
                    if (GameForm.defAllBlock_[k][l][posDepth] != null && GameForm.allBlock_[k][l][posDepth] != null) {
                        var block = GameForm.allBlock_[k][l][posDepth];
                        GameForm.defAllBlock_[k][l][posDepth].Copy(block);
                    }
                    // On each of the six depth layers, any block still holding water has its water
                    // set to zero and is then reset from its default block.
                    for (var m = 0; m < 6; m++) {
                        if (GameForm.allBlock_[k][l][m] == null || GameForm.allBlock_[k][l][m].waterAmount_ <= 0) {
                            continue;
                        }
                        GameForm.allBlock_[k][l][m].waterAmount_ = 0;
                        GameForm.defAllBlock_[k][l][m].Copy(GameForm.allBlock_[k][l][m]);
                    }
                    // On tiles whose surface depth is 5, the block is given kind 5, digCost_
                    // -99999 and moveCost_ 2.
                    if (posDepth == 5) {
                        GameForm.allBlock_[k][l][posDepth].kind_ = 5;
                        GameForm.allBlock_[k][l][posDepth].digCost_ = -99999;
                        GameForm.allBlock_[k][l][posDepth].moveCost_ = 2;
                    }
                    // Each cleared tile is queued for a path-map update, so routing sees the
                    // changed costs.
                    AddUpdateDijkstraMapList(k, l);
                }
            }
            // Season, area parameters and offscreen layers are refreshed once after the scan, and
            // areaAmountSum_ drops by one for the removed area.
            SeasonChange();
            CulcAllAreaParam();
            ResetOffscreenAll(5);
            GameForm.areaAmountSum_--;
        }

        /// <summary>
        /// Writes straight into areaKind_ with no bounds check, so callers must pass cells inside
        /// 0..59.
        /// </summary>
        public static void SetAreaKind(int x, int y, int kind) {
            GameForm.areaKind_[x][y] = kind;
        }

        /// <summary>
        /// Marks every cell of the 60x60 grid as holding no area (-1).
        /// </summary>
        public static void InitArea() {
            for (var i = 0; i < 60; i++) {
                for (var j = 0; j < 60; j++) {
                    SetAreaKind(i, j, -1);
                }
            }
        }

        /// <summary>
        /// Returns -1 for cells that fail CheckInnerRestrictArea, so callers can treat "outside"
        /// the same as "no area".
        /// </summary>
        public static int GetAreaKind(int x, int y) {
            if (!CheckInnerRestrictArea(x, y)) {
                return -1;
            }
            return GameForm.areaKind_[x][y];
        }

        /// <summary>
        /// Reports whether one of the four side neighbours (up, down, left, right, checked in that
        /// order) holds an area, and returns true at the first one found. Diagonal cells are not
        /// checked. Neighbours off the grid are skipped; for example at (0,5) the x-1 neighbour is
        /// ignored.
        /// </summary>
        public static bool CheckAreaNextToArea(int x, int y) {
            var flag = false;
            var num = -1;
            var num2 = -1;
            num = x;
            num2 = y - 1;
            if (num >= 0 && num < 60 && num2 >= 0 && num2 < 60 && GetAreaKind(num, num2) != -1) {
                return true;
            }
            num = x;
            num2 = y + 1;
            if (num >= 0 && num < 60 && num2 >= 0 && num2 < 60 && GetAreaKind(num, num2) != -1) {
                return true;
            }
            num = x - 1;
            num2 = y;
            if (num >= 0 && num < 60 && num2 >= 0 && num2 < 60 && GetAreaKind(num, num2) != -1) {
                return true;
            }
            num = x + 1;
            num2 = y;
            if (num >= 0 && num < 60 && num2 >= 0 && num2 < 60 && GetAreaKind(num, num2) != -1) {
                return true;
            }
            return flag;
        }

        /// <summary>
        /// Shows the effect bubbles for chip c. When c has a nonzero aroundEffMass_ radius r, it
        /// first finds the other chips around c. Then it shows c's own four parameter values. The
        /// scan covers c's footprint widened by r on every side.
        /// </summary>
        public void CheckChipAffect(data.Chip c) {
            var num = c.aroundEffMass_;
            var num2 = 0;
            if (num != 0) {
                // The footprint runs from x_ to x_+w-1 and from y_-(h-1) to y_. Example: c at
                // (10,20) with size 2x3 and r=1 scans x 9..12 and y 17..21.
                var n = (int) c.x_ - num;
                var num4 = (int) c.x_ + (c.GetSizeW() - 1) + num;
                var num5 = (int) c.y_ - (c.GetSizeH() - 1) - num;
                var num6 = (int) c.y_ + num;
                // Up to 20 distinct neighbour product ids are collected, with -1 marking a free
                // slot. Once all 20 slots are full, any further ids find no free slot and are
                // dropped.
                var array = new int[20];
                for (var j = 0; j < array.Length; j++) {
                    array[j] = -1;
                }
                for (var k = n; k <= num4; k++) {
                    for (var i = num5; i <= num6; i++) {
                        if (k < 0 || k >= 60 || i < 0 || i >= 60) {
                            continue;
                        }
                        var posChip = GetPosChip(k, i);
                        if (posChip == null) {
                            continue;
                        }
                        // Only c's anchor cell is skipped here. The chip currently being replaced
                        // (replaceChipPID_) is skipped wherever it appears.
                        if (k == (int) c.x_ && i == (int) c.y_) {
                            continue;
                        }
                        if (posChip.productId_ == GameForm.replaceChipPID_) {
                            continue;
                        }
                        // A product id is added only if it is not already in the array, so a chip
                        // covering several scanned cells is counted once.
                        var flag = true;
                        for (var l = 0; l < array.Length; l++) {
                            if (array[l] != posChip.productId_) {
                                continue;
                            }
                            flag = false;
                            break;
                        }
                        if (!flag) {
                            continue;
                        }
                        for (var m = 0; m < array.Length; m++) {
                            if (array[m] != -1) {
                                continue;
                            }
                            array[m] = posChip.productId_;
                            break;
                        }
                    }
                }
                for (var n2 = 0; n2 < array.Length; n2++) {
                    var num8 = array[n2];
                    if (num8 == -1) {
                        continue;
                    }
                    // Each collected id is matched to its chip in allChips_ to get that chip's
                    // screen position and size.
                    for (var n3 = 0; n3 < GameForm.allChips_.Size(); n3++) {
                        var chip = GameForm.allChips_.ElementAt(n3);
                        if (chip.productId_ != num8) {
                            continue;
                        }
                        // The bubble anchor is quaX + (w-h)*7 + 8 and quaY + 11 - max(w,h)*7 - 2.
                        // Example: w=2 and h=1 give an x offset of 15 and a y offset of 11-14-2 =
                        // -5.
                        var num9 = chip.GetQuaX();
                        num9 += (chip.GetSizeW() - chip.GetSizeH()) * 7;
                        var num10 = chip.GetSizeW();
                        if (chip.GetSizeH() > num10) {
                            num10 = chip.GetSizeH();
                        }
                        var num11 = chip.GetQuaY() + 11 - num10 * 7;
                        var aroundEffKind_ = c.aroundEffKind_;
                        // aroundEffVal_ is read as a percentage, so a value of 150 becomes 1.5.
                        var num12 = c.aroundEffVal_ / 100f;
                        // Only effect kinds 0 to 3 create bubbles. Even so, every matched
                        // neighbour increments num2 and has its slot cleared.
                        if (aroundEffKind_ >= 0 && aroundEffKind_ <= 3) {
                            this.apdat_.AddEffectUpChipParam(
                                num9 + 8,
                                num11 - 2,
                                aroundEffKind_,
                                num12,
                                num2,
                                chip.productId_,
                                c.productId_);
                            this.apdat_.AddEffectChipFukidashi(chip.GetQuaX() - 2, chip.GetQuaY() - 10, chip, 0, 0);
                            this.apdat_.AddEffectChipFukidashi(chip.GetQuaX() - 2, chip.GetQuaY() - 10, chip, 1, 20);
                        }
                        // num2 counts the neighbours handled and is passed to every effect call,
                        // including c's own four calls below.
                        num2++;
                        array[n2] = -1;
                        break;
                    }
                }
            }
            // c's own bubbles use the same anchor formula. Kinds 0, 1, 2 and 3 are paired with its
            // sport, fun, nature and comfort values.
            var num13 = c.GetQuaX();
            num13 += (c.GetSizeW() - c.GetSizeH()) * 7;
            var num14 = c.GetSizeW();
            if (c.GetSizeH() > num14) {
                num14 = c.GetSizeH();
            }
            var num15 = c.GetQuaY() + 11 - num14 * 7;
            this.apdat_.AddEffectUpChipParam(num13 + 8, num15 - 2, 0, c.GetParamSport_(), num2, c.productId_, c.productId_);
            this.apdat_.AddEffectUpChipParam(num13 + 8, num15 - 2, 1, c.GetParamFun_(), num2, c.productId_, c.productId_);
            this.apdat_.AddEffectUpChipParam(num13 + 8, num15 - 2, 2, c.GetParamNature_(), num2, c.productId_, c.productId_);
            this.apdat_.AddEffectUpChipParam(num13 + 8, num15 - 2, 3, c.GetParamComfort_(), num2, c.productId_, c.productId_);
        }

        public void SetBlockAction() {
        }

        /// <summary>
        /// True while replaceChipPID_ holds the product id of a chip being moved; -1 means no chip
        /// move is in progress.
        /// </summary>
        public static bool IsReplaceNow() {
            return GameForm.replaceChipPID_ != -1;
        }

        /// <summary>
        /// Handles a confirm action in build mode and does nothing unless buildSelect_ is 2. When
        /// nowSetArea_ and select_ are both non-negative it works on areas. Otherwise it places
        /// nowSetChip_ at targetBlockTemp_.
        /// </summary>
        public void SetNowSetChip() {
            if (GameForm.buildSelect_ != 2) {
                return;
            }
            if (GameForm.nowSetArea_ >= 0 && GameForm.select_ >= 0) {
                // With nowSetArea_ 1, no drag and no invalidReplace_, a tap picks up the tapped
                // chip to move it, or starts an area move when the tile has an area but no chip.
                // If a drag is in progress or invalidReplace_ is set, the else-if chain falls
                // through to the last branch, which calls SetAreaAction.
                if (GameForm.nowSetArea_ == 1 && !GameForm.nowDrag_ && GameForm.invalidReplace_ == -1) {
                    if (GameForm.placeBlock_ != null) {
                        var num = (int) GameForm.placeBlock_.x_;
                        var num2 = (int) GameForm.placeBlock_.y_;
                        if (GetOpenMap(num, num2)) {
                            var posChip = GetPosChip(num, num2);
                            if (posChip != null) {
                                // Only chips that are neither default chips nor setFirst_ chips
                                // can be moved. The other two cases show a talk message instead.
                                if (!posChip.IsDefaultChip() && !posChip.setFirst_) {
                                    // The chip's id, direction, kind and tab are saved, and the UI
                                    // switches to chip placement with nowSetArea_ set to -1.
                                    GameForm.replaceChipPID_ = posChip.productId_;
                                    GameForm.replaceChipDir_ = posChip.dir_;
                                    GameForm.select_ = posChip.kind_;
                                    GameForm.nowSetArea_ = -1;
                                    GameForm.buildSelect_ = 2;
                                    GameForm.tabChipSelect_ = posChip.type_;
                                    GotoSetChip(true);
                                    // targetBlockRectTemp_ is cleared on every cell before the
                                    // moved chip's footprint is marked, so no marks from an
                                    // earlier selection remain.
                                    for (var i = 0; i < 60; i++) {
                                        for (var j = 0; j < 60; j++) {
                                            GameForm.targetBlockRectTemp_[i][j] = false;
                                        }
                                    }
                                    // The footprint spans x_ to x_+w-1 and y_-h+1 to y_. Example:
                                    // a chip at (5,9) with size 2x3 marks x 5..6 and y 7..9.
                                    for (var k = (int) posChip.x_; k < (int) posChip.x_ + posChip.GetSizeW(); k++) {
                                        for (var l = (int) posChip.y_ - posChip.GetSizeH() + 1; l < (int) posChip.y_ + 1; l++) {
                                            GameForm.targetBlockRectTemp_[k][l] = true;
                                        }
                                    }
                                } else if (posChip.IsDefaultChip()) {
                                    MakeTalkForm2(10520);
                                } else if (posChip.setFirst_) {
                                    MakeTalkForm2(10521);
                                }
                            } else if (GetAreaKind(num, num2) != -1) {
                                StartReplaceArea(num, num2);
                            }
                        }
                    }
                } else if (GameForm.nowSetArea_ == 0 && GameForm.placeBlock_ != null) {
                    // nowSetArea_ 0 removes the area under placeBlock_, unless dontSetChip_ blocks
                    // the action.
                    if (!GameForm.dontSetChip_) {
                        RemoveAreaAction((int) GameForm.placeBlock_.x_, (int) GameForm.placeBlock_.y_);
                    }
                } else if (!GameForm.dontSetChip_ && GameForm.cantSetArea_ == -1) {
                    SetAreaAction();
                }
                return;
            }
            // The chip-placement path needs a target, a chip and a selection. If CheckChipSet
            // rejects the spot, the temp cursor coordinates are reset and nothing is placed.
            if (GameForm.targetBlockTemp_ == null || GameForm.nowSetChip_ == null || GameForm.select_ < 0) {
                return;
            }
            if (!CheckChipSet(GameForm.nowSetChip_, GameForm.targetBlockTemp_)) {
                GameForm.tempBlock_x_temp = -1;
                GameForm.tempBlock_y_temp = -1;
                return;
            }
            // The direction is read before nowSetChip_ is replaced by a new Chip, so the player's
            // chosen rotation carries over to the placed chip.
            var dir_ = GameForm.nowSetChip_.dir_;
            if (GameForm.select_ >= 0) {
                GameForm.nowSetChip_ = new data.Chip(
                    GameForm.select_,
                    GameForm.targetBlockTemp_.arrayX_,
                    GameForm.targetBlockTemp_.arrayY_);
                GameForm.nowSetChip_.dir_ = dir_;
                GameForm.nowSetChip_.SetSize();
                if (!GameForm.dontSetChip_) {
                    SetChipAction();
                }
            }
            // The temp cursor coordinates are reset after every placement attempt that reaches
            // this point.
            GameForm.tempBlock_x_temp = -1;
            GameForm.tempBlock_y_temp = -1;
        }

        /// <summary>
        /// Rebuilds nowSetChip_ at the current targetBlock_ without placing it. Cursor movement is
        /// enabled only while SetCameraPosition runs. Unlike SetNowSetChip, the new chip keeps no
        /// earlier direction.
        /// </summary>
        public void SetNowSetChipOnlySetPos() {
            GameForm.enableCursorMove_ = true;
            SetCameraPosition((int) GameForm.camX_, (int) GameForm.camY_);
            if (GameForm.buildSelect_ == 2 && GameForm.targetBlock_ != null && GameForm.nowSetChip_ != null &&
                GameForm.select_ >= 0 && GameForm.select_ >= 0) {
                GameForm.nowSetChip_ = new data.Chip(
                    GameForm.select_,
                    GameForm.targetBlock_.arrayX_,
                    GameForm.targetBlock_.arrayY_);
                GameForm.nowSetChip_.SetSize();
            } else {
            }
            GameForm.enableCursorMove_ = false;
        }

        /// <summary>
        /// Works the same way for blocks: it rebuilds nowSetBlock_ with the selected kind at
        /// targetBlock_'s array position. This happens only when a block is already being set.
        /// </summary>
        public void SetNowSetBlockOnlySetPos() {
            GameForm.enableCursorMove_ = true;
            SetCameraPosition((int) GameForm.camX_, (int) GameForm.camY_);
            if (GameForm.nowSetBlock_ != null && GameForm.select_ >= 0 && GameForm.select_ >= 0) {
                GameForm.nowSetBlock_ = new data.Block();
                GameForm.nowSetBlock_.kind_ = GameForm.select_;
                GameForm.nowSetBlock_.x_ = GameForm.targetBlock_.arrayX_;
                GameForm.nowSetBlock_.y_ = GameForm.targetBlock_.arrayY_;
            }
            GameForm.enableCursorMove_ = false;
        }

        /// <summary>
        /// Breaks the chip under a touch point in build mode 0. dontBreakTargetChip_ suppresses one
        /// call and is cleared when it does so.
        /// </summary>
        public void BreakTargetChip(int touch_X, int touch_Y) {
            if (GameForm.dontBreakTargetChip_) {
                GameForm.dontBreakTargetChip_ = false;
                return;
            }
            if (GameForm.buildSelect_ != 0) {
                return;
            }
            // Only the first block returned by GetBlock for the touch point is used.
            GameForm.touchBlockList_ = GetBlock(touch_X, touch_Y, 0, 0, 0);
            if (GameForm.touchBlockList_.Size() == 0) {
                return;
            }
            var block = GameForm.touchBlockList_.ElementAt(0);
            var posChip = GetPosChip((int) block.x_, (int) block.y_);
            // The place and target block follow the touch only when no drag or rectangle touch is
            // active.
            if (!GameForm.nowDrag_ && !GameForm.nowTouchRect_) {
                SetPlaceBlock(block);
                GameForm.targetBlock_ = block;
            }
            // When a chip is on the tile, both stored touch ids must equal that chip's product id,
            // or the call ends here.
            if (posChip != null) {
                if (GameForm.touchChipProductId_1_ != GameForm.touchChipProductId_2_) {
                    return;
                }
                if (GameForm.touchChipProductId_1_ != posChip.productId_) {
                    return;
                }
                if (GameForm.touchChipProductId_2_ != posChip.productId_) {
                    return;
                }
            }
            if (GameForm.touchChip_ != null && GameForm.buildSelect_ == 0) {
                // The dig cost comes from the chip's digCost_. Without a chip, the cost is
                // int.MaxValue on a tile where IsKaitakuOK fails.
                var num = 0;
                if (posChip != null) {
                    num = posChip.digCost_;
                } else if (GameForm.targetBlock_ != null) {
                    if (!IsKaitakuOK((int) GameForm.targetBlock_.x_, (int) GameForm.targetBlock_.y_)) {
                        num = int.MaxValue;
                    }
                } else if (GameForm.touchChip_ != null) {
                    if (!GetOpenMap((int) GameForm.touchChip_.x_, (int) GameForm.touchChip_.y_)) {
                        var blockPos = GetBlockPos((int) GameForm.touchChip_.x_, (int) GameForm.touchChip_.y_);
                        num = AppData.blockData_[blockPos.kind_].digCost_;
                    }
                } else {
                }
                // The chip is removed only if it is the touched chip, SubDigPoint accepts the cost
                // and the chip passes IsShowEnableInfo. Every target reference is cleared before
                // RemoveChip, and the path map is updated afterwards.
                if (posChip != null && GameForm.touchChip_ == posChip && SubDigPoint(num) && posChip.IsShowEnableInfo()) {
                    GameForm.touchChip_ = null;
                    GameForm.targetChip_ = null;
                    GameForm.targetChipTemp_ = null;
                    RemoveChip(posChip);
                    block = null;
                    GameForm.targetBlock_ = null;
                    GameForm.targetBlockTemp_ = null;
                    GameForm.changePaintModeRect_ = false;
                    AddUpdateDijkstraMapList(posChip);
                }
            }
            // reservBreakBlock_ is cleared only when the method reaches its end; the early returns
            // leave it unchanged.
            GameForm.reservBreakBlock_ = null;
        }

        public static int GetTouchListSelect(int type, int x, int y) {
            // Forwards to the full overload with nowImprove false.
            return GetTouchListSelect(type, x, y, false);
        }

        /// <summary>
        /// Hit-tests the bottom build list and returns the entry under (x, y), or -1. Cells are 60
        /// wide and 63 high and fill two rows column by column. Entry n sits at x = 60*(n/2) -
        /// makeInfoScroll_ and y = 63*(n%2) + top. Example: with no scroll, n=5 is at x 120 in the
        /// second row.
        /// </summary>
        public static int GetTouchListSelect(int type, int x, int y, bool nowImprove) {
            var num = -1;
            var num2 = 63;
            var num3 = 60;
            // The list top is the screen height minus the list height, raised by GetBottomRaise()
            // and lowered by SAVE_DATA_EX_16.
            var num4 = GameForm.height_ - GameForm.BUILD_BOTTOM_LIST_HEIGHT +
                       GameForm.GetBottomRaise() - GameForm.SAVE_DATA_EX_16;
            if (type != 1) {
                if (type != 2) {
                    if (type != 3) {
                        if (type == 4) {
                            // Type 4 lists the available roads first, returned as i+10000, then
                            // the discovered areas, returned as their area index. The shared
                            // counter makes the areas continue the grid right after the roads.
                            var num5 = 0;
                            for (var i = 0;
                                i < GameForm.GetAvailRoadAmount();
                                i++) {
                                var num6 = num3 * (num5 / 2) - GameForm.makeInfoScroll_;
                                var num7 = num2 * (num5 % 2) + num4;
                                num5++;
                                // Only columns from x -60 to ZUKAN_AMOUNT are tested. The bounds
                                // are inclusive, so a touch on an edge shared by two cells returns
                                // the earlier entry.
                                if (num6 >= -60 && num6 <= GameForm.ZUKAN_AMOUNT && x >= num6 && x <= num6 + num3 &&
                                    y >= num7 && y <= num7 + num2) {
                                    return i + 10000;
                                }
                            }
                            for (var k = 0; k < Area.AREA_ALL; k++) {
                                var discoverArea = GetDiscoverArea(k);
                                if (!discoverArea) {
                                    continue;
                                }
                                var num8 = num3 * (num5 / 2) - GameForm.makeInfoScroll_;
                                var num9 = num2 * (num5 % 2) + num4;
                                num5++;
                                if (num8 >= -60 && num8 <= GameForm.ZUKAN_AMOUNT && x >= num8 && x <= num8 + num3 &&
                                    y >= num9 && y <= num9 + num2) {
                                    return k;
                                }
                            }
                        }
                    } else {
                        // Type 3 lists the items the player holds, skipping ignored items. The
                        // counter advances only for listed items, so hidden items leave no gaps.
                        var num10 = 0;
                        for (var j = 0; j < data.Item.ITEM_ALL; j++) {
                            if (data.Item.CheckIgnoreItem(j)) {
                                continue;
                            }
                            if (GameForm.haveItemAll_[j] <= 0) {
                                continue;
                            }
                            var num11 = num3 * (num10 / 2) - GameForm.makeInfoScroll_;
                            var num12 = num2 * (num10 % 2) + num4;
                            num10++;
                            if (num11 < -60 || num11 > GameForm.ZUKAN_AMOUNT) {
                                continue;
                            }
                            if (x >= num11 && x <= num11 + num3 && y >= num12 && y <= num12 + num2) {
                                return j;
                            }
                        }
                    }
                } else {
                    // Type 2 lists chips in chipOrder order, limited to chips that are both
                    // enabled in SubForm.nowInfoChipList_ and discovered. It returns the chip
                    // kind, not the list position.
                    var num13 = 0;
                    if (GameForm.tabChipSelect_ == 1) {
                        for (var n = 0; n < data.Chip.KIND_CHIP_ALL; n++) {
                            var num14 = GameForm.chipOrder[n];
                            if (!SubForm.nowInfoChipList_[num14]) {
                                continue;
                            }
                            if (!GetDiscoverChip(num14)) {
                                continue;
                            }
                            var num15 = num3 * (num13 / 2) - GameForm.makeInfoScroll_;
                            var num16 = num2 * (num13 % 2) + num4;
                            num13++;
                            if (num15 >= -60 && num15 <= GameForm.ZUKAN_AMOUNT && x >= num15 && x <= num15 + num3 &&
                                y >= num16 && y <= num16 + num2) {
                                return num14;
                            }
                        }
                    } else {
                        for (var m = 0; m < data.Chip.KIND_CHIP_ALL; m++) {
                            var num17 = GameForm.chipOrder[m];
                            if (!SubForm.nowInfoChipList_[num17]) {
                                continue;
                            }
                            if (!GetDiscoverChip(num17)) {
                                continue;
                            }
                            var num18 = num3 * (num13 / 2) - GameForm.makeInfoScroll_;
                            var num19 = num2 * (num13 % 2) + num4;
                            num13++;
                            if (num18 >= -60 && num18 <= GameForm.ZUKAN_AMOUNT && x >= num18 && x <= num18 + num3 &&
                                y >= num19 && y <= num19 + num2) {
                                return num17;
                            }
                        }
                    }
                }
            } else {
            }
            return num;
        }

        /// <summary>
        /// Clamps scrollValue_ into the range 0..tScrollMax_. The upper check runs last, so it wins
        /// if tScrollMax_ is negative.
        /// </summary>
        public static void AdjustScrollValue() {
            if (GameForm.scrollValue_ < 0) {
                GameForm.scrollValue_ = 0;
            }
            if (GameForm.scrollValue_ >= GameForm.tScrollMax_) {
                GameForm.scrollValue_ = GameForm.tScrollMax_;
            }
        }

        public static void UpdateBbsdataAll() {
            // The loop runs backwards so that removing entries that report CheckEraseMySelf does
            // not skip the next entry.
            for (var i = GameForm.bbsData_.Size() - 1; i >= 0; i--) {
                GameForm.bbsData_.ElementAt(i).Update();
                if (GameForm.bbsData_.ElementAt(i).CheckEraseMySelf()) {
                    GameForm.bbsData_.RemoveElementAt(i);
                }
            }
        }

        public static void AddNewBbsData(int kind, int dataKind, int log) {
            AddNewBbsData(kind, dataKind, true);
        }

        /// <summary>
        /// Adds a bulletin-board entry whose time value is num*3600*24, with num = 2 +
        /// AppData.Random(4). Example: num 3 gives 259200. Kinds 0 and 1 are flagged as new and may
        /// show a popup.
        /// </summary>
        public static void AddNewBbsData(int kind, int dataKind, bool popup) {
            var num = 2 + AppData.Random(4);
            var num2 = num * 3600 * 24;
            var num3 = 8;
            var bbsdata = new BBSData(false, kind, num2, num3, false, dataKind);
            if (kind == 1 || kind == 0) {
                bbsdata.newFlag_ = true;
                if (popup) {
                    AppData.GetInstance().AddPopup("依頼が追加されました", 70, 4);
                }
            }
            GameForm.bbsData_.AddElement(bbsdata);
        }

        /// <summary>
        /// Counts a new comp item. Ids 0 to 3 also enable dig tool levels 1 to 4 (id + 1); other
        /// ids are only counted.
        /// </summary>
        public static void AddNewCompItem(int compItemId) {
            GameForm.haveCompItemAll_[compItemId]++;
            if (compItemId == 0) {
                GameForm.SetEnableDigTool(1);
            }
            if (compItemId == 1) {
                GameForm.SetEnableDigTool(2);
            }
            if (compItemId == 2) {
                GameForm.SetEnableDigTool(3);
            }
            if (compItemId == 3) {
                GameForm.SetEnableDigTool(4);
            }
        }

        /// <summary>
        /// Gathers the indexes of items held (count &gt; 0) at the front of a scratch array. It
        /// then picks one of the first num entries by AppData.Random(num).
        /// </summary>
        public static int GetHaveAnyItemKind() {
            var result = 0;
            var array = new int[GameForm.haveItemAll_.Length];
            var num = 0;
            for (var i = 0; i < GameForm.haveItemAll_.Length; i++) {
                if (GameForm.haveItemAll_[i] > 0) {
                    array[num] = i;
                    num++;
                }
            }
            result = array[AppData.Random(num)];
            return result;
        }

        /// <summary>
        /// Uses the same random pick, drawn from all item data entries whose rarity equals rare.
        /// </summary>
        public static int GetAnyItemRareKind(int rare) {
            var result = 0;
            var array = new int[AppData.itemData_.Length];
            var num = 0;
            for (var i = 0; i < AppData.itemData_.Length; i++) {
                if (AppData.itemData_[i].rare_ == rare) {
                    array[num] = i;
                    num++;
                }
            }
            result = array[AppData.Random(num)];
            return result;
        }

        /// <summary>
        /// Uses the same random pick, drawn from the block kinds the player holds.
        /// </summary>
        public static int GetHaveAnyBlockKind() {
            var result = 0;
            var array = new int[GameForm.haveBlockAll_.Length];
            var num = 0;
            for (var i = 0; i < GameForm.haveBlockAll_.Length; i++) {
                if (GameForm.haveBlockAll_[i] > 0) {
                    array[num] = i;
                    num++;
                }
            }
            result = array[AppData.Random(num)];
            return result;
        }

        /// <summary>
        /// Uses the same random pick over block data with the given rarity, limited to blocks whose
        /// digCost_ is above zero.
        /// </summary>
        public static int GetAnyBlockRareKind(int rare) {
            var result = 0;
            var array = new int[AppData.blockData_.Length];
            var num = 0;
            for (var i = 0; i < AppData.blockData_.Length; i++) {
                if (AppData.blockData_[i].digCost_ <= 0) {
                    continue;
                }
                if (AppData.blockData_[i].rare_ != rare) {
                    continue;
                }
                array[num] = i;
                num++;
            }
            result = array[AppData.Random(num)];
            return result;
        }

        /// <summary>
        /// Always draws the scale. The four park totals are drawn only when drawParkStatus_ is set,
        /// one line each, 20 pixels apart starting at y.
        /// </summary>
        public void DrawParkStatus(Graphics g, int x, int y) {
            g.BeginGLRender(true);
            DrawNowScale(g);
            if (!GameForm.drawParkStatus_) {
                return;
            }
            var num = 20;
            g.DrawString("自然 " + GetAllBlockNatureSum(), x, y + num * 0);
            g.DrawString("快適 " + GetAllBlockComfortSum(), x, y + num * 1);
            g.DrawString("娯楽 " + GetAllBlockFunSum(), x, y + num * 2);
            g.DrawString("運動 " + GetAllBlockSportSum(), x, y + num * 3);
            g.EndGLRender(false);
        }

        /// <summary>
        /// Counts the rows of listChipAll_ whose first value is above zero.
        /// </summary>
        public static int GetInfoEnableChipAmount() {
            var num = 0;
            for (var i = 0; i < GameForm.listChipAll_.Length; i++) {
                if (GameForm.listChipAll_[i][0] > 0) {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Charges yearly upkeep. Each enabled chip's maintenance cost is added to yearUpkeep_,
        /// taken from the secure money, added to the chip's mCostTotal_ and subtracted from its
        /// benefit.
        /// </summary>
        public void SubAllMaintCost() {
            CulcUpkeepAll();
            var upkeepAll = GetUpkeepAll();
            for (var i = 0; i < GameForm.allChips_.Size(); i++) {
                var chip = GameForm.allChips_.ElementAt(i);
                if (chip.CheckEnable()) {
                    var maintCost = chip.GetMaintCost();
                    GameForm.yearUpkeep_ += maintCost;
                    AppData.GetInstance().secureMoney_ = (SecureLong) ((long) AppData.GetInstance().secureMoney_ - maintCost);
                    chip.mCostTotal_ += maintCost;
                    chip.SubBenefit(maintCost);
                }
            }
            // The year income and the popup use the upkeepAll value taken from GetUpkeepAll after
            // CulcUpkeepAll, not a sum built in the loop.
            SubYearIncome(upkeepAll);
            var text = MyFormBase.LT("維持費 <co=FF2222><0>Ｇ</co>が引かれました");
            // The <0> placeholder in the localized text is replaced with the comma-separated
            // total.
            text = StringUtil.Replace(text, AppData.CommaSeparate(upkeepAll));
            this.apdat_.AddPopup(text, 90, 2);
        }

        public static int GetChipKindAmount(int kind) {
            var num = 0;
            for (var i = 0; i < GameForm.allChips_.Size(); i++) {
                if (GameForm.allChips_.ElementAt(i).kind_ == kind) {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Returns the list index of the first human base data entry with the given id, or -1 if
        /// none matches.
        /// </summary>
        public static int GetHumanBaseDataId(int id) {
            for (var i = 0; i < GameForm.allHumansBaseData_.Size(); i++) {
                if (GameForm.allHumansBaseData_.ElementAt(i).id_ == id) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns null when no entry has the id.
        /// </summary>
        public static Human GetHumanBaseData(int id) {
            var humanBaseDataId = GetHumanBaseDataId(id);
            if (humanBaseDataId == -1) {
                return null;
            }
            return GameForm.allHumansBaseData_.ElementAt(humanBaseDataId);
        }

        /// <summary>
        /// Parses one tab-separated spot row: a leading integer, then the name, three integers for
        /// spotAll_ and four for spotEffAll_. The three lists grow together, so one index refers to
        /// the same row in each, and GetSpotName indexes by load order.
        /// </summary>
        public static void LoadSpot(string src) {
            var num = 0;
            var array = StringUtil.Split(src, "\t");
            var num2 = JInteger.ParseInt(array[num++]);
            var text = array[num++];
            var num3 = JInteger.ParseInt(array[num++]);
            var num4 = JInteger.ParseInt(array[num++]);
            var num5 = JInteger.ParseInt(array[num++]);
            SetTempSpot(num3, num4, num5);
            var num6 = JInteger.ParseInt(array[num++]);
            var num7 = JInteger.ParseInt(array[num++]);
            var num8 = JInteger.ParseInt(array[num++]);
            var num9 = JInteger.ParseInt(array[num++]);
            SetSpotEff(num6, num7, num8, num9);
            GameForm.spotNameAll_.AddElement(text);
        }

        public static void SetTempSpot(int a, int b, int c) {
            var array = new int[3];
            array[0] = a;
            array[1] = b;
            array[2] = c;
            GameForm.spotAll_.AddElement(array);
        }

        public static void SetSpotEff(int a, int b, int c, int d) {
            var array = new int[4];
            array[0] = a;
            array[1] = b;
            array[2] = c;
            array[3] = d;
            GameForm.spotEffAll_.AddElement(array);
        }

        public static string GetSpotName(int kind) {
            return GameForm.spotNameAll_.ElementAt(kind);
        }

        /// <summary>
        /// Empties the spot queue from the back, playing an occur effect and a set effect on each
        /// chip. showTalk14_ is set to 40 only while ExEventFlag_[1] is false, and event 10001 is
        /// marked for every chip handled.
        /// </summary>
        public void OccurSpot() {
            for (var i = GameForm.spotOccurChipList_.Size() - 1; i >= 0; i--) {
                var chip = GameForm.spotOccurChipList_.ElementAt(i);
                this.apdat_.AddEffectOccurSpot(chip.GetQuaX() - 2, chip.GetQuaY() - 10, chip);
                this.apdat_.AddEffectSetChip(chip.GetQuaX(), chip.GetQuaY(), chip);
                GameForm.spotOccurChipList_.RemoveElementAt(i);
                if (!GameForm.ExEventFlag_[1]) {
                    GameForm.showTalk14_ = 40;
                }
                SetExEventFlagTrue(10001);
            }
        }

        /// <summary>
        /// Queues a chip so that OccurSpot plays its effects on the next call.
        /// </summary>
        public static void AddSpotOccurChip(data.Chip c) {
            GameForm.spotOccurChipList_.AddElement(c);
        }

        /// <summary>
        /// Shows a spot banner for 80 update ticks. The &lt;0&gt; placeholder in the localized text
        /// is replaced with the spot name.
        /// </summary>
        public static void SetSpotInfo(int kind) {
            GameForm.showSpotInfoTime_ = 80;
            var text = StringUtil.Replace(MyFormBase.LT("<co=0044FF><0>ｽﾎﾟｯﾄ</co>が誕生しました"), GetSpotName(kind));
            GameForm.showSpotInfoName_ = text;
        }

        /// <summary>
        /// Counts the banner timer down to zero and never below it.
        /// </summary>
        public static void UpdateSpotInfo() {
            if (GameForm.showSpotInfoTime_ > 0) {
                GameForm.showSpotInfoTime_--;
            }
        }

        /// <summary>
        /// Draws the banner background at y 50 and the text centred near x 120, using
        /// CHALLENGE_STOP_HOUR for all three colour channels.
        /// </summary>
        public static void DrawSpotInfo(Graphics g) {
            if (GameForm.showSpotInfoTime_ <= 0) {
                return;
            }
            var num = 20;
            AppData.GetInstance().resCom_.DrawSeb(g, 0f, 30 + num, 153);
            g.SetColor(GameForm.CHALLENGE_STOP_HOUR, GameForm.CHALLENGE_STOP_HOUR, GameForm.CHALLENGE_STOP_HOUR);
            g.DrawString2(GameForm.showSpotInfoName_, 120f, GameForm.DIG_DRAW_Y + num, 2);
        }

        public static int GetAllChipSpotParam(int paramKind) {
            var num = 0;
            return num;
        }

        /// <summary>
        /// Parses a zone row the same way as a spot row, with two integers for zoneAll_ and two for
        /// zoneEffAll_. These lists share indexes with zoneNameAll_.
        /// </summary>
        public static void LoadZone(string src) {
            var num = 0;
            var array = StringUtil.Split(src, "\t");
            var num2 = JInteger.ParseInt(array[num++]);
            var text = array[num++];
            var num3 = JInteger.ParseInt(array[num++]);
            var num4 = JInteger.ParseInt(array[num++]);
            SetTempZone(num3, num4);
            var num5 = JInteger.ParseInt(array[num++]);
            var num6 = JInteger.ParseInt(array[num++]);
            SetZoneEff(num5, num6);
            GameForm.zoneNameAll_.AddElement(text);
        }

        public static void SetTempZone(int a, int b) {
            var array = new int[2];
            array[0] = a;
            array[1] = b;
            GameForm.zoneAll_.AddElement(array);
        }

        public static void SetZoneEff(int a, int b) {
            var array = new int[2];
            array[0] = a;
            array[1] = b;
            GameForm.zoneEffAll_.AddElement(array);
        }

        public static string GetZoneName(int kind) {
            return GameForm.zoneNameAll_.ElementAt(kind);
        }

        /// <summary>
        /// Empties the zone queue from the back and plays an occur effect and a set effect at each
        /// block.
        /// </summary>
        public void OccurZone() {
            for (var i = GameForm.zoneOccurBlockList_.Size() - 1; i >= 0; i--) {
                var block = GameForm.zoneOccurBlockList_.ElementAt(i);
                this.apdat_.AddEffectOccurZone(block.GetQuaX() - 2, block.GetQuaY() - 10);
                this.apdat_.AddEffectSetBlock(block.GetQuaX(), block.GetQuaY());
                GameForm.zoneOccurBlockList_.RemoveElementAt(i);
            }
        }

        public static void AddZoneOccurBlock(data.Block b) {
            GameForm.zoneOccurBlockList_.AddElement(b);
        }

        /// <summary>
        /// Shows a zone banner for 80 ticks. Unlike SetSpotInfo, the text is built directly and not
        /// passed through LT.
        /// </summary>
        public static void SetZoneInfo(int kind) {
            GameForm.showZoneInfoTime_ = 80;
            GameForm.showZoneInfoName_ = "<co=0044FF>" + GetZoneName(kind) + "ｿﾞｰﾝ</co>が誕生しました";
        }

        public static void UpdateZoneInfo() {
            if (GameForm.showZoneInfoTime_ > 0) {
                GameForm.showZoneInfoTime_--;
            }
        }

        public static void DrawZoneInfo(Graphics g) {
            if (GameForm.showZoneInfoTime_ <= 0) {
                return;
            }
            var num = 20;
            AppData.GetInstance().resCom_.DrawSeb(g, 0f, 30 + num, 153);
            g.SetColor(GameForm.CHALLENGE_STOP_HOUR, GameForm.CHALLENGE_STOP_HOUR, GameForm.CHALLENGE_STOP_HOUR);
            g.DrawString2(GameForm.showZoneInfoName_, 120f, GameForm.DIG_DRAW_Y + num, 2);
        }

        public static int GetAllBlockZoneParam(int paramKind) {
            var num = 0;
            return num;
        }

        /// <summary>
        /// Parses a name row (integer, name, integer, integer) and stores it as one boxed object
        /// array in nameData_.
        /// </summary>
        public static void LoadNameData(string src) {
            var num = 0;
            var array = StringUtil.Split(src, "\t");
            var num2 = JInteger.ParseInt(array[num++]);
            var text = array[num++];
            var num3 = JInteger.ParseInt(array[num++]);
            var num4 = JInteger.ParseInt(array[num++]);
            var obj = new object[4];
            obj[0] = num2;
            obj[1] = text;
            obj[2] = num3;
            obj[3] = num4;
            GameForm.nameData_.AddElement(obj);
        }

        /// <summary>
        /// True when every entry is either -99, which is skipped, or a chip index the player holds
        /// at least one of. An empty array returns true.
        /// </summary>
        public static bool CheckConstEnable(int[] spotData) {
            for (var i = 0; i < spotData.Length; i++) {
                var num = spotData[i];
                if (num != -99 && GameForm.haveChipAll_[num] <= 0) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the spot entries marked as found.
        /// </summary>
        public static int GetEnableSpotZukanAmount() {
            var num = 0;
            for (var i = 0; i < GameForm.spotZukan_.Length; i++) {
                if (GameForm.spotZukan_[i]) {
                    num++;
                }
            }
            return num;
        }

        public static void SetSpotZukan(int id, bool val) {
            Log.Print("SetSpotZukan 発見ID : " + id);
            GameForm.spotZukan_[id] = val;
        }

        /// <summary>
        /// Rebuilds allExistSpot_ as the distinct spot ids across all chips' haveSpot_ lists, then
        /// tests kind against that set. The rebuilt list stays in allExistSpot_ after the call.
        /// </summary>
        public static bool GetSpotExist(int kind) {
            GameForm.allExistSpot_.RemoveAllElements();
            for (var i = 0; i < GameForm.allChips_.Size(); i++) {
                var chip = GameForm.allChips_.ElementAt(i);
                for (var j = 0; j < chip.haveSpot_.Size(); j++) {
                    var num = chip.haveSpot_.ElementAt(j);
                    var flag = true;
                    for (var k = 0; k < GameForm.allExistSpot_.Size(); k++) {
                        if (GameForm.allExistSpot_.ElementAt(k) == num) {
                            flag = false;
                            break;
                        }
                    }
                    if (!flag) {
                        continue;
                    }
                    GameForm.allExistSpot_.AddElement(num);
                }
            }
            for (var l = 0; l < GameForm.allExistSpot_.Size(); l++) {
                if (GameForm.allExistSpot_.ElementAt(l) == kind) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the bonus of the first zone on the tile's surface block whose effect kind
        /// matches kind, or 0. Example: haveZone_ [3] with zoneEffAll_[3] = {2,15} gives 15 for
        /// kind 2.
        /// </summary>
        public static int GetBlockBonus(int kind, int x, int y) {
            var result = 0;
            var posDepth = GetPosDepth(x, y);
            if (x < 0 || x >= 60 || y < 0 || y >= 60 || posDepth < 0 || posDepth >= 6) {
                return 0;
            }
            var block = GameForm.allBlock_[x][y][posDepth];
            if (block == null) {
                return 0;
            }
            for (var i = 0; i < block.haveZone_.Size(); i++) {
                var array = GameForm.zoneEffAll_.ElementAt(block.haveZone_.ElementAt(i));
                var num = array[0];
                if (num == kind) {
                    result = array[1];
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 100 for tiles off the grid or outside depths 0..5. Otherwise it returns the
        /// moveSpeed_ of the surface block.
        /// </summary>
        public static int GetBlockMoveSpeed(int x, int y) {
            var posDepth = GetPosDepth(x, y);
            if (x < 0 || x >= 60 || y < 0 || y >= 60 || posDepth < 0 || posDepth >= 6) {
                return 100;
            }
            var block = GameForm.allBlock_[x][y][posDepth];
            return block.moveSpeed_;
        }

        public void CulcBlockBonusStaySum() {
        }

        public void ResetBlockBonusStay() {
            GameForm.blockBonusStay_ = -1;
        }

        public static int GetBlockBonusStay() {
            var result = 0;
            return result;
        }
    }
}
