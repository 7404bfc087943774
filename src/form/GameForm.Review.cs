/*
 * Runs the end-of-period review and the monthly summary panel, and holds grid, item, water and
 * route-reservation helpers. SetSouhyouFirst loads four category totals into pending counters.
 * UpdateSouhyou is then called once per frame and moves those totals into the displayed sums one
 * category at a time, and DrawSouhyouString draws them using the same frame thresholds. The
 * monthly panels take hour = GetTime() / 3600 to fade in during hour 0, stay shown, and fade or
 * stop in hour 6; DrawMonthlyNews3 writes the grade into a save slot once and awards a medal from
 * it. RemoveChip either opens a closed map cell or deletes a placed chip and rebuilds the derived
 * maps, and the item info list is a 100-row table of int[4] rows (kind, x, y, step) that
 * AddItemInfoList fills, UpDateInfoItemList moves and DrawInfoItemAll draws.
 */
using bririlin.unity;
using bririlin.unity.ui;

using main;

using data;

using surface;
using bririlin.unity.form;

namespace form
{
    public partial class GameForm : MyFormBase
    {

        /// <summary>
		/// 総評の更新
		/// </summary>
		public void UpdateSouhyou()
        {
            // drawSouhyouFrame_ only advances while souhyouNow_ is true, so the count-up pauses
            // whenever the review is inactive.
            if (souhyouNow_ == false)
            {
                return;
            }

            // DrawSouhyouString reads this counter and recomputes the same thresholds from it,
            // which keeps each number hidden until its own count-up begins.
            drawSouhyouFrame_++;

            // Each flag stays true while the frame is still inside that category's delay: 40
            // frames plus ADD_TIME for each earlier category. If ADD_TIME were 30, sport would
            // start moving after frame 40, nature after 70, fun after 100 and comfort after 130.
            bool drawHanabi1 = false;
            bool drawHanabi2 = false;
            bool drawHanabi3 = false;
            bool drawHanabi4 = false;

            int addTime = ADD_TIME;

            if (drawSouhyouFrame_ <= (40 + (addTime * 0)))
            {
                drawHanabi1 = true;
            }

            if (drawSouhyouFrame_ <= (40 + (addTime * 1)))
            {
                drawHanabi2 = true;
            }

            if (drawSouhyouFrame_ <= (40 + (addTime * 2)))
            {
                drawHanabi3 = true;
            }

            if (drawSouhyouFrame_ <= (40 + (addTime * 3)))
            {
				drawHanabi4 = true;
            }

            // Each step moves at most one per-frame amount from the pending total into the
            // displayed total. When the pending total is smaller than the step, the step shrinks
            // to match it. For example, pending 5 with a step of 12 moves 5 and leaves pending at
            // 0, so the category stops.
            if (nowAddSportAll_ > 0 && !drawHanabi1)
            {
                if(nowAddSportAllPerFrame_ > nowAddSportAll_)
                {
                    nowAddSportAllPerFrame_ = nowAddSportAll_;
                }
                nowAddSportAll_ -= nowAddSportAllPerFrame_;
                sportAll += nowAddSportAllPerFrame_;
                // The same amount goes to AddChParam for the current review type, with 0 as the
                // sport category index.
                this.AddChParam(nowSouhyouType_, 0, nowAddSportAllPerFrame_);
            }

            // Same transfer for nature with index 1, starting one ADD_TIME after sport.
            if (nowAddNatureAll_ > 0 && !drawHanabi2)
            {
				if (nowAddNatureAllPerFrame_ > nowAddNatureAll_)
				{
					nowAddNatureAllPerFrame_ = nowAddNatureAll_;
				}
                nowAddNatureAll_ -= nowAddNatureAllPerFrame_;
                natureAll += nowAddNatureAllPerFrame_;
                this.AddChParam(nowSouhyouType_, 1, nowAddNatureAllPerFrame_);
            }

            // Same transfer for fun with index 2, starting two ADD_TIME periods after sport.
            if (nowAddFunAll_ > 0 && !drawHanabi3)
            {
				if (nowAddFunAllPerFrame_ > nowAddFunAll_)
				{
					nowAddFunAllPerFrame_ = nowAddFunAll_;
				}
                nowAddFunAll_ -= nowAddFunAllPerFrame_;
                funAll += nowAddFunAllPerFrame_;
                this.AddChParam(nowSouhyouType_, 2, nowAddFunAllPerFrame_);
            }

            // Same transfer for comfort with index 3, starting three ADD_TIME periods after sport.
            if (nowAddComfortAll_ > 0 && !drawHanabi4)
            {
				if (nowAddComfortAllPerFrame_ > nowAddComfortAll_)
				{
					nowAddComfortAllPerFrame_ = nowAddComfortAll_;
				}
                nowAddComfortAll_ -= nowAddComfortAllPerFrame_;
                comfortAll += nowAddComfortAllPerFrame_;
                this.AddChParam(nowSouhyouType_, 3, nowAddComfortAllPerFrame_);
            }

            // Hours are derived as time / 3600, and the monthly panels below use the same
            // conversion.
            int time = apdat_.GetTime();
            int hour = time / 3600;

            int t1 = 0;
            int t2 = 8;

            // souhyouEndFrame_ advances only while the hour is 7 or 8, that is t2 - 1 through t2.
            if (hour >= t2 - 1 && hour <= t2)
            {
                souhyouEndFrame_++;
            }

            // The hanabi counter counts down to zero and then stays at zero.
            if (drawSouhyouHanabiFrame_ > 0)
            {
                drawSouhyouHanabiFrame_--;
            }
        }

