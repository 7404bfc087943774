/*
 * Runs the voting part of the park concour and draws some of its pieces. MakeVoteUpEff queues a
 * flying vote and a rising "+point" mark. Each frame, UpdateVoteUpEff moves the votes along an arc
 * to their box; on arrival a vote adds its point to boxPoint_1/2/3, starts the box flash
 * (voteInEff_, voteBonusUp_) and adds a sparkle to concEffVec_, which UpdateVoteInEff and
 * UpdateConcEffect then age. ChangePreVoteTIme uses the frame to decide how a random audience
 * member leans among the entries shown so far. DrawFinalHead and DrawFinalPoint draw over the same
 * three VOTE_TARGET_X columns, where box 0, 1 and 2 are rival 1, rival 2 and the player.
 */
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using main;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        // park concour (type 62): the audience votes into three boxes, rival 1, rival 2 and the player's park.
        // a vote: {x, y, box, point, life, startX, startY, frame}
        private static readonly int[] VOTE_TARGET_X = new int[] { 82, VOTE_TARGET_X_2, VOTE_TARGET_X_3 };
        /// <summary>
        /// Every vote ends at this y and at its box's x in VOTE_TARGET_X. The sparkles, final heads
        /// and final numbers use the same columns, so a box index must stay a valid index into that
        /// array.
        /// </summary>
        private const int VOTE_TARGET_Y = 109;

        /// <summary>
        /// Starts the flying vote at its start point with frame 0, and a "+point" mark at the same
        /// x from NOW_UP_EFFECT_BOTTOM. life is the number of updates the flight takes.
        /// </summary>
        public void MakeVoteUpEff(int x, int y, int box, int point, int life)
        {
            voteUpEffAll_.AddElement(new float[] { x, y, box, point, life, x, y, 0 });
            nowUpAll_.AddElement(new float[] { x, NOW_UP_EFFECT_BOTTOM, point, 0 });
        }

        // moves the votes to their box; a vote that arrives adds its point to the box
        public void UpdateVoteUpEff()
        {
            // Walks backward so that RemoveElementAt(i) on a vote that has arrived does not skip
            // the next one.
            for (int i = voteUpEffAll_.Size() - 1; i >= 0; i--)
            {
                float[] eff = voteUpEffAll_.ElementAt(i);
                eff[7]++;
                int box = (int)eff[2];
                // The fraction of the flight done: a life of 20 gives 0.05 after the first update
                // and 1 after the twentieth. A life of 0 gives 1/0, positive infinity, so the vote
                // lands on its first update.
                float rate = eff[7] / eff[4];
                if (rate >= 1f)
                {
                    int point = (int)eff[3];
                    // Box 0 and box 1 are the rivals; any other box value goes to boxPoint_3.
                    if (box == 0)
                    {
                        boxPoint_1 += point;
                    }
                    else if (box == 1)
                    {
                        boxPoint_2 += point;
                    }
                    else
                    {
                        boxPoint_3 += point;
                    }
                    // Starts the box flash. voteInEff_ counts down from 8 in UpdateVoteInEff, and
                    // voteBonusUp_ gets point / 5, so a 10-point vote gives 2.
                    voteInEff_[box] = 8;
                    voteBonusUp_[box] = point / 5f;
                    // A sparkle at the box, stored as {x, y, box, frame}; UpdateConcEffect grows
                    // and removes it.
                    concEffVec_.AddElement(new int[] { VOTE_TARGET_X[box], VOTE_TARGET_Y, box, 0 });
                    voteUpEffAll_.RemoveElementAt(i);
                    continue;
                }
                // Moves along a straight line from the start point to the box by rate, and the Sin
                // term lifts it into an arc: at rate 0.5 the vote is 30 px above the line, and at
                // 0 and 1 it is on the line.
                eff[0] = eff[5] + (VOTE_TARGET_X[box] - eff[5]) * rate;
                eff[1] = eff[6] + (VOTE_TARGET_Y - eff[6]) * rate - (float)System.Math.Sin(rate * System.Math.PI) * 30f;
            }
        }

        // the flash of a box after a vote went in
        public void UpdateVoteInEff()
        {
            // voteInEff_ stops at 0, so a box that got no vote stays unlit.
            for (int i = 0; i < voteInEff_.Length; i++)
            {
                if (voteInEff_[i] > 0)
                {
                    voteInEff_[i]--;
                }
            }
            for (int i = 0; i < voteBonusUp_.Length; i++)
            {
                // Decays by 10% per frame and snaps to 0 below 0.01. A bonus of 2 is still 0.0103
                // after 50 frames and is zeroed on the 51st.
                voteBonusUp_[i] *= 0.9f;
                if (voteBonusUp_[i] < 0.01f)
                {
                    voteBonusUp_[i] = 0f;
                }
            }
        }

        // while an entry is shown, the audience makes up its mind (preVoteNum_) among the entries shown so far
        public void ChangePreVoteTIme(int frame)
        {
            // Decides which entries are out: frames 100 to 279 only rival 1, 280 to 459 rival 2 as
            // well, 460 to 589 the player too. Before frame 100 and from 590 on, nothing changes.
            int shown = -1;
            if (frame >= 460)
            {
                shown = 2;
            }
            else if (frame >= 280)
            {
                shown = 1;
            }
            else if (frame >= 100)
            {
                shown = 0;
            }
            if (shown < 0 || frame >= 590 || concAudVec_.Size() == 0)
            {
                return;
            }
            // Goes on only when AppData.Random(6) gives 0, so on most frames nobody changes their
            // mind, and one call picks at most one audience member.
            if (AppData.Random(6) != 0)
            {
                return;
            }
            game.Human human = concAudVec_.ElementAt(AppData.Random(concAudVec_.Size()));
            // Entries not yet shown keep weight 0, so the pick below cannot land on them; shown
            // entries get at least 1.
            int[] weight = new int[3];
            weight[0] = System.Math.Max(1, audienceGet1_);
            if (shown >= 1)
            {
                weight[1] = System.Math.Max(1, audienceGet2_);
            }
            if (shown >= 2)
            {
                // The player's weight is ten times audienceGetMy_ plus the park's popularity with
                // this person's age: age_ 1 young, 2 middle, 3 elder, and any other value uses the
                // child value.
                int pop = parkAgePopChild_;
                if (human.age_ == 1)
                {
                    pop = parkAgePopYoung_;
                }
                else if (human.age_ == 2)
                {
                    pop = parkAgePopMiddle_;
                }
                else if (human.age_ == 3)
                {
                    pop = parkAgePopElder_;
                }
                weight[2] = System.Math.Max(1, audienceGetMy_ * 10 + pop);
            }
            int sum = weight[0] + weight[1] + weight[2];
            // Weighted pick: with weights {3, 1, 25} the sum is 29, so r from 0 to 2 votes 0, r of
            // 3 votes 1, and r from 4 to 28 votes 2.
            int r = AppData.Random(sum);
            int vote = 0;
            while (r >= weight[vote])
            {
                r -= weight[vote];
                vote++;
            }
            human.preVoteNum_ = vote;
        }

        // the sparkles on the boxes
        public void UpdateConcEffect()
        {
            // Walks backward for the same reason as UpdateVoteUpEff. A sparkle is drawn with
            // frames 1 to 12, and its frame is also the half-size of the square DrawConcourWindow
            // draws.
            for (int i = concEffVec_.Size() - 1; i >= 0; i--)
            {
                int[] eff = concEffVec_.ElementAt(i);
                eff[3]++;
                if (eff[3] > 12)
                {
                    concEffVec_.RemoveElementAt(i);
                }
            }
        }

        // the marks rising from the voting audience: {x, y, point, frame}
        public void UpdateNowUpEff()
        {
            for (int i = nowUpAll_.Size() - 1; i >= 0; i--)
            {
                float[] eff = nowUpAll_.ElementAt(i);
                // Rises 1 px per frame and is removed on the 31st update, about 30 px above where
                // it started.
                eff[1] -= 1f;
                eff[3]++;
                if (eff[3] > 30)
                {
                    nowUpAll_.RemoveElementAt(i);
                }
            }
        }

        /// <summary>
        /// Clears only the marks; flying votes and box totals are left as they are.
        /// </summary>
        public void InitNowUpEff()
        {
            nowUpAll_.RemoveAllElements();
        }

        // the entry now presented (0 rival 1, 1 rival 2, 2 the player's clerk) in the big frame
        public void DrawBigHead(Graphics g, int index)
        {
            // Any index other than 0 or 1 draws the player's clerk.
            game.Human human = Clerk_1;
            if (index == 0)
            {
                human = Rival_1;
            }
            else if (index == 1)
            {
                human = Rival_2;
            }
            // Draws the person facing direction 2 inside a 34×42 clip, then restores direction_
            // and the clip so that the person's drawing elsewhere is unchanged.
            int dir = human.direction_;
            human.direction_ = 2;
            g.SetClip(104f, 27f, 34f, 42f);
            human.Draw(g, 106, 64);
            g.ClearClip();
            human.direction_ = dir;
        }

        // the three entries over their box while the votes are counted
        public void DrawFinalHead(Graphics g)
        {
            // The order matches the box indices, so each entry stands over its own box, and the
            // frame-233 sprite drawn with index i matches that box's flying votes.
            game.Human[] entries = new game.Human[] { Rival_1, Rival_2, Clerk_1 };
            for (int i = 0; i < entries.Length; i++)
            {
                int dir = entries[i].direction_;
                entries[i].direction_ = 2;
                g.SetClip((float)(VOTE_TARGET_X[i] - 12), 74f, 24f, 24f);
                entries[i].Draw(g, VOTE_TARGET_X[i] - 12, 96);
                g.ClearClip();
                entries[i].direction_ = dir;
                this.apdat_.resCom_.DrawSeb(g, (float)(VOTE_TARGET_X[i] - 8), 70f, 233, i);
            }
        }

        // the totals: the judges' points and the votes of the box
        public void DrawFinalPoint(Graphics g)
        {
            // The totals are recomputed into the fields on every draw, so they keep up with
            // boxPoint_ while votes are still arriving.
            sum_rival_1 = com_rival_1_a_end + com_rival_1_b_end + com_rival_1_c_end + boxPoint_1;
            sum_rival_2 = com_rival_2_a_end + com_rival_2_b_end + com_rival_2_c_end + boxPoint_2;
            sum_my_shop = com_my_end_a + com_my_end_b + com_my_end_c + boxPoint_3;
            int[] votes = new int[] { boxPoint_1, boxPoint_2, boxPoint_3 };
            int[] sums = new int[] { sum_rival_1, sum_rival_2, sum_my_shop };
            for (int i = 0; i < votes.Length; i++)
            {
                // A flashing box lifts its vote count by half of voteInEff_: a value of 8 draws it
                // at y 120, and a value of 1 at y 124.
                int y = 124;
                if (voteInEff_[i] > 0)
                {
                    y -= voteInEff_[i] / 2;
                }
                this.apdat_.DrawNumImage(g, 106, (long)votes[i], VOTE_TARGET_X[i] + 8, y, 4);
                // The totals appear only from frame 830 on.
                if (this.frame_ >= 830)
                {
                    this.apdat_.DrawNumImage(g, 163, (long)sums[i], VOTE_TARGET_X[i] + 8, 136, 4);
                }
            }
        }

        // the sort choices of the build list, drawn by GameForm while showSortMenu_
        public static void DrawSortBuildMenu(Graphics g, int gameHeight)
        {
            string[] names = new string[] { "標準", "サイズ順", "レア度順" };
            int w = 80;
            int h = 24;
            int x = 4;
            // Stacks the rows upward from 66 px above the bottom. With gameHeight 400 the top is
            // 400 - 66 - 72 - 4 = 258, and the rows sit at 258, 282 and 306.
            int top = gameHeight - 66 - names.Length * h - 4;
            for (int i = 0; i < names.Length; i++)
            {
                int y = top + i * h;
                if (i == GameForm.buildSortType_)
                {
                    g.SetColor(AppData.COLOR_SELECT_FILL);
                }
                else
                {
                    g.SetColor(254, 249, 237);
                }
                g.FillRect((float)x, (float)y, (float)w, (float)(h - 2));
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString(LT(names[i]), (float)(x + w / 2), (float)(y + 5), 2);
                // The row index is ORed into the touch value with 1638400, the same base
                // DrawChoiceWindow uses for its TYPE_SORT rows; the row of GameForm.buildSortType_
                // is filled as chosen.
                surface.GameView.AddTouch(g, 4, x, y, w, h - 2, 1638400 | i, TouchOption.Create(8));
            }
        }
    }
}
