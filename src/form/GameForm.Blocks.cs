/*
 * Keeps a 60 by 60 by 6 grid of blocks in the static arrays allBlock_ and depthMap_, and provides
 * the operations that edit it, hit-test it from screen coordinates, and move the camera and cursor
 * over it. Block edits write into allBlock_; SetBlock with simple false then resets static ids,
 * rebuilds the derived maps and queues a Dijkstra map update. CulcDepthTopKindMap turns the intact
 * blocks into depthMap_, and the CheckAll*Pos methods push those depths onto tools, items, chips,
 * humans and animals. Cursor and camera methods keep the cursor point in apdat_.save_.ints[10] and
 * [11], resolve it through GetBlock to cursorBlock_, targetBlock_ or a chip, and clamp the camera
 * with SetCameraLimit. GetBlock returns the shared list blockList2, which holds its result only
 * until the next call. FirstInit2 resets the whole static game state for a new game.
 */
using System;
using game;
using data;
using Random = System.Random;



namespace form
{
    using UnityEngine;
    using System;
    using data;

    using bririlin.common.util;
    using bririlin.unity.form;

    public partial class GameForm : MyFormBase
    {
        /// <summary>
        /// Adds water one layer below the column's depth value, at z = depthMap_[x][y] - 1, through
        /// the forcing overload. Off-grid x or y is ignored here. A depth of 0 gives z -1, which
        /// the next overload rejects.
        /// </summary>
        public static void SetBlockWater(int x, int y, int waterAmount)
        {
            if (x < 0 || y < 0)
            {
                return;
            }
            if (x >= 60 || y >= 60)
            {
                return;
            }

            SetBlockWater(x, y, depthMap_[x][y] - 1 , waterAmount);
        }

        /// <summary>
        /// Forcing variant: setWaterForce is true, so a dry block is also turned into water.
        /// </summary>
        public static void SetBlockWater(int x, int y, int z , int waterAmount)
        {
            SetBlockWater(x, y, z , waterAmount, true);
        }

        /// <summary>
        /// Turns the block at (x, y, z) into kind 3 and adds waterAmount, creating the block first
        /// when the slot is empty. With setWaterForce false, a block whose waterAmount_ is 0 is
        /// left unchanged, so only existing water can grow. The sum is capped only from above.
        /// Example: waterAmount_ 80 plus 50 gives 130, which is stored as 100.
        /// </summary>
        public static void SetBlockWater(int x, int y, int z , int waterAmount, bool setWaterForce)
        {
            if (x < 0 || y < 0 || z < 0)
            {
                return;
            }
            if (x >= 60 || y >= 60 || z >= 6)
            {
                return;
            }

            if (allBlock_[x][y][z] == null)
            {
                allBlock_[x][y][z] = new data.Block();
            }

            if (allBlock_[x][y][z].waterAmount_ == 0 && !setWaterForce)
            {
                return;
            }

            allBlock_[x][y][z].kind_ = 3;
            allBlock_[x][y][z].waterAmount_ += waterAmount;
            if (allBlock_[x][y][z].waterAmount_ > 100)
            {
                allBlock_[x][y][z].waterAmount_ = 100;
            }
        }

        /// <summary>
        /// Places a block and runs the full update path with simple false, so ids and derived maps
        /// are rebuilt.
        /// </summary>
        public static void SetBlock(int kind, int x, int y)
        {
            SetBlock(kind, x, y, false);
        }

        public static void SetBlock(int kind, int x, int y, bool force)
        {
            SetBlock(kind, x, y, false, false);
        }

        /// <summary>
        /// Sets the kind of the block at z = depthMap_[x][y] - 1 in column (x, y). An absent block
        /// is first created with matching grid and array coordinates. Kind 3 may go at z 0; any
        /// other kind needs z of at least 1, so a depth value of 1 rejects everything but kind 3. A
        /// negative kind is ignored. With simple false, the static ids of layer z and the layers on
        /// either side are reset, all derived maps are rebuilt and (x, y) is queued for the
        /// Dijkstra map update. Simple true skips that work.
        /// </summary>
        public static void SetBlock(int kind, int x, int y, bool force, bool simple)
        {
            if (kind < 0)
            {
                return;
            }
            if (x < 0 || y < 0)
            {
                return;
            }
            if (x >= 60 || y >= 60)
            {
                return;
            }

            // The target layer is one below the column's depth value. A depth of 0 gives -1, which
            // both range checks below reject.
            int z = depthMap_[x][y] - 1;
            if (kind == 3)
            {
                if (z < 0 || z >= 6)
                {
                    return;
                }
            }
            else
            {
                if (z < 1 || z >= 6)
                {
                    return;
                }
            }

            if (allBlock_[x][y][z] == null)
            {
                allBlock_[x][y][z] = new data.Block();
                allBlock_[x][y][z].x_ = x;
                allBlock_[x][y][z].y_ = y;
                allBlock_[x][y][z].z_ = z;
                allBlock_[x][y][z].arrayX_ = x;
                allBlock_[x][y][z].arrayY_ = y;
                allBlock_[x][y][z].arrayZ_ = z;
            }

            allBlock_[x][y][z].kind_ = kind;

            // The template is looked up for nowSetBlock_'s own kind, not for kind. Its hutiKind_
            // is carried onto nowSetBlock_ before the Copy calls.
            data.Block targetBlockBase = main.AppData.GetTargetBlock(nowSetBlock_.kind_);
            nowSetBlock_.hutiKind_ = targetBlockBase.hutiKind_;

            // Both nowSetBlock_ and the template entry for its kind in main.AppData.blockData_ run
            // Copy against the map block. That template entry is shared by every block of the
            // kind, because GetBlock reads drop items from it.
            nowSetBlock_.Copy(allBlock_[x][y][z]);

            main.AppData.blockData_[nowSetBlock_.kind_].Copy(allBlock_[x][y][z]);

            // A water block is then filled. SetBlockWater recomputes the same z from depthMap_ and
            // adds 100, which the cap holds at exactly 100.
            if (kind == 3)
            {
                SetBlockWater(x, y, 100);
            }
            if (!simple)
            {
                // Resets static ids on the changed layer and the neighbouring layers. The z != 0
                // test keeps z - 1 from going negative.
                ResetStaticId(z);
                if (z != 0)
                {
                    ResetStaticId(z -1);
                }
                if (z != 6)
                {
                    ResetStaticId(z + 1);
                }
            }
            if (!simple)
            {
                // Rebuilds every derived map, then queues this column so that the Dijkstra map is
                // updated around it.
                MakeVariousMapAll();
                AddUpdateDijkstraMapList(x, y);
            }
            return;
        } 

