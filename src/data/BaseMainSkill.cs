/*
 * Main skill record built from one tab-separated master row: name, effect kind and value, four
 * costs and a caption. A copy that only knows its id fills in the rest from the master entry
 * through InitSet, and the caption can be drawn in a smaller font.
 */
using System;
using java.lang;

using bririlin.unity.util;
using bririlin.unity.ui;

using data;

namespace data
{
    public class BaseMainSkill : BaseData
    {
        //---------------------------------------
        public const int MAIN_KIND_BLOCK = 0;				// プレイヤーがブロックを置く合図を送るスキルの種類
        public const int MAIN_KIND_PLANT = 1;				// プレイヤーが草を生やす合図を送るスキルの種類
        public const int MAIN_KIND_BAND = 2;				// プレイヤーがアニマルバンドさんを呼ぶ合図を送るスキルの種類

        //---------------------------------------
        //static
        //---------------------------------------
        public static int KIND_BASE_MAIN_SKILL_ALL = 0;

        //---------------------------------------
        //非static
        //---------------------------------------
        public string name_;									// スキル名
        public int effKind_;									// メインスキルのタイプ
        public int effVal_;										// 効果値
        /// <summary>
        /// GetCost returns cost_1 through cost_4 in this order as a four-element array.
        /// </summary>
        public int cost_1;										// このスキルを取得、アップグレードするのに必要なお金
        public int cost_2;										// このスキルを取得、アップグレードするのに必要なお金２
        public int cost_3;										// このスキルを取得、アップグレードするのに必要なお金３
        public int cost_4;										// このスキルを取得、アップグレードするのに必要なお金４
        public string caption_;									// キャプション
        //---------------------------------------
        public BaseMainSkill()
        {
            Init();
        }

        //---------------------------------------
        public BaseMainSkill(int id, string src)
        {
            Init();
            // The id argument is not stored: id_ is set to 0 here and Load then replaces it with
            // the row's first field.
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
            // Expects nine fields in this order: id, name, effKind, effVal, cost_1 to cost_4,
            // caption; a row with fewer fields throws when the array is indexed past its end.
            int ct = 0;
            string[] list = StringUtil.Split(src, "\t");

            /*--- id ---*/
            id_ = JInteger.ParseInt(list[ct++]);

            /*--- name ---*/
            name_ = list[ct++];

            /*--- effKind ---*/
            effKind_ = JInteger.ParseInt(list[ct++]);

            /*--- effVal ---*/
            effVal_ = JInteger.ParseInt(list[ct++]);

            /*--- 習得コスト ---*/
            cost_1 = JInteger.ParseInt(list[ct++]);

            /*--- 習得コスト２ ---*/
            cost_2 = JInteger.ParseInt(list[ct++]);

            /*--- 習得コスト３ ---*/
            cost_3 = JInteger.ParseInt(list[ct++]);

            /*--- 習得コスト４ ---*/
            cost_4 = JInteger.ParseInt(list[ct++]);

            /*--- caption ---*/
            caption_ = list[ct++];
        }

        //---------------------------------------
        public void InitSet()
        {
            //ターゲットのコピー元を取得
            BaseMainSkill item = main.AppData.GetTargetBaseMainSkill(id_);

            // id_ must be set before this call, since the lookup uses it; every field except id_
            // and flag_ is then overwritten from the master entry.
            name_ = item.name_;
            effKind_ = item.effKind_;
            effVal_ = item.effVal_;
            cost_1 = item.cost_1;
            cost_2 = item.cost_2;
            cost_3 = item.cost_3;
            cost_4 = item.cost_4;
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
            // After drawing, the 12px font is set rather than the font that was active before, so
            // text drawn after this call uses 12px whatever the caller had set.
            g.SetFont(form.GameForm.font10px_);
            g.DrawString2(GetCaption(), x, y, 2);
            g.SetFont(form.GameForm.font12px_);
        }
        //---------------------------------------
        /**
         * 習得コストを返す
         * @return	int[]
         */
        //---------------------------------------
        public int[] GetCost()
        {
            // A new array is built on each call, so changing it does not alter the cost fields.
            int[] arry = { cost_1, cost_2, cost_3, cost_4 };
            return (arry);
        }
    }
}