        /// <summary>
        /// 総評の作成準備
        /// </summary>
        public void SetSouhyouFirst()
        {
            // The derived maps are rebuilt before the four block sums are read. This method must
            // run before UpdateSouhyou begins transferring, because it sets every pending total
            // and step.
            MakeVariousMapAll( );

            // The displayed totals start from zero so the count-up shows the whole amount.
            sportAll = 0;
            natureAll = 0;
            funAll = 0;
            comfortAll = 0;

            nowAddSportAll_ = GetAllBlockSportSum();
            nowAddNatureAll_ = GetAllBlockNatureSum();
            nowAddFunAll_ = GetAllBlockFunSum();
            nowAddComfortAll_ = GetAllBlockComfortSum();

			// Each step is the category total divided by ADD_TIME using integer division, so a
			// category takes about ADD_TIME frames. For example, a total of 95 with ADD_TIME 30
			// gives a step of 3: 31 frames move 93, and the clamp in UpdateSouhyou moves the last
			// 2.
			nowAddSportAllPerFrame_ = nowAddSportAll_ / (ADD_TIME);
			nowAddNatureAllPerFrame_ = nowAddNatureAll_ / (ADD_TIME);
			nowAddFunAllPerFrame_ = nowAddFunAll_ / (ADD_TIME);
			nowAddComfortAllPerFrame_ = nowAddComfortAll_ / (ADD_TIME);

			// A total smaller than ADD_TIME divides to 0, so the step is raised to 1 and the
			// category still moves one per frame. A zero total moves nothing, because its pending
			// counter is never above 0.
			if (nowAddSportAllPerFrame_ <= 0)
			{
				nowAddSportAllPerFrame_ = 1;
			}
			if (nowAddNatureAllPerFrame_ <= 0)
			{
				nowAddNatureAllPerFrame_ = 1;
			}
			if (nowAddFunAllPerFrame_ <= 0)
			{
				nowAddFunAllPerFrame_ = 1;
			}
			if (nowAddComfortAllPerFrame_ <= 0)
			{
				nowAddComfortAllPerFrame_ = 1;
			}
        }

        /// <summary>
		/// 総評表示
		/// </summary>
		public void DrawSouhyouString(bririlin.unity.ui.Graphics g, int offY)
        {
            int time = apdat_.GetTime();

            int t0 = 0;
            int t1 = 0;
            int t2 = 0;

            {
                // These thresholds repeat the ones in UpdateSouhyou, so a category's number is
                // drawn only once its transfer has started.
                bool drawHanabi1 = false;
                bool drawHanabi2 = false;
                bool drawHanabi3 = false;
                bool drawHanabi4 = false;

                int addTime = ADD_TIME;

                if (drawSouhyouFrame_ <= (40 + (addTime * 0)))
                {
                    drawHanabi1 = true;
                }

                if (drawSouhyouFrame_ <= (40 + (addTime * 1)))
                {
                    drawHanabi2 = true;
                }

                if (drawSouhyouFrame_ <= (40 + (addTime * 2)))
                {
                    drawHanabi3 = true;
                }

                if (drawSouhyouFrame_ <= (40 + (addTime * 3)))
                {
                    drawHanabi4 = true;
                }

                // y is the top of the review strip, measured up from the bottom of the game area
                // by offY and a fixed margin.
                int y = view_.GetGameHeight() - offY - SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;

                // zure is the horizontal spacing between the four category columns. Every label,
                // number and indicator in this method adds zure times its column index.
                int zure = BOTTOM_INFO_OFF_ZURE_Y;

                g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                // The four column headers follow the sport, nature, fun, comfort order of the
                // totals below; the first header text comes from STATUS_NAME_1.
                g.DrawString(STATUS_NAME_1, 62 + (zure * 0), y + CHALLENGE_STOP_HOUR, 1);
                g.DrawString("自然", 62 + (zure * 1), y + CHALLENGE_STOP_HOUR, 1);
                g.DrawString("娯楽", 62 + (zure * 2), y + CHALLENGE_STOP_HOUR, 1);
                g.DrawString("快適", 62 + (zure * 3), y + CHALLENGE_STOP_HOUR, 1);

                // These are the running totals that UpdateSouhyou increases each frame, so the
                // numbers count up on screen.
                int w1 = sportAll;
                int w2 = natureAll;
                int w3 = funAll;
                int w4 = comfortAll;

                if (!drawHanabi1)
                {
                    apdat_.DrawNumImage(g, 47, w1, 67 + (zure * 0), y + 41, 2);
                }
                if (!drawHanabi2)
                {
                    apdat_.DrawNumImage(g, 47, w2, 67 + (zure * 1), y + 41, 2);
                }
                if (!drawHanabi3)
                {
                    apdat_.DrawNumImage(g, 47, w3, 67 + (zure * 2), y + 41, 2);
                }
                if (!drawHanabi4)
                {
                    apdat_.DrawNumImage(g, 47, w4, 67 + (zure * 3), y + 41, 2);
                }

                // These are the four remaining values for the current review type, one per
                // category, read from chNeedExpRest_ and in the same column order.
                int h1 = chNeedExpRest_[nowSouhyouType_][0];
                int h2 = chNeedExpRest_[nowSouhyouType_][1];
                int h3 = chNeedExpRest_[nowSouhyouType_][2];
                int h4 = chNeedExpRest_[nowSouhyouType_][3];

                int velvet1 = 0;
                int velvet2 = 0;
                int velvet3 = 0;
                int velvet4 = 0;

				// Each indicator frame is 1 when the remaining value is nonzero and 0 when it is
				// zero.
				if (h1 != 0)
				{
					velvet1 = 1;
				}
				else
				{
					velvet1 = 0;
				}
				if (h2 != 0)
				{
					velvet2 = 1;
				}
				else
				{
					velvet2 = 0;
				}
				if (h3 != 0)
				{
					velvet3 = 1;
				}
				else
				{
					velvet3 = 0;
				}
				if (h4 != 0)
				{
					velvet4 = 1;
				}
				else
				{
					velvet4 = 0;
				}

                // The indicator images sit between the total row at y + 41 and the remaining-value
                // row at y + 63.
                apdat_.resGame_.DrawSeb(g, MAP_DEPTH_WATER_END + (zure * 0), (y + 40) + 18, 54, velvet1);
                apdat_.resGame_.DrawSeb(g, MAP_DEPTH_WATER_END + (zure * 1), (y + 40) + 18, 54, velvet2);
                apdat_.resGame_.DrawSeb(g, MAP_DEPTH_WATER_END + (zure * 2), (y + 40) + 18, 54, velvet3);
                apdat_.resGame_.DrawSeb(g, MAP_DEPTH_WATER_END + (zure * 3), (y + 40) + 18, 54, velvet4);

                apdat_.DrawNumImage(g, 47, h1, 67 + (zure * 0), y + 63, 2);
                apdat_.DrawNumImage(g, 47, h2, 67 + (zure * 1), y + 63, 2);
                apdat_.DrawNumImage(g, 47, h3, 67 + (zure * 2), y + 63, 2);
                apdat_.DrawNumImage(g, 47, h4, 67 + (zure * 3), y + 63, 2);

                string blockGroupNamae = string.Empty;

                // Review types 0 to 2 get a group label; any other type leaves the label empty, so
                // nothing visible is drawn.
                switch (nowSouhyouType_)
                {
                    case 0: blockGroupNamae = "運動系"; break;
                    case 1: blockGroupNamae = "自然系"; break;
                    case 2: blockGroupNamae = "児童系"; break;
                }

                g.SetColor(CONTEST_NEW_ALL, CONTEST_NEW_ALL, CONTEST_NEW_ALL);
                g.DrawString(blockGroupNamae, 3, y + CHALLENGE_STOP_HOUR);

                // challengeLevel_ is stored starting from 0, and the level is shown starting from
                // 1.
                int souhyou_bot_kind = challengeLevel_[nowSouhyouType_] + 1;

                apdat_.DrawNumImage(g, BOTTOM_INFO_OFF_ZURE_Y, souhyou_bot_kind, 27, y + 39, 2);
            }
        }