        /// <summary>
        /// Default cut: 20 walk steps of 2 layers each, starting at column (10, 10).
        /// </summary>
        public static void MakeMapCut()
        {
            MakeMapCut(10, 10, 2, 20);
        }

        /// <summary>
        /// Random walk that flags columns for crashing. Each step cuts cutAmount layers at the
        /// current column through SetBlockCut, marks the column in the temp map, then moves to a
        /// neighbour that is not yet marked. The random value decides which neighbour is tried
        /// first and the fallback order. If all four neighbours are marked, the walker stays put
        /// and cuts the same column again on the next step, so cutArea 20 reaches at most 20
        /// distinct columns.
        /// </summary>
        public static void MakeMapCut(int startX, int startY, int cutAmount, int cutArea)
        {
            InitTempMakeMap();
            int nowX = startX;
            int nowY = startY;
            for (int i = 0; i < cutArea; i++)
            {
                SetBlockCut(nowX, nowY, cutAmount);
                SetTrueTempMakeMap(nowX, nowY);
                // Case 0 tries x - 1 first, case 1 y - 1, case 2 x + 1 and case 3 y + 1. Each case
                // then falls back through the other three directions in its own order.
                switch (main.AppData.random_.NextInt(4))
                {
                    case 0:
                        if (!GetTempMakeMap(nowX - 1, nowY))
                        {
                            nowX--;
                        }
                        else if (!GetTempMakeMap(nowX + 1, nowY))
                        {
                            nowX++;
                        }
                        else if (!GetTempMakeMap(nowX, nowY - 1))
                        {
                            nowY--;
                        }
                        else if (!GetTempMakeMap(nowX, nowY + 1))
                        {
                            nowY++;
                        }
                        break;
                    case 1:
                        if (!GetTempMakeMap(nowX, nowY - 1))
                        {
                            nowY--;
                        }
                        else if (!GetTempMakeMap(nowX, nowY + 1))
                        {
                            nowY++;
                        }
                        else if (!GetTempMakeMap(nowX - 1, nowY))
                        {
                            nowX--;
                        }
                        else if (!GetTempMakeMap(nowX + 1, nowY))
                        {
                            nowX++;
                        }
                        break;
                    case 2:
                        if (!GetTempMakeMap(nowX + 1, nowY))
                        {
                            nowX++;
                        }
                        else if (!GetTempMakeMap(nowX, nowY - 1))
                        {
                            nowY--;
                        }
                        else if (!GetTempMakeMap(nowX, nowY + 1))
                        {
                            nowY++;
                        }
                        else if (!GetTempMakeMap(nowX - 1, nowY))
                        {
                            nowX--;
                        }
                        break;
                    case 3:
                        if (!GetTempMakeMap(nowX, nowY + 1))
                        {
                            nowY++;
                        }
                        else if (!GetTempMakeMap(nowX - 1, nowY))
                        {
                            nowX--;
                        }
                        else if (!GetTempMakeMap(nowX + 1, nowY))
                        {
                            nowX++;
                        }
                        else if (!GetTempMakeMap(nowX, nowY - 1))
                        {
                            nowY--;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the cut at z equal to depthMap_[x][y] itself, one layer deeper than the z that
        /// SetBlock and SetBlockWater use.
        /// </summary>
        public static void SetBlockCut(int x, int y, int cut)
        {
            if (x < 0 || y < 0)
            {
                return;
            }
            if (x >= 60 || y >= 60)
            {
                return;
            }

            SetBlockCut(x, y, depthMap_[x][y], cut);
        }

        /// <summary>
        /// Sets crashNow_ on up to cut consecutive layers going up in index from z. Cut is capped
        /// at 5 and the loop stops at index 5. Example: z 3 with cut 10 becomes cut 5 and flags
        /// layers 3, 4 and 5. A cut of 0 or less flags nothing. The blocks stay in allBlock_;
        /// GetBlock skips flagged ones.
        /// </summary>
        public static void SetBlockCut(int x, int y, int z, int cut)
        {
            if (x < 0 || y < 0 || z < 0)
            {
                return;
            }
            if (x >= 60 || y >= 60 || z >= 6)
            {
                return;
            }
            if (cut >= 6) cut = 5;
            for (int i = 0; i < cut; ++i)
            {
                if (z + i < 6)
                    allBlock_[x][y][z + i].crashNow_ = true;
            }
        }

        /// <summary>
        /// Hit-tests the screen centre, which is the camera offset plus half the game width and
        /// height. Returns the block with the highest CulcDepth there, or null when that block's
        /// grid position is outside the restricted area. With no hit, the coordinates of a newly
        /// created, unplaced Block are checked instead.
        /// </summary>
        public data.Block GetCenterCameraBlock()
        {
            data.Block ret = new data.Block();
            int cursorPosTouchX = (int)camX_ + GetGameWidth() / 2;
            int cursorPosTouchY = (int)camY_ + GetGameHeight() / 2;

            // GetBlock rebuilds its shared list on every call, so the second call below returns
            // the same contents. Element 0 is the entry with the highest CulcDepth.
            java.util.Vector blockVec = (java.util.Vector)GetBlock(cursorPosTouchX, cursorPosTouchY);
            if (blockVec.Size() > 0)
            {
                ret = GetBlock(cursorPosTouchX, cursorPosTouchY).ElementAt(0);
            }

            if (CheckInnerRestrictArea((int)ret.x_, (int)ret.y_))
            {
                return ret;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Moves the camera unless cursor moves are off or a road end is being placed. While no
        /// road kind is selected, the saved cursor point follows the screen centre. In menu mode 1,
        /// the block under that point becomes the target, or a chip standing there becomes the
        /// touched and target chip, and the held chip or block is moved onto it. In menu mode 0
        /// every selection is cleared. The clamp runs last, so the stored cursor point uses the
        /// unclamped camera position.
        /// </summary>
        public void SetCameraPosition(int x, int y)
        {
            if (!enableCursorMove_)
            {
                return;
            }

            if (setRoadEndFlag_)
            {
                return;
            }

            camX_ = x;
            camY_ = y;
            if (nowSetRoadKind_ == -1)
            {
                // Skipped while a road kind is selected, so road placement keeps its cursor point
                // when the camera moves.
                apdat_.save_.ints[10] = (int)camX_ + GetGameWidth() / 2;
                apdat_.save_.ints[11] = (int)camY_ + GetGameHeight() / 2;
            }



            if (menuMode_ == 1)
            {
                java.util.Vector blockVec = (java.util.Vector)GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
                if (blockVec.Size() > 0)
                {
                    // On a miss, cursorBlock_ keeps its previous value, and that older block is
                    // used below.
                    cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
                }



                if (cursorBlock_ != null && CheckInnerRestrictArea((int)cursorBlock_.x_, (int)cursorBlock_.y_))
                {
                    targetBlock_ = cursorBlock_;
                    if (menuMode_ != 0)
                    {

                        data.Chip chipPos = GetPosChip(targetBlock_.arrayX_, targetBlock_.arrayY_);
                        if (chipPos != null)
                        {
                            touchChip_ = chipPos;
                            targetChip_ = chipPos;
                            reservBreakBlock_ = targetBlock_;
                            dontBreakTargetChip_ = true;
                        }
                        else
                        {
                            touchChip_ = null;
                            targetChip_ = null;
                        }
                    }

                    // A held chip is only repositioned. A held block is repositioned and passed
                    // through SetPlaceBlock. With nothing held, SetPlaceBlock still runs on the
                    // cursor block.
                    if (nowSetChip_ != null)
                    {
                        nowSetChip_.x_ = cursorBlock_.x_;
                        nowSetChip_.y_ = cursorBlock_.y_;
                        nowSetChip_.z_ = cursorBlock_.z_;
                    }
                    else if (nowSetBlock_ != null)
                    {
                        nowSetBlock_.x_ = cursorBlock_.x_;
                        nowSetBlock_.y_ = cursorBlock_.y_;
                        nowSetBlock_.z_ = cursorBlock_.z_;
                        SetPlaceBlock(cursorBlock_);
                    }
                    else
                    {
                        SetPlaceBlock(cursorBlock_);
                    }


                }
                else
                {
                    touchChip_ = null;
                    targetChip_ = null;
                    targetBlock_ = null;
                    cantSelectCursor_ = false;
                }

            }

            // Menu modes other than 0 and 1 leave the selection as it is.
            if (menuMode_ == 0)
            {
                touchChip_ = null;
                targetChip_ = null;
                targetBlock_ = null;
                cantSelectCursor_ = false;
            }

            SetCameraLimit();
        }

        /// <summary>
        /// Clamps camX_ and camY_ into a box built from RESTRICT_AREA_X, RESTRICT_AREA_Y and the
        /// game size. Time control 1 widens every side by 200. Example: with RESTRICT_AREA_Y 10,
        /// the left limit is 28 * 10 - 100 = 180, or -20 under time control 1. When limits cross,
        /// the later check wins, so right beats left and down beats up. The whole clamp is skipped
        /// while changeDebugChipMapVal_ is 0 or more under Config.DEBUG.
        /// </summary>
        public void SetCameraLimit()
        {

            if (changeDebugChipMapVal_ >= 0 && bririlin.common.cfg.Config.DEBUG)
            {
                return;
            }

            int axax = 28 * RESTRICT_AREA_Y - 100;
            int axay = 28 * (60 + RESTRICT_AREA_X) - GetGameWidth() + 100;
            int asx = RESTRICT_AREA_X;
            int asy = 60 - RESTRICT_AREA_Y;
            int aex = asx + asy;
            int aeyx = -(aex * SAVE_DATA_EX_SUMMON_ANIMAL_SELECT) + 840 - 150;
            int aeyy = 840 - GetGameHeight() + 100;
            int a = 0;
            if (timeControl_ == 1)
            {
                a = 200;
            }
            int camLimitLeft = axax - a;
            int camLimitRight = axay + a;
            int camLimitUp = aeyx - a;
            int camLimitDown = aeyy + a;

            if (camX_ < camLimitLeft)
            {
                camX_ = camLimitLeft;
            }
            if (camX_ > camLimitRight)
            {
                camX_ = camLimitRight;
            }
            if (camY_ < camLimitUp)
            {
                camY_ = camLimitUp;
            }
            if (camY_ > camLimitDown)
            {
                camY_ = camLimitDown;
            }
        }

        /// <summary>
        /// Shifts the stored cursor point by (addx, addy), and the dummy cursor too unless
        /// dummyCursorX_ is int.MaxValue, then re-resolves the block under the point. Inside the
        /// restricted area, the steps run in this order: road-end tracking, chip selection in
        /// non-zero menu modes, and finally moving the held item and calling SetPlaceBlock. Outside
        /// it, all selection is cleared.
        /// </summary>
        public void AddCursorPos(int addx, int addy)
        {
            if (!enableCursorMove_)
            {
                return;
            }

            apdat_.save_.ints[10] += addx;
            apdat_.save_.ints[11] += addy;

            if (dummyCursorX_ != int.MaxValue)
            {
                dummyCursorX_ += addx;
                dummyCursorY_ += addy;
            }

            int posX = apdat_.save_.ints[10];
            int posY = apdat_.save_.ints[11];

            java.util.Vector blockVec = (java.util.Vector)GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
            if (blockVec.Size() > 0)
            {
                // As in SetCameraPosition, a miss leaves cursorBlock_ holding the last block
                // found.
                cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
            }



            if (cursorBlock_ != null && CheckInnerRestrictArea((int)cursorBlock_.x_, (int)cursorBlock_.y_))
            {
                targetBlock_ = cursorBlock_;




                // While a road end is being placed, the hovered cell becomes the road end.
                // touchRoadPoint_ is reset only when that end moves to a different cell, which is
                // compared through oldTouchX_ and oldTouchY_.
                if (setRoadEndFlag_ && !inTouchRoad_)
                {
                    setRoadEndX_ = targetBlock_.arrayX_;
                    setRoadEndY_ = targetBlock_.arrayY_;

                    if (oldTouchX_ != setRoadEndX_ || oldTouchY_ != setRoadEndY_)
                    {
                        touchRoadPoint_ = false;
                    }

                    oldTouchX_ = setRoadEndX_;
                    oldTouchY_ = setRoadEndY_;

                    if (!inTouchRoad_)
                    {
                        dontSetRoad_ = true;
                        
                    }
                }

                if (menuMode_ != 0)
                {
                    data.Chip chipPos = GetPosChip(targetBlock_.arrayX_, targetBlock_.arrayY_);
                    // While an area is being set, chips are ignored, so the cursor selects ground
                    // blocks.
                    if (nowSetArea_ >= 0)
                    {
                        chipPos = null;
                    }

                    if (chipPos != null)
                    {
                        {
                            // A chip takes over the selection. Both block targets are cleared, and
                            // the chip's product id is kept for later lookups.
                            touchChip_ = chipPos;
                            targetChip_ = chipPos;
                            targetBlock_ = null;
                            targetBlockTemp_ = null;
                            reservBreakBlock_ = targetBlock_;
                            touchChipProductId_2_ = chipPos.productId_;


                        }
                    }
                    else
                    {
                        touchChip_ = null;
                        targetChip_ = null;

                    }
                }

                // When a chip was hit above, targetBlock_ is null. The first two branches then
                // fall through, and SetPlaceBlock receives cursorBlock_ instead.
                if (nowSetChip_ != null && targetBlock_ != null)
                {
                    nowSetChip_.x_ = targetBlock_.x_;
                    nowSetChip_.y_ = targetBlock_.y_;
                    nowSetChip_.z_ = targetBlock_.z_;
                }
                else if (nowSetBlock_ != null && targetBlock_ != null)
                {
                    nowSetBlock_.x_ = targetBlock_.x_;
                    nowSetBlock_.y_ = targetBlock_.y_;
                    nowSetBlock_.z_ = targetBlock_.z_;
                    SetPlaceBlock(targetBlock_);
                }
                else if (touchChip_ != null)
                {
                    SetPlaceBlock(cursorBlock_);
                }
                else
                {
                    SetPlaceBlock(targetBlock_);
                }

            }
            else
            {
                touchChip_ = null;
                targetChip_ = null;
                targetBlock_ = null;
                cantSelectCursor_ = false;
            }
        }

        /// <summary>
        /// Sets the cursor point directly. While an area is being set, the point is stored even
        /// when cursor moves are off, and nothing else happens. Otherwise, in menu mode 0, the
        /// block under the point becomes the target unless a chip stands there. In that case the
        /// chip is selected and targetBlock_ is cleared. When either a block or a chip is found,
        /// showInfoPopup_ is set to 99999999.
        /// </summary>
        public void SetCursorPos(int x, int y)
        {

            if (nowSetArea_ != -1)
            {
                apdat_.save_.ints[10] = x;
                apdat_.save_.ints[11] = y;
            }
            else
            {

                if (!enableCursorMove_)
                {
                    return;
                }


                apdat_.save_.ints[10] = x;
                apdat_.save_.ints[11] = y;

                if (menuMode_ == 0)
                {
                    java.util.Vector blockVec = (java.util.Vector)GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
                    if (blockVec.Size() > 0)
                    {
                        cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
                    }

                    targetBlock_ = cursorBlock_;

                    // targetBlock_ can still be null here when no block has ever been hit, because
                    // cursorBlock_ is left unchanged on a miss.
                    data.Chip chipPos = targetBlock_ != null ? GetPosChip(targetBlock_.arrayX_, targetBlock_.arrayY_) : null;
                    if (chipPos != null)
                    {

                        touchChip_ = chipPos;
                        targetChip_ = chipPos;
                        targetBlock_ = null;
                        targetBlockTemp_ = null;
                        touchChipProductId_2_ = chipPos.productId_;
                    }
                    else
                    {
                        touchChip_ = null;
                        targetChip_ = null;

                    }


                    if (targetBlock_ != null || touchChip_!= null)
                    {
                        showInfoPopup_ = 99999999;
                    }
                }
            }

        }

        /// <summary>
        /// Stores the cursor point without resolving blocks or chips. Refuses while a road kind is
        /// selected, a rectangle touch is active, an area is being set or cursor moves are off.
        /// </summary>
        public void SetCursorPosOnly(int x, int y)
        {
            if (nowSetRoadKind_ != -1)
            {
                return;
            }
            if (nowTouchRect_)
            {
                return;
            }
            if (nowSetArea_ != -1)
            {
                return;
            }
            if (!enableCursorMove_)
            {
                return;
            }

            apdat_.save_.ints[10] = x;
            apdat_.save_.ints[11] = y;
        }

        /// <summary>
        /// AddCursorPos moves this dummy position along with the real cursor unless dummyCursorX_
        /// is int.MaxValue.
        /// </summary>
        public void SetDammyCursorPosOnly(int x, int y)
        {
            dummyCursorX_ = x;
            dummyCursorY_ = y;
        }

        /// <summary>
        /// Recomputes depthMap_ for all 3600 columns as 6 minus the number of present blocks whose
        /// CheckCrash() is false. Only the count matters, not where the blocks sit in the stack.
        /// Example: 4 intact blocks and 1 crashing block give depth 2, and an empty column gives 6.
        /// SetBlock, SetBlockWater, SetBlockCut and GetBlock all read this map, so they use the old
        /// layer until it is recomputed.
        /// </summary>
        public static void CulcDepthTopKindMap()
        {


            for (int j = 0; j < 60; j++)
            {
                for (int i = 0; i < 60; i++)
                {
                    int haveBlockAmount = 0;
                    for (int k = 0; k < 6; k++)
                    {
                        if (allBlock_[i][j][k] != null && !allBlock_[i][j][k].CheckCrash())
                        {
                            haveBlockAmount++;
                        }


                    }

                    depthMap_[i][j] = 6 - haveBlockAmount;
                }
            }
        }

        /// <summary>
        /// Bounds-checked depth lookup. Off-grid positions return int.MaxValue instead of throwing,
        /// and the CheckAll*Pos methods pass that value straight to SetLimitDepth.
        /// </summary>
        public static int GetPosDepth(int x, int y)
        {
            if (x < 0 || x >= 60)
            {
                return int.MaxValue;
            }
            if (y < 0 || y >= 60)
            {
                return int.MaxValue;
            }
            return depthMap_[x][y];
        }

        /// <summary>
        /// Like GetPosDepth, except that a present block of kind 3 at any layer of the column makes
        /// the result 5. Example: a column with water at z 2 and depth value 3 returns 5.
        /// </summary>
        public static int GetPosDepthWater(int x, int y)
        {
            if (x < 0 || x >= 60)
            {
                return int.MaxValue;
            }
            if (y < 0 || y >= 60)
            {
                return int.MaxValue;
            }

            for (int i = 0; i < 6; i++)
            {
                if (allBlock_[x][y][i] == null)
                {
                    continue;
                }

                if (allBlock_[x][y][i].kind_ == 3)
                {
                    return 5;
                }
            }

            return depthMap_[x][y];
        }

        /// <summary>
        /// Each tool's limit depth comes from the depth map at its truncated position, with -1 as
        /// the second SetLimitDepth argument.
        /// </summary>
        public void CheckAllDtoolPos()
        {
            for (int i = 0; i < dangeonTools_.Size(); i++)
            {
                data.DangeonTool dt = dangeonTools_.ElementAt(i);
                dt.SetLimitDepth(GetPosDepth((int)dt.x_, (int)dt.y_), -1);
            }
        }
        public void CheckAllItemPos()
        {
            for (int i = 0; i < dangeonItems_.Size(); i++)
            {
                Item di = dangeonItems_.ElementAt(i);
                di.SetLimitDepth(GetPosDepth((int)di.x_, (int)di.y_));
            }
        }
        public void CheckAllChipPos()
        {
            for (int i = 0; i < allChips_.Size(); i++)
            {
                Chip dc = allChips_.ElementAt(i);
                dc.SetLimitDepth(GetPosDepth((int)dc.x_, (int)dc.y_));
            }
        }
        /// <summary>
        /// A human using a chip gets the depth at its position plus the chip's end-of-use move, not
        /// at its current position.
        /// </summary>
        public void CheckAllHumanPos()
        {
            for (int i = 0; i < allHumans_.Size(); i++)
            {
                Human dc = allHumans_.ElementAt(i);
                int tx = (int)dc.x_;
                int ty = (int)dc.y_;
                if (dc.NowUseChip())
                {
                    tx += dc.GetTargetChipUseEndMoveX();
                    ty += dc.GetTargetChipUseEndMoveY();
                }
                int depth = GetPosDepth(tx, ty);
                dc.SetLimitDepth(depth);
            }
        }
        /// <summary>
        /// Fish take the water-aware depth from GetPosDepthWater. Other animals take the plain
        /// column depth.
        /// </summary>
        public void CheckAllAnimalPos()
        {
            for (int i = 0; i < allAnimal_.Size(); i++)
            {
                data.Animal dc = allAnimal_.ElementAt(i);
                int depth = GetPosDepth((int)dc.x_, (int)dc.y_);
                if (dc.IsFish())
                {
                    depth = GetPosDepthWater((int)dc.x_, (int)dc.y_);
                }
                dc.SetLimitDepth(depth);
            }
        }
        public int RoundUp(double n)
        {
            double nip = n - (n / 10) * 10;
            int ret = (int)(n + nip);
            return ret;
        }

        /// <summary>
        /// Iterates from the end so that RemoveElementAt does not shift entries that are not yet
        /// visited. Removing a cloud or egg tool also decrements allCloud_ or allEgg_, and a tool
        /// that is both decrements both.
        /// </summary>
        public void CheckAllDToolDelete()
        {
            for (int i = dangeonTools_.Size() - 1; i >= 0; i--)
            {
                if (dangeonTools_.ElementAt(i).DeleteFlag())
                {
                    if (dangeonTools_.ElementAt(i).IsCloud())
                    {
                        allCloud_--;
                    }
                    if (dangeonTools_.ElementAt(i).IsEgg())
                    {
                        allEgg_--;
                    }
                    dangeonTools_.RemoveElementAt(i);
                }
            }
        }
        /// <summary>
        /// Removes flagged animals from the end of the list. Kind 7 also lowers
        /// karugamoParentAmount_. Only the first areaAnimalAmount_ entry whose [0] equals the
        /// animal's area product id is used. Its count [1] drops by one, together with
        /// animalAmountSum_ and allAnimalAmountList_[kind]. When no entry matches, those three
        /// counters stay as they are.
        /// </summary>
        public void CheckAllAnimalDelete()
        {
            for (int i = allAnimal_.Size() - 1; i >= 0; i--)
            {

                if (allAnimal_.ElementAt(i).DeleteFlag())
                {
                    int kind = allAnimal_.ElementAt(i).kind_;

                    if (kind == 7)
                    {
                        karugamoParentAmount_--;
                    }

                    int productId = allAnimal_.ElementAt(i).GetAreaProductId();

                    for (int j = 0; j < areaAnimalAmount_.Size(); j++)
                    {
                        int[] aa = areaAnimalAmount_.ElementAt(j);
                        if (productId == aa[0])
                        {
                            aa[1]--;
                            animalAmountSum_--;
                            allAnimalAmountList_[kind]--;
                            break;
                        }
                    }

                    allAnimal_.RemoveElementAt(i);

                }
            }
        }
        public void CheckAllItemDelete()
        {
            for (int i = dangeonItems_.Size() - 1; i >= 0; i--)
            {
                if (dangeonItems_.ElementAt(i).DeleteFlag())
                {
                    dangeonItems_.RemoveElementAt(i);
                }
            }
        }
        public void CheckAllTresureDelete()
        {
        }

        /// <summary>
        /// Removes humans whose deleteFlag_ is set, working from the end so the remaining indexes
        /// stay valid.
        /// </summary>
        public void DeleteHumanCheck()
        {

            for (int i = allHumans_.Size() - 1; i >= 0; i--)
            {
                Human house = allHumans_.ElementAt(i);

                if (house.deleteFlag_)
                {
                    allHumans_.RemoveElementAt(i);
                }
            }
        }
        /// <summary>
        /// Summons with no fixed position: x and y are -1 and band is false.
        /// </summary>
        public void SummonChara(int kind, bool comePark)
        {
            SummonChara(kind, -1, -1, comePark, false);
        }

        public void SummonChara(int kind, int x, int y, bool comePark, bool band)
        {

            SummonChara(kind, x, y, comePark, band, -1, -1);
        }

        /// <summary>
        /// Builds a Human for the character kind, places it, appends it to allHumans_ and then sets
        /// the wait before the next summon. The kind range check comes after the Human is built, so
        /// an out-of-range kind returns with nothing added. Outside the park, the given x and y are
        /// kept with z 0. In the park, the spawn is x 8 + Random(4), y 59, or x 9 for a band
        /// member, unless forceX_ or forceY_ override it.
        /// </summary>
        public void SummonChara(int kind, int x, int y, bool comePark, bool band, int endX, int endY)
        {
            Human human_ = new Human();

            bool inPark = comePark;

            human_.exist_ = true;

            Character cha = apdat_.GetCharaData(kind);

            human_.SetCharacter(cha);
            human_.jobId_ = GetHumanBaseData(human_.id_).jobId_;

            human_.interest_ = human_.GetStaminaMax();
            human_.x_ = x;
            human_.y_ = y;
            human_.z_ = 0;
            human_.band_ = band;
            human_.entered_ = false;
            human_.challengeActioned_ = false;
            if (kind >= nowHumanExist_.Length)
            {
                return;
            }
            if (kind <= -1)
            {
                return;
            }
            nowHumanExist_[kind] = true;
            int RandomX = 8 + main.AppData.Random(4);
            int RandomY = 59;
            if (band)
            {
                RandomX = 9;
                human_.DecideName();
            }
            if (inPark)
            {
                // With a forced position, the human gets exist_ false when
                // ThinkNextActionDebugUseChip finds no chip, but it is still added to allHumans_
                // below.
                if (forceX_ == -1 && forceY_ == -1)
                {
                    human_.x_ = RandomX;
                    human_.y_ = RandomY;
                    human_.z_ = GetPosDepth((int)human_.x_, (int)human_.y_);
                    human_.direction_ = 0;
                    human_.thinkCount_ = 0;
                    human_.ThinkNextAction();
                    human_.MakePermitMap();
                }
                else
                {
                    if (forceX_ != -1)
                    {
                        human_.x_ = forceX_;
                    }
                    if (forceY_ != -1)
                    {
                        human_.y_ = forceY_;
                    }
                    human_.z_ = GetPosDepth((int)human_.x_, (int)human_.y_);
                    human_.direction_ = 0;
                    
                    human_.ThinkNextActionDebugUseChip();
                    if (human_.targetChip_ == null)
                    {
                        human_.exist_ = false;
                    }
                    else
                    {
                        human_.MakePermitMap();
                    }
                }

            }


            // Band members are lifted to layer 4, and their limit depth is set to match.
            if (human_.band_)
            {
                human_.z_ = 4;
                human_.limitDepth_ = 4;
            }

            // Any script step whose first value is 4 cancels the summon. The existence flag is
            // cleared and the human is not added, so no fever, event flag or wait change happens
            // either.
            for (int i = 0; i < human_.scriptLength_; i++)
            {
                int[] sc = human_.script_[i];
                if (sc[0] == 4)
                {
                    nowHumanExist_[kind] = false;
                    return;
                }
            }
            if (!ExEventFlag_[24])
            {
                SetExEventFlagTrue(10024);
            }

            AddFever(5);

            allHumans_.AddElement(human_);

            // The next summon wait shrinks with the square root of the passer maximum for the
            // current hour. Example: time 36000 gives hour 10, and a max of 400 gives r 20, so the
            // wait is 60 minus Random(5). Any r above 30 jumps to 65, giving 15 minus Random(5).
            int time = apdat_.GetTime();
            int hour = time / 3600;

            int max = GetPasserMax(hour);
            int r = (int)(Math.Sqrt((double)max));



            if (r > 30)
            {
                r = 65;
            }
            summonCustomerWait_ = 80 - r - main.AppData.Random(5);
        }

        /// <summary>
        /// Clears the 60 by 60 rectangle-selection flags.
        /// </summary>
        public static void InitTargetRectBlock()
        {
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 60; j++)
                {
                    targetBlockRectTemp_[i][j] = false;
                }
            }
        }




        public void FirstInit()
        {
            SetSoftLabel(0, 0);
        }

        /// <summary>
        /// Resets the static game state for a fresh game. Character data is created first.
        /// saveDataEx_ is filled with -1 before its specific slots are set near the end. List-based
        /// state is emptied before the two starting animals and the initial chips are added. The
        /// setFirst_ marking runs after SetChipFirstHave, the lock, wood and treasure setup and
        /// FirstInitNewGame, so it covers every chip in allChips_ at that point.
        /// </summary>
        public static void FirstInit2()
        {





            TitleForm.CreateAllCharaData();

            for (int i = 0; i < saveDataEx_.Length; i++)
            {
                saveDataEx_[i] = -1;
            }




            // These arrays are sized by the block and chip kind counts and replace any earlier
            // arrays.
            haveBlockAll_ = new int[data.Block.KIND_ALL];
            haveChipAll_ = new int[data.Chip.KIND_CHIP_ALL];
            blockLvAll_ = new int[data.Block.KIND_ALL];
            blockExpAll_ = new int[data.Block.KIND_ALL];
            blueprintFlag_ = new bool[data.Chip.KIND_CHIP_ALL];
            for (int i = 0; i < blueprintFlag_.Length; i++)
            {
                blueprintFlag_[i] = false;
            }
            // Nine chip kinds, 110 to 118, start with their blueprint unlocked.
            blueprintFlag_[110] = true;
            blueprintFlag_[111] = true;
            blueprintFlag_[112] = true;
            blueprintFlag_[113] = true;
            blueprintFlag_[114] = true;
            blueprintFlag_[115] = true;
            blueprintFlag_[116] = true;
            blueprintFlag_[117] = true;
            blueprintFlag_[118] = true;

            InitMenuEnableFlag();
            bbsData_.RemoveAllElements();
            allConcourLv_ = new int[CONTEST_NEW_ALL];
            nowChallenge_ = new Assets.Scripts.data.Challenge();

            InitReformString();


            InitDikstraReservMap();



            InitAllZukan();



            FirstInitDiscoverJob();
            InitSetFirstSummonableAnimal();
            
            InitEnableParts();
            InitHaveRoad();
            InitGatherMap();
            InitOpenMap();
            InitArea();
            areaAmountSum_ = 0;
            targetBlock_ = null;
            cursorBlock_ = null;
            InitReserveBlock();
            InitRoadMap();
            InitAreaPop();
            InitAreaProductIdMap();
            InitAllAreaParam();
            InitHaveBlock();
            InitHaveChip();
            InitBlockLvAll();
            animalOkMass_.RemoveAllElements();
            allChips_.RemoveAllElements();
            allHumans_.RemoveAllElements();
            touchHuman_ = null;
            cursorBlock_ = null;
            allAnimal_.RemoveAllElements();
            // Reallocating gives all-false or all-zero arrays of the same length.
            nowHumanExist_ = new bool[nowHumanExist_.Length];
            areaAmountSum_ = 0;
            auraShowUp_ = false;
            exeAura_ = 0;
            allAreaAmountList_ = new int[allAreaAmountList_.Length];

            haveAreaAll_[0] = 0;
            haveAreaAll_[1] = 1;



            main.AppData.InitEnableEventList();

  
            SetChipFirstHave();
  

  
            // The two starting animals take their z from depthMap_ as it stands at this moment.
            allAnimal_.AddElement(new data.Animal(9,      SAVE_DATA_EX_GAMESPEED,      MAP_DEPTH_WATER_END,        depthMap_[7][CANT_PASS_WATER_AMOUNT], null));
  
            allAnimal_.AddElement(new data.Animal(10,           SAVE_DATA_EX_16,      46,     depthMap_[11][55], null));
  
            FirstInitAllChallenge();
            for (int i = 0; i < allHumansBaseData_.Size(); i++)
            {
                Human human = allHumansBaseData_.ElementAt(i);
                if (human.firstFlag_)
                {
                    SetNewComerFlag(human.id_);
                }
            }
  
            InitKeepOut();
            for (int i = 0; i < spotZukan_.Length; i++)
            {
                spotZukan_[i] = false;
            }
  
            FirstSetLockChip();
            FirstSetLockArea();
            // Each area gets one unit through AddHaveArea, after the area locks are set.
            for (int i = 0; i < Assets.Scripts.data.Area.AREA_ALL; i++)
            {
                AddHaveArea(i, 1);
            }
            for (int i = 0; i < ExEventFlag_.Length; i++)
            {
                ExEventFlag_[i] = false;
            }
  
            InitWoodMapAll();
            FirstSetWoodMap();
  
            CulcAllSightSum();
            entranceFee_ = 100;
  
            {
                MakeTresureMap();

            }
  
            for (int i = 0; i < CONTEST_NEW_ALL; i++)
            {
                contestNew_[i] = false;
                challengeNew_[i] = false;
            }
            for (int i = 0; i < areaNew_.Length; i++)
            {
                areaNew_[i] = 0;
            }
            areaNew_[0] = 2;
            areaNew_[1] = 2;
            areaNew_[2] = 1;
            InitExistChipList();
            InitAllBand();
            for (int i = 0; i < chipNewFlag_.Length; i++)
            {
                chipNewFlag_[i] = false;
                chipUnlockCount_[i] = 0;
            }

            // new game
            FirstInitNewGame();
            SetAllSettablePos(true);
            for (int i = 0; i < buildCategoryNew_.Length; i++)
            {
                buildCategoryNew_[i] = 0;
            }
            // Slots 0 to 9 of both saveDataEx_ and allAwardResult_ start at FEVER_TIME_MAX.
            saveDataEx_[0] = FEVER_TIME_MAX;
            saveDataEx_[1] = FEVER_TIME_MAX;
            saveDataEx_[2] = FEVER_TIME_MAX;
            saveDataEx_[3] = FEVER_TIME_MAX;
            saveDataEx_[4] = FEVER_TIME_MAX;
            saveDataEx_[5] = FEVER_TIME_MAX;
            saveDataEx_[6] = FEVER_TIME_MAX;
            saveDataEx_[7] = FEVER_TIME_MAX;
            saveDataEx_[8] = FEVER_TIME_MAX;
            saveDataEx_[9] = FEVER_TIME_MAX;
            allAwardResult_[0] = FEVER_TIME_MAX;
            allAwardResult_[1] = FEVER_TIME_MAX;
            allAwardResult_[2] = FEVER_TIME_MAX;
            allAwardResult_[3] = FEVER_TIME_MAX;
            allAwardResult_[4] = FEVER_TIME_MAX;
            allAwardResult_[5] = FEVER_TIME_MAX;
            allAwardResult_[6] = FEVER_TIME_MAX;
            allAwardResult_[7] = FEVER_TIME_MAX;
            allAwardResult_[8] = FEVER_TIME_MAX;
            allAwardResult_[9] = FEVER_TIME_MAX;
            saveDataEx_[11] = 0;
            saveDataEx_[12] = 1;
            saveDataEx_[SAVE_DATA_EX_GAMESPEED] = 1;
            // Marks every chip placed so far as part of the starting layout.
            for (int i = 0; i < allChips_.Size(); i++)
            {
                allChips_.ElementAt(i).setFirst_ = true;
            }
            for (int i = 0; i < enableDigTool_.Length; i++)
            {
                enableDigTool_[i] = false;
            }
            enableDigTool_[0] = true;
            nowSelectDigTool_ = 0;
            for (int i = 0; i < endEvent_.Length; i++)
            {
                endEvent_[i] = false;
            }

            contestNew_[0] = true;

            select_ = -1;
        }

        public static void FirstInitNewGame()
        {


            FirstOpenMapSet();



        }
        #region GetBlock

        /// <summary>
        /// Blocks under screen point (x, y), with no expanded hit area around the target block.
        /// </summary>
        internal java.util.Vector<data.Block> GetBlock(int x, int y)
        {
            return GetBlock(x, y, 0, 0, 0);
        }

        /// <summary>
        /// Hit-tests screen point (x, y) against the surface block of every column and returns the
        /// matches ordered by CulcDepth, highest first. A block counts only when its layer equals
        /// the column's depthMap_ value and crashNow_ is false. The returned list blockList2 is a
        /// field that every call clears, so callers must be done with it before calling again.
        /// </summary>
        internal java.util.Vector<data.Block> GetBlock(int x, int y, int px, int py, int expand)
        {

            x += SAVE_DATA_EX_GAMESPEED;


            blockList.RemoveAllElements();

            blockList2.RemoveAllElements();

            {
                for (int z = 0; z < 6; z++)
                {
                    for (int i = 59; i >= 0; i--)
                    {

                        for (int j = 59; j >= 0; j--)
                        {


                            data.Block r = allBlock_[i][j][z];
                            if (r == null)
                            {
                                continue;
                            }
                            if (r.crashNow_)
                            {
                                continue;
                            }

                            int d = depthMap_[i][j];
                            if (z != d)
                            {
                                continue;
                            }





                            bool exec = false;

                            if (targetBlock_ != null && (int)targetBlock_.x_ == i && (int)targetBlock_.y_ == j)
                            {
                                exec = true;
                            }

                            // First pass: every surface block, except the current target block
                            // when expand is non-zero. A block on layer z is tested at add = (6 -
                            // z) * 5 screen rows, from y - 36 to y - 37 + add, so lower layers get
                            // a taller hit strip. A block is added once for each matching row, so
                            // it can appear several times.
                            if (!exec || expand == 0)
                            {
                                int add = (6 - z) * 5;
                                for (int hx = 0; hx < add; hx++)
                                {

                                    int tempx = x;
                                    int tempy = y - z * 5 - 6 + hx - (add);

                                    // Converts screen space to the 56 by 28 diamond grid: arrayY =
                                    // x/56 + y/28 and arrayX = x/56 - y/28, truncated toward zero.
                                    // Example: point (112, 28) gives arrayY 3 and arrayX 1.
                                    int tempArrayY = (int)(tempx / 56d + tempy / 28d);
                                    int tempArrayX = (int)(tempx / 56d - tempy / 28d);

                                    if (r.arrayX_ == tempArrayX && r.arrayY_ == tempArrayY)
                                    {

                                        // Each hit refreshes the block's drop items from its
                                        // kind's template in blockData_.
                                        r.dropItem_1_ = main.AppData.blockData_[r.kind_].dropItem_1_;
                                        r.dropItem_2_ = main.AppData.blockData_[r.kind_].dropItem_2_;
                                        r.dropItem_3_ = main.AppData.blockData_[r.kind_].dropItem_3_;

                                        blockList.AddElement(r);

                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The second pass only acts on the current target block, and only when expand is
            // non-zero. For each row, shifted by 5 in y from the first pass, it tests nine points:
            // the point itself and eight around it, at expand*2 horizontally, expand vertically,
            // and expand with expand/2 diagonally. On the first hit the first-pass list is
            // cleared, so the target block alone, possibly repeated, is returned.
            for (int z = 0; z < 6; z++)
            {
                for (int i = 59; i >= 0; i--)
                {

                    for (int j = 59; j >= 0; j--)
                    {


                        data.Block r = allBlock_[i][j][z];
                        if (r == null)
                        {
                            continue;
                        }
                        if (r.crashNow_)
                        {
                            continue;
                        }

                        int d = depthMap_[i][j];
                        if (z != d)
                        {
                            continue;
                        }





                        bool exec = false;

                        if (targetBlock_ != null && (int)targetBlock_.x_ == i && (int)targetBlock_.y_ == j)
                        {
                            exec = true;
                        }

                        if (!exec)
                        {
                            continue;
                        }

                        if (expand != 0)
                        {
                            bool decide2 = true;

                            int add = (6 - z) * 5;
                            for (int hx = 0; hx < add; hx++)
                            {

                                for (int moveE = 0; moveE < 9; moveE++)
                                {


                                    int tempx = x;
                                    int tempy = y - z * 5 - 6 + hx - (add);
                                    tempy += 5;

                                    // Example with expand 4: case 1 tests x + 8, case 2 tests x +
                                    // 4 and y + 2, and case 3 tests y + 4.
                                    switch (moveE)
                                    {
                                        case 0:
                                            break;
                                        case 1:
                                            tempx += expand * 2;
                                            break;
                                        case 2:
                                            tempx += expand;
                                            tempy += expand / 2;
                                            break;
                                        case 3:
                                            tempy += expand;
                                            break;
                                        case 4:
                                            tempx -= expand;
                                            tempy += expand / 2;
                                            break;
                                        case 5:
                                            tempx -= expand * 2;
                                            break;
                                        case 6:
                                            tempx -= expand;
                                            tempy -= expand / 2;
                                            break;
                                        case 7:
                                            tempy -= expand;
                                            break;
                                        case 8:
                                            tempx += expand;
                                            tempy -= expand / 2;
                                            break;
                                    }


                                    int tempArrayY = (int)(tempx / 56d + tempy / 28d);
                                    int tempArrayX = (int)(tempx / 56d - tempy / 28d);

                                    if (r.arrayX_ == tempArrayX && r.arrayY_ == tempArrayY)
                                    {

                                        if (decide2)
                                        {
                                            blockList.RemoveAllElements();
                                            decide2 = false;
                                        }

                                        r.dropItem_1_ = main.AppData.blockData_[r.kind_].dropItem_1_;
                                        r.dropItem_2_ = main.AppData.blockData_[r.kind_].dropItem_2_;
                                        r.dropItem_3_ = main.AppData.blockData_[r.kind_].dropItem_3_;

                                        blockList.AddElement(r);

                                    }
                                }
                            }
                        }
                    }
                }
            }

            // sort

            int topDepth = 0;
            int selectNumber = 0;
            int depth = 0;
            // Selection sort: each round moves the entry with the highest CulcDepth into
            // blockList2. Only a strictly greater depth replaces the pick, so among ties the
            // earliest entry comes first. Example: depths [3, 5, 5, 1] come out as the 5 at index
            // 1, then the other 5, then 3, then 1.
            while (blockList.Size() > 0)
            {



                topDepth = blockList.ElementAt(0).CulcDepth();
                selectNumber = 0;

                for (int i = 0; i < blockList.Size(); i++)
                {
                    depth = blockList.ElementAt(i).CulcDepth();
                    if (topDepth < depth)
                    {

                        topDepth = depth;

                        selectNumber = i;
                    }

                }

                blockList2.AddElement(blockList.ElementAt(selectNumber));
                blockList.RemoveElementAt(selectNumber);

            }

            return blockList2;
        }


        #endregion
    }
}
