/*
 * Draws every kind of SubForm window. _draw dispatches on type_ to one drawing method; most of
 * these open a window with DrawNewWindow and then move the origin to boxOffY_, so their
 * coordinates are relative to the window body. Drawing also registers the frame's touch areas
 * through GameView.AddTouch, which keeps what is drawn and what can be touched in step; a chosen
 * row usually gets touch kind 2, and other rows get kind 10 with their index ORed into the value.
 * Several methods also adjust state while drawing: they clamp select_ and page_, and set
 * selectHuman_, nowSummonAnimal_, summonAnimalCategory_ or spotSelectMax_ from what is shown. The
 * static DrawMakeInfo and DrawMakeInfoCell draw the bottom build list for GameForm.
 */
using Assets.Scripts.data;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using main;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        // draws the form by its type (Draw has set the origin of the form)
        private void _draw(Graphics g)
        {
            // Each type_ maps to one drawing method. Types not listed fall through to
            // DrawPlainWindow, so a new type needs a case here to get its own look.
            switch (type_)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 19:
                case TYPE_INVEST_DIALOG:
                case TYPE_DIALOG_LOCK:
                    DrawDialogWindow(g);
                    break;
                case 0:
                    DrawTalkWindow(g);
                    break;
                case 5:
                case 26:
                case 53:
                case 82:
                case TYPE_DEVELOP_CHIP:
                case 84:
                case TYPE_DISCOVER_ANIMAL:
                    DrawEventWindow(g);
                    break;
                case 24:
                    DrawNewsWindow(g);
                    break;
                case 6:
                    DrawPumpkinShop(g);
                    break;
                case 11:
                    DrawMenu2(g, 0, 0);
                    AddSubMenuSelectTouch(g);
                    break;
                case 18:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                case 64:
                case TYPE_DEVELOP_MENU:
                case TYPE_ACT_MENU:
                    DrawMenu(g, 1, submenuIndex_);
                    AddMenuSelectTouch(g, 1, submenuIndex_);
                    break;
                case TYPE_SAVE_MENU:
                    DrawMenu(g, 0, 0);
                    AddMenuSelectTouch(g, 0, 0);
                    break;
                case 20:
                    DrawSelectCompositionWindow(g);
                    break;
                case 21:
                    DrawCompositionInfoWindow(g);
                    break;
                case 22:
                    DrawHaveItem(g);
                    break;
                case 23:
                    DrawMakeWindow(g);
                    DrawMakeUseObject(g);
                    {
                        // the effects are in the places of the making area (nowOffY_ is its top)
                        int makeOriginX = g.GetOriginX();
                        int makeOriginY = g.GetOriginY();
                        // The saved origin is put back before DrawMakeLvupWindow, which draws in
                        // the form's own origin.
                        g.SetOrigin(0, nowOffY_);
                        DrawMakeEffect(g);
                        DrawMakeExp(g);
                        DrawMakeLevelUp(g);
                        DrawGouseiEventAll(g);
                        g.SetOrigin(makeOriginX, makeOriginY);
                    }
                    DrawMakeLvupWindow(g);
                    break;
                case 25:
                    DrawContestWindow(g);
                    break;
                case TYPE_RANKING:
                    DrawParkRankingWindow(g);
                    break;
                case TYPE_RANKING_INVITATION:
                    DrawParkRankingInvitationWindow(g);
                    break;
                case TYPE_CONCOUR:
                    DrawConcourWindow(g);
                    break;
                case 30:
                    // OrganizeBbsData runs on every draw before the list is read, as in
                    // DrawBoardWindow; kind 2 is the kind the board uses for its investment tab.
                    OrganizeBbsData();
                    DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("投資"));
                    g.SetOrigin(g.GetOriginX(), boxOffY_);
                    DrawVariosQuest(g, bbsDataInvest_, 2);
                    break;
                case 28:
                    DrawBoardWindow(g);
                    break;
                case TYPE_RESEARCH:
                    // Same as type 30, but with the research list and kind 4.
                    OrganizeBbsData();
                    DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("研究"));
                    g.SetOrigin(g.GetOriginX(), boxOffY_);
                    DrawVariosQuest(g, bbsDataResearch_, 4);
                    break;
                case 31:
                    DrawCustomerListWindow(g);
                    break;
                case 50:
                    DrawSpotListWindow(g);
                    break;
                case 44:
                    DrawChipListWindow(g);
                    break;
                case 34:
                    DrawAllInfoWindow(g);
                    break;
                case TYPE_AREA_UNLOCK:
                case TYPE_CHIP_UNLOCK:
                    DrawUnlockWindow(g);
                    break;
                case TYPE_SUMMON_ANIMAL_MENU:
                    DrawChoiceWindow(g, LT("動物を呼ぶ"), new string[] { LT("ﾜﾝﾊﾟｸﾒﾀﾞﾙで呼ぶ"), LT("動物を選んで呼ぶ") });
                    break;
                case TYPE_JOBCHANGE_CHALLENGE:
                    DrawChoiceWindow(g, nowChallengeJob.name_, new string[] { LT("挑戦する"), LT("やめる") });
                    break;
                case TYPE_SORT:
                    DrawChoiceWindow(g, LT("並び替え"), new string[] { LT("標準"), LT("レベル順"), LT("レア度順") });
                    break;
                case 27:
                    DrawConfigWindow(g);
                    break;
                case 41:
                    DrawManualWindow(g);
                    break;
                case 51:
                case TYPE_CHALLENGE_FISH:
                case TYPE_CHALLENGE_PLANT:
                    DrawChallengeSelectWindow(g);
                    break;
                case 63:
                    DrawConcourSelectWindow(g);
                    break;
                case TYPE_SUMMON_ANIMAL_SELECT:
                    DrawSummonAnimalSelectWindow(g);
                    break;
                case TYPE_SUMMON_ANIMAL_DEF_SELECT:
                    DrawSummonCategorySelectWindow(g);
                    break;
                case TYPE_SUMMON_ANIMAL:
                case TYPE_SUMMON_ANIMAL_DEF:
                    DrawSummonAnimalWindow(g);
                    break;
                case 49:
                case TYPE_CUSTOMER_DATA_2:
                    DrawCustomerDataWindow(g);
                    break;
                case 65:
                    DrawAnimalDataWindow(g);
                    break;
                default:
                    DrawPlainWindow(g);
                    break;
            }
        }

        // 掲示板 (28): the tabs 依頼, 研究, 投資 (OnTouchCamera takes a touch on them) over their entries
        private void DrawBoardWindow(Graphics g)
        {
            // Both the bbs refresh and its organizing run every frame, so the lists are current
            // when the chosen tab draws.
            GameForm.UpdateBbsdataAll();
            OrganizeBbsData();
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("掲示板"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            // Keeps the tab row's y in form coordinates, 3 px below the window body, for the touch
            // handling.
            nowTabOrgY_ = boxOffY_ + 3;
            string[] tabs = { LT("依頼"), LT("研究"), LT("投資") };
            int[] tabX = { 50, 119, 190 };
            for (int i = 0; i < tabs.Length; i++)
            {
                g.SetColor(i == selMenu_ ? AppData.COLOR_BLUE : AppData.COLOR_TEXT_BLACK);
                g.DrawString(tabs[i], (float)tabX[i], 22f, 2);
            }
            // The tabs, lists and kinds all share the selMenu_ order, so selMenu_ must stay
            // between 0 and 2.
            java.util.Vector<BBSData>[] lists = { bbsDataQuest_, bbsDataResearch_, bbsDataInvest_ };
            int[] kinds = { 0, 4, 2 };
            DrawVariosQuest(g, lists[selMenu_], kinds[selMenu_]);
        }

        // a message with its buttons (selectButtons_); "saving" (19) has none
        private void DrawDialogWindow(Graphics g)
        {
            DrawAllBackBlack(g);
            int w = 200;
            int x = 20;
            int top = 70;
            int h = 100;
            apdat_.DrawBox(g, x, top, x + w, top + h);
            g.SetColor(AppData.COLOR_TEXT_BLACK);
            // A null text_ is drawn as an empty string.
            TextLayout.Draw(g, text_ != null ? text_ : string.Empty, (float)(x + 8), (float)(top + 8), (float)(w - 16), 56f, AppData.COLOR_TEXT_BLACK, 4, 1);
            // With no buttons nothing can be chosen; only saving in state 2 adds a kind-2 touch
            // over the whole screen.
            if (type_ == 19 || selectButtons_ == null)
            {
                if (type_ == 19 && saveState_ == 2)
                {
                    surface.GameView.AddTouch(2);
                }
                return;
            }
            // The buttons share the 184 px inside the box: two buttons are 92 px wide, start at x
            // 28 and 120, and are each drawn 4 px narrower.
            int bw = (w - 16) / selectButtons_.Length;
            for (int i = 0; i < selectButtons_.Length; i++)
            {
                int bx = x + 8 + bw * i;
                int by = top + h - 28;
                // The chosen button takes touch kind 2 and the others take kind 10 with their
                // index, the same pattern the list rows use.
                if (i == select_)
                {
                    g.SetColor(AppData.COLOR_SELECT_FILL);
                    g.FillRect((float)(bx + 2), (float)by, (float)(bw - 4), 20f);
                    surface.GameView.AddTouch(g, 2, bx + 2, by, bw - 4, 20);
                }
                else
                {
                    surface.GameView.AddTouch(g, 10, bx + 2, by, bw - 4, 20, 131072 | i, TouchOption.Create(16));
                }
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString(selectButtons_[i], (float)(bx + bw / 2), (float)(by + 4), 2);
            }
        }

        // a character's words at the bottom; a touch anywhere goes on
        private void DrawTalkWindow(Graphics g)
        {
            int top = 146;
            apdat_.DrawBox(g, 8, top, 232, top + 76);
            string name = string.Empty;
            // An animal's name wins when an animal is talking. Otherwise the name comes from the
            // character data of humanCharaIndex_, and no name line is drawn if neither gives one.
            if (nowTalkAnimal_ && animalCharaIndex_ >= 0)
            {
                name = AppData.animalData_[animalCharaIndex_].name_;
            }
            else if (humanCharaIndex_ >= 0)
            {
                data.Character chara = apdat_.GetCharaData(humanCharaIndex_);
                if (chara != null)
                {
                    name = chara.name_;
                }
            }
            if (name.Length > 0)
            {
                g.SetColor(22, 22, 255);
                g.DrawString(name, 16f, (float)(top + 4));
            }
            textLay_.Draw(g, 36f, (float)(top + 18));
            // The marker at the bottom right shows only once the text layout reports its end.
            if (textLay_.IsEnd())
            {
                apdat_.resCom_.seb[4].Draw(g, 220f, (float)(top + 66), apdat_.resCom_.img, -1);
            }
            surface.GameView.AddTouch(2);
        }

        // events, newcomers and discoveries: the message in the middle, and what came
        private void DrawEventWindow(Graphics g)
        {
            int top = 70;
            apdat_.DrawBox(g, 24, top, 216, top + 96);
            string head = string.Empty;
            // The header depends on type_: type 5 shows a title chosen by eventHappy_, newcomers
            // show their name, a developed chip shows the first true flag in nowGetChipList_, and
            // discoveries show their area or animal. An unset source leaves the header empty.
            if (type_ == 5)
            {
                head = eventHappy_ ? LT("イベント") : LT("お知らせ");
            }
            else if (type_ == 26)
            {
                head = AppData.animalData_[comeAnimalKind_].name_;
            }
            else if (type_ == 53 && nowComeBand_ != null)
            {
                head = nowComeBand_.name_;
            }
            else if (type_ == 82)
            {
                data.Character chara = apdat_.GetCharaData(comeCharaId_);
                if (chara != null)
                {
                    head = chara.name_;
                }
            }
            else if (type_ == TYPE_DEVELOP_CHIP && nowGetChipList_ != null)
            {
                for (int i = 0; i < nowGetChipList_.Length; i++)
                {
                    if (nowGetChipList_[i])
                    {
                        head = AppData.chipData_[i].GetName();
                        break;
                    }
                }
            }
            else if (type_ == 84 && discoverArea_ != null)
            {
                head = discoverArea_.name_;
            }
            else if (type_ == TYPE_DISCOVER_ANIMAL && discoverAnimal_ != null)
            {
                head = discoverAnimal_.name_;
            }
            g.SetColor(22, 22, 255);
            g.DrawString(head, 120f, (float)(top + 6), 2);
            textLay_.Draw(g, 34f, (float)(top + 26));
            surface.GameView.AddTouch(2);
        }

        // the monthly news: NEWS_LINES lines a page
        private void DrawNewsWindow(Graphics g)
        {
            DrawNewWindow(200, 188, g, 20, 44, 199, 142, newsTop_);
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            int lineHeight = 18;
            // The clip shows NEWS_LINES lines of 18 px, and the text moves up one clip height per
            // page, so page_ 1 starts with the next NEWS_LINES lines.
            g.SetClip(24f, 20f, 192f, (float)(lineHeight * NEWS_LINES));
            textLay_.Draw(g, 46f, (float)(22 - page_ * lineHeight * NEWS_LINES));
            g.ClearClip();
            if (pagesNum_ > 1)
            {
                g.SetColor(22, 22, 22);
                g.DrawString((page_ + 1) + "/" + pagesNum_, 120f, 150f, 2);
                // frame_ % 20 / 5 runs from 0 to 3, pushing each arrow outward by up to 3 px and
                // back so the arrows bob.
                surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 3, surface.GameView.KEYID_LEFT);
                surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 2, surface.GameView.KEYID_RIGHT);
            }
            // The rest of the window is a touch of kind 2.
            surface.GameView.AddTouch(g, 2, 20, 20, 200, 120);
        }

        // the park concour: the entries, the judges, the audience and its votes
        private void DrawConcourWindow(Graphics g)
        {
            // The origin is saved because the concour drawing methods move it; it is restored
            // before the closing touch.
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            DrawConcourSamplingWindow(g);
            DrawConcourAudience(g);
            // Votes, "+" marks and sparkles are drawn over the audience and under the strings and
            // speech balloons.
            for (int i = 0; i < voteUpEffAll_.Size(); i++)
            {
                float[] eff = voteUpEffAll_.ElementAt(i);
                apdat_.resCom_.DrawSeb(g, eff[0], eff[1], 233, (int)eff[2]);
            }
            for (int i = 0; i < nowUpAll_.Size(); i++)
            {
                float[] eff = nowUpAll_.ElementAt(i);
                g.SetColor(255, 255, 255);
                g.DrawString("+" + (int)eff[2], eff[0], eff[1], 2);
            }
            for (int i = 0; i < concEffVec_.Size(); i++)
            {
                int[] eff = concEffVec_.ElementAt(i);
                g.SetColor(255, 240, 120);
                int r = eff[3];
                // The sparkle is a square that grows 1 px on each side per frame, from 2 px wide
                // at frame 1 to 24 px at frame 12.
                g.DrawRect((float)(eff[0] - r), (float)(eff[1] - r), (float)(r * 2), (float)(r * 2));
            }
            DrawConcourStringOnly(g);
            DrawConcFukidashi(g);
            g.SetOrigin(originX, originY);
            // holding the screen (the camera area of Draw) hurries the concour; at its end a touch closes it
            if (frame_ > 590 + 360)
            {
                surface.GameView.AddTouch(2);
            }
        }

        // the visitors of the park by age (selMenu_ 0 all, 1..4 the ages)
        private void DrawCustomerListWindow(Graphics g)
        {
            // GetSortHumanAge filters by selMenu_, which also indexes the five tab names, so
            // selMenu_ must stay between 0 and 4.
            java.util.Vector<game.Human> humans = GetSortHumanAge(selMenu_, GameForm.allHumans_);
            string[] tabs = new string[] { LT("全員"), LT("子供"), LT("若者"), LT("大人"), LT("老人") };
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("お客一覧") + " " + tabs[selMenu_]);
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 3, surface.GameView.KEYID_LEFT);
            surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 2, surface.GameView.KEYID_RIGHT);
            // Clamps select_ to the list: past the end it moves to the last row, and an empty list
            // leaves it at -1 with selectHuman_ null.
            if (select_ >= humans.Size())
            {
                select_ = humans.Size() - 1;
            }
            if (select_ < 0 && humans.Size() > 0)
            {
                select_ = 0;
            }
            selectHuman_ = select_ >= 0 ? humans.ElementAt(select_) : null;
            if (humans.Size() == 0)
            {
                g.SetColor(22, 22, 22);
                g.DrawString(LT("誰もいません"), 120f, 80f, 2);
                return;
            }
            int gap = 20;
            // Pages of six rows follow select_: a select_ of 8 shows rows 6 to 11, with the chosen
            // row third.
            int top = select_ / 6 * 6;
            for (int i = top; i < top + 6 && i < humans.Size(); i++)
            {
                game.Human human = humans.ElementAt(i);
                int y = 34 + (i - top) * gap;
                // The row background and its touch come first, and they leave the colour set for
                // the text.
                DrawListRowBase(g, i, y - 3, gap);
                g.DrawString(human.name_, 28f, (float)y);
                g.DrawString("Lv" + human.GetLv(), 212f, (float)y, 4);
            }
        }

        // 一覧の一行の下地とタッチ: 選んでいる行は色を付けてタップで決定、ほかの行はタップで選ぶ
        private void DrawListRowBase(Graphics g, int i, int top, int gap)
        {
            if (i == select_)
            {
                g.SetColor(255, 192, 205);
                g.FillRect(20f, (float)top, 200f, (float)gap);
                surface.GameView.AddTouch(g, 2, 20, top, 200, gap);
            }
            else
            {
                surface.GameView.AddTouch(g, 10, 20, top, 200, gap, 131072 | i, TouchOption.Create(16));
            }
            g.SetColor(22, 22, 22);
        }

        // the spots found in the park
        private void DrawSpotListWindow(Graphics g)
        {
            // spotSelectMax_ is updated from the list on every draw.
            spotSelectMax_ = nowSpotList_.Size();
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("スポット"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            if (spotSelectMax_ == 0)
            {
                g.SetColor(22, 22, 22);
                g.DrawString(LT("まだ見つけていません"), 120f, 80f, 2);
                // With no spots the whole body is a touch of kind 2.
                surface.GameView.AddTouch(g, 2, 20, 20, 200, 120);
                return;
            }
            int gap = 20;
            int top = select_ / 6 * 6;
            for (int i = top; i < top + 6 && i < spotSelectMax_; i++)
            {
                int y = 34 + (i - top) * gap;
                if (i == select_)
                {
                    g.SetColor(255, 192, 205);
                    g.FillRect(20f, (float)(y - 3), 200f, (float)gap);
                }
                // Every row here, chosen or not, gets touch kind 10 with its index.
                surface.GameView.AddTouch(g, 10, 20, y - 3, 200, gap, 131072 | i, TouchOption.Create(16));
                g.SetColor(22, 22, 22);
                g.DrawString(GameForm.GetSpotName(nowSpotList_.ElementAt(i)), 28f, (float)y);
            }
        }

        // the facility/area to unlock and what it costs
        private void DrawUnlockWindow(Graphics g)
        {
            string name = string.Empty;
            string cost = string.Empty;
            // A chip's cost comes from lock kind 1 and its two values, and an area's cost from
            // lock 0; a missing target leaves both lines empty.
            if (type_ == TYPE_CHIP_UNLOCK && nowUnlockChip_ != null)
            {
                name = nowUnlockChip_.GetName();
                cost = GameForm.GetLockName(nowUnlockChip_.lock_kind_1_) + " " + GameForm.GetLockValString(nowUnlockChip_.lock_kind_1_, nowUnlockChip_.lock_val_1_, nowUnlockChip_.lock_val_1b_);
            }
            else if (type_ == TYPE_AREA_UNLOCK && nowUnlockArea_ != null)
            {
                name = nowUnlockArea_.name_;
                cost = nowUnlockArea_.GetLockName(0) + " " + nowUnlockArea_.GetLockValString(0);
            }
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, LT("ロック解除"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            g.SetColor(22, 22, 22);
            g.DrawString(name, 120f, 40f, 2);
            g.DrawString(cost, 120f, 64f, 2);
            g.SetColor(AppData.COLOR_SELECT_FILL);
            g.FillRect(80f, 96f, 80f, 18f);
            g.SetColor(AppData.COLOR_TEXT_BLACK);
            g.DrawString(LT("解除する"), 120f, 99f, 2);
            surface.GameView.AddTouch(g, 2, 80, 96, 80, 18);
        }

        // a window of choices; select_ is the choice, SELECT takes it
        private void DrawChoiceWindow(Graphics g, string title, string[] choices)
        {
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, title);
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            int gap = 24;
            // In TYPE_SORT the mark follows animalSortType_ instead of select_, and the other rows
            // use base 1638400 with their index (the base the build sort menu uses) instead of
            // 131072.
            int selected = type_ == TYPE_SORT ? animalSortType_ : select_;
            for (int i = 0; i < choices.Length; i++)
            {
                // Rows are 24 px apart starting at y 36, so three choices sit at 36, 60 and 84.
                int y = 36 + i * gap;
                if (i == selected)
                {
                    g.SetColor(AppData.COLOR_SELECT_FILL);
                    g.FillRect(40f, (float)(y - 3), 160f, 20f);
                    surface.GameView.AddTouch(g, 2, 40, y - 3, 160, 20);
                }
                else if (type_ == TYPE_SORT)
                {
                    surface.GameView.AddTouch(g, 10, 40, y - 3, 160, 20, 1638400 | i, TouchOption.Create(16));
                }
                else
                {
                    surface.GameView.AddTouch(g, 10, 40, y - 3, 160, 20, 131072 | i, TouchOption.Create(16));
                }
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString(choices[i], 120f, (float)y, 2);
            }
        }

        // over the chosen row of DrawMenu (same places): touching it again takes it (SELECT)
        private void AddMenuSelectTouch(Graphics g, int type, int offBaseY)
        {
            // No touch is added when there is no menu or select_ lies outside it.
            if (menus_ == null || select_ < 0 || select_ >= menus_.Length)
            {
                return;
            }
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            // Moves to origin 0,0 because the positions below are screen positions matching
            // DrawMenu, then puts the origin back.
            g.SetOrigin(0, 0);
            int rowHeight = 24;
            int[] widths = new int[] { 82, 75, 42, 50 };
            int x = 5;
            int y = 30;
            // With type 1, offBaseY 2 and select_ 1 this gives x 85, y 102, textX 95 and textY
            // 132, so the touch is 75×24 at (80, 129).
            if (type == 1)
            {
                x += 80;
                y += offBaseY * rowHeight + 24;
            }
            // The save menu moves 50 px right and sits 30 px below the middle of the screen
            // height, whatever type is.
            if (type_ == TYPE_SAVE_MENU)
            {
                x += 50;
                y = (int)((double)GameForm.height_ * 0.5) + 30;
            }
            int textX = x + 10;
            if (type == 0)
            {
                textX += 10;
            }
            int textY = y + 5 + rowHeight * select_ + 1;
            // The type-0 touch starts 2 px below textY and is 82 px wide: select_ 0 outside the
            // save menu puts it at (10, 38).
            if (type == 0)
            {
                surface.GameView.AddTouch(g, 2, textX - 15, textY + 2, widths[type], rowHeight);
            }
            else
            {
                surface.GameView.AddTouch(g, 2, textX - 15, textY - 3, widths[type], rowHeight);
            }
            g.SetOrigin(originX, originY);
        }

        // over the chosen row of the sub menu of DrawMenu2 (same places): touching it again takes it (SELECT)
        private void AddSubMenuSelectTouch(Graphics g)
        {
            // Index 0 is null because select_ 0 has no sub menu; the check returns before that
            // entry is read.
            string[][] subMenus = new string[][] { null, subMenu1, subMenu2, subMenu3, subMenu4 };
            if (select_ <= 0 || select_ >= subMenus.Length || showSubMenuVal_ < 0 || showSubMenuVal_ >= subMenus[select_].Length)
            {
                return;
            }
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            g.SetOrigin(0, 0);
            int baseY = 30;
            int subRowHeight = 34;
            // The sub menu starts 40 px lower per main row and is raised when its rows would pass
            // a limit 24 px above the game's bottom. With select_ 2 and four rows it starts at 100
            // and ends at 236; at a game height of 240 the limit is 216, so it moves up 20 px to
            // 80.
            int subMenuY = baseY + select_ * 40 - 10;
            int overflow = subMenuY + subMenus[select_].Length * subRowHeight - (surface.GameView.GetInstance().GetGameHeight() - 24);
            if (overflow > 0)
            {
                subMenuY -= overflow;
            }
            // The touch adds baseY to subMenuY, giving 34 px rows at x 113.
            surface.GameView.AddTouch(g, 2, 113, baseY + subMenuY + subRowHeight * showSubMenuVal_, 86, subRowHeight);
            g.SetOrigin(originX, originY);
        }

        // the left/right arrows of a paged window (touch presses the keys)
        private void DrawPageArrows(Graphics g)
        {
            surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 3, surface.GameView.KEYID_LEFT);
            surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 2, surface.GameView.KEYID_RIGHT);
        }

        // a button that presses SELECT
        private void DrawSelectButton(Graphics g, string label, int y)
        {
            g.SetColor(AppData.COLOR_SELECT_FILL);
            g.FillRect(70f, (float)y, 100f, 18f);
            g.SetColor(AppData.COLOR_TEXT_BLACK);
            g.DrawString(label, 120f, (float)(y + 3), 2);
            // Touch kind 2 over the button, the same kind the chosen rows use.
            surface.GameView.AddTouch(g, 2, 70, y, 100, 18);
        }

        // screen, speed, BGM and sound effect settings; left/right change the chosen one
        private void DrawConfigWindow(Graphics g)
        {
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, LT("設定変更"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            int gap = 22;
            for (int i = 0; i < CONFIG_NAMES.Length; i++)
            {
                int y = 30 + i * gap;
                // The value is read with GetTouchValue from CONFIG_VALUES, and a name replaces it
                // when CONFIG_VALUE_NAMES has names for the row.
                int value = GetTouchValue(CONFIG_VALUES[i], 0);
                string valueName = string.Empty + value;
                if (CONFIG_VALUE_NAMES[i].Length > 0)
                {
                    if (CONFIG_VALUE_REVERSE[i])
                    {
                        // (value + 1) % 2 maps a stored 1 to name 0 and a stored 0 to name 1; any
                        // value comes out as 0 or 1.
                        value = (value + 1) % 2;
                    }
                    valueName = CONFIG_VALUE_NAMES[i][value];
                }
                if (i == select_)
                {
                    g.SetColor(255, 192, 205);
                    g.FillRect(24f, (float)(y - 3), 192f, (float)gap);
                    // On the chosen row, the left 40 px press LEFT and the right 40 px press
                    // RIGHT, and the middle has no touch; other rows are chosen by index.
                    surface.GameView.AddTouch(g, 1, 24, y - 3, 40, gap, surface.GameView.KEYID_LEFT);
                    surface.GameView.AddTouch(g, 1, 176, y - 3, 40, gap, surface.GameView.KEYID_RIGHT);
                }
                else
                {
                    surface.GameView.AddTouch(g, 10, 24, y - 3, 192, gap, 131072 | i, TouchOption.Create(16));
                }
                g.SetColor(22, 22, 22);
                g.DrawString(CONFIG_NAMES[i], 32f, (float)y);
                g.DrawString("< " + valueName + " >", 170f, (float)y, 2);
            }
        }

        // how to play, a page at a time
        private void DrawManualWindow(Graphics g)
        {
            // The page count comes from manualTexts_, so page_ 1 of five texts shows 2/5.
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("遊び方") + " " + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            // When Jp() is true the text starts at x 46, otherwise at 26.
            textLay_.Draw(g, MyFormBase.Jp() ? 46f : 26f, 24f);
            DrawPageArrows(g);
        }

        // the challenges that can be held now (select_), and their cost
        private void DrawChallengeSelectWindow(Graphics g)
        {
            java.util.Vector<Challenge> challenges = GameForm.GetNowAvailChallenge();
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, LT("挑戦") + " " + (select_ + 1) + "/" + challenges.Size());
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            DrawPageArrows(g);
            // The title and arrows are drawn even when select_ is outside the list; only the
            // details need a valid entry.
            if (select_ < 0 || select_ >= challenges.Size())
            {
                return;
            }
            Challenge c = challenges.ElementAt(select_);
            g.SetColor(22, 22, 22);
            g.DrawString(c.GetName(), 120f, 36f, 2);
            g.DrawString(LT("参加費") + " " + AppData.CommaSeparate(c.GetCost()) + AppData.YEN_STR_LAN, 120f, 56f, 2);
            g.DrawString(LT("成功率") + " " + c.GetClearRate() + "%", 120f, 74f, 2);
            DrawSelectButton(g, LT("開催する"), 96);
        }

        // the concours the park can enter (tConcSelectVec_: {award id, level})
        private void DrawConcourSelectWindow(Graphics g)
        {
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, LT("公園ｺﾝｸｰﾙ") + " " + (select_ + 1) + "/" + tConcSelectVec_.Size());
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            DrawPageArrows(g);
            if (select_ < 0 || select_ >= tConcSelectVec_.Size())
            {
                return;
            }
            // entry[0] is looked up as an award for its name and fee; entry[1] is only displayed.
            int[] entry = tConcSelectVec_.ElementAt(select_);
            Award award = AppData.GetTargetAward(entry[0]);
            g.SetColor(22, 22, 22);
            g.DrawString(award.GetName(), 120f, 36f, 2);
            g.DrawString("Lv" + entry[1], 120f, 56f, 2);
            g.DrawString(LT("参加費") + " " + AppData.CommaSeparate(award.GetFee()) + AppData.YEN_STR_LAN, 120f, 74f, 2);
            DrawSelectButton(g, LT("応募する"), 96);
        }

        // the animals that can be called to the area (animalSummonDataAll_: {id, chance, category}), 5 a page
        private void DrawSummonAnimalSelectWindow(Graphics g)
        {
            int amount = 0;
            // Counts entries up to the first id of -1 or the end of the array.
            while (amount < animalSummonDataAll_.Length && animalSummonDataAll_[amount][0] != -1)
            {
                amount++;
            }
            int perPage = 5;
            // Pages round up, so seven animals give two pages; a page past the end goes back to 0.
            pageMaxNow_ = (amount + perPage - 1) / perPage;
            if (page_ >= pageMaxNow_)
            {
                page_ = 0;
            }
            // select_ moves to the first row of the page when it is not on it: page_ 1 with
            // select_ 2 becomes 5.
            if (select_ < page_ * perPage || select_ >= page_ * perPage + perPage)
            {
                select_ = page_ * perPage;
            }
            // Max keeps the title at 1/1 when no animal can be called.
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("動物を呼ぶ") + " " + (page_ + 1) + "/" + System.Math.Max(1, pageMaxNow_));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            DrawPageArrows(g);
            if (amount == 0)
            {
                // nowSummonAnimal_ is cleared here and otherwise replaced from the chosen row
                // below on each draw, so it follows what is shown; DrawSummonAnimalWindow reads
                // its name.
                nowSummonAnimal_ = null;
                g.SetColor(22, 22, 22);
                g.DrawString(LT("呼べる動物がいません"), 120f, 80f, 2);
                return;
            }
            int gap = 24;
            for (int i = page_ * perPage; i < page_ * perPage + perPage && i < amount; i++)
            {
                int y = 34 + (i - page_ * perPage) * gap;
                data.Animal animal = AppData.GetTargetAnimal(animalSummonDataAll_[i][0]);
                if (i == select_)
                {
                    nowSummonAnimal_ = new data.Animal();
                    animal.Copy(nowSummonAnimal_);
                    g.SetColor(255, 192, 205);
                    g.FillRect(20f, (float)(y - 4), 200f, (float)gap);
                    surface.GameView.AddTouch(g, 2, 20, y - 4, 200, gap);
                }
                else
                {
                    surface.GameView.AddTouch(g, 10, 20, y - 4, 200, gap, 131072 | i, TouchOption.Create(16));
                }
                g.SetColor(22, 22, 22);
                g.DrawString(animal.GetName(), 28f, (float)y);
                g.DrawString(animalSummonDataAll_[i][1] + "%", 160f, (float)y, 4);
                g.DrawString(string.Empty + animal.GetSummonCost(), 212f, (float)y, 4);
            }
        }

        // the kinds of animal to call with medals
        private void DrawSummonCategorySelectWindow(Graphics g)
        {
            pageMaxNow_ = 1;
            page_ = 0;
            // Always one page. A select_ outside the categories goes back to 0, and
            // summonAnimalCategory_ follows select_ on every draw.
            int kinds = data.Animal.summonAnimalCategoryName_.Length;
            if (select_ < 0 || select_ >= kinds)
            {
                select_ = 0;
            }
            summonAnimalCategory_ = select_;
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("動物を呼ぶ"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            int gap = 28;
            for (int i = 0; i < kinds; i++)
            {
                int y = 34 + i * gap;
                // Uses the shared row base, so the chosen category takes touch kind 2 and the
                // others take kind 10 with their index.
                DrawListRowBase(g, i, y - 5, gap);
                g.DrawString(data.Animal.summonAnimalCategoryName_[i], 28f, (float)y);
                g.DrawString(summonAnimalCategoryProbAll_[i] + LT("種"), 160f, (float)y, 4);
                g.DrawString(GameForm.wanpakuName_ + data.Animal.summonAnimalCategoryMedal_[i], 212f, (float)y, 4);
            }
        }

        // the call: after JOBCHANGE_END_FRAME the animal has come or has not
        private void DrawSummonAnimalWindow(Graphics g)
        {
            DrawAllBackBlack(g);
            int top = 70;
            apdat_.DrawBox(g, 24, top, 216, top + 96);
            g.SetColor(22, 22, 22);
            string name = nowSummonAnimal_ != null ? nowSummonAnimal_.GetName() : string.Empty;
            if (frame_ <= JOBCHANGE_END_FRAME)
            {
                // Zero to three dots, cycling every 20 frames: frame 45 shows two and frame 80
                // shows none.
                string dots = new string('・', frame_ / 20 % 4);
                g.DrawString(LT("呼んでいます") + dots, 120f, (float)(top + 38), 2);
                return;
            }
            if (nowSummonAnimalSuccess_)
            {
                g.DrawString(StringUtil.Replace(LT("<0>がやって来た!!"), name), 120f, (float)(top + 38), 2);
            }
            else
            {
                // Only the failure line is offset by summonAnimalMoveY_.
                g.DrawString(LT("来てくれませんでした"), 120f, (float)(top + 38 + summonAnimalMoveY_), 2);
            }
            // The touch is added only once the result shows.
            surface.GameView.AddTouch(2);
        }

        // the visitor touched (GameForm.touchHuman_)
        private void DrawCustomerDataWindow(Graphics g)
        {
            game.Human human = GameForm.touchHuman_;
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, LT("お客情報"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            if (human == null)
            {
                return;
            }
            string[] ages = new string[] { LT("子供"), LT("若者"), LT("大人"), LT("老人") };
            g.SetColor(22, 22, 22);
            g.DrawString(human.name_, 120f, 32f, 2);
            g.DrawString("Lv" + human.GetLv(), 120f, 52f, 2);
            // An age outside 0 to 3 shows no age line.
            if (human.age_ >= 0 && human.age_ < ages.Length)
            {
                g.DrawString(ages[human.age_], 120f, 72f, 2);
            }
            DrawPageArrows(g);
            surface.GameView.AddTouch(g, 2, 20, 90, 200, 30);
        }

        // the animal touched (GameForm.touchAnimal_)
        private void DrawAnimalDataWindow(Graphics g)
        {
            data.Animal animal = GameForm.touchAnimal_;
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, LT("動物情報"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            if (animal == null)
            {
                return;
            }
            g.SetColor(22, 22, 22);
            g.DrawString(animal.GetName(), 120f, 32f, 2);
            g.DrawString("Lv" + animal.lv_, 120f, 52f, 2);
            if (animal.caption_ != null)
            {
                TextLayout.Draw(g, animal.caption_, 28f, 70f, 184f, 30f, AppData.COLOR_TEXT_BLACK, 2, 1);
            }
            surface.GameView.AddTouch(g, 2, 20, 100, 200, 24);
        }

        // the screens without their own drawing: the window of the form with its text
        private void DrawPlainWindow(Graphics g)
        {
            DrawNewWindow(200, 150, g, 20, 44, 199, 104, string.Empty);
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            // text_ wins over textLay_; with neither, only the window and its touch appear.
            if (text_ != null)
            {
                TextLayout.Draw(g, text_, 28f, 28f, 184f, 80f, AppData.COLOR_TEXT_BLACK, 4, 1);
            }
            else if (textLay_ != null)
            {
                textLay_.Draw(g, 34f, 28f);
            }
            surface.GameView.AddTouch(g, 2, 20, 20, 200, 104);
        }

        // the list at the bottom of the screen to build/improve from: facilities by tab, roads and areas,
        // or the items (improving). Its places are touched through GameForm.GetTouchListSelect (same
        // places); the tabs take touches when touchInvalidTImeEnable (the 4-argument call only shows it).
        public static void DrawMakeInfo(Graphics g, int selMenu_, int select, int scrollValue, bool touchInvalidTImeEnable, bool showDig, bool nowImprove)
        {
            AppData apdat = AppData.GetInstance();
            int rowH = 63;
            int colW = 60;
            int top = GameForm.height_ - GameForm.BUILD_BOTTOM_LIST_HEIGHT + GameForm.GetBottomRaise() - GameForm.SAVE_DATA_EX_16;
            g.SetColor(40, 32, 24);
            g.FillRect(0f, (float)(top - 20), 240f, (float)(rowH * 2 + 20));
            // tabs: the facility types, then roads/areas (build) or items (improve), and dig
            int[] tabs = nowImprove ? new int[] { 0, 1, 2, 3, 6 } : (showDig ? new int[] { 0, 1, 2, 6, 5 } : new int[] { 0, 1, 2, 6 });
            string[] names = new string[] { LT("施設") + 1, LT("施設") + 2, LT("施設") + 3, LT("施設") + 4, LT("ﾌﾞﾛｯｸ"), LT("掘る"), nowImprove ? LT("ｱｲﾃﾑ") : LT("道・ｴﾘｱ") };
            // The tabs share 240 px: 48 px each with five tabs, 60 px with four.
            int tabW = 240 / tabs.Length;
            for (int i = 0; i < tabs.Length; i++)
            {
                int tx = i * tabW;
                if (tabs[i] == GameForm.tabChipSelect_)
                {
                    g.SetColor(AppData.COLOR_SELECT_FILL);
                }
                else
                {
                    g.SetColor(120, 100, 80);
                }
                g.FillRect((float)(tx + 1), (float)(top - 19), (float)(tabW - 2), 17f);
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                g.DrawString(names[tabs[i]], (float)(tx + tabW / 2), (float)(top - 17), 2);
                if (touchInvalidTImeEnable)
                {
                    // The tab's id is ORed into the touch value with 1376256.
                    surface.GameView.AddTouch(g, 7, tx, top - 20, tabW, 18, 1376256 | tabs[i], TouchOption.Create(8));
                }
            }
            int count = 0;
            // The list depends on the tab; tab 5 fills nothing, so it shows the empty message.
            if (nowImprove && GameForm.tabChipSelect_ == 6)
            {
                for (int j = 0; j < data.Item.ITEM_ALL; j++)
                {
                    // Lists only items that are held (count above 0) and not ignored; each cell
                    // shows the count and takes the item index as its value.
                    if (data.Item.CheckIgnoreItem(j) || GameForm.haveItemAll_[j] <= 0)
                    {
                        continue;
                    }
                    DrawMakeInfoCell(g, count++, top, j == select, AppData.itemData_[j].GetName(), GameForm.haveItemAll_[j], j);
                }
            }
            else if (!nowImprove && GameForm.tabChipSelect_ == 6)
            {
                for (int i = 0; i < GameForm.GetAvailRoadAmount(); i++)
                {
                    // Roads take values of 10000 + i, so they differ from any area index below
                    // 10000.
                    DrawMakeInfoCell(g, count++, top, i + 10000 == select, LT("道") + (i + 1), -1, i + 10000);
                }
                for (int k = 0; k < Area.AREA_ALL; k++)
                {
                    if (!GameForm.GetDiscoverArea(k))
                    {
                        continue;
                    }
                    DrawMakeInfoCell(g, count++, top, k == select, AppData.GetTargetArea(k).name_, -1, k);
                }
            }
            else if (GameForm.tabChipSelect_ <= 3)
            {
                for (int n = 0; n < data.Chip.KIND_CHIP_ALL; n++)
                {
                    int kind = GameForm.chipOrder[n];
                    if (!nowInfoChipList_[kind] || !GameForm.GetDiscoverChip(kind))
                    {
                        continue;
                    }
                    // Improving shows the next level, GetLv() + 1; building shows no number (-1).
                    int amount = nowImprove ? AppData.chipData_[kind].GetLv() + 1 : -1;
                    DrawMakeInfoCell(g, count++, top, kind == select, AppData.chipData_[kind].GetName(), amount, kind);
                }
            }
            // count includes cells hidden by scrolling, so the message shows only when the list is
            // really empty.
            if (count == 0)
            {
                g.SetColor(255, 255, 255);
                g.DrawString(LT("ありません"), 120f, (float)(top + rowH / 2), 2);
            }
        }

        // one place of the bottom list (2 rows, scrolled by GameForm.makeInfoScroll_); touched, it sets
        // the list select (1310720) with its value: the same place twice makes it ready to choose
        private static void DrawMakeInfoCell(Graphics g, int index, int top, bool selected, string name, int amount, int value)
        {
            // Cells fill columns of two: index 5 is column 2, lower row, at x 120 -
            // makeInfoScroll_ and y top + 63.
            int x = 60 * (index / 2) - GameForm.makeInfoScroll_;
            int y = 63 * (index % 2) + top;
            // Cells lying wholly left of the screen or starting past x 240 are skipped, and so is
            // their touch.
            if (x < -60 || x > 240)
            {
                return;
            }
            if (selected)
            {
                g.SetColor(AppData.COLOR_SELECT_FILL);
            }
            else
            {
                g.SetColor(254, 249, 237);
            }
            g.FillRect((float)(x + 1), (float)(y + 1), 58f, 61f);
            surface.GameView.AddTouch(g, 7, x, y, 60, 63, 1310720 | value);
            g.SetColor(AppData.COLOR_TEXT_BLACK);
            g.DrawString(name, (float)(x + 30), (float)(y + 24), 2);
            // A negative amount hides the number.
            if (amount >= 0)
            {
                g.DrawString(string.Empty + amount, (float)(x + 56), (float)(y + 44), 4);
            }
        }
    }
}