        public void DrawMonthlyNewsOnlyString(bririlin.unity.ui.Graphics g, bool black)
        {
            int time = apdat_.GetTime();
            // The panel is drawn only while the hour is 0 to 6. Any other hour resets
            // monthNewsFrame_ instead.
            int hour = time / 3600;

            int t0 = 0;
            int t1 = 6;

            if (hour >= t0 && hour <= t1)
            {
                // The caller's origin is saved here and restored at the end, so the offset applied
                // below does not leak into later drawing.
                int origX = g.GetOriginX();
                int origY = g.GetOriginY();

                // The offset centres a 240-pixel-high panel in the game height, then shifts it by
                // -10 and a constant.
                int offY = (view_.GetGameHeight() - 240) / 2 - 10 + CHALLENGE_STOP_HOUR;

                // The -5 and +5 cancel out, so the origin's y is just offY.
                g.SetOrigin(0, (-5) + offY + 5);

                // Hour 0 fades the text in. alp grows with time, is doubled, and is capped at t3,
                // and the render mode is given alp and t3 - alp as its pair.
                if (hour == t0)
                {
                    int t2 = 3;

                    int alp = ((time - (t0 * t2)) * 127) / NEED_FEE_4;
                    alp *= 2;

                    int t3 = CONTEST_NEW_ALL;

                    if (alp > t3)
                    {
                        alp = t3;
                    }

                    g.SetRenderMode(1, alp, t3 - alp);

                    int r = CHALLENGE_STOP_HOUR;
                    int gg = CHALLENGE_STOP_HOUR;
                    int b = CHALLENGE_STOP_HOUR;

                    if (black)
                    {
                        r = 130;
                        gg = 130;
                        b = 130;
                    }

                    // The 130 grey for the black variant applies only during the fade-in; the
                    // steady hours below use 180.
                    DrawMonthlyNewsOnlyString(g, r, gg, b);

                    // The render mode is reset after the blended draw so later drawing is not
                    // blended.
                    g.SetRenderMode(0, t3, 0);
                }
                else if (hour == t1)
                {
                    // 何しない.
                }
                else
                {
                    // Hours 1 to 5 draw the text at full strength with no fade. During hour 6
                    // nothing is drawn at all.
                    int r = CHALLENGE_STOP_HOUR;
                    int gg = CHALLENGE_STOP_HOUR;
                    int b = CHALLENGE_STOP_HOUR;

                    if (black)
                    {
                        r = 180;
                        gg = 180;
                        b = 180;
                    }

                    DrawMonthlyNewsOnlyString(g, r, gg, b);

                    g.SetRenderMode(0, CONTEST_NEW_ALL, 0);
                }

                g.SetOrigin(origX, origY);
            }
            else
            {
                monthNewsFrame_ = 0;
            }
        }
        public void DrawMonthlyNewsOnlyString(bririlin.unity.ui.Graphics g, int col_r, int col_g, int col_b)
        {
            // The three labels are drawn in a fixed colour, and the numbers use the colour passed
            // in by the caller.
            this.SetSoftLabel( 0, 0 );

            int time = apdat_.GetTime();

            int sat = GetMonthSatisfy();
            int hel = GetMonthHeal();
            int inc = GetMonthIncome();

            g.SetColor(11, 61, BOTTOM_INFO_OFF_ZURE_Y);
            g.DrawString("お客満足Ｐ", 59, 91, 1);
            g.DrawString("お客癒しＰ", 59, 110, 1);
            g.DrawString("今月収入", 59, 129, 1);

            g.SetColor(col_r, col_g, col_b);

            // The clip starts at row 72 and grows by one row for every 150 time units, which
            // reveals the numbers downwards. At time 6000 the clip is 40 rows tall (rows 72 to
            // 111), so the satisfaction number at 93 shows but the heal number at 112 does not
            // yet.
            g.SetClip(0, 72, 240, (time / 150));

            apdat_.DrawNumImage(g, 106, sat,               167, 93, 4);
            apdat_.DrawNumImage(g, 106, hel,               167, 112, 4);
            // Income is drawn with comma separators through the static helper, while the other two
            // use plain number images.
            main.AppData.DrawNumMoneyCommaImage(g, apdat_.resCom_, 86, int.MaxValue, inc, int.MaxValue, 167, 131, 0, 4);

            // The clip is cleared so drawing after this method is not cut off.
            g.ClearClip();
        }

        //インフォメーション
        public void DrawMonthlyInfo(bririlin.unity.ui.Graphics g)
        {
            // This panel shows the same three monthly values as the summary, stacked at fixed rows
            // without grades.
            int sat = GetMonthSatisfy();
            int hel = GetMonthHeal();
            int inc = GetMonthIncome();

            apdat_.DrawNumImage(g, 29, sat, 2, CANT_PASS_WATER_AMOUNT);
            apdat_.DrawNumImage(g, 29, hel, 2, 70);
            apdat_.DrawNumImage(g, 29, inc, 2, 90);
        }

