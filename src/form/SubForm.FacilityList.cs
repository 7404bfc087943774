using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using data;
using main;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        // 施設一覧 (44): the kinds of facility in the park (GameForm.SortChipForList), how many and their
        // benefit; the chosen row's facility is the one whose details open (select)
        private void DrawChipListWindow(Graphics g)
        {
            // GameForm.GetInfoEnableChipAmount() gives the row count, and the rows are read from
            // GameForm.listChipAll_. Each row is {count, chip kind, benefit}.
            int kinds = GameForm.GetInfoEnableChipAmount();
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("施設一覧"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            // With no facilities the method returns before the clamp, so select_ keeps its old
            // value.
            if (kinds == 0)
            {
                g.SetColor(22, 22, 22);
                g.DrawString(LT("ありません"), 120f, 80f, 2);
                return;
            }
            // Clamp select_ to 0..kinds-1. kinds is at least 1 here, so kinds-1 never goes
            // negative.
            select_ = select_ < 0 ? 0 : (select_ >= kinds ? kinds - 1 : select_);
            int gap = 20;
            // Rows are shown six per page, on the page that holds select_. For example, select_ 8
            // gives top 6, so rows 6 to 11 are listed.
            int top = select_ / 6 * 6;
            for (int i = top; i < top + 6 && i < kinds; i++)
            {
                int[] row = GameForm.listChipAll_[i];
                int y = 34 + (i - top) * gap;
                if (i == select_)
                {
                    g.SetColor(255, 192, 205);
                    g.FillRect(20f, (float)(y - 3), 200f, (float)gap);
                    // nowDetailChip_ becomes the first chip in allChips_ whose kind_ matches this
                    // row. If none matches, the previous chip stays.
                    for (int j = 0; j < GameForm.allChips_.Size(); j++)
                    {
                        if (GameForm.allChips_.ElementAt(j).kind_ == row[1])
                        {
                            nowDetailChip_ = GameForm.allChips_.ElementAt(j);
                            break;
                        }
                    }
                }
                // The touch id is 131072 with the row index ORed into the low bits.
                surface.GameView.AddTouch(g, 10, 20, y - 3, 200, gap, 131072 | i, TouchOption.Create(16));
                g.SetColor(22, 22, 22);
                g.DrawString(AppData.chipData_[row[1]].GetName(), 28f, (float)y);
                g.DrawString("×" + row[0], 150f, (float)y, 4);
                g.DrawString(AppData.CommaSeparate(row[2]) + AppData.YEN_STR_LAN, 212f, (float)y, 4);
            }
        }

        // 全体情報 (34): the park's values as the concours sees them (CulcConcPointList), the year's
        // income and upkeep (CulcUpkeepAll)
        private void DrawAllInfoWindow(Graphics g)
        {
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("全体情報"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            string[] names = { LT("景観指数"), LT("楽しさ指数"), LT("安らぎ指数"), LT("年間収入"), LT("年間維持費"), LT("園内のお客") };
            long[] vals = { GameForm.GetConcEvaVal_SCENE(), GameForm.GetConcEvaVal_FUN(), GameForm.GetConcEvaVal_HEAL(),
                GameForm.GetYearIncome(), GameForm.GetUpkeepAll(), GameForm.allHumans_.Size() };
            for (int i = 0; i < names.Length; i++)
            {
                g.SetColor(AppData.COLOR_BLUE);
                g.DrawString(names[i], 28f, (float)(34 + i * 20));
                g.SetColor(AppData.COLOR_TEXT_BLACK);
                // Only entries 3 and 4, income and upkeep, get the yen suffix. Keep these indices
                // in step with the order of names.
                g.DrawString(AppData.CommaSeparate(vals[i]) + (i == 3 || i == 4 ? AppData.YEN_STR_LAN : string.Empty), 212f, (float)(34 + i * 20), 4);
            }
            surface.GameView.AddTouch(g, 2, 20, 20, 200, 124);
        }
    }
}
