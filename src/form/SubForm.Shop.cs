/*
 * Lists each item in AppData.itemData_ whose sellPrice_ is above zero as a shop with pages of six
 * rows, and buys the selected item through a two-button dialog. DrawPumpkinShop and
 * UpdatePumpkinShop each rebuild the same filtered list, so select_ is an index into that list.
 * dialog_ carries a pending confirmation from one UpdatePumpkinShop call to the next, where its
 * result is read and then cleared.
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using data;
using java.util;
using main;

namespace form
{
    // パンプキン商会 (type 6, opened from BillingForm's shop choice): items at their price, paid with the park's money
    public partial class SubForm : MyFormBase
    {
        private static Vector<Item> GetPumpkinShopItems()
        {
            // The list is built fresh on each call and keeps itemData_ order. Items with a
            // sellPrice_ of 0 or below never appear.
            Vector<Item> items = new Vector<Item>();
            foreach (Item item in AppData.itemData_)
            {
                if (item.sellPrice_ > 0)
                {
                    items.AddElement(item);
                }
            }
            return items;
        }

        private void DrawPumpkinShop(Graphics g)
        {
            Vector<Item> items = GetPumpkinShopItems();
            DrawNewWindow(220, 188, g, 16, 44, 203, 142, LT("パンプキン商会"));
            g.SetOrigin(g.GetOriginX(), boxOffY_);
            g.SetColor(22, 22, 22);
            g.DrawString(LT("所持金") + " " + apdat_.GetMoney() + "Ｇ", 212f, 14f, 4);
            int gap = 20;
            // Pages hold six rows. With select_ 8, top is 6, so rows 6 to 11 are drawn, cut short
            // at the end of the list, and row 8 sits at y = 34 + 2 * 20 = 74.
            int top = select_ / 6 * 6;
            for (int i = top; i < top + 6 && i < items.Size(); i++)
            {
                Item item = items.ElementAt(i);
                int y = 34 + (i - top) * gap;
                DrawListRowBase(g, i, y - 3, gap);
                // The owned count comes from GameForm.haveItemAll_, indexed by the item's kind_.
                g.DrawString(item.name_ + " " + GameForm.haveItemAll_[item.kind_] + "ｺ", 28f, (float)y);
                g.DrawString(item.sellPrice_ + "Ｇ", 212f, (float)y, 4);
            }
        }

        private bool UpdatePumpkinShop()
        {
            Vector<Item> items = GetPumpkinShopItems();
            SetSoftlabel();
            if (dialog_ != null)
            {
                // result_ is read and dialog_ is cleared before acting, so one answer is applied
                // only once. Result 0 takes the purchase path, and any other result just returns.
                int dialogResult = dialog_.result_;
                dialog_ = null;
                Item item = items.ElementAt(select_);
                if (dialogResult == 0)
                {
                    // When SubMoney fails, the item is not given and a message dialog is pushed
                    // instead.
                    if (!apdat_.SubMoney(item.sellPrice_))
                    {
                        return Push(MakeDialog(LT("お金が足りません")));
                    }
                    GameForm.AddHaveItem(item.kind_);
                    apdat_.AddPopup(item.name_ + LT("を買いました"), 60);
                }
                return true;
            }
            // The select_ < Size() check also keeps the confirm dialog from opening when the list
            // is empty.
            if (canvas_.CheckKeyPulse(1048576) && select_ < items.Size())
            {
                dialog_ = MakeDialog(items.ElementAt(select_).name_ + "\n" + items.ElementAt(select_).sellPrice_ + LT("Ｇで買いますか？"), BUTTONSTR_HAI_IIE);
                return Push(dialog_);
            }
            if (canvas_.CheckKeyRepeat(131072) && items.Size() > 0)
            {
                // Adding Size() before % keeps the index non-negative. For example, select_ 0 with
                // 5 items wraps to 4.
                select_ = (select_ - 1 + items.Size()) % items.Size();
            }
            else if (canvas_.CheckKeyRepeat(524288) && items.Size() > 0)
            {
                select_ = (select_ + 1) % items.Size();
            }
            else if (apdat_.IsPushSoftLabel(1))
            {
                return Pop();
            }
            return true;
        }
    }
}
