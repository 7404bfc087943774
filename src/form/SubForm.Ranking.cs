/*
 * Tests and draws item composition by checking up to three (item, amount) slots of a CompItem
 * against GameForm.haveItemAll_. Also plays the park ranking reveal, a frame-timed sequence whose
 * rank comes from ConvertRankingRank scoring cont_point_sum2 against a per-stage target.
 * CulcNowSpotList gathers the discovered spot indexes. The partial also declares constants and the
 * frame_ counter that the drawing methods read.
 */
using Assets.Scripts.data;
using bririlin.unity.ui;
using main;
using surface;
using System;
using bririlin.unity.form;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// GetNeedItemList holds three pairs at indices 0/1, 2/3 and 4/5. A pair with a negative
        /// item or an amount of 0 or less is skipped. The result is false if any remaining pair
        /// needs more than is owned, and true when no pair applies.
        /// </summary>
        public bool CheckCompositable(int id)
        {
            CompItem item = AppData.GetTargetCompItem(id);
            int[] list = item.GetNeedItemList();
            bool flag = true;
            if ((list[0] >= 0) && (list[1] > 0))
            {
                if (GameForm.haveItemAll_[list[0]] < list[1])
                {
                    flag = false;
                }
            }
            if ((list[2] >= 0) && (list[3] > 0))
            {
                if (GameForm.haveItemAll_[list[2]] < list[3])
                {
                    flag = false;
                }
            }
            if ((list[4] >= 0) && (list[5] > 0))
            {
                if (GameForm.haveItemAll_[list[4]] < list[5])
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// The title shows equipSelect_ + 1 over the estimate list size. Each material row draws a
        /// mark with frame 1 when stock suffices and frame 2 when it does not, then the name,
        /// needed and owned counts, rarity pips and icon. flag records whether every used slot is
        /// satisfied.
        /// </summary>
        public void DrawCompositionInfoWindow(Graphics g)
        {
            int amount = CompItem.GetCompositionEstimateListAmount();
            this.DrawNewWindow(0xde, 180, g, 14, 0x20, 0xd3, 0x87, LT("合成情報 <0>/<1>", (equipSelect_ + 1) + "\t" + amount));
            g.SetOrigin(0, boxOffY_ALL_ + 20);
            g.SetOrigin(0, g.GetOriginY() - 11);
            CompItem item = AppData.GetTargetCompItem(compInfoItemId_);
            int[] list = item.GetNeedItemList();
            this.apdat_.resCom_.DrawSeb(g, 17f, 66f, 0x39, 0);
            bool flag = true;
            // Frame 3 is drawn on all three slots first, so unused slots keep it and used slots
            // draw over it.
            this.apdat_.resCom_.DrawSeb(g, 25f, 130f, 0x39, 3);
            this.apdat_.resCom_.DrawSeb(g, 25f, 152f, 0x39, 3);
            this.apdat_.resCom_.DrawSeb(g, 25f, 174f, 0x39, 3);
            if ((list[0] >= 0) && (list[1] > 0))
            {
                if (GameForm.haveItemAll_[list[0]] >= list[1])
                {
                    this.apdat_.resCom_.DrawSeb(g, 25f, 130f, 0x39, 1);
                }
                else
                {
                    this.apdat_.resCom_.DrawSeb(g, 25f, 130f, 0x39, 2);
                    flag = false;
                }
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString(data.Item.GetName(list[0]), 0x4f, 0x87, 2);
                this.apdat_.DrawNumImage(g, 10, (long) list[1], 0x92, 0x88, 4);
                this.apdat_.DrawNumImage(g, 10, (long) GameForm.haveItemAll_[list[0]], 0xc9, 0x88, 4);
                int rare1 = data.Item.GetRareFromKind(list[0]);
                int gaugeX1 = 0x1f;
                int gaugeY1 = 0x81;
                DrawRareGauge(g, rare1, gaugeX1, gaugeY1);
                data.Item.DrawDirectClipping(g, 40, 0x8e, list[0], 20, 20);
            }
            if ((list[2] >= 0) && (list[3] > 0))
            {
                if (GameForm.haveItemAll_[list[2]] >= list[3])
                {
                    this.apdat_.resCom_.DrawSeb(g, 25f, 152f, 0x39, 1);
                }
                else
                {
                    this.apdat_.resCom_.DrawSeb(g, 25f, 152f, 0x39, 2);
                    flag = false;
                }
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString(data.Item.GetName(list[2]), 0x4f, 0x9d, 2);
                this.apdat_.DrawNumImage(g, 10, (long) list[3], 0x92, 0x9e, 4);
                this.apdat_.DrawNumImage(g, 10, (long) GameForm.haveItemAll_[list[2]], 0xc9, 0x9e, 4);
                int rare2 = data.Item.GetRareFromKind(list[2]);
                int gaugeX2 = 0x1f;
                int gaugeY2 = 0x97;
                DrawRareGauge(g, rare2, gaugeX2, gaugeY2);
                data.Item.DrawDirectClipping(g, 40, 0xa4, list[2], 20, 20);
            }
            if ((list[4] >= 0) && (list[5] > 0))
            {
                if (GameForm.haveItemAll_[list[4]] >= list[5])
                {
                    this.apdat_.resCom_.DrawSeb(g, 25f, 174f, 0x39, 1);
                }
                else
                {
                    this.apdat_.resCom_.DrawSeb(g, 25f, 174f, 0x39, 2);
                    flag = false;
                }
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString(data.Item.GetName(list[4]), 0x4f, 0xb3, 2);
                this.apdat_.DrawNumImage(g, 10, (long) list[5], 0x92, 180, 4);
                this.apdat_.DrawNumImage(g, 10, (long) GameForm.haveItemAll_[list[4]], 0xc9, 180, 4);
                int rare3 = data.Item.GetRareFromKind(list[4]);
                int gaugeX3 = 0x1f;
                int gaugeY3 = 0xad;
                DrawRareGauge(g, rare3, gaugeX3, gaugeY3);
                data.Item.DrawDirectClipping(g, 40, 0xba, list[4], 20, 20);
            }
            this.apdat_.DrawHasen(g, 0x18, 0x7a, 0x40, 1);
            this.apdat_.DrawHasen(g, 0x97, 0x7a, 0x40, 1);
            g.ClearClip();
            this.apdat_.resCom_.DrawSeb(g, 94f, 117f, 0x39, 4);
            g.SetColor(AppData.COLOR_TEXT_BLACK);
            g.DrawString(CompItem.GetName(compInfoItemId_), 0x62, 0x52, 2);
            string caption = string.Empty;
            caption = CompItem.GetCaption(compInfoItemId_);
            g.SetColor(AppData.COLOR_TEXT_BLACK);
            g.DrawString2(LF("9"), caption, 120f, 99f, 2);
            item.DrawIcon(g, 0x1a, 0x50);
            CompItem item2 = AppData.GetTargetCompItem(compInfoItemId_);
            int rare = item2.rare_;
            int gaugeX = 0x30;
            int gaugeY = 0x4c;
            DrawRareGauge(g, rare, gaugeX, gaugeY);
            this.apdat_.DrawNumImage(g, 10, (long) GameForm.haveCompItemAll_[compInfoItemId_], 0xc9, 0x53, 4);
            // When buyLimit_ minus current holdings is 0 or less, the cannot-make text replaces
            // the button, whatever the material stock.
            int haveCount = GameForm.haveCompItemAll_[compInfoItemId_];
            int remaining = item2.buyLimit_ - haveCount;
            if (remaining <= 0)
            {
                g.SetColor(0x16, 0x16, 0x16);
                g.DrawString("これ以上作れません", 120f, 204f, 2);
            }
            else if (flag)
            {
                g.SetColor(AppData.COLOR_SELECT_FILL);
                g.FillRect(84f, 202f, 70f, 16f);
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString("合成する", 120f, 204f, 2);
                this.apdat_.resCom_.seb[7].Draw(g, 157f, 209f, this.apdat_.resCom_.img, -1);
                int width = 40;
                int height = 0x1e;
                // Touch id 2 covers an 80x30 area centred on (120, 209) and is registered only
                // when composition is possible.
                GameView.AddTouch(g, 2, 120 - width, 0xd1 - (height / 2), width * 2, height);
            }
            else
            {
                g.SetColor(0x6e, 0x6e, 0x6e);
                g.DrawString("合成する", 120f, 204f, 2);
            }
            // Both arrows bob outward by 0 to 3 px over a 20-frame cycle, (frame_ % 20) / 5; frame
            // 13 gives 2.
            int leftX = (120 - ARROR_WIDTH) - 6;
            leftX -= (this.frame_ % 20) / 5;
            GameView.AddTouch(g, 1, leftX, 0x31, this.apdat_.resCom_.seb[0x37], 3, GameView.KEYID_LEFT);
            GameView.AddTouch(g, 1, (120 + ARROR_WIDTH) + 3 + ((this.frame_ % 20) / 5), 0x31, this.apdat_.resCom_.seb[0x37], 2, GameView.KEYID_RIGHT);
        }

        /// <summary>
        /// Draws one pip per rarity point, 6 px apart; 0 or less draws none.
        /// </summary>
        public static void DrawRareGauge(Graphics g, int val, int x, int y)
        {
            int count = val;
            for (int i = 0; i < count; i++)
            {
                AppData.GetInstance().resCom_.DrawSeb(g, (float) (x + (i * 6)), (float) y, 0x61, 1);
            }
        }

        /// <summary>
        /// Stages 0 to 4 of contestClearCount_ pick the targets 320, 800, 1300, 2000 and 3000 and a
        /// matching title. Any other count keeps 100 and an empty title. nowRank and award_point
        /// are recomputed on every draw. The reveal is timed by frame_: rolling digits, captions
        /// changing at 60, 150 and 180, and the acknowledge button with touch 2 from frame 220.
        /// </summary>
        public void DrawParkRankingWindow(Graphics g)
        {
            string message = string.Empty;
            string title = string.Empty;
            int clearPoint = 100;
            switch (GameForm.contestClearCount_)
            {
                case 0:
                    clearPoint = 320;
                    break;

                case 1:
                    clearPoint = 800;
                    break;

                case 2:
                    clearPoint = 0x514;
                    break;

                case 3:
                    clearPoint = 0x7d0;
                    break;

                case 4:
                    clearPoint = 0xbb8;
                    break;
            }
            nowRank = CulcRanking_score(1, clearPoint);
            switch (GameForm.contestClearCount_)
            {
                case 0:
                    title = "地域公園ランキング";
                    break;

                case 1:
                    title = "全国公園ランキング";
                    break;

                case 2:
                    title = "世界公園ランキング";
                    break;

                case 3:
                    title = "宇宙公園ランキング";
                    break;

                case 4:
                    title = "ﾐﾗｲ公園ランキング";
                    break;
            }
            award_point = cont_point_sum2;
            this.DrawNewWindow(210, 180, g, 20, 0x21, 0xc7, 0x8a, "ランキング発表");
            g.SetOrigin(0, boxOffY_ALL_ + 20);
            int offsetY = -7;
            int animFrame = (this.frame_ / 15) % 4;
            this.apdat_.resCom_.DrawSeb(g, 29f, (float) (0x54 + offsetY), 0xc9, animFrame);
            g.SetColor(0x16, 0x16, 0x16);
            g.DrawString(title, 33f, 60f, 1);
            g.SetColor(0x16, 0x16, 0xff);
            // ISForShenHe only switches the suffix drawn after the score.
            if (!GameDefines.ISForShenHe)
            {
                g.DrawString(award_point + " P", 202f, 60f, 4);
            }
            else
            {
                g.DrawString(award_point + " 点", 202f, 60f, 4);
            }
            // startFrame is 0, so elapsed equals frame_.
            int startFrame = 0;
            int elapsed = this.frame_ - startFrame;
            int rollStart = 20;
            int onesStop = 120;
            int tensStop = 80;
            int hundredsStop = 50;
            int numX = 0x6b;
            int numY = 0x68 + offsetY;
            int rank = nowRank;
            // Splits rank into decimal digits, so 247 gives 2, 4 and 7. digits rises for a
            // non-zero hundreds or tens digit, yet every branch below sets the same stop frames:
            // ones at 120, tens at 80, hundreds at 50.
            int hundreds = rank / 100;
            int tens = (rank - (hundreds * 100)) / 10;
            int ones = (rank - (hundreds * 100)) - (tens * 10);
            int digits = 1;
            if (hundreds != 0)
            {
                digits++;
            }
            if (tens != 0)
            {
                digits++;
            }
            if (digits == 3)
            {
                onesStop = 120;
                tensStop = 80;
                hundredsStop = 50;
            }
            else if (digits == 2)
            {
                onesStop = 120;
                tensStop = 80;
                hundredsStop = 50;
            }
            else if (digits == 1)
            {
                onesStop = 120;
                tensStop = 80;
                hundredsStop = 50;
            }
            // From frame 20, each slot shows AppData.Random(9) + 1 until its stop frame. After
            // that, hundreds shows only if non-zero, and tens only if hundreds or tens is
            // non-zero, so rank 7 ends as a lone digit in the ones slot. Before frame 20 no digit
            // is drawn.
            if ((elapsed >= rollStart) && (elapsed < hundredsStop))
            {
                this.apdat_.DrawNumImage(g, 0xc6, (long) (AppData.Random(9) + 1), numX + 8, numY, 4);
            }
            else if ((elapsed >= hundredsStop) && (hundreds != 0))
            {
                this.apdat_.DrawNumImage(g, 0xc6, (long) hundreds, numX + 8, numY, 4);
            }
            if ((elapsed >= rollStart) && (elapsed < tensStop))
            {
                this.apdat_.DrawNumImage(g, 0xc6, (long) (AppData.Random(9) + 1), numX + 0x10, numY, 4);
            }
            else if (elapsed >= tensStop)
            {
                if ((hundreds != 0) || (tens != 0))
                {
                    this.apdat_.DrawNumImage(g, 0xc6, (long) tens, numX + 0x10, numY, 4);
                }
            }
            if ((elapsed >= rollStart) && (elapsed < onesStop))
            {
                this.apdat_.DrawNumImage(g, 0xc6, (long) (AppData.Random(9) + 1), numX + 0x18, numY, 4);
            }
            else if (elapsed >= onesStop)
            {
                this.apdat_.DrawNumImage(g, 0xc6, (long) ones, numX + 0x18, numY, 4);
            }
            this.apdat_.resCom_.DrawSeb(g, 137f, (float) (0x6f + offsetY), 0xc4, 1);
            // After frame 150, the band sprite is drawn twice in a 178x25 clip at y 51 (bandOffset
            // -51). Its frame index cycles 0 to 9 every 40 frames, and the second copy runs 20
            // frames ahead.
            if (this.frame_ > 150)
            {
                int bandOffset = (-50 - offsetY) - 8;
                g.SetClip(29f, 85f, 178f, 25f);
                this.apdat_.resCom_.DrawSeb(g, 0f, (float) -bandOffset, 0xc5, (this.frame_ % 40) / 4);
                int loopFrame = ((this.frame_ + 20) + 40) % 40;
                this.apdat_.resCom_.DrawSeb(g, 0f, (float) -bandOffset, 0xc5, loopFrame / 4);
                g.ClearClip();
            }
            // Effect frames 0 to 4 play over frames 120 to 129, two game frames each, as the ones
            // digit settles.
            if ((this.frame_ >= 120) && (this.frame_ < 130))
            {
                int effectFrame = this.frame_ - 120;
                this.apdat_.resEffect_.DrawSeb(g, 121f, (float) (0x6e + offsetY), 3, effectFrame / 2);
            }
            int textY = 0xa7;
            g.SetColor(AppData.COLOR_TEXT_BLACK);
            if ((this.frame_ > 0) && (this.frame_ <= 60))
            {
                g.DrawString(LT(string.Empty, message), 120f, (float) textY, 2);
            }
            if ((this.frame_ > 60) && (this.frame_ < 150))
            {
                // A stored previous result of 1000 is treated as a first attempt; any other value
                // is passed to LT for the caption.
                int lastResult = GameForm.allAwardResult_[GameForm.contestClearCount_];
                if (lastResult == 0x3e8)
                {
                    g.DrawString2("今回初挑戦との事ですが順位は…", 120f, (float) textY, 2);
                }
                else
                {
                    g.DrawString2(LT(string.Empty, (long) lastResult), 120f, (float) textY, 2);
                }
            }
            if ((this.frame_ > 150) && (this.frame_ <= 180))
            {
                // rankingSEPlayed_ sets jingle_ to 20 only once while it stays true.
                if (!rankingSEPlayed_)
                {
                    jingle_ = 20;
                    rankingSEPlayed_ = true;
                }
                g.DrawString(LT(string.Empty, (long) nowRank), 120f, (float) textY, 2);
            }
            if (this.frame_ > 180)
            {
                g.DrawString("おめでとうございます!!", 120f, (float) textY, 2);
            }
            if (this.frame_ >= 220)
            {
                int buttonOffsetY = -8;
                g.SetColor(AppData.COLOR_SELECT_FILL);
                g.FillRect(99f, (float) (0xc9 + buttonOffsetY), 40f, 16f);
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString("了解", 120f, (float) (0xcc + buttonOffsetY), 2);
                this.apdat_.resCom_.seb[7].Draw(g, 143f, (float) (210 + buttonOffsetY), this.apdat_.resCom_.img, -1);
                GameView.AddTouch(2);
            }
        }

        /// <summary>
        /// Scores the static cont_point_sum2 against clearPoint; lv does not enter the result.
        /// </summary>
        public static int CulcRanking_score(int lv, int clearPoint)
        {
            int score = 0;
            score = cont_point_sum2;
            int targetScore = clearPoint;
            return ConvertRankingRank(score, targetScore);
        }

        /// <summary>
        /// Takes the truncated percent of the target and maps it by bands. 100% or more gives rank
        /// 1. From 75 to 99 the rank falls from 50 by 2 per percent; from 50 to 74, from 250 by 8;
        /// from 25 to 49, from 500 by 10; below 25, from 1000 by 20. Odd percentages below 100 add
        /// 1, and the result is capped at 999. For example, 61% gives 250 - 88 + 1 = 163.
        /// targetScore must be non-zero.
        /// </summary>
        public static int ConvertRankingRank(int score, int targetScore)
        {
            int rank = 0;
            int over = 0;
            int bonus = 0;
            int percent = (score * 100) / targetScore;
            if ((percent % 2) == 0)
            {
                bonus = 0;
            }
            else
            {
                bonus = 1;
            }
            if (percent >= 100)
            {
                bonus = 0;
            }
            if (percent >= 100)
            {
                rank = 1;
            }
            else if (percent >= 0x4b)
            {
                over = percent - 0x4b;
                rank = 50 - (over * 2);
            }
            else if (percent >= 50)
            {
                over = percent - 50;
                rank = 250 - (over * 8);
            }
            else if (percent >= 0x19)
            {
                over = percent - 0x19;
                rank = 500 - (over * 10);
            }
            else
            {
                over = percent;
                rank = 1000 - (over * 20);
            }
            rank += bonus;
            if (rank >= 0x3e7)
            {
                rank = 0x3e7;
            }
            return rank;
        }

        /// <summary>
        /// Rebuilds nowSpotList_ with the indexes of true entries in spotZukan_, in ascending
        /// order.
        /// </summary>
        public void CulcNowSpotList()
        {
            nowSpotList_.RemoveAllElements();
            for (int i = 0; i < GameForm.spotZukan_.Length; i++)
            {
                if (GameForm.spotZukan_[i])
                {
                    nowSpotList_.AddElement(i);
                }
            }
        }

        /// <summary>
        /// JOBCHANGE_TIME_2 (110) serves elsewhere in SubForm as a grey shade and as an x position
        /// for the landmark buttons.
        /// </summary>
        public const int JOBCHANGE_TIME_2 = 110;
        /// <summary>
        /// Score shown in the ranking window, copied from cont_point_sum2 on each draw.
        /// </summary>
        private int award_point;
        public const int SHOOT_LIMIT_RIGHT = 220;
        public const int TYPE_CHALLENGE_FISH = 0x4b;
        public const int TYPE_CHALLENGE_PLANT = 0x4c;
        public const int TYPE_DEVELOP_CHIP = 0x53;
        public const int TYPE_DIALOG_LOCK = 80;
        public const int TYPE_ENFORCE = 0x39;
        public const int TYPE_RANKING = 0x37;
        public const int VOTE_TARGET_X_2 = 0x7a;
        /// <summary>
        /// Timing base for the reveal, blink and bob animations in both partials.
        /// </summary>
        private int frame_;
    }
}