        /// <summary>
		/// 月のまとめ背景を描画
		/// </summary>
		public void DrawMonthlyNews3(bririlin.unity.ui.Graphics g)
        {
            // The short overload draws with strings enabled and the non-black variant.
            DrawMonthlyNews3(g, true, false);
        }
        public void DrawMonthlyNews3(bririlin.unity.ui.Graphics g, bool drawString, bool black)
        {
            // Image 48's width is centred in a 240-pixel area and then shifted right by 6.
            int w = apdat_.resCom_.img[48].GetWidth();

            int x = (240 - w) / 2 + 6;

            apdat_.resCom_.DrawSeb(g, x, 65, CANT_PASS_WATER_AMOUNT);

            int m = apdat_.save_.ints[1];
            int y = apdat_.save_.ints[0];

            int time = apdat_.GetTime();

            int sat = GetMonthSatisfy();
            int hel = GetMonthHeal();
            int inc = GetMonthIncome();

            // Each monthly value is graded on its own, and the sum of the three grades is graded
            // again to give the total grade.
            int satDrawGrade = GetCheckMonthlySatisfyGrade(sat);
            int helDrawGrade = GetCheckMonthlyHealGrade(hel);
            int incDrawGrade = GetCheckMonthlyIncomeGrade(inc);

            int totalGradeDraw = GetCheckMonthlyTotalGrade(satDrawGrade + helDrawGrade + incDrawGrade);

            // Adding 1 and then subtracting 1 leaves m2 equal to save slot 1. A value of 0 or less
            // wraps to month 12 of the previous year. For example, slot 1 = 0 gives m2 = 12 and y2
            // = slot 0.
            int y2 = apdat_.save_.ints[0] + 1;
            int m2 = apdat_.save_.ints[1] + 1;

            m2--;

            if (m2 <= 0)
            {
                m2 = 12;
                y2--;
            }

            apdat_.DrawNumImage(g, BOTTOM_INFO_OFF_ZURE_Y, m2, 95, 72, 4);

            int time2 = apdat_.GetTime();
            int hour = time2 / 3600;

            int t0 = 0;
            int t1 = 5;

            bool afterHalf = false;

            // afterHalf is false only while the hour is 0 to 5, and every grade element below is
            // drawn only in that window.
            if (hour >= t0 && hour <= t1)
            {
                // 何しない.
            }
            else
            {
                afterHalf = true;
            }

                // The grade icons appear one after another as time passes 5600, 8400, 11200 and
                // 13700, all of which fall inside hours 1 to 3.
                if (time >= 5600 && !afterHalf)
                {
                    apdat_.resCom_.DrawSeb(g, 184, 92, 31, satDrawGrade);
                }
                if (time >= 8400 && !afterHalf)
                {
                    apdat_.resCom_.DrawSeb(g, 184, 111, 31, helDrawGrade);
                }
                if (time >= 11200 && !afterHalf)
                {
                    apdat_.resCom_.DrawSeb(g, 184, 130, 31, incDrawGrade);
                }
                if (time >= 13700 && !afterHalf)
                {
                    apdat_.resCom_.DrawSeb(g, 116, 151, 31, totalGradeDraw);
                }

                // From time 15000 the result is committed and the total badge is drawn.
                if (time >= 15000 && !afterHalf)
                {
                    // A save slot value of -1 means this month's result has not been recorded yet.
                    // Recording it stores totalGrade + 2 and raises each stored high score that
                    // the new grades exceed, so this runs once per month.
                    if (apdat_.save_.ints[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] == -1)
                    {
                        int total = totalGradeDraw + 2;

                        apdat_.save_.ints[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] = total;

                        if (souhyouHighScoreSatisfy_ < satDrawGrade)
                        {
                            souhyouHighScoreSatisfy_ = satDrawGrade;
                        }
                        if (souhyouHighScoreHeal_ < helDrawGrade)
                        {
                            souhyouHighScoreHeal_ = helDrawGrade;
                        }
                        if (souhyouHighScoreIncome_ < incDrawGrade)
                        {
                            souhyouHighScoreIncome_ = incDrawGrade;
                        }
                        if (souhyouRankHighScore_ < totalGradeDraw)
                        {
                            souhyouRankHighScore_ = totalGradeDraw;
                        }
                    }
                    // Any recorded value of 1 or more is turned into a medal. The slot is then set
                    // to 0, so later frames skip both this block and the one above. If totalGrade
                    // + 2 is 0 or less, no medal is awarded and the slot keeps that value.
                    if (apdat_.save_.ints[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] >= 1)
                    {
                        apdat_.PlaySe(SAVE_DATA_EX_15);

                        AddMedal(apdat_.save_.ints[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT]);

                        drawExplodeFrame_ = 1;
                        apdat_.save_.ints[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] = 0;
                    }

                    // The badge shows totalGrade + 2, the same value that was stored in the save
                    // slot.
                    int total2 = totalGradeDraw + 2;

                    apdat_.resGame_.DrawSeb(g, 148, 149, 92, 0);

                    apdat_.resCom_.DrawSeb(g, 167, 152, 29, 11);
                    apdat_.DrawNumImage(g, 29, total2, 192, 152, 4);

                    // The explosion starts at frame 1 when the medal is awarded and advances one
                    // frame per draw until it reaches the limit. Frame / 3 % 5 cycles through 5
                    // images, holding each for 3 draws.
                    if (drawExplodeFrame_ > 0 && drawExplodeFrame_ < SAVE_DATA_EX_SUMMON_ANIMAL_SELECT)
                    {
                        drawExplodeFrame_++;
                        apdat_.resEffect_.DrawSeb(g, 166, 156, 3, (drawExplodeFrame_ / 3) % 5);
                    }
                }
        }

