/*
 * Draws the main menu's icon column and text rows, the pop-out submenu for the current main
 * selection, the dig/break button with its tool selector, the menu on/off toggle and a paged list
 * of composable items, and also builds the item-composition form. Each drawing method saves the
 * Graphics origin, switches to (0,0) so its constants are screen coordinates, and restores the
 * origin at the end. Each visible control also gets a touch region through GameView.AddTouch, with
 * a value whose high bits name the control kind and whose low bits carry the row, index or state.
 * Visibility depends on shared GameForm state (menuMode_, select_, touchChip_, menu enable flags).
 * Highlights come from this form's select_, showSubMenuVal_, page_ and equipSelect_. A draw pass
 * leaves results in fields such as nowSubMenuSelectOK_, nowBreak_ and pageMaxNow_.
 */
namespace form
{
    using Assets.Scripts.data;
    using java.util;
    using bririlin.unity.graph;
    using bririlin.unity.surface;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using main;
    using System;
    using bririlin.unity.form;

    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Draws in a fixed order: the submenu for select_ (none when select_ is 0), then the five
        /// main-menu icons, then one text row per menus_ entry, then, for type 1, six extra touch
        /// rows at the unshifted start position. type 0 and type 1 are two layouts. In type 1,
        /// offBaseY moves the text rows down by whole 40 px rows. The save-menu form type overrides
        /// the vertical base.
        /// </summary>
        private void DrawMenu2(Graphics g, int type, int offBaseY)
        {
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            int rowHeight = 40;
            // A frame counter that advances once per call. The modulo wraps it to 0 before int
            // overflow, so it stays non-negative. loop_ / 8 % 2 then flips between 0 and 1 every 8
            // calls, which drives every blinking badge below.
            this.loop_ = (this.loop_ + 1) % 0x7fffffff;
            // Touch-region widths indexed by layout type. Type 0 rows use 0x52 and type 1 rows use
            // 0x4b. The extra type-1 rows at the end always use index 0.
            int[] menuWidths = new int[] { 0x52, 0x4b, 0x2a, 50 };
            int baseX = 0;
            int baseY = 0;
            // From here on all coordinates are absolute screen positions. The caller's origin is
            // put back on the method's last line.
            g.SetOrigin(0, 0);
            baseX = 5;
            baseY = 30;
            int startX = baseX;
            int startY = baseY;
            if (type == 1)
            {
                // Type 1 example with offBaseY 2: baseY = 30 + 2*40 + 24 = 134 and baseX = 5 + 80
                // = 85. startX/startY keep the unshifted 5/30 for the extra touch rows drawn at
                // the end.
                baseY += (offBaseY * rowHeight) + 0x18;
                baseX += 80;
            }
            if (this.type_ == TYPE_SAVE_MENU)
            {
                baseX += 50;
                // In the save menu the vertical base is replaced outright, so any type-1 row
                // offset is discarded. The base becomes half the screen height plus 30.
                baseY = ((int) (GameForm.height_ * 0.5)) + 30;
            }
            // The submenu top is lined up with the selected main row (40 px per row), raised by
            // 10. Rows are later drawn at baseY + subMenuY + 34 * row.
            int subMenuY = baseY + (this.select_ * 40);
            subMenuY -= 10;
            g.SetFont(GameForm.font14px_);
            int subRowHeight = 34;
            int subTouchWidth = 0x56;
            int subTouchHeight = subRowHeight;
            // The submenu is pulled upward so that it ends no lower than 24 px above the bottom of
            // the game area.
            int bottomLimit = surface.GameView.GetInstance().GetGameHeight() - 0x18;
            int rowCount = 0;
            int bottom = 0;
            int overflow = 0;
            // For submenus 1 to 4 the block is shifted up by however far its last row would pass
            // bottomLimit, and never shifted down. Example: baseY 30, select_ 3 and a 5-row
            // submenu give subMenuY = 30 + 120 - 10 = 140 and bottom = 140 + 170 = 310. With
            // bottomLimit 296 the overflow is 14, so subMenuY becomes 126. A negative overflow is
            // clamped to 0, which leaves short menus where they are.
            switch (this.select_)
            {
                case 0:
                    break;

                case 1:
                    rowCount = this.subMenu1.Length;
                    bottom = subMenuY + (rowCount * subRowHeight);
                    overflow = bottom - bottomLimit;
                    if (overflow < 0)
                    {
                        overflow = 0;
                    }
                    subMenuY -= overflow;
                    break;

                case 2:
                    rowCount = this.subMenu2.Length;
                    bottom = subMenuY + (rowCount * subRowHeight);
                    overflow = bottom - bottomLimit;
                    if (overflow < 0)
                    {
                        overflow = 0;
                    }
                    subMenuY -= overflow;
                    break;

                case 3:
                    rowCount = this.subMenu3.Length;
                    bottom = subMenuY + (rowCount * subRowHeight);
                    overflow = bottom - bottomLimit;
                    if (overflow < 0)
                    {
                        overflow = 0;
                    }
                    subMenuY -= overflow;
                    break;

                case 4:
                    rowCount = this.subMenu4.Length;
                    bottom = subMenuY + (rowCount * subRowHeight);
                    overflow = bottom - bottomLimit;
                    if (overflow < 0)
                    {
                        overflow = 0;
                    }
                    subMenuY -= overflow;
                    break;
            }
            // Reset to true on every draw. Only a locked concour or composition row that is
            // currently highlighted (showSubMenuVal_) clears it, and only in submenu 2. A locked
            // improve row is greyed but does not clear it.
            nowSubMenuSelectOK_ = true;
            if (this.select_ != 0)
            {
                int row;
                if (this.select_ == 1)
                {
                    row = 0;
                    while (row < this.subMenu1.Length)
                    {
                        // Row background frame: 2 for the row at showSubMenuVal_, 3 for all other
                        // rows.
                        int frameNo = 3;
                        if (showSubMenuVal_ == row)
                        {
                            frameNo = 2;
                        }
                        apdat_.resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0x103, frameNo);
                        g.SetColor(0xff, 0xff, 0xff);
                        string str = this.subMenu1[row];
                        // The invest progress gauge is drawn before the row label, so the white
                        // label sits on top of it.
                        if (str == SUB_MENU_INVEST)
                        {
                            GameForm.DrawInvestProgressGauge(g);
                        }
                        g.SetColor(0xff, 0xff, 0xff);
                        g.DrawString(str, 156f, (float) (((baseY + subMenuY) + (subRowHeight * row)) + 9), 2);
                        // Each submenu row registers a 0x56-wide touch at x 0x71. Its value is
                        // 0x1b0000 with the row index in the low bits, the same code family for
                        // all four submenus.
                        surface.GameView.AddTouch(g, 11, 0x71, (baseY + subMenuY) + (subRowHeight * row), subTouchWidth, subTouchHeight, 0x1b0000 | row, TouchOption.Create(8));
                        if (str == SUB_MENU_RESEARCH)
                        {
                            // The blinking "new" badge alternates frames 0 and 1 of sprite 0xa7
                            // via loop_ and sits at the row's left edge.
                            if (GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist())
                            {
                                AppData.GetInstance().resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0xa7, this.loop_ / 8 % 2);
                            }
                        }
                        if (str == SUB_MENU_INVEST)
                        {
                            if (GameForm.CheckNewInvestExist())
                            {
                                AppData.GetInstance().resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0xa7, this.loop_ / 8 % 2);
                            }
                            int countOffY = 0x1a;
                            // The bulletin data is reorganised on every draw so that
                            // bbsDataInvest_.Size() reflects the current state before its count is
                            // drawn.
                            OrganizeBbsData();
                            int investCount = bbsDataInvest_.Size();
                            // The invest count is drawn 26 px (0x1a) below the row top, 2 px
                            // higher than the icon drawn beside it.
                            apdat_.DrawNumImage(g, 0x6a, (long) investCount, 0xbc, ((baseY + subMenuY) + (subRowHeight * row)) - 2 + countOffY, 4);
                            apdat_.resGame_.DrawSeb(g, 190f, (float) ((baseY + subMenuY) + (subRowHeight * row) + countOffY), 70);
                        }
                        row++;
                    }
                }
                else if (this.select_ == 2)
                {
                    row = 0;
                    while (row < this.subMenu2.Length)
                    {
                        int frameNo = 3;
                        if (showSubMenuVal_ == row)
                        {
                            frameNo = 2;
                        }
                        apdat_.resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0x103, frameNo);
                        g.SetColor(0xff, 0xff, 0xff);
                        string str2 = this.subMenu2[row];
                        // When menu flag 1 is off, the concour row is shown as grey "????". If
                        // that row is highlighted, the submenu selection is marked not allowed.
                        if (str2 == SUB_MENU_CONCOUR)
                        {
                            if (!GameForm.GetMenuEnableFlag(1))
                            {
                                str2 = "????";
                                g.SetColor(130, 130, 130);
                                if (showSubMenuVal_ == row)
                                {
                                    nowSubMenuSelectOK_ = false;
                                }
                            }
                            else
                            {
                                // The list is rebuilt on every draw as {concour index, level}
                                // pairs for every level of at least 1, and its size is drawn as
                                // the row's counter. Example: allConcourLv_ = {0, 2, 1} yields
                                // {1,2} and {2,1}, so the counter shows 2.
                                tConcSelectVec_.RemoveAllElements();
                                for (int i = 0; i < GameForm.allConcourLv_.Length; i++)
                                {
                                    if (GameForm.allConcourLv_[i] >= 1)
                                    {
                                        int[] elem = new int[] { i, GameForm.allConcourLv_[i] };
                                        tConcSelectVec_.AddElement(elem);
                                    }
                                }
                                int textOffY = 0x19;
                                apdat_.DrawNumImage(g, 0x6a, (long) tConcSelectVec_.Size(), 0xbc, ((baseY + subMenuY) + (subRowHeight * row)) - 2 + textOffY, 4);
                                apdat_.resCom_.DrawSeb(g, 189f, (float) (((baseY + subMenuY) + (subRowHeight * row)) - 3 + textOffY), 0x11b);
                            }
                        }
                        // Improve is greyed and renamed when menu flag 4 is off, but unlike
                        // concour and composition it leaves nowSubMenuSelectOK_ untouched.
                        if ((str2 == SUB_MENU_IMPROVE) && !GameForm.GetMenuEnableFlag(4))
                        {
                            str2 = "????";
                            g.SetColor(130, 130, 130);
                        }
                        // Composition is locked by menu flag 7 and blocks selection of its
                        // highlighted row the same way concour does.
                        if ((str2 == SUB_MENU_COMP) && !GameForm.GetMenuEnableFlag(7))
                        {
                            str2 = "????";
                            g.SetColor(130, 130, 130);
                            if (showSubMenuVal_ == row)
                            {
                                nowSubMenuSelectOK_ = false;
                            }
                        }
                        g.DrawString(str2, 156f, (float) (((baseY + subMenuY) + (subRowHeight * row)) + 9), 2);
                        surface.GameView.AddTouch(g, 11, 0x71, (baseY + subMenuY) + (subRowHeight * row), subTouchWidth, subTouchHeight, 0x1b0000 | row, TouchOption.Create(8));
                        // These checks use str2 after any "????" substitution, so a locked row
                        // never shows a "new" badge even when new content exists.
                        if ((str2 == SUB_MENU_CONCOUR) && GameForm.CheckNewConcourExist())
                        {
                            AppData.GetInstance().resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0xa7, this.loop_ / 8 % 2);
                        }
                        if ((str2 == SUB_MENU_COMP) && GameForm.CheckNewItemGouseiExist())
                        {
                            AppData.GetInstance().resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0xa7, this.loop_ / 8 % 2);
                        }
                        row++;
                    }
                }
                else if (this.select_ == 3)
                {
                    row = 0;
                    while (row < this.subMenu3.Length)
                    {
                        int frameNo = 3;
                        if (showSubMenuVal_ == row)
                        {
                            frameNo = 2;
                        }
                        apdat_.resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0x103, frameNo);
                        g.SetColor(0xff, 0xff, 0xff);
                        // Submenus 3 and 4 have no lock checks. Every row is drawn white with its
                        // label unchanged.
                        g.DrawString(this.subMenu3[row], 156f, (float) (((baseY + subMenuY) + (subRowHeight * row)) + 9), 2);
                        surface.GameView.AddTouch(g, 11, 0x71, (baseY + subMenuY) + (subRowHeight * row), subTouchWidth, subTouchHeight, 0x1b0000 | row, TouchOption.Create(8));
                        nowSubMenuSelectOK_ = true;
                        row++;
                    }
                }
                else if (this.select_ == 4)
                {
                    row = 0;
                    while (row < this.subMenu4.Length)
                    {
                        int frameNo = 3;
                        if (showSubMenuVal_ == row)
                        {
                            frameNo = 2;
                        }
                        apdat_.resCom_.DrawSeb(g, 113f, (float) ((baseY + subMenuY) + (subRowHeight * row)), 0x103, frameNo);
                        g.SetColor(0xff, 0xff, 0xff);
                        g.DrawString(this.subMenu4[row], 156f, (float) (((baseY + subMenuY) + (subRowHeight * row)) + 9), 2);
                        surface.GameView.AddTouch(g, 11, 0x71, (baseY + subMenuY) + (subRowHeight * row), subTouchWidth, subTouchHeight, 0x1b0000 | row, TouchOption.Create(8));
                        nowSubMenuSelectOK_ = true;
                        row++;
                    }
                }
            }
            g.SetFont(GameForm.font12px_);
            g.SetOrigin(0, 0);
            // A negative showMainMenuFrame_ turns the slide-in animation off. Otherwise it counts
            // up once per draw and wraps before overflow like loop_.
            if (showMainMenuFrame_ >= 0)
            {
                showMainMenuFrame_ = (showMainMenuFrame_ + 1) % 0x7fffffff;
            }
            // The five main-menu icons are fixed: one per 40 px starting at y 50, independent of
            // menus_.Length.
            for (int menuNo = 0; menuNo < 5; menuNo++)
            {
                int iconX = -7;
                int iconY = 50 + (menuNo * 40);
                if (showMainMenuFrame_ >= 0)
                {
                    int frameNo = 1;
                    if (menuNo == showMainMenuVal_)
                    {
                        frameNo = 0;
                    }
                    // The icon frame eases in from x -50 toward 0, and the icon itself from iconX
                    // (-7) toward 3, as showMainMenuFrame_ advances.
                    int slideX = Graph.Easing(-50, 0, 5, showMainMenuFrame_, 120);
                    apdat_.resCom_.DrawSeb(g, (float) slideX, (float) iconY, 0x103, frameNo);
                    int iconSlideX = Graph.Easing(iconX, 3, 5, showMainMenuFrame_, 120);
                    // Icons come in pairs per menu entry: the odd index is the normal image and
                    // the preceding even index is the selected one. Example: menuNo 2 gives 5, or
                    // 4 when selected.
                    int iconIndex = menuNo * 2;
                    iconIndex++;
                    if (menuNo == this.select_)
                    {
                        iconIndex--;
                    }
                    GameForm.DrawSebScaled(g, apdat_.resCom_, iconSlideX - 3, iconY + 4, 0x36, iconIndex, 0.33f);
                    bool showNew = false;
                    // Menu 1's badge combines the quest, research and invest "new" checks, and
                    // menu 2's badge uses the act check. Other icons never get a badge.
                    if ((menuNo == 1) && ((GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist()) || GameForm.CheckNewInvestExist()))
                    {
                        showNew = true;
                    }
                    if ((menuNo == 2) && GameForm.CheckNewActExist())
                    {
                        showNew = true;
                    }
                    if (showNew)
                    {
                        apdat_.resCom_.DrawSeb(g, (float) (iconSlideX + 11), (float) (iconY + 3), 0xa7, this.loop_ / 8 % 2);
                    }
                }
                else
                {
                    // Without animation, the icon is drawn at its resting iconX. The badge x of 14
                    // equals the animated branch's final position (3 + 11).
                    int iconIndex = menuNo * 2;
                    iconIndex++;
                    if (menuNo == this.select_)
                    {
                        iconIndex--;
                    }
                    GameForm.DrawSebScaled(g, apdat_.resCom_, iconX - 3, iconY + 4, 0x36, iconIndex, 0.33f);
                    bool showNew = false;
                    if ((menuNo == 1) && ((GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist()) || GameForm.CheckNewInvestExist()))
                    {
                        showNew = true;
                    }
                    if ((menuNo == 2) && GameForm.CheckNewActExist())
                    {
                        showNew = true;
                    }
                    if (showNew)
                    {
                        apdat_.resCom_.DrawSeb(g, 14f, (float) (iconY + 3), 0xa7, this.loop_ / 8 % 2);
                    }
                }
                int touchMargin = 12;
                int touchWidth = 100;
                int touchHeight = 30 + touchMargin;
                // The icon's touch area is 100 x 42, centred vertically on the icon by splitting
                // the 12 px margin above and below. Its value 0xd0000 | menuNo is the same code
                // family as the text rows' touches below.
                surface.GameView.AddTouch(g, 6, iconX, iconY - (touchMargin / 2), touchWidth, touchHeight, 0xd0000 | menuNo, TouchOption.Create(8));
            }
            // Each menus_ entry is a pair. menu[0] indexes MENU_STR for the label, and menu[1] ==
            // 0 picks the dimmed text colour.
            for (int index = 0; index < this.menus_.Length; index++)
            {
                int[] menu = this.menus_[index];
                int textX = baseX + 10;
                // Layout tweaks: type 0 moves the text 10 px right and keeps the badge at the text
                // edge. Type 1 moves the text 5 px left and the badge 10 px right.
                if (type == 0)
                {
                    textX += 10;
                }
                int textY = ((baseY + 5) + (rowHeight * index)) + 1;
                int textOffX = 0;
                if (type == 1)
                {
                    textOffX = -5;
                }
                int badgeOffX = 10;
                if (type == 0)
                {
                    badgeOffX = 0;
                }
                string label = MENU_STR[menu[0]];
                g.SetFont(GameForm.font14px_);
                if (menu[1] == 0)
                {
                    g.SetColor(Graphics.GetColorOfRGB(0x68, 120, 0x83));
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
                }
                // The selected row gets a white halo: the label is drawn nine times at x offsets
                // -1..1 and y offsets 0..2. Other rows get a single brown shadow 1 px below. The
                // main label drawn next goes on top in either case.
                if (index == this.select_)
                {
                    g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
                    for (int outlineY = 0; outlineY < 3; outlineY++)
                    {
                        for (int outlineX = -1; outlineX <= 1; outlineX++)
                        {
                            g.DrawString(label, (float) ((textX + textOffX) + 0x26 + outlineX), (float) (textY + 0x18 + outlineY), 2);
                        }
                    }
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(150, 0x7d, 100));
                    g.DrawString(label, (float) ((textX + textOffX) + 0x26), (float) (textY + 0x18 + 1), 2);
                }
                if (menu[1] == 0)
                {
                    g.SetColor(Graphics.GetColorOfRGB(0x68, 120, 0x83));
                }
                else
                {
                    g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
                }
                // For the selected row the dimmed/white choice just made is overridden with
                // near-black, so it reads dark against the white halo.
                if (index == this.select_)
                {
                    g.SetColor(Graphics.GetColorOfRGB(0x16, 0x16, 0x16));
                }
                g.DrawString(label, (float) ((textX + textOffX) + 0x26), (float) (textY + 0x18), 2);
                g.SetFont(GameForm.font12px_);
                // The bulletin-board row is recognised by its label text. Its badge needs menu
                // flag 3 plus any new quest, research or invest.
                if ((MENU_STR[menu[0]] == "掲示板") && GameForm.GetMenuEnableFlag(3))
                {
                    if (GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist() || GameForm.CheckNewInvestExist())
                    {
                        AppData.GetInstance().resCom_.DrawSeb(g, (float) ((((textX + badgeOffX) - 14) - 3) - 2), (float) (((textY - 3) + 1) - 2), 0xa7, this.loop_ / 8 % 2);
                    }
                }
                // The two layouts register the same region and value (0xd0000 | index) and differ
                // only in the first AddTouch argument, 8 or 9. A 10 px margin applies on every
                // side.
                if (type == 0)
                {
                    surface.GameView.AddTouch(g, 8, textX - 15, textY - 3, menuWidths[type], rowHeight, 0xd0000 | index, TouchOption.Create().Margin(10, 10, 10, 10));
                }
                else
                {
                    surface.GameView.AddTouch(g, 9, textX - 15, textY - 3, menuWidths[type], rowHeight, 0xd0000 | index, TouchOption.Create().Margin(10, 10, 10, 10));
                }
            }
            // Type 1 also registers six row touches at the unshifted start position with the same
            // 0xd0000 | index values, so rows stay touchable where type 0 would place them. There
            // are always six, whatever menus_.Length is.
            if (type == 1)
            {
                for (int index = 0; index < 6; index++)
                {
                    int touchY = (startY + 5) + (rowHeight * index);
                    if (index == this.select_)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
                    }
                    surface.GameView.AddTouch(g, 8, startX - 15, touchY, menuWidths[0], rowHeight, 0xd0000 | index, TouchOption.Create().Margin(10, 10, 10, 10));
                }
            }
            // Restores the origin the caller had on entry.
            g.SetOrigin(originX, originY);
        }

        /// <summary>
        /// Shows either a break button or a dig button in the top area at (0xb5, 0x61), and sets
        /// nowBreak_ to tell which one was drawn. It returns without drawing while any menu,
        /// overlay or area placement is active. When no chip is being touched, it also returns
        /// during a selection or an egg or seedling challenge placement.
        /// </summary>
        public static void DrawDigButton(Graphics g, int breakX, int breakY)
        {
            if (GameForm.menuMode_ != 0)
            {
                return;
            }
            if (GameForm.showSouhyou_)
            {
                return;
            }
            if (GameForm.nowSetArea_ != -1)
            {
                return;
            }
            if (GameForm.touchChip_ == null)
            {
                if (GameForm.select_ >= 0)
                {
                    return;
                }
                if (GameForm.menuMode_ != 0)
                {
                    return;
                }
                if (GameForm.nowSetChallengeEgg_ || GameForm.nowSetChallengeNaegi_)
                {
                    return;
                }
            }
            // A touched chip or a target block outside the allowed rectangle (x beyond
            // RESTRICT_AREA_X, or y above RESTRICT_AREA_Y) hides the button entirely.
            if (GameForm.touchChip_ != null)
            {
                int chipX = (int) GameForm.touchChip_.x_;
                int chipY = (int) GameForm.touchChip_.y_;
                if ((chipX > GameForm.RESTRICT_AREA_X) || (chipY < GameForm.RESTRICT_AREA_Y))
                {
                    return;
                }
            }
            if (GameForm.targetBlock_ != null)
            {
                int blockX = (int) GameForm.targetBlock_.x_;
                int blockY = (int) GameForm.targetBlock_.y_;
                if ((blockX > GameForm.RESTRICT_AREA_X) || (blockY < GameForm.RESTRICT_AREA_Y))
                {
                    return;
                }
            }
            int x = 0xb5;
            int y = 0x61;
            int margin = 8;
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            g.SetOrigin(0, 0);
            // Cleared only after all the guards pass, so any early return above leaves nowBreak_
            // with its previous value.
            nowBreak_ = false;
            if ((GameForm.touchChip_ != null) && (GameForm.GetAreaProductId(breakX, breakY) != -1) && !GameForm.nowSetChallengeEgg_ && !GameForm.nowSetChallengeNaegi_)
            {
                AppData.GetInstance().resCom_.DrawSeb(g, (float) x, (float) y, 0x81, 0);
                // The 50 x 30 button padded by 8 on each side gives a 66 x 46 region at (173, 89).
                // Break and dig share the value 0x130001, and nowBreak_ tells them apart.
                surface.GameView.AddTouch(g, 6, x - margin, y - margin, 50 + (margin * 2), 30 + (margin * 2), 0x130001);
                nowBreak_ = true;
            }
            else if (GameForm.GetMenuEnableFlag(6) && (GameForm.GetAreaProductId(breakX, breakY) == -1))
            {
                AppData.GetInstance().resCom_.DrawSeb(g, (float) x, (float) y, 0x7f, 0);
                surface.GameView.AddTouch(g, 6, x - margin, y - margin, 50 + (margin * 2), 30 + (margin * 2), 0x130001);
                // The tool selector appears only when at least two dig tools are available.
                if (GameForm.GetEnableDigToolAmount() >= 2)
                {
                    // One-time event flag 10044, stored at index 10044 - 10000 = 44. The first
                    // time the selector would show, it pushes an explanatory talk and returns
                    // without drawing the selector.
                    int id = 10044;
                    if (!GameForm.ExEventFlag_[id - 10000])
                    {
                        GameForm.SetExEventFlagTrue(id);
                        AppData.GetInstance().Push(MakeTalkForm(AppData.GetTargetTalkString(60)));
                        return;
                    }
                    y += 5;
                    // Shared static animation counter. (loopCounter2_ / 7) % 3 steps through arrow
                    // frames 0, 1, 2, changing every 7 calls.
                    loopCounter2_ = (loopCounter2_ + 1) % 0x7fffffff;
                    AppData.GetInstance().resCom_.DrawSeb(g, (float) (x - 10), (float) (y + 0x25), 0x114, (loopCounter2_ / 7) % 3);
                    // Tool 0 shows a fixed sprite instead of a count. Tools 1 to 4 show how many
                    // of composition item tool - 1 the player holds (haveCompItemAll_[0] to [3]).
                    if (GameForm.nowSelectDigTool_ == 0)
                    {
                        AppData.GetInstance().resCom_.DrawSeb(g, (float) (x + 13), (float) (y + 0x41), 0x115);
                    }
                    else if (GameForm.nowSelectDigTool_ == 1)
                    {
                        AppData.GetInstance().DrawNumImage(g, 0x56, (long) GameForm.haveCompItemAll_[0], x + 0x15, y + 0x41, 2);
                    }
                    else if (GameForm.nowSelectDigTool_ == 2)
                    {
                        AppData.GetInstance().DrawNumImage(g, 0x56, (long) GameForm.haveCompItemAll_[1], x + 0x15, y + 0x41, 2);
                    }
                    else if (GameForm.nowSelectDigTool_ == 3)
                    {
                        AppData.GetInstance().DrawNumImage(g, 0x56, (long) GameForm.haveCompItemAll_[2], x + 0x15, y + 0x41, 2);
                    }
                    else if (GameForm.nowSelectDigTool_ == 4)
                    {
                        AppData.GetInstance().DrawNumImage(g, 0x56, (long) GameForm.haveCompItemAll_[3], x + 0x15, y + 0x41, 2);
                    }
                    AppData.GetInstance().resCom_.DrawSeb(g, (float) (x + 11), (float) (y + 0x27), 0x116, GameForm.nowSelectDigTool_);
                    // The left and right arrow touches are 22 x 34 each, with values 0x1f0001
                    // (left) and 0x1e0001 (right).
                    surface.GameView.AddTouch(g, 6, x - 13, (y - margin) + 0x29, 0x16, 0x22, 0x1f0001);
                    surface.GameView.AddTouch(g, 6, x + 0x25, (y - margin) + 0x29, 0x16, 0x22, 0x1e0001);
                }
            }
            g.SetOrigin(originX, originY);
        }

        /// <summary>
        /// Draws the menu show/hide toggle at the top-left, hidden during overlays, selections,
        /// open menus and challenge placement. The sprite frame and the touch value both mirror
        /// menuOnOff_ (1 when on). The touch area is 40 x 14 at (-5, 31): 30 + 2*5 wide, 4 + 2*5
        /// tall, raised 5 and lowered 2.
        /// </summary>
        public static void DrawMenuOnOffButton(Graphics g)
        {
            if (GameForm.showSouhyou_)
            {
                return;
            }
            if (GameForm.select_ >= 0)
            {
                return;
            }
            if (GameForm.menuMode_ != 0)
            {
                return;
            }
            if (GameForm.nowSetChallengeEgg_ || GameForm.nowSetChallengeNaegi_)
            {
                return;
            }
            int x = 0;
            int y = 0x22;
            int margin = 5;
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            g.SetOrigin(0, 0);
            int frameNo = 0;
            if (GameForm.menuOnOff_)
            {
                frameNo = 1;
            }
            AppData.GetInstance().resGame_.DrawSeb(g, (float) x, (float) y, 0x68, frameNo);
            int touchValue = 0;
            if (GameForm.menuOnOff_)
            {
                touchValue = 1;
            }
            surface.GameView.AddTouch(g, 6, x - margin, (y - margin) + 2, 30 + (margin * 2), 4 + (margin * 2), 0x1d0000 | touchValue);
            g.SetOrigin(originX, originY);
        }

        /// <summary>
        /// Runs the placement caution check for the given chip's kind.
        /// </summary>
        public static void CheckSetChipCaution(data.Chip c)
        {
            CheckSetChipCaution(c.kind_);
        }

        /// <summary>
        /// Picks a caution talk for placing a chip of this kind. A play machine triggers talk 0x2b
        /// and an eating chip triggers talk 0x2c, unless the player owns at least one area
        /// (allAreaAmountList_ above 0) whose play_ or eat_ flag matches. The eat check runs second
        /// and overwrites talkId. So for a chip with both flags, an owned eating area cancels the
        /// talk even when no play area is owned. No talk is pushed when talkId stays -1.
        /// </summary>
        public static void CheckSetChipCaution(int setChipKind)
        {
            data.Chip chip = AppData.GetTargetChip(setChipKind);
            int talkId = -1;
            if (chip.playMachine_)
            {
                talkId = 0x2b;
                for (int i = 0; i < GameForm.allAreaAmountList_.Length; i++)
                {
                    if (GameForm.allAreaAmountList_[i] > 0)
                    {
                        Area area = AppData.GetTargetArea(i);
                        if (area.play_)
                        {
                            talkId = -1;
                            break;
                        }
                    }
                }
            }
            if (chip.eatFlag_)
            {
                talkId = 0x2c;
                for (int j = 0; j < GameForm.allAreaAmountList_.Length; j++)
                {
                    if (GameForm.allAreaAmountList_[j] > 0)
                    {
                        Area area2 = AppData.GetTargetArea(j);
                        if (area2.eat_)
                        {
                            talkId = -1;
                            break;
                        }
                    }
                }
            }
            if (talkId != -1)
            {
                Talk talk = AppData.GetTargetTalk(talkId);
                AppData.GetInstance().Push(MakeTalkForm(talk));
            }
        }

        /// <summary>
        /// Draws a boxed info frame: a 1 px coloured border, a white interior inset by 1, and two
        /// fixed columns inset by 2. The columns are 51 px from x+2 and 36 px from x+54, leaving a
        /// 1 px white gap at x+53. The column widths do not follow w, and their height is h - 4.
        /// </summary>
        public static void DrawTotalInfoMiniFrame(Graphics g, int x, int y, int w, int h)
        {
            g.SetColor(0x15, 130, 0x3d);
            g.FillRect((float) x, (float) y, (float) w, (float) h);
            g.SetColor(0xff, 0xff, 0xff);
            g.FillRect((float) (x + 1), (float) (y + 1), (float) (w - 2), (float) (h - 2));
            g.SetColor(210, 0xff, 0xc6);
            g.FillRect((float) (x + 2), (float) (y + 2), 51f, (float) (h - 4));
            g.SetColor(0xb2, 0xef, 0xdd);
            g.FillRect((float) (x + 0x36), (float) (y + 2), 36f, (float) (h - 4));
        }

        /// <summary>
        /// Draws a paged list of composable items, six per page, with owned and stock counts,
        /// icons, rarity, a caption for the selected row and page arrows. It also recomputes
        /// pageMaxNow_ from the estimate list.
        /// </summary>
        public void DrawSelectCompositionWindow(Graphics g)
        {
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            int offsetY = 0;
            g.SetOrigin(originX, originY + offsetY);
            // The title's page total uses pageMaxNow_ as left by the previous call, because it is
            // recomputed further down in this method.
            DrawNewWindow(0xde, 180, g, 14, 0x2f, 0xd3, 120, LT("どれを作りますか？<0>/<1>", (page_ + 1) + "\t" + (pageMaxNow_ + 1)));
            // The origin is set absolutely, ignoring the caller's, and ends up at y = boxOffY_ALL_
            // + 9 for all rows below.
            g.SetOrigin(0, boxOffY_ALL_ + 20);
            g.SetOrigin(0, g.GetOriginY() - 11);
            int rowHeight = 0x12;
            int numOffY = -10;
            g.SetColor(AppData.COLOR_TEXT_BLUE);
            g.DrawString("名称", 46f, 65f);
            g.DrawString(LF(",-5"), "所持", 186f, 65f);
            g.DrawString(LF(",-5"), "在庫", 139f, 65f);
            int baseOffY = -1;
            int[] compositionEstimateList = CompItem.GetCompositionEstimateList();
            int itemCount = 0;
            int counted = 0;
            // The estimate list is terminated by -1. Only the entries before the first -1 count,
            // or the whole array when there is no -1.
            for (int i = 0; i < compositionEstimateList.Length; i++)
            {
                if (compositionEstimateList[i] == -1)
                {
                    break;
                }
                counted++;
            }
            itemCount = counted;
            // Zero-based last page index. Example: 13 items give 12 / 6 = 2 (pages 0 to 2). With 0
            // items, C# integer division gives -1 / 6 = 0.
            pageMaxNow_ = (itemCount - 1) / 6;
            int rowsPerPage = 6;
            int row = 0;
            // Walks the six absolute item indices of the current page. An empty list prints the
            // "no candidates" message once and stops, and a short last page stops at itemCount.
            for (int j = page_ * 6; j < (page_ * 6) + rowsPerPage; j++)
            {
                if (itemCount <= 0)
                {
                    g.SetColor(AppData.COLOR_TEXT_BLACK);
                    g.DrawString("合成ｱｲﾃﾑ候補がありません", 120f, (float) ((90 + baseOffY) + 0x2c), 2);
                    break;
                }
                if (j >= itemCount)
                {
                    break;
                }
                g.SetColor(AppData.COLOR_SELECT_FILL);
                // The selection bar is drawn only while no item-use effect is playing.
                // equipSelect_ is an absolute index across pages, like j.
                if ((j == equipSelect_) && (useItemEffectFrame_ == 0))
                {
                    g.FillRect(22f, (float) (90 + (rowHeight * row) - 3 + baseOffY - 1), 193f, 18f);
                }
                CompItem item = AppData.GetTargetCompItem(compositionEstimateList[j]);
                int have = GameForm.haveCompItemAll_[compositionEstimateList[j]];
                // Stock is buyLimit_ minus the owned count, clamped at 0. Example: limit 5 with 2
                // owned gives 3, and with 7 owned gives 0, which switches to the 0x119 digit
                // image. A stock of exactly 9999 hides the owned count and draws sprite 0x115 in
                // the stock column instead of digits.
                int stock = item.buyLimit_ - have;
                if (stock < 0)
                {
                    stock = 0;
                }
                if (stock != 9999)
                {
                    AppData.GetInstance().DrawNumImage(g, 10, (long) have, 0xce, 98 + numOffY + (rowHeight * row) + baseOffY + 2, 2);
                    apdat_.resCom_.DrawSeb(g, 186f, (float) (98 + numOffY + (rowHeight * row) + baseOffY + 2 + 1), 0x38);
                }
                int stockOffX = -47;
                int stockImage = 10;
                if (stock == 0)
                {
                    stockImage = 0x119;
                }
                if (stock == 9999)
                {
                    apdat_.resCom_.DrawSeb(g, (float) ((0xce + stockOffX) - 8), (float) (98 + numOffY + (rowHeight * row) + baseOffY + 2), 0x115);
                }
                else
                {
                    AppData.GetInstance().DrawNumImage(g, stockImage, (long) stock, 0xce + stockOffX, 98 + numOffY + (rowHeight * row) + baseOffY + 2, 2);
                }
                apdat_.resCom_.DrawSeb(g, (float) (186 + stockOffX), (float) (98 + numOffY + (rowHeight * row) + baseOffY + 2 + 1), 0x38);
                item.DrawIcon(g, 0x18, (row * rowHeight) + 92 + baseOffY - 4 + 16 - 3 - 13);
                int star = 0;
                star = CompItem.GetRare(compositionEstimateList[j]);
                DrawRareGauge(g, star, 0x2e, (row * rowHeight) + 92 - 2 + baseOffY - 4 + 16 - 3 - 13);
                // Names are near-black when CheckCompositable passes and grey otherwise. The row
                // stays listed and touchable either way.
                if (CheckCompositable(compositionEstimateList[j]))
                {
                    g.SetColor(11, 11, 11);
                }
                else
                {
                    g.SetColor(0x9b, 0x9b, 0x9b);
                }
                g.DrawString(LF("9"), CompItem.GetName(compositionEstimateList[j]), 46f, (float) ((row * rowHeight) + 92 - 2 + baseOffY + 2));
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                // The same test as j == equipSelect_, since row + page_ * 6 equals j. It adds a
                // caption bar at the window bottom and, while no effect plays, a marker sprite at
                // the row's right end.
                if ((row + (page_ * 6)) == equipSelect_)
                {
                    g.SetColor(0xc0, 0xf9, 0xa4);
                    g.FillRect(15f, 202f, 210f, 17f);
                    g.SetColor(0x16, 0x16, 0x16);
                    string t = string.Empty;
                    t = CompItem.GetCaption(compositionEstimateList[j]);
                    g.DrawString2(LF("9,,+1"), t, 120f, 205f, 2);
                    if (useItemEffectFrame_ == 0)
                    {
                        apdat_.resCom_.seb[7].Draw(g, 221f, (float) ((97 + (rowHeight * row)) - 1), apdat_.resCom_.img, -1);
                    }
                }
                // Touches are registered only while no effect is playing, with value 0x110000 | j
                // (absolute item index). The first row's margin reaches 15 px up. The last row of
                // the page or the list reaches 15 px down. Middle rows get 2 px.
                if (useItemEffectFrame_ == 0)
                {
                    if (row == 0)
                    {
                        surface.GameView.AddTouch(g, 10, 0x19, (row * rowHeight) + 92 - 3 + baseOffY - 2, 190, 16, 0x110000 | j, TouchOption.Create(0x10).Margin(50, 50, 15, 2));
                    }
                    else if ((row == 5) || (j == (itemCount - 1)))
                    {
                        surface.GameView.AddTouch(g, 10, 0x19, (row * rowHeight) + 92 - 3 + baseOffY - 2, 190, 16, 0x110000 | j, TouchOption.Create(0x10).Margin(50, 50, 2, 15));
                    }
                    else
                    {
                        surface.GameView.AddTouch(g, 10, 0x19, (row * rowHeight) + 92 - 3 + baseOffY - 2, 190, 16, 0x110000 | j, TouchOption.Create(0x10).Margin(50, 50, 2, 2));
                    }
                }
                row++;
            }
            // Page arrows appear only with two or more pages. Their x bobs outward by (frame_ %
            // 20) / 5, which is 0 to 3 px.
            if (pageMaxNow_ >= 1)
            {
                surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - ((frame_ % 20) / 5), 0x31, apdat_.resCom_.seb[0x37], 3, surface.GameView.KEYID_LEFT);
                surface.GameView.AddTouch(g, 1, (120 + ARROR_WIDTH) + 3 + ((frame_ % 20) / 5), 0x31, apdat_.resCom_.seb[0x37], 2, surface.GameView.KEYID_RIGHT);
            }
            // Restores the caller's origin, undoing both absolute origin changes above.
            g.SetOrigin(originX, originY);
        }

        /// <summary>
        /// Builds a type-20 form with a 172 x 60 text layout. It rebuilds
        /// GameForm.haveCompItemTemp_ with one CompItem per item kind the player owns. Because this
        /// method is static, equipSelect_, scrollMax_ and scrollPageNow_ here are static fields,
        /// reset for every caller and not stored per form.
        /// </summary>
        public static SubForm MakeItemCompositionForm()
        {
            SubForm form = new SubForm();
            form.type_ = 20;
            form.x_ = 0;
            form.y_ = 0;
            form.select_ = 0;
            form.textAry_ = StringUtil.Split("ああああ", "\t");
            form.textIdx_ = 0;
            form.textLay_ = new TextLayout();
            form.textLay_.SetSize(172f, 60f);
            form.textLay_.SetSpeed(0xbb8);
            form.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
            form.textLay_.SetLineSpace(4);
            form.textLay_.SetText("ああああ");
            form.eventAnim_ = new int[4];
            int count = 0;
            // The temp list is cleared first so repeated calls do not stack entries. Each kind
            // with a count above 0 gets an entry carrying that count in amount_.
            GameForm.haveCompItemTemp_.RemoveAllElements();
            for (int i = 0; i < GameForm.haveCompItemAll_.Length; i++)
            {
                if (GameForm.haveCompItemAll_[i] > 0)
                {
                    GameForm.haveCompItemTemp_.AddElement(new CompItem(i));
                    ((CompItem) GameForm.haveCompItemTemp_.LastElement()).amount_ = GameForm.haveCompItemAll_[i];
                    count++;
                }
            }
            equipSelect_ = 0;
            // With six visible rows, the scroll limit is the number of owned kinds minus 6,
            // floored at 0. Example: 9 kinds give 3, and 4 kinds give 0.
            scrollMax_ = count - 6;
            if (scrollMax_ <= 0)
            {
                scrollMax_ = 0;
            }
            scrollPageNow_ = 0;
            return form;
        }
    }
}
