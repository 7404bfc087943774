/*
 * Draws the bottom information popup of the game screen for a touched ground chip (type 0), the
 * first character (type 1) or a targeted block (type 2), plus a static frame strip and an invest
 * banner. It also keeps challenge level progress. Rows loaded by LoadExcelChNeedExp fill
 * chNeedExpData_, and SetChRestParam copies one level's four requirements into chNeedExpRest_.
 * AddChParam counts those down and CheckChLevelUpSouhyouEnd raises challengeLevel_.
 * ShowResultSouhyou then reloads the counters for the new level. Because the reset methods copy
 * from chNeedExpData_, the table rows must be loaded before FirstInitAllChallenge or
 * SetAllChRestParam run. A few static helpers scan "new" flags or bury an item in a block.
 */
using game;
using data;
using main;
using bririlin.unity.ui;
using bririlin.unity.util;
using System;
using System.Collections.Generic;
using System.Linq;
using bririlin.unity.form;

namespace form
{
    public partial class GameForm : MyFormBase
    {
        /// <summary>
        /// The type selects the content: -1 means no popup, 0 a ground chip (touchChip_), 1 the
        /// first character and 2 the block in targetBlock_. Type 0 needs touchChip_ set, and type 2
        /// needs targetBlock_ set before its area check runs.
        /// </summary>
        public void DrawBottomInfoPopup(Graphics g, int type)
        {
            // A targeted block of kind 46 gets no popup.
            if (type == 2 && targetBlock_ != null && targetBlock_.kind_ == 46)
                return;
            // While a challenge seedling or egg is being placed, the popup is suppressed.
            if (nowSetChallengeNaegi_ || nowSetChallengeEgg_)
                return;
            if (type == -1)
                return;
            // Only the topmost form draws the popup, so a dialog pushed on top hides it.
            if (formMan_.GetTopForm() != this)
                return;
            if (DontShowBottomPopup())
                return;
            // The current origin is saved because the SetOrigin calls below set it absolutely, and
            // it is put back at the end.
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            // Each shift is computed from the saved origin, not the current one, so a later shift
            // replaces an earlier one instead of adding to it. For example, with the popup hidden
            // and buildSelect_ == 0, the final origin is originY + GetBottomRaise(), not the sum
            // of both offsets.
            if (!bottomInfoShow_)
                g.SetOrigin(originX, originY + BOTTOM_INFO_OFF_ZURE_Y);
            if (buildSelect_ == 0)
                g.SetOrigin(originX, originY + GetBottomRaise());
            // Any soft label other than entry 0 of AppData.softLabels_ also raises the popup by
            // GetBottomRaise().
            if (canvas_.GetSoftLabelL() != main.AppData.softLabels_[0] || canvas_.GetSoftLabelR() != main.AppData.softLabels_[0])
                g.SetOrigin(originX, originY + GetBottomRaise());
            // For a type other than 0, 1 or 2, y and h stay 0 and only the background panel call
            // below runs with those values.
            int y = 0;
            int h = 0;
            if (type == 0)
            {//土台の情報
                // A chip outside the restricted area gets no popup at all.
                if (!CheckInnerRestrictArea((int)touchChip_.x_, (int)touchChip_.y_))
                    return;
                // All three popup types share the same band: its top is 60 pixels above height_
                // and its height is 104.
                y = height_ - 60;
                h = 104;
            }
            else if (type == 1)
            {
                y = height_ - 60;
                h = 104;
            }
            else if (type == 2)
            {//ブロックの情報
                if (!CheckInnerRestrictArea((int)targetBlock_.x_, (int)targetBlock_.y_))
                    return;
                y = height_ - 60;
                h = 104;
            }
            // The background panel is drawn first so that every later element lies on top of it.
            apdat_.resCom_.DrawSeb(g, 0.0f, (float)y, h);
            if (type == 0)
            {
                Chip chip = touchChip_;
                // An unopened map cell shows only the "未開拓です" message, with no stats.
                if (!GetOpenMap((int)touchChip_.x_, (int)touchChip_.y_))
                {
                    g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                    g.DrawString2("未開拓です", 50f, (float)(y + 29));
                }
                else
                {
                    // The clip keeps the chip picture inside the 40x46 icon box at the left edge.
                    // It is cleared right after drawing.
                    g.SetClip(3f, y + 12, 40f, 46f);
                    int changeDrawSeb = chip.GetChangeDrawSeb();
                    // Wood chips are drawn from the resChip_ sprite table, using the index from
                    // GetChangeDrawSeb and the chip's image. Every other chip draws itself with
                    // DrawChip2.
                    if (chip.IsWood())
                        apdat_.DrawSeb(g, 9, y + DIG_DRAW_Y + 10, apdat_.resChip_.seb[changeDrawSeb], apdat_.resChip_.img[chip.GetImgId()], 0);
                    else
                        chip.DrawChip2(g, 23, y + DIG_DRAW_Y);
                    g.ClearClip();
                    g.SetFont(font10px_);
                    g.SetColor(CONTEST_NEW_ALL, CONTEST_NEW_ALL, CONTEST_NEW_ALL);
                    g.SetFont(font12px_);
                    // Three cases: a chip on a challenge shows only a notice; a chip with rare_ >=
                    // 0 or of kind 26 shows full stats; any other chip shows the red message in
                    // the else branch.
                    if (chip.challenge_)
                    {
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CONTEST_NEW_ALL);
                        g.DrawString("ﾁｬﾚﾝｼﾞ挑戦中の苗木です", 143f, (float)(y + 29), 2);
                    }
                    else if (chip.rare_ >= 0 || chip.kind_ == 26)
                    {
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                        g.DrawString2(chip.name_, 50f, (float)(y + SAVE_DATA_EX_15));
                        g.SetColor(DIG_DRAW_X, 243, 253);
                        g.FillRect(49f, y + TOUCH_BAR_AREA, 34f, 11f);
                        g.FillRect(49f, y + MAP_DEPTH_ALL, 34f, 11f);
                        g.SetFont(font10px_);
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                        // The sign of the yearly benefit picks the text color below, so losses and
                        // gains are drawn in different colors.
                        int benefit = chip.GetBenefit();
                        g.DrawString("利用者", 65f, (float)(y + TOUCH_BAR_AREA), 2);
                        g.DrawString("年収支", 65f, (float)(y + MAP_DEPTH_ALL), 2);
                        // The LT template's "<0>" placeholder is replaced by the chip's use count.
                        string str = StringUtil.Replace(LT("<0>人"), string.Empty + chip.GetUseCount());
                        g.DrawString(str, 131f, (float)(y + TOUCH_BAR_AREA), 4);
                        if (benefit < 0)
                            g.SetColor(CONTEST_NEW_ALL, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                        else
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CONTEST_NEW_ALL);
                        g.DrawString(AppData.CommaSeparate(benefit) + main.AppData.YEN_STR_LAN, 131f, (float)(y + MAP_DEPTH_ALL), 4);
                        g.SetFont(font12px_);
                        apdat_.resCom_.DrawSeb(g, 6f, (float)(y + 2), 90);
                        int num = 0;
                        // The level comes from the master entry chipData_[chip.kind_], not from
                        // the placed chip, so every chip of one kind shows the same level.
                        num = main.AppData.chipData_[chip.kind_].GetLv();
                        apdat_.DrawNumImage(g, 106, (long)num, SAVE_DATA_EX_19, y + 1);
                        if (!chip.baseFlag_)
                            apdat_.resCom_.DrawSeb(g, 133f, (float)y, 107);
                        // gatherItemList_ must hold at least three rows. In each row, [0] is the
                        // level the slot unlocks at, [1] is the base discovery rate and [2] is a
                        // code. A code of at least FEVER_TIME_MAX is a dig-point amount offset by
                        // FEVER_TIME_MAX, a code from 0 up to that is an index into itemData_, and
                        // a negative code means nothing.
                        int[][] gatherItemList = chip.gatherItemList_;
                        int[] numArray1 = gatherItemList[0];
                        int[] numArray2 = gatherItemList[1];
                        int[] numArray3 = gatherItemList[2];
                        int num1 = numArray1[2];
                        int num2 = numArray2[2];
                        int num3 = numArray3[2];
                        int num4 = numArray1[0];
                        int num5 = numArray2[0];
                        int num6 = numArray3[0];
                        Item obj1 = null;
                        Item obj2 = null;
                        Item obj3 = null;
                        int num7 = 0;
                        int num8 = 0;
                        int num9 = 0;
                        // Example: a code of FEVER_TIME_MAX + 30 gives num7 = 30 dig points and
                        // leaves obj1 null, while a code of 12 loads itemData_[12] and leaves num7
                        // at 0.
                        if (num1 >= FEVER_TIME_MAX)
                            num7 = numArray1[2] - FEVER_TIME_MAX;
                        else if (num1 >= 0)
                            obj1 = main.AppData.itemData_[numArray1[2]];
                        if (num2 >= FEVER_TIME_MAX)
                            num8 = numArray2[2] - FEVER_TIME_MAX;
                        else if (num2 >= 0)
                            obj2 = main.AppData.itemData_[numArray2[2]];
                        if (num3 >= FEVER_TIME_MAX)
                            num9 = numArray3[2] - FEVER_TIME_MAX;
                        else if (num3 >= 0)
                            obj3 = main.AppData.itemData_[numArray3[2]];
                        // Horizontal spacing in pixels between the rarity sprites drawn once per
                        // point of rare_.
                        int num10 = 5;
                        int num11 = numArray1[1];
                        int num12 = numArray2[1];
                        int num13 = numArray3[1];
                        // Only a rate above zero gets the GetDiscoverUp bonus, so a slot with rate
                        // 0 keeps 0 and falls through to "なし".
                        if (num11 > 0)
                            num11 += GetDiscoverUp(chip);
                        if (num12 > 0)
                            num12 += GetDiscoverUp(chip);
                        if (num13 > 0)
                            num13 += GetDiscoverUp(chip);
                        // Rates are capped at 95: a base of 90 with a bonus of 10 gives 100, which
                        // shows as 95.
                        if (num11 > 95)
                            num11 = 95;
                        if (num12 > 95)
                            num12 = 95;
                        if (num13 > 95)
                            num13 = 95;
                        g.SetFont(font10px_);
                        // Each of the three rows uses the same order of checks. A slot still
                        // locked at the chip's level shows its unlock level; otherwise a positive
                        // rate shows dig points first, then an item; anything else shows "なし". The
                        // grey and light-blue boxes fill the icon and rate spots when there is
                        // nothing to show.
                        if (num < num4)
                        {
                            g.SetColor(80, 80, 80);
                            g.FillRect(136f, (float)(y + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            string str1 = StringUtil.Replace(LT("<co=2222FF>Lv<0></co>で発見"), string.Empty + num4);
                            g.DrawString2(str1, 151f, (float)(y + SAVE_DATA_EX_15));
                            g.SetColor(152, 227, 243);
                            g.FillRect(229f, (float)(y + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        }
                        else if (num11 > 0 && num7 > 0)
                        {
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            string str1 = StringUtil.Replace(LT(""), digPointName_ + "\t" + num7);
                            g.DrawString2(str1, 152f, (float)(y + SAVE_DATA_EX_15));
                            apdat_.DrawNumImage(g, 10, (long)num11, 227, y + SAVE_DATA_EX_15, 4);
                            apdat_.resCom_.DrawSeb(g, 137f, (float)(y + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT), 261);
                        }
                        else if (num11 > 0 && obj1 != null)
                        {
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            g.DrawString(obj1.name_, 152f, (float)(y + SAVE_DATA_EX_15));
                            apdat_.DrawNumImage(g, 10, (long)num11, 227, y + SAVE_DATA_EX_15, 4);
                            // The 12x12 clip keeps the item icon inside its slot next to the name.
                            g.SetClip(137f, (float)(y + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT), 12f, 12f);
                            Item.DrawDirect(g, 142, y + SAVE_DATA_EX_21, obj1.kind_);
                            g.ClearClip();
                            for (int index = 0; index < obj1.rare_; ++index)
                                apdat_.resCom_.DrawSeb(g, (float)(133 + num10 * index), (float)(y + 20 - 9), ALL_CHARACTER_ALLY_AMOUNT);
                        }
                        else
                        {
                            g.SetColor(80, 80, 80);
                            g.FillRect(136f, (float)(y + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            g.DrawString("なし", 151f, (float)(y + SAVE_DATA_EX_15));
                            g.SetColor(152, 227, 243);
                            g.FillRect(229f, (float)(y + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        }
                        // The second row is the first row moved down by SAVE_DATA_EX_15, using the
                        // same offsets for the box, text and icon.
                        if (num < num5)
                        {
                            g.SetColor(80, 80, 80);
                            g.FillRect(136f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            string str1 = StringUtil.Replace(LT("<co=2222FF>Lv<0></co>で発見"), string.Empty + num5);
                            g.DrawString2(str1, 151f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15));
                            g.SetColor(152, 227, 243);
                            g.FillRect(229f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        }
                        else if (num12 > 0 && num8 > 0)
                        {
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            string str1 = StringUtil.Replace(LT(""), digPointName_ + "\t" + num8);
                            g.DrawString2(str1, 152f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15));
                            apdat_.DrawNumImage(g, 10, (long)num12, 227, y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15, 4);
                            apdat_.resCom_.DrawSeb(g, 137f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT), 261);
                        }
                        else if (num12 > 0 && obj2 != null)
                        {
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            g.DrawString(obj2.name_, 152f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15));
                            apdat_.DrawNumImage(g, 10, (long)num12, 227, y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15, 4);
                            g.SetClip(137f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT), 12f, 12f);
                            Item.DrawDirect(g, 142, y + SAVE_DATA_EX_15 + SAVE_DATA_EX_21, obj2.kind_);
                            g.ClearClip();
                            for (int index = 0; index < obj2.rare_; ++index)
                                apdat_.resCom_.DrawSeb(g, (float)(133 + num10 * index), (float)(y + SAVE_DATA_EX_15 + 20 - 9), ALL_CHARACTER_ALLY_AMOUNT);
                        }
                        else
                        {
                            g.SetColor(80, 80, 80);
                            g.FillRect(136f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            g.DrawString("なし", 151f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15));
                            g.SetColor(152, 227, 243);
                            g.FillRect(229f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        }
                        // The third row uses a fixed offset of 30 instead of a second
                        // SAVE_DATA_EX_15.
                        if (num < num6)
                        {
                            g.SetColor(80, 80, 80);
                            g.FillRect(136f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            string str1 = StringUtil.Replace(LT("<co=2222FF>Lv<0></co>で発見"), string.Empty + num6);
                            g.DrawString2(str1, 151f, (float)(y + 30 + SAVE_DATA_EX_15));
                            g.SetColor(152, 227, 243);
                            g.FillRect(229f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        }
                        else if (num13 > 0 && num9 > 0)
                        {
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            string str1 = StringUtil.Replace(LT(""), digPointName_ + "\t" + num9);
                            g.DrawString2(str1, 152f, (float)(y + 30 + SAVE_DATA_EX_15));
                            apdat_.DrawNumImage(g, 10, (long)num13, 227, y + 30 + SAVE_DATA_EX_15, 4);
                            apdat_.resCom_.DrawSeb(g, 137f, (float)(y + 30 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT), 261);
                        }
                        else if (num13 > 0 && obj3 != null)
                        {
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            g.DrawString(obj3.name_, 152f, (float)(y + 30 + SAVE_DATA_EX_15));
                            apdat_.DrawNumImage(g, 10, (long)num13, 227, y + 30 + SAVE_DATA_EX_15, 4);
                            g.SetClip(137f, (float)(y + 30 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT), 12f, 12f);
                            Item.DrawDirect(g, 142, y + 30 + SAVE_DATA_EX_21, obj3.kind_);
                            g.ClearClip();
                            for (int index = 0; index < obj3.rare_; ++index)
                                apdat_.resCom_.DrawSeb(g, (float)(133 + num10 * index), (float)(y + 30 + 20 - 9), ALL_CHARACTER_ALLY_AMOUNT);
                        }
                        else
                        {
                            g.SetColor(80, 80, 80);
                            g.FillRect(136f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                            g.DrawString("なし", 151f, (float)(y + 30 + SAVE_DATA_EX_15));
                            g.SetColor(152, 227, 243);
                            g.FillRect(229f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        }
                        g.SetFont(font12px_);
                        // Only non-base chips get the small column headers above the discovery
                        // list, matching the extra panel drawn at x 133 for them.
                        if (!chip.baseFlag_)
                        {
                            g.SetFont(font8px_);
                            g.SetColor(CONTEST_NEW_ALL, 250, 230);
                            g.DrawString("発見できる物", 150f, (float)(y + 2));
                            g.DrawString("発見率", 236f, (float)(y + 2), 4);
                            g.SetFont(font12px_);
                        }
                    }
                    else
                    {
                        g.SetColor(AppData.COLOR_TEXT_RED);
                        g.DrawString("撤去できない施設です", 143f, (float)(y + 29), 2);
                    }
                    // The experience gauge is drawn for non-base chips with rare_ >= 0. The
                    // in-level progress is the total exp_ minus the cumulative need up to the
                    // current level, and GetNextExp is passed alongside it. Example: exp 250 with
                    // a cumulative need of 200 passes 50 against a next-level need of 100.
                    if (!chip.baseFlag_ && chip.rare_ >= 0)
                    {
                        Chip chipData = main.AppData.chipData_[chip.kind_];
                        int curExp = chipData.exp_;
                        int needExpSum = chipData.GetNeedExpSum(chipData.GetLv());
                        int num14 = curExp - needExpSum;
                        int nextExp = chipData.GetNextExp();
                        apdat_.DrawGauge(g, 84, DIG_DRAW_Y, y + 3, nextExp, num14);
                    }
                }
            }
            else if (type == 1)
            {
                // ElementAt(0) throws ArgumentOutOfRangeException when characters_ is empty, so
                // this branch needs at least one character.
                Character character = System.Linq.Enumerable.ElementAt<Character>((IEnumerable<Character>)main.AppData.characters_, 0);
                // A temporary Human is built on every draw only to render the character, facing
                // direction 2, with its name and money.
                Human human = new Human();
                human.SetCharacter(character);
                human.direction_ = 2;
                human.dirChangeKind_ = 2;
                human.Draw(g, 9, y + 40, 0, false);
                g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                g.DrawString(human.GetName(), 51f, (float)(y + SAVE_DATA_EX_16));
                string str = StringUtil.Replace(LT("所持<0>Ｇ"), string.Empty + human.GetHaveMoney());
                g.DrawString(str, 230f, (float)(y + SAVE_DATA_EX_16), 4);
            }
            else if (type == 2)
            {
                if (targetBlock_ == null)
                    return;
                if (!GetOpenMap((int)targetBlock_.x_, (int)targetBlock_.y_))
                {
                    g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                    g.DrawString2("未開拓です", 50f, (float)(y + 29));
                }
                else
                {
                    // The master block entry for the target's kind is drawn as a sample. Setting
                    // sample_ changes the shared master object, and the flag stays set afterwards.
                    Block block = main.AppData.blockData_[targetBlock_.kind_];
                    g.SetClip(3f, y + 11, 41f, 46f);
                    block.sample_ = true;
                    block.Draw(g, 9, y + 25);
                    g.ClearClip();
                    g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                    g.DrawString2(targetBlock_.GetName(true), 50f, (float)(y + 29));
                    apdat_.resCom_.DrawSeb(g, 133f, (float)y, 107);
                    Item item1 = null;
                    Item item2 = null;
                    Item item3 = null;
                    // A negative drop index means that slot has no item, and the item stays null.
                    if (block.dropItem_1_ >= 0)
                        item1 = main.AppData.itemData_[block.dropItem_1_];
                    if (block.dropItem_2_ >= 0)
                        item2 = main.AppData.itemData_[block.dropItem_2_];
                    if (block.dropItem_3_ >= 0)
                        item3 = main.AppData.itemData_[block.dropItem_3_];
                    // The block level is compared with each slot's limit level. Below the limit, a
                    // slot with a positive GetDigCompAdjust rate shows the unlock level instead of
                    // the item.
                    int lv = block.GetLv();
                    int limitLv1 = block.dropItem_LimitLv_1_;
                    int limitLv2 = block.dropItem_LimitLv_2_;
                    int dropItemLimitLv3 = block.dropItem_LimitLv_3_;
                    // Horizontal spacing in pixels between the rarity sprites of the block's drop
                    // items.
                    int num1 = 5;
                    int digCompAdjust1 = targetBlock_.GetDigCompAdjust_1();
                    int digCompAdjust2 = targetBlock_.GetDigCompAdjust_2();
                    int digCompAdjust3 = targetBlock_.GetDigCompAdjust_3();
                    // An unlocked slot shows the item name, its rate from GetDigCompAdjust_1, the
                    // icon and one sprite per rarity point. Unlike the chip branch, the icon here
                    // is drawn without a clip.
                    if (lv >= limitLv1 && item1 != null)
                    {
                        g.SetFont(font10px_);
                        g.DrawString(item1.name_, 151f, (float)(y + SAVE_DATA_EX_15));
                        apdat_.DrawNumImage(g, 10, (long)targetBlock_.GetDigCompAdjust_1(), 227, y + SAVE_DATA_EX_15, 4);
                        Item.DrawDirect(g, 142, y + SAVE_DATA_EX_21, item1.kind_);
                        for (int index = 0; index < item1.rare_; ++index)
                            apdat_.resCom_.DrawSeb(g, (float)(133 + num1 * index), (float)(y + 20 - 9), ALL_CHARACTER_ALLY_AMOUNT);
                        g.SetFont(font12px_);
                    }
                    else if (digCompAdjust1 > 0 && item1 != null)
                    {
                        g.SetFont(font10px_);
                        g.DrawString2("<co=2222FF>Lv" + limitLv1 + "</co>で発見", 151f, (float)(y + SAVE_DATA_EX_15));
                        g.SetFont(font12px_);
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(y + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(y + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        // The lock row changes the color for its boxes, so the text color is
                        // restored for the rows that follow.
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                    }
                    else
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(y + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                        g.DrawString("なし", 151f, (float)(y + SAVE_DATA_EX_15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(y + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                    }
                    // The second drop slot follows the same three cases, one SAVE_DATA_EX_15
                    // lower.
                    if (lv >= limitLv2 && item2 != null)
                    {
                        g.SetFont(font10px_);
                        g.DrawString(item2.name_, 151f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15));
                        apdat_.DrawNumImage(g, 10, (long)targetBlock_.GetDigCompAdjust_2(), 227, y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15, 4);
                        Item.DrawDirect(g, 142, y + SAVE_DATA_EX_15 + SAVE_DATA_EX_21, item2.kind_);
                        for (int index = 0; index < item2.rare_; ++index)
                            apdat_.resCom_.DrawSeb(g, (float)(133 + num1 * index), (float)(y + SAVE_DATA_EX_15 + 20 - 9), ALL_CHARACTER_ALLY_AMOUNT);
                        g.SetFont(font12px_);
                    }
                    else if (digCompAdjust2 > 0 && item2 != null)
                    {
                        g.SetFont(font10px_);
                        g.DrawString2("<co=2222FF>Lv" + limitLv2 + "</co>で発見", 151f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15));
                        g.SetFont(font12px_);
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                    }
                    else
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                        g.DrawString("なし", 151f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(y + SAVE_DATA_EX_15 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                    }
                    // The third drop slot follows the same three cases, at the fixed offset of 30.
                    if (lv >= dropItemLimitLv3 && item3 != null)
                    {
                        g.SetFont(font10px_);
                        g.DrawString(item3.name_, 151f, (float)(y + 30 + SAVE_DATA_EX_15));
                        apdat_.DrawNumImage(g, 10, (long)targetBlock_.GetDigCompAdjust_3(), 227, y + 30 + SAVE_DATA_EX_15, 4);
                        Item.DrawDirect(g, 142, y + 30 + SAVE_DATA_EX_21, item3.kind_);
                        for (int index = 0; index < item3.rare_; ++index)
                            apdat_.resCom_.DrawSeb(g, (float)(133 + num1 * index), (float)(y + 30 + 20 - 9), ALL_CHARACTER_ALLY_AMOUNT);
                        g.SetFont(font12px_);
                    }
                    else if (digCompAdjust3 > 0 && item3 != null)
                    {
                        g.SetFont(font10px_);
                        g.DrawString2("<co=2222FF>Lv" + dropItemLimitLv3 + "</co>で発見", 151f, (float)(y + 30 + SAVE_DATA_EX_15));
                        g.SetFont(font12px_);
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                    }
                    else
                    {
                        g.SetColor(80, 80, 80);
                        g.FillRect(136f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 14f, 14f);
                        g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                        g.DrawString("なし", 151f, (float)(y + 30 + SAVE_DATA_EX_15));
                        g.SetColor(152, 227, 243);
                        g.FillRect(229f, (float)(y + 30 + SAVE_DATA_EX_GAMESPEED), 9f, 14f);
                    }
                    g.SetFont(font8px_);
                    g.SetColor(CONTEST_NEW_ALL, 250, 230);
                    g.DrawString("発見できる物", 150f, (float)(y + 2));
                    g.SetFont(font12px_);
                }
            }
            // Restores the saved origin so that later drawing is not moved by the offsets applied
            // above.
            g.SetOrigin(originX, originY);
        }

        /// <summary>
        /// Draws three filled rectangles, each inset by 1 pixel (240x17, 238x15, 236x13), which
        /// gives a two-step border around the strip. Its top follows the same GetBottomRaise()
        /// shift as the popup.
        /// </summary>
        public static void DrawBottomInfoFrame(Graphics g)
        {
            int y = height_ - SAVE_DATA_EX_18 + GetBottomRaise();
            g.SetColor(198, 83, SAVE_DATA_EX_19);
            g.FillRect(0.0f, (float)y, 240f, 17f);
            g.SetColor(CONTEST_NEW_ALL, 208, 105);
            g.FillRect(1f, (float)(y + 1), 238f, 15f);
            g.SetColor(CONTEST_NEW_ALL, CONTEST_NEW_ALL, 246);
            g.FillRect(2f, (float)(y + 2), 236f, 13f);
        }

        public void DrawInvest(Graphics g)
        {
            // Nothing is drawn unless investNow_ is set.
            if (!this.investNow_)
                return;
            int y = height_ - CHALLENGE_STOP_HOUR;
            this.apdat_.resCom_.DrawSeb(g, 0.0f, (float)y, 105);
            g.SetColor(main.AppData.COLOR_TEXT_BLUE);
            g.DrawString("投資「名前名前あああああああ」", 29f, (float)(y + 5));
            this.apdat_.DrawNumImage(g, 106, 999L, 220, y + 7, 4);
        }

        /// <summary>
        /// Sets every challenge level back to 0, then refills the remaining-exp counters from the
        /// level-0 rows, which must already be loaded.
        /// </summary>
        public static void FirstInitAllChallenge()
        {
            for (int index = 0; index < challengeLevel_.Length; ++index)
                challengeLevel_[index] = 0;
            SetAllChRestParam();
        }

        /// <summary>
        /// Parses one tab-separated row with nine fields: type, cost, level, four required exp
        /// values and two reward values. Example: "1\t500\t3\t10\t20\t0\t5\t7\t2" sets
        /// chNeedExpData_[1][3] to {10,20,0,5}, chRewardData_[1][3] to {7,2} and
        /// chNeedCostData_[1][3] to 500. A row with fewer than nine fields throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void LoadExcelChNeedExp(string src)
        {
            int index1 = 0;
            string[] strArray = StringUtil.Split(src, "\t");
            int num1 = java.lang.JInteger.ParseInt(strArray[index1++]);
            // The cost is read before the level index but stored last, once the level index is
            // known.
            int num2 = java.lang.JInteger.ParseInt(strArray[index1++]);
            int index2 = java.lang.JInteger.ParseInt(strArray[index1++]);
            chNeedExpData_[num1][index2][0] = java.lang.JInteger.ParseInt(strArray[index1++]);
            chNeedExpData_[num1][index2][1] = java.lang.JInteger.ParseInt(strArray[index1++]);
            chNeedExpData_[num1][index2][2] = java.lang.JInteger.ParseInt(strArray[index1++]);
            chNeedExpData_[num1][index2][3] = java.lang.JInteger.ParseInt(strArray[index1++]);
            chRewardData_[num1][index2][0] = java.lang.JInteger.ParseInt(strArray[index1++]);
            chRewardData_[num1][index2][1] = java.lang.JInteger.ParseInt(strArray[index1++]);
            chNeedCostData_[num1][index2] = num2;
        }

        /// <summary>
        /// Only challenge types 0, 1 and 2 are reset, so challengeLevel_ and chNeedExpRest_ need at
        /// least three entries.
        /// </summary>
        public static void SetAllChRestParam()
        {
            SetChRestParam(0, challengeLevel_[0]);
            SetChRestParam(1, challengeLevel_[1]);
            SetChRestParam(2, challengeLevel_[2]);
        }

        /// <summary>
        /// Copies the four requirement values of level lv into the remaining counters of the given
        /// type. lv must be a loaded row of chNeedExpData_.
        /// </summary>
        public static void SetChRestParam(int type, int lv)
        {
            for (int index = 0; index < 4; ++index)
                chNeedExpRest_[type][index] = chNeedExpData_[type][lv][index];
        }

        /// <summary>
        /// Subtracts a contribution from one remaining counter and clamps it at 0, so an overshoot
        /// never goes negative: a remaining 5 minus 8 gives 0. The level-up check that follows uses
        /// nowSouhyouType_, not the type passed in here.
        /// </summary>
        public void AddChParam(int type, int kind, int val)
        {
            chNeedExpRest_[type][kind] -= val;
            if (chNeedExpRest_[type][kind] < 0)
                chNeedExpRest_[type][kind] = 0;
            CheckChLevelUpSouhyouEnd();
        }

        /// <summary>
        /// While souhyouLvUp_ is set this method does nothing, so one level is added at most once
        /// per setting of the latch.
        /// </summary>
        public void CheckChLevelUpSouhyouEnd()
        {
            if (souhyouLvUp_)
                return;
            if (CheckChLevelUp(nowSouhyouType_))
            {
                // The level is raised here, but the counters keep their zeros until
                // ShowResultSouhyou reloads them from the new level's row.
                challengeLevel_[nowSouhyouType_]++;
                drawSouhyouHanabiFrame_ 
                    = SAVE_DATA_EX_15;
                souhyouLvUp_ 
                    = true;
            }
        }

        /// <summary>
        /// Returns true only when all four remaining counters of the type have reached 0. A
        /// negative type, meaning no active challenge, always returns false.
        /// </summary>
        public bool CheckChLevelUp(int type)
        {
            if (type < 0)
                return false;
            for (int index = 0; index < 4; ++index)
            {
                if (chNeedExpRest_[type][index] > 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only when a challenge type is active and complete. It pushes the congratulation
        /// talk and event forms, then reloads the counters from the row of the already raised
        /// level. After that reload, CheckChLevelUp is false until the new requirements are met.
        /// </summary>
        public void ShowResultSouhyou()
        {
            if (nowSouhyouType_ < 0)
                return;
            if (CheckChLevelUp(nowSouhyouType_))
            {
                Push(SubForm.MakeTalkForm(-2, "どもども。公園のレベルを上げたようですね。おめでとうございます。"));
                Push(SubForm.MakeTalkForm(-2, "お祝いの品を持ってきましたのであげます。"));
                Push(SubForm.MakeEventForm("お祝いの品をもらった", string.Empty, true));
                int index1 = challengeLevel_[nowSouhyouType_];
                for (int index2 = 0; index2 < 4; ++index2)
                    chNeedExpRest_[nowSouhyouType_][index2] = chNeedExpData_[nowSouhyouType_][index1][index2];
            }
        }

        /// <summary>
        /// Buries an item of kind 5 at the block's coordinates, replacing any earlier buried item.
        /// Blocks with a negative digCost_ or without buryOK_ in their master data are left
        /// unchanged.
        /// </summary>
        public static void BuryItemBlock(int kind, int x, int y, int z)
        {
            Block block = allBlock_[x][y][z];
            if (main.AppData.blockData_[block.kind_].digCost_ < 0 || !main.AppData.blockData_[block.kind_].buryOK_)
                return;
            block.buryItem_ = new Item(5, (double)x, (double)y, (double)z);
        }

        /// <summary>
        /// True when any of the first four build categories has a positive new-count.
        /// </summary>
        public static bool CheckNewBuildExist()
        {
            bool flag = false;
            for (int index = 0; index < 4; ++index)
            {
                if (buildCategoryNew_[index] > 0)
                    return true;
            }
            return flag;
        }

        /// <summary>
        /// True if a contest flag is set while menu 1 is enabled, or a challenge flag is set while
        /// menu 0 is enabled, or saveDataEx_[10] is 1. contestNew_ and challengeNew_ must both have
        /// at least CONTEST_NEW_ALL entries.
        /// </summary>
        public static bool CheckNewActExist()
        {
            for (int index = 0; index < CONTEST_NEW_ALL; ++index)
            {
                if (contestNew_[index] && GetMenuEnableFlag(1))
                    return true;
                if (challengeNew_[index] && GetMenuEnableFlag(0))
                    return true;
                if (saveDataEx_[10] == 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike CheckNewActExist, this checks contest flags only and ignores the menu-enable
        /// state.
        /// </summary>
        public static bool CheckNewConcourExist()
        {
            for (int index = 0; index < CONTEST_NEW_ALL; ++index)
            {
                if (contestNew_[index])
                    return true;
            }
            return false;
        }
    }
}