        public void DrawMonthlyNews(bririlin.unity.ui.Graphics g, bool black)
        {
            int time = apdat_.GetTime();
            int hour = time / 3600;

            int t0 = 0;
            int t1 = 6;

            // showSouhyou_ is cleared on every call and set again only while the hour is 0 to 6,
            // so it follows the visibility of the panel.
            showSouhyou_ = false;

            if (hour >= t0 && hour <= t1)
            {
                showSouhyou_ = true;

                int origX = g.GetOriginX();
                int origY = g.GetOriginY();

                int offY = (view_.GetGameHeight() - 240) / 2 - 10 + CHALLENGE_STOP_HOUR;

                g.SetOrigin(0, (-5) + offY + 5);

                // Hour 0 fades the panel in. t2 = 3600 turns the time into time elapsed within
                // that hour, and alp rises from 0 to the cap t3.
                if (hour == t0)
                {
                    int t2 = 3600;

                    int alp = ((time - (t0 * t2)) * 127) / NEED_FEE_4;
                    alp *= 2;

                    int t3 = CONTEST_NEW_ALL;

                    if (alp > t3)
                    {
                        alp = t3;
                    }

                    g.SetRenderMode(1, alp, t3 - alp);

                    // During both fades the panel is drawn with drawString false; the steady hours
                    // pass true.
                    DrawMonthlyNews3(g, false, black);

                    g.SetRenderMode(0, t3, 0);
                }
                else if (hour == t1)
                {
                    // Hour 6 fades the panel out. It takes the time elapsed since the start of
                    // hour 6 and passes the same pair in swapped order (t3 - alp, alp), which
                    // reverses the hour-0 blend.
                    int t2 = 3600;

                    int alp = ((time - (t1 * t2)) * 127) / NEED_FEE_4;
                    alp *= 2;

                    int t3 = CONTEST_NEW_ALL;

                    if (alp > t3)
                    {
                        alp = t3;
                    }

                    g.SetRenderMode(1, t3 - alp, alp);

                    DrawMonthlyNews3(g, false, black);

                    g.SetRenderMode(0, t3, 0);
                }
                else
                {
                    DrawMonthlyNews3(g, true, black);
                }

                g.SetOrigin(origX, origY);
            }
            else
            {
                monthNewsFrame_ = 0;
            }
        }

        public static double GetCulcPosPrecisionDepth(double x, double y)
        {
            // Returns 0 for any input.
            double depth = 0;

            return depth;
        }

        public static Block GetBlockPos(int x, int y)
        {
            // The block grid is 60 by 60. Coordinates outside 0 to 59 give null instead of an
            // index error.
            if (x < 0 || x >= 60 || y < 0 || y >= 60)
            {
                return null;
            }

            // The depth index comes from GetPosDepth for this cell, so the result is the block at
            // the cell's current depth.
            int depth = GetPosDepth(x, y);

            Block b = allBlock_[x][y][depth];

            return b;
        }

        public static Block GetBlockPos2(int x, int y)
        {
            if (x < 0 || x >= 60 || y < 0 || y >= 60)
            {
                return null;
            }

            Block ret = null;

            // Depths 0 to 5 are scanned in order, and the first non-null block is returned. Null
            // is returned when all six are empty.
            for (int d = 0; d < 6; d++)
            {
                ret = allBlock_[x][y][d];

                if (ret != null)
                {
                    break;
                }
            }

            return ret;
        }

        public static Block GetBlockPosSameHeight(int depth, int x, int y)
        {
            if (x < 0 || x >= 60 || y < 0 || y >= 60)
            {
                return null;
            }

            // Only x and y are bounds-checked; the caller's depth is used as given.
            int d = depth;

            Block b = allBlock_[x][y][d];

            return b;
        }

        public static void DobokuGatya()
        {
        }

        /// <summary>
        /// 殻の生成
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public void GenerateEgg(int x, int y)
        {
            // Only one egg may exist at a time. The countdown below moves only while no egg is
            // present.
            if (allEgg_ >= 1)
            {
                return;
            }

            // The countdown drops by one per call, and an egg appears when it reaches 0 or less.
            // After the reset to 200, the 200th later call spawns the next egg.
            generateEggPoint_--;

            if (generateEggPoint_ > 0)
            {
                return;
            }

            // The egg's depth is one less than the cell's current depth.
            int z = GetPosDepth(x, y) - 1;

            dangeonTools_.AddElement(new DangeonTool(0, x, y, z, 0, null));

            allEgg_++;

            generateEggPoint_ = 200;
        }

        /// <summary>
        /// 大会専用の生成
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public void GenerateChallengeEgg(int x, int y)
        {
            // This challenge version ignores both the one-egg limit and the countdown, and passes
            // -1 where GenerateEgg passes 0.
            int z = GetPosDepth(x, y) - 1;

            dangeonTools_.AddElement(new DangeonTool(0, x, y, z, -1, null));
            allEgg_++;
        }

        /// <summary>
        /// 殻の取得
        /// </summary>
        /// <returns>殻情報</returns>
        public static DangeonTool GetChallengeEgg()
        {
            // Returns the first tool of kind 0, or null if there is none. Both egg generators
            // create kind 0, so a regular egg also matches.
            for (int i = 0; i < dangeonTools_.Size(); i++)
            {
                DangeonTool d = dangeonTools_.ElementAt(i);

                if (d.kind_ == 0)
                {
                    return d;
                }
            }

            return null;
        }
        public void AddHaveWater(int add)
		{
            haveWaterAmount_ += add;
        }

        public bool SubHaveWaterAmount(int sub)
        {
            // Water is subtracted only when the full amount is available. Otherwise the stock is
            // unchanged and the result is false.
            if (sub <= haveWaterAmount_)
            {
                haveWaterAmount_ -= sub;

                return true;
            }

            return false;
        }

        public int GetHaveWaterAmount( )
        {
            return haveWaterAmount_;
        }

        public void DrawHaveWaterAmount(bririlin.unity.ui.Graphics g, int x, int y)
        {
            apdat_.DrawNumImage(g, 10, GetHaveWaterAmount(), x, y);
        }

        public void DrawNeedHaveWater(bririlin.unity.ui.Graphics g, int x, int y)
        {
            apdat_.DrawNumImage(g, 10, needHaveWater_, x, y);
        }

