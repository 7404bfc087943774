/*
 * Sub skill record parsed from a tab-separated master row: name, four required intelligence
 * values, effect kind and value, and a caption. Instances holding only an id copy the rest from
 * the master entry in InitSet. The caption is drawn as laid-out text in a fixed box.
 */
using System;
using bririlin.unity.util;
using bririlin.unity.ui;
using java.lang;

namespace data
{
    public class BaseSubSkill : BaseData
    {
        //---------------------------------------
        public const int KIND_EXP = 0;						// 習得経験値の割合を変化させるスキル
        public const int KIND_MONEY = 1;					// 所持金増加スキル
        public const int KIND_CHILD = 2;					// 子供の働き時間上昇スキル
        public const int KIND_YOUNG = 3;					// 若者の働き時間上昇スキル
        public const int KIND_OLD = 4;						// 老人の働き時間上昇スキル
        public const int KIND_ANIMAL = 5;					// 動物の働き時間上昇スキル
        public const int KIND_PLANT = 6;					// 草の働き時間上昇スキル
        public const int KIND_FISH = 7;						// 魚の働き時間上昇スキル
        public const int KIND_POP = 8;						// 人口増加増加時間短縮
        public const int KIND_MIDDLE = 9;					// 中型動物の受け入れ条件の受け幅を広げます
        public const int KIND_QUALITY = 10;					// 姫の評価UP

        //---------------------------------------
        //static
        //---------------------------------------
        public static int KIND_BASE_SUB_SKILL_ALL = 0;

        //---------------------------------------
        //非static
        //---------------------------------------
        public string name_;								// スキル名
        public int need_1;									// 必要な知能値１
        public int need_2;									// 必要な知能値２
        public int need_3;									// 必要な知能値３
        public int need_4;									// 必要な知能値４
        public int effKind_;								// ベースのゲーム状況に影響を与えるスキルの種類
        public int effVal_;									// 効果値
        public string caption_;								// キャプション
        //---------------------------------------
        public BaseSubSkill()
        {
            Init();
        }

        //---------------------------------------
        public BaseSubSkill(int id, string src)
        {
            Init();
            // The id argument is not stored: id_ is set to 0 and Load then takes the id from the
            // row's first field.
            id_ = 0;
            this.Load(src);
        }

        //---------------------------------------
        public void Init()
        {
        }

        //---------------------------------------
        public void Load(string src)
        {
            // Field order differs from BaseMainSkill: id, name, need_1 to need_4, then effKind,
            // effVal and caption, nine fields in all; a row in the main skill layout would put its
            // values into the wrong fields here.
            int ct = 0;
            string[] list = StringUtil.Split(src, "\t");
            /*--- id ---*/
            id_ = JInteger.ParseInt(list[ct++]);

            /*--- name ---*/
            name_ = list[ct++];

            /*--- 要求の知能値１ ---*/
            need_1 = JInteger.ParseInt(list[ct++]);

            /*--- 要求の知能値２ ---*/
            need_2 = JInteger.ParseInt(list[ct++]);

            /*--- 要求の知能値３ ---*/
            need_3 = JInteger.ParseInt(list[ct++]);

            /*--- 要求の知能値４ ---*/
            need_4 = JInteger.ParseInt(list[ct++]);

            /*--- effKind ---*/
            effKind_ = JInteger.ParseInt(list[ct++]);

            /*--- effVal ---*/
            effVal_ = JInteger.ParseInt(list[ct++]);

            /*--- caption ---*/
            caption_ = list[ct++];
        }

        //---------------------------------------
        public void InitSet()
        {
            //ターゲットのコピー元を取得
            BaseSubSkill item = main.AppData.GetTargetBaseSubSkill(id_);

            // Looks up the master entry by the current id_, so id_ must be set first; id_ and
            // flag_ are kept and all other fields are overwritten.
            name_ = item.name_;
            need_1 = item.need_1;
            need_2 = item.need_2;
            need_3 = item.need_3;
            need_4 = item.need_4;
            effKind_ = item.effKind_;
            effVal_ = item.effVal_;
            caption_ = item.caption_;
        }

        //---------------------------------------
        /**
         * 名前を取得
         * @return name_
         */
        //---------------------------------------
        public string GetName()
        {
            return name_;
        }

        //---------------------------------------
        /**
         * キャプションを返す
         * @return caption_
         */
        //---------------------------------------
        public string GetCaption()
        {
            return caption_;
        }

        //---------------------------------------
        public void DrawCaption(Graphics g, int x, int y)
        {
            // Unlike the main skill version, this leaves the Graphics font untouched; the caption
            // goes through a TextLayout sized 240 by 200 instead of a single DrawString2 call.
            string caption = GetCaption();
            int margin = 2;

            // A new TextLayout is made on each call, so no state carries over between draws; text,
            // size and style are all set before Flush, and Draw then places the result at x, y.
            TextLayout layout = new TextLayout();
            layout.SetAnchor(margin);
            layout.SetSize(240f, 200f);
            layout.SetColor(Graphics.GetColorOfRGB(37, 35, 54));
            layout.SetLineSpace(5);
            layout.SetText(caption);
            layout.Flush();
            layout.Draw(g, x, y);
        }
    }
}
