/*
 * Holds one award entry parsed from a tab-separated row: a name, base fee, level cap, points,
 * target age, five audience values, three diff values, a reward event, twelve mag values and a
 * caption. Load takes id_ from the first column, so it replaces the no passed to the constructor.
 * GetFee derives the current fee from the base fee and the level that form.GameForm.GetConcourLV
 * reports for this id_.
 */
using data;
using java.lang;
using bririlin.unity.util;
using main;
using java.util;
using java.io;

namespace Assets.Scripts.data
{
    public class Award : BaseData
    {
        /// <summary>
        /// Named values 0 to 3; Init's default targetAge_ of 0 equals TARGET_AGE_CHILD.
        /// </summary>
        public const int TARGET_AGE_CHILD = 0;
        public const int TARGET_AGE_YOUNG = 1;
        public const int TARGET_AGE_MIDDLE = 2;
        public const int TARGET_AGE_ELDER = 3;

        public string name_ = string.Empty;
        public int fee_ = 0;
        public int maxLV_ = 0;
        public int winPoint_ = 0;
        public int targetAge_ = 0;
        public int audience1_ = -1;
        public int audience2_ = -1;
        public int audience3_ = -1;
        public int audience4_ = -1;
        public int audience5_ = -1;

        public int diff_1 = 0;
        public int diff_2 = 0;
        public int diff_3 = 0;

        public int rewardEvent_ = -1;
        public int mag1_ = 0;
        public int mag2_ = 0;
        public int mag3_ = 0;
        public int mag4_ = 0;
        public int mag5_ = 0;
        public int mag6_ = 0;
        public int mag7_ = 0;
        public int mag8_ = 0;
        public int mag9_ = 0;
        public int mag10_ = 0;
        public int mag11_ = 0;
        public int mag12_ = 0;
        public string caption_ = string.Empty;


        public Award()
        {
            Init();
        }

        /// <summary>
        /// id_ is set from no, but Load then overwrites it with the row's first column, so the
        /// row's value wins.
        /// </summary>
        public Award(int no, string src)
        {
            Init();
            id_ = no;
            Load(src);
        }

        /// <summary>
        /// Unlike Area.Init, this also resets id_ to -1.
        /// </summary>
        public void Init()
        {
            id_ = -1;
            name_ = string.Empty;
            fee_ = 0;
            maxLV_ = 0;
            winPoint_ = 0;
            targetAge_ = 0;
            audience1_ = -1;
            audience2_ = -1;
            audience3_ = -1;
            audience4_ = -1;
            audience5_ = -1;

            diff_1 = 0;
            diff_2 = 0;
            diff_3 = 0;

            rewardEvent_ = -1;
            mag1_ = 0;
            mag2_ = 0;
            mag3_ = 0;
            mag4_ = 0;
            mag5_ = 0;
            mag6_ = 0;
            mag7_ = 0;
            mag8_ = 0;
            mag9_ = 0;
            mag10_ = 0;
            mag11_ = 0;
            mag12_ = 0;

            caption_ = string.Empty;
        }

        /// <summary>
        /// Reads 28 tab-separated cells in a fixed order: id, name, fee, maxLV, winPoint,
        /// targetAge, five audience values, three diff values, rewardEvent, twelve mag values, then
        /// caption. A shorter row runs past the end of vals and throws, leaving the earlier fields
        /// already set.
        /// </summary>
        public void Load(string src)
        {
            int idx = 0;
            string[] vals = StringUtil.Split(src, "\t");
            id_ = JInteger.ParseInt(vals[idx++]);
            name_ = vals[idx++];
            fee_ = JInteger.ParseInt(vals[idx++]);
            maxLV_ = JInteger.ParseInt(vals[idx++]);
            winPoint_ = JInteger.ParseInt(vals[idx++]);
            targetAge_ = JInteger.ParseInt(vals[idx++]);
            audience1_ = JInteger.ParseInt(vals[idx++]);
            audience2_ = JInteger.ParseInt(vals[idx++]);
            audience3_ = JInteger.ParseInt(vals[idx++]);
            audience4_ = JInteger.ParseInt(vals[idx++]);
            audience5_ = JInteger.ParseInt(vals[idx++]);

            diff_1 = JInteger.ParseInt(vals[idx++]);
            diff_2 = JInteger.ParseInt(vals[idx++]);
            diff_3 = JInteger.ParseInt(vals[idx++]);

            rewardEvent_ = JInteger.ParseInt(vals[idx++]);
            mag1_ = JInteger.ParseInt(vals[idx++]);
            mag2_ = JInteger.ParseInt(vals[idx++]);
            mag3_ = JInteger.ParseInt(vals[idx++]);
            mag4_ = JInteger.ParseInt(vals[idx++]);
            mag5_ = JInteger.ParseInt(vals[idx++]);
            mag6_ = JInteger.ParseInt(vals[idx++]);
            mag7_ = JInteger.ParseInt(vals[idx++]);
            mag8_ = JInteger.ParseInt(vals[idx++]);
            mag9_ = JInteger.ParseInt(vals[idx++]);
            mag10_ = JInteger.ParseInt(vals[idx++]);
            mag11_ = JInteger.ParseInt(vals[idx++]);
            mag12_ = JInteger.ParseInt(vals[idx++]);
            caption_ = vals[idx++];
        }

        /// <summary>
        /// Pulls every field from a into this instance, including id_. This is the reverse
        /// direction of Area.Copy, which writes into its argument.
        /// </summary>
        public  void Copy(Award a) 
        {
            id_ = a.id_;
            name_ = a.name_;
            fee_ = a.fee_;
            maxLV_ = a.maxLV_;
            winPoint_ = a.winPoint_;
            targetAge_ = a.targetAge_;
            audience1_ = a.audience1_;
            audience2_ = a.audience2_;
            audience3_ = a.audience3_;
            audience4_ = a.audience4_;
            audience5_ = a.audience5_;

            diff_1 = a.diff_1;
            diff_2 = a.diff_2;
            diff_3 = a.diff_3;

            rewardEvent_ = a.rewardEvent_;
            mag1_ = a.mag1_;
            mag2_ = a.mag2_;
            mag3_ = a.mag3_;
            mag4_ = a.mag4_;
            mag5_ = a.mag5_;
            mag6_ = a.mag6_;
            mag7_ = a.mag7_;
            mag8_ = a.mag8_;
            mag9_ = a.mag9_;
            mag10_ = a.mag10_;
            mag11_ = a.mag11_;
            mag12_ = a.mag12_;
            caption_ = a.caption_;
        }

        public string GetName()
        {
            return name_;
        }

        /// <summary>
        /// Adds 30000 for each level above 1. Example: fee_ 50000 at level 3 gives 50000 + 2 *
        /// 30000 = 110000. Level 1 returns the base fee, and a level of 0 would subtract 30000.
        /// </summary>
        public int GetFee()
        {
            int _fee = fee_;
            int concourLV = form.GameForm.GetConcourLV(id_);

            //コンクールLVが上がるほど参加費用も上がる
            _fee += (concourLV - 1) * 30000;
            return _fee;
        }
        public string GetCaption()
        {
            return caption_;
        }

        public int GetMaxLV()
        {
            return maxLV_;
        }

    }
}