        /// <summary>
        /// チップの削除
        /// </summary>
        /// <param name="c">チップ情報</param>
        public static void RemoveChip(data.Chip c)
        {
            // This overload always re-checks area spots after a removal.
            RemoveChip(c, true);
        }
        public static void RemoveChip(data.Chip c, bool culcSpot)
        {
            if (c == null)
            {
                return;
            }

            // A closed cell is opened instead of removing a placed chip. The chip kind's existing
            // count is raised, the block is crashed, the cell is opened, and the method returns
            // before the placed-chip removal and CulcAllAreaParam.
            if (GetOpenMap((int)c.x_, (int)c.y_) == false)
            {
                existChipAmount_[c.kind_]++;

                Block b = GetBlockPos((int)c.x_, (int)c.y_);

                bool buried = false;

                if (b != null)
                {
                    b.Crash(b, true, false);

                    if (b.buryItem_ != null)
                    {
                        buried = true;
                    }
                }

                SetOpenMap((int)c.x_, (int)c.y_);

                int depth = (int)c.z_;

                // Static ids are reset for the chip's depth and its two neighbours. The lower
                // neighbour is skipped at depth 0 and the upper one at depth 6.
                ResetStaticId(depth);

                if (depth != 0)
                {
                    ResetStaticId(depth - 1);
                }

                if (depth != 6)
                {
                    ResetStaticId(depth + 1);
                }

                ResetOffscreenId(8, 7);

                // Four items of id 6 drop at the cell's new depth, unless the crashed block holds
                // a buried item.
                if ( !buried )
                {
                    int id = 6;
                    int x = (int)c.x_;
                    int y = (int)c.y_;
                    int z = GetPosDepth( x, y );

                    for ( int i = 0; i < 4; i++ )
                    {
                        dangeonItems_.AddElement( new data.Item( id, x, y, z, true ) );
                    }
                }

                main.AppData.GetInstance().PlaySe(9);

                return;
            }

            // These three chip kinds cannot be removed, and the call returns without recalculating
            // area parameters.
            if ((c.kind_ == SAVE_DATA_EX_19) ||
                (c.kind_ == SAVE_DATA_EX_15) ||
                (c.kind_ == SAVE_DATA_EX_16))
            {
                return;
            }

            if (c != null)
            {
                CulcGatherMap();

                // A kind 20 chip is not removed, but the method still reaches CulcAllAreaParam and
                // the offscreen reset at the end.
                if (c.kind_ == 20)
                {
                    // 何しない.
                }
                else
                {
                    SetCanSetChipTrue(c);

                    InitWoodMap( (int)c.x_, (int)c.y_ );

                    // Only the first chip on the same whole-number cell is removed, because the
                    // loop breaks after handling it.
                    for (int i = 0; i < allChips_.Size(); i++)
                    {
                        if ((int)(allChips_.ElementAt(i).x_) == (int)c.x_ &&
                            (int)(allChips_.ElementAt(i).y_) == (int)c.y_)
                        {
                            // While replacing, the chip neither bursts its items nor returns to
                            // the inventory; the existing count, maps and fee are still updated.
                            if (IsReplaceNow() == false)
                            {
                                allChips_.ElementAt(i).BurstItem();
                            }

                            int kind = allChips_.ElementAt(i).kind_;

                            data.Chip temptChip = allChips_.ElementAt( i );

                            if ( IsReplaceNow() == false )
                            {
                                AddHaveChip2(kind);
                            }

                            existChipAmount_[kind]--;

                            // Removing a light chip clears the brightness value of its cell.
                            if ( temptChip.IsLight() )
                            {
                                brightMap_[(int)c.x_][(int)c.y_] = 0;
                            }

                            SubAllSightSum( temptChip.upHuddenSight_ );
                            AddUpdateDijkstraMapList( temptChip );

                            // The area id is read before the chip is removed and the maps are
                            // rebuilt, because the rebuild can change it. After a replace, both
                            // the old area and the target block's new area are re-checked when
                            // they differ.
                            int beforeAreaId = areaProductIdMap_[(int)c.x_][(int)c.y_];

                            allChips_.RemoveElementAt(i);


                            // The maps are rebuilt only after the chip has left allChips_, so the
                            // discovery, quality and treasure passes no longer see it.
                            MakeVariousMapAll();
                            CulcDiscoverUp();
                            CulcQualityUp();
                            MakeTresureMap();

                            if (culcSpot)
                            {
                                CheckAreaChipSpot(beforeAreaId);

                                if (IsReplaceNow() && targetBlock_ != null)
                                {
                                    int tempX = (int)targetBlock_.x_;
                                    int tempY = (int)targetBlock_.y_;

                                    int afterAreaId = GetAreaProductId(tempX, tempY);

                                    if (beforeAreaId != afterAreaId)
                                    {
                                        CheckAreaChipSpot(afterAreaId);
                                    }
                                }
                            }

                            // 削除の場合の修正.
                            int fee = c.GetEntranceFee();

                            // The subtracted fee adds 10 when the chip was not set first, shows
                            // block compatibility, and passes CheckBlockCompUp against the block
                            // at its cell.
                            if (c.setFirst_ == false)
                            {
                                data.Block temptBlock = GetBlockPos((int)c.x_, (int)c.y_);

                                if (temptBlock != null)
                                {
                                    if (c.blockCompShow_ && c.CheckBlockCompUp(temptBlock))
                                    {
                                        fee += 10;
                                    }
                                }
                            }

                            SubEntranceFee(fee);
                            main.AppData.GetInstance().PlaySe( 9 );
                            break;
                        }
                    }
                }
            }

            // Area parameters are recalculated for every path that gets past the early returns,
            // including kind 20 and the case where no chip matched.
            CulcAllAreaParam();

            ResetOffscreenId( 8, 6 );
        }

        /// <summary>
        /// チップを掘るためのコストを表示
        /// </summary>
        /// <param name="g">描画</param>
        public void DrawChipDigCost(bririlin.unity.ui.Graphics g)
        {
            // The cost is shown only for a touched chip whose cell is already open, placed 12 and
            // 8 pixels from the chip's draw position.
            if (touchChip_ == null)
            {
                return;
            }
            int x2 = touchChip_.GetQuaX();
            int y2 = touchChip_.GetQuaY();

            if (GetOpenMap((int)touchChip_.x_, (int)touchChip_.y_) == false)
            {
                return;
            }

            DrawChipDigCost(g, x2 + 12, y2 + 8);
        }

        /// <summary>
        /// チップを掘るためのコストを表示
        /// </summary>
        /// <param name="g">描画</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        public void DrawChipDigCost(bririlin.unity.ui.Graphics g, int x, int y)
        {
            // Nothing is drawn unless buildSelect_ is 0.
            if (buildSelect_ != 0)
            {
                return;
            }

            if (touchChip_ == null)
            {
                return;
            }

            int temptDigCost = touchChip_.digCost_;

            // The world position is turned into a screen position by subtracting the camera
            // offset.
            int drawX = (int)(x - camX_);
            int drawY = (int)(y - camY_);

            int font = 29;

            // A cost above the dig power switches to number font 84 and sets cantSelectCursor_.
            // Drawing this cost therefore also changes the cursor state.
            if (temptDigCost > GetDigPower())
            {
                font = 84;
                cantSelectCursor_ = true;
            }

            int drawc = 0;

            if (temptDigCost >= 10000)
            {
                drawc = SAVE_DATA_EX_16;
            }
            else if (temptDigCost >= FEVER_TIME_MAX)
            {
                drawc = 12;
            }
            else if (temptDigCost >= 100)
            {
                drawc = 8;
            }
            else if (temptDigCost >= 10)
            {
                drawc = 4;
            }
            else if (temptDigCost >= 0)
            {
                drawc = 0;
            }

            // A cost of 0 or less draws nothing.
            if (temptDigCost >= 1)
            {
                apdat_.resGame_.DrawSeb(g, drawX - 5, drawY - DIG_DRAW_Y, 38, 0);
                apdat_.DrawNumImage(g, font, temptDigCost, drawX + 2, drawY - SAVE_DATA_EX_19, 2);
            }
        }

        /// <summary>
        /// 時間操作ボタンの描画
        /// </summary>
        /// <param name="g">描画</param>
        public static void DrawControlTimeButton(bririlin.unity.ui.Graphics g)
        {
            // State 0 draws a still image. State 1 cycles 3 images, changing every 5 frames. Any
            // other state draws nothing and registers no touch.
            int x = 183;
            int y = 56;

            if (timeControl_ == 0)
            {
                main.AppData.GetInstance().resGame_.DrawSeb(g, x, y, 27, 0);
            }
            else if (timeControl_ == 1)
            {
                int gif = (frame_ / 5) % 3;

                main.AppData.GetInstance().resGame_.DrawSeb(g, x - 2, y - 2, 28, gif);
            }

            if (timeControl_ == 0)
            {
                // Both states register the same 40 by 20 touch area at the button, but with
                // different codes, so a tap is handled according to the current state.
                surface.GameView.AddTouch(g, 5, x, y, 40, 20, 1048577);
            }
            else if (timeControl_ == 1)
            {
                surface.GameView.AddTouch(g, 5, x, y, 40, 20, 1048576);
            }
        }

        /// <summary>
        /// アイテムの追加
        /// </summary>
        /// <param name="id">アイテムID</param>
        public static void AddNewMoveItem(int id)
        {
            AddNewMoveItem(id, 1);
        }

        /// <summary>
        /// アイテムの追加
        /// </summary>
        /// <param name="id">アイテムID</param>
        /// <param name="amount">増える数</param>
        public static void AddNewMoveItem(int id, int amount)
        {
            // Counts are capped at 999. For example, 995 plus 10 stores 999.
            haveItemAll_[id] += amount;

            if (haveItemAll_[id] > 999)
            {
                haveItemAll_[id] = 999;
            }
        }

        /// <summary>
        /// アイテム減少
        /// </summary>
        /// <param name="id">アイテムID</param>
        public static void SubNewMoveItem(int id)
        {
            SubNewMoveItem(id, 1);
        }

        /// <summary>
        /// アイテム減少
        /// </summary>
        /// <param name="id">アイテムID</param>
        /// <param name="amount">減少数</param>
        public static void SubNewMoveItem(int id, int amount)
        {
            // Decrements one at a time, so an amount of 0 or less leaves the count unchanged.
            for (int i = 0; i < amount; i++)
            {
                haveItemAll_[id]--;
            }
        }

        /// <summary>
		/// ポップアップの描画
		/// </summary>
		public void DrawPopup(bririlin.unity.ui.Graphics g)
        {
            // No popup is drawn while a challenge egg or seedling is being placed.
            if (nowSetChallengeEgg_ || nowSetChallengeNaegi_)
            {
                return;
            }

            // The popup is drawn only when this form is on top and buildSelect_ is -2.
            if ((formMan_.GetTopForm() == this) && buildSelect_ == -2)
            {
                int gameHei = view_.GetGameHeight();

                bool gojp = false;

                // A target block of kind 46 skips the 60-pixel adjustment below.
                if (targetBlock_ != null && targetBlock_.kind_ == 46)
                {
                    gojp = true;
                }

                if (!gojp)
                {
                    if (!IsCameraScrollOnly())
                    {
                        // When the info popup is active, something is selected and the bottom info
                        // panel is shown, the popup's bottom edge moves up by 60 pixels so the
                        // panel is not covered.
                        if (showInfoPopup_ > 0)
                        {
                            if ((touchChip_ != null || targetBlock_ != null))
                            {
                                if (bottomInfoShow_)
                                {
                                    gameHei -= 60;
                                }
                            }
                        }
                    }
                }

                gameHei += GetBottomHumanInfoOffY();

                // After the popup buffer is drawn, a clip is popped and then cleared, so the draw
                // call is expected to leave one clip pushed.
                apdat_.DrawPopupBuffer(g, 0, gameHei);

                g.PopClip();
                g.ClearClip();
            }
        }

        public void InitItemInfoListAll()
        {
            // A -1 in column 0 marks an empty row; the other columns of a row are left as they
            // were.
            infoItemListSize_ = 0;

            for (int i = 0; i < 100; i++)
            {
                infoItemList_[i][0] = -1;
            }
        }
        public void SubItemInfoList( int index )
        {
            // The size is decreased only when index is within 0 to 99.
            for ( int i = 0; i < 100; i++ )
            {
                if ( i == index )
                {
                    infoItemList_[i][0] = -1;
                    infoItemListSize_--;

                    break;
                }
            }
            
            // Rows after index shift down by one, and each vacated row is marked empty, which
            // keeps used rows contiguous from row 0. For example, removing row 2 of rows 0 to 4
            // moves rows 3 and 4 to 2 and 3 and empties row 4.
            for ( int i = index; i < 99; i++ )
            {
                infoItemList_[i][0] = infoItemList_[i + 1][0];
                infoItemList_[i][1] = infoItemList_[i + 1][1];
                infoItemList_[i][2] = infoItemList_[i + 1][2];
                infoItemList_[i][3] = infoItemList_[i + 1][3];

                infoItemList_[i + 1][0] = -1;
            }
        }
        public static void AddItemInfoList( data.Item item )
        {
            // The item takes the first empty row, starting off-screen at x -92 and y 90 with step
            // 0. When all 100 rows are used, the item is not added.
            for ( int i = 0; i < 100; i++ )
            {
                if ( infoItemList_[i][0] == -1 )
                {
                    infoItemList_[i][0] = item.kind_;
                    infoItemList_[i][1] = -92;
                    infoItemList_[i][2] = 90;
                    infoItemList_[i][3] = 0;
                    infoItemListSize_++;
                    
                    break;
                }
            }
        }

        public void DrawInfoItemAll( bririlin.unity.ui.Graphics g )
        {
            // Nothing is drawn while another form is on top or while watchMode_ is set.
            if ( formMan_.GetTopForm() != this )
            {
                return;
            }

            if ( watchMode_ )
            {
                return;
            }

            for ( int i = 0; i < 100; i++ )
            {
                int[] a = infoItemList_[i];

                if ( a[0] == -1 )
                {
                    continue;
                }

                int x = a[1];
                int y = a[2];
                int id = a[0];

                // Each row draws a frame, the item name, a clipped icon, and then one rarity mark
                // for each rarity level, spaced 5 pixels apart.
                apdat_.resCom_.DrawSeb( g, x, y, 59 );

                g.SetColor(30, 30, 30);
                g.DrawString2(string.Empty + main.AppData.itemData_[id].name_, x + 20, y + 7);

                data.Item.DrawDirectClipping(g, x + 4 + 7, y + 7 + 7, id, SAVE_DATA_EX_15, SAVE_DATA_EX_15);

                int rar = data.Item.GetRareFromKind( id );
                int inter = 5;

                for ( int j = 0; j < rar; j++ )
                {
                    apdat_.resCom_.DrawSeb(g, x + 20 + (j * inter), y + 1, ALL_CHARACTER_ALLY_AMOUNT);
                }
            }
        }

        public void UpDateInfoItemList()
        {
            // Rows are contiguous, so the first empty row ends the pass.
            for ( int i = 0; i < 100; i++ )
            {
                if ( infoItemList_[i][0] == -1 )
                {
                    break;
                }

                // A row waits until the row before it has finished sliding in, that is until its
                // step reaches SAVE_DATA_EX_GAMESPEED, so items enter one after another.
                if ( ( i - 1 ) >= 0 && infoItemList_[i - 1][3] < SAVE_DATA_EX_GAMESPEED )
                {
                    break;
                }

                // Below the step limit the row slides in horizontally by INFO_MOVE_X for its step,
                // and plays a sound on step 1 chosen by rarity (3 or more uses a different
                // effect). After that it moves up by INFO_MOVE_Y.
                infoItemList_[i][3]++;

                if ( infoItemList_[i][3] < SAVE_DATA_EX_GAMESPEED )
                {
                    infoItemList_[i][1] += INFO_MOVE_X[infoItemList_[i][3]];

                    if ( infoItemList_[i][3] == 1 )
                    {
                        if ( main.AppData.itemData_[infoItemList_[i][0]].rare_ >= 3 )
                        {
                            apdat_.PlaySe( SAVE_DATA_EX_16 );
                        }
                        else
                        {
                            apdat_.PlaySe( SAVE_DATA_EX_15 );
                        }
                    }
                }
                else
                {
                    int num = infoItemList_[i][3];
                    infoItemList_[i][2] -= INFO_MOVE_Y[num];
                }

                // A row that has risen to y 20 or less is removed, and the rows after it shift
                // down into its place.
                if ( infoItemList_[i][2] <= 20 )
                {
                    SubItemInfoList( i );
                }
            }
        }

        /// <summary>
        /// 撃退情報欄を描画
        /// </summary>
        /// <param name="g">描画</param>
        public void DrawBreakChipInfo(bririlin.unity.ui.Graphics g)
        {
        }

        /// <summary>
		/// ミニ情報ウィンドウ表示
		/// </summary>
		public void DrawPetitInfoWindow(bririlin.unity.ui.Graphics g)
        {
        }

        /// <summary>
        /// 通過率
        /// </summary>
        /// <param name="hour">時間</param>
        public int GetPasserPercent(int hour)
        {
            // Returns CANT_PASS_WATER_AMOUNT for any hour.
            int c = CANT_PASS_WATER_AMOUNT;

            return c;
        }

        /// <summary>
        /// 残ってる作業があるか
        /// </summary>
        public bool CheckRestWork()
        {
            bool ret = false;

            // Returns true as soon as any chip has constFinish_ false; an empty chip list gives
            // false.
            for (int i = 0; i < allChips_.Size(); i++)
            {
                if (allChips_.ElementAt(i).constFinish_ == false)
                {
                    ret = true;

                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// ダイクストラ法
        /// </summary>
        public static void CheckUpdateDijkstra(int x, int y, Block b)
        {
            if (b == null)
            {
                return;
            }

            // Only blocks of kind 3 can trigger a route update.
            if (b.kind_ != 3)
            {
                return;
            }

            // An update is reserved when a cell's passability no longer matches map_. That happens
            // when map_ marks the cell unreachable (int.MaxValue) but its water is now below the
            // threshold, or marks it reachable but its water has reached the threshold. map_ is
            // indexed [y][x], while reservedMap_ is indexed [x][y].
            bool isDijkstraWork = false;

            if (map_[y][x] == int.MaxValue)
            {
                if (b.waterAmount_ < CANT_PASS_WATER_AMOUNT)
                {
                    isDijkstraWork = true;
                }
            }

            if ((map_[y][x] != int.MaxValue) &&
                b.waterAmount_ >= CANT_PASS_WATER_AMOUNT)
            {
                isDijkstraWork = true;
            }

            // reservedMap_ keeps a cell from being queued twice until InitDikstraReservMap clears
            // the flags.
            if (isDijkstraWork && reservedMap_[x][y] == false)
            {
                SetDijkstraReservMap(x, y);
                reservedMap_[x][y] = true;
            }
        }

        public static void InitDikstraReservMap()
        {
            // Clears the queue and all 60 by 60 reserved flags together, so the two stay
            // consistent.
            dijkstraReservMap_.RemoveAllElements();

            for (int x = 0; x < 60; x++)
            {
                for (int y = 0; y < 60; y++)
                {
                    reservedMap_[x][y] = false;
                }
            }
        }
        public static void SetDijkstraReservMap(int x, int y)
        {
            // New cells are refused once the queue size exceeds ZUKAN_AMOUNT, so it holds at most
            // ZUKAN_AMOUNT + 1 entries.
            if (dijkstraReservMap_.Size() > ZUKAN_AMOUNT)
            {
                return;
            }

            // tempt_ is a shared buffer. Storing a clone gives each queued entry its own array, so
            // later writes to tempt_ do not change cells already queued.
            tempt_[0] = x;
            tempt_[1] = y;
            dijkstraReservMap_.AddElement((int[])tempt_.Clone());
        }
    }
}
