/*
 * Holds one block prefix row, built from a tab-separated line into a name and integer move, dig
 * and rarity values. Init sets every field to -1 or empty before Load fills them.
 */
using System;

namespace Assets.Scripts.data
{
    public class BlockPrefix : global::data.BaseData
    {
        public int kind_;

        public string name_;

        public int moveCost_;

        public int digCost_;

        public int rareBoost_;

        public BlockPrefix() 
        {
            Init();
        }

        //no　　　　　　　　id
        //src				Data.csvの行情報
        public BlockPrefix(int no, string src)
        {
            Init();

            id_ = no;
            // id_ is taken from no here, but Load then overwrites it with the first column; kind_
            // keeps no, because Load never writes it.
            kind_ = no;
            Load(src);
        }

        public void Init()
        {
            kind_ = -1;
            name_ = string.Empty;
            moveCost_ = -1;
            digCost_ = -1;
            rareBoost_ = -1;
        }

        public void Load(string src)
        {
            int no = 0;
            // Expects at least five tab-separated columns in this order: id, name, move cost, dig
            // cost, rare boost.
            string[] bufs = bririlin.unity.util.StringUtil.Split(src, "\t");
            id_ = java.lang.JInteger.ParseInt(bufs[no++]);

            name_ = bufs[no++];
            moveCost_ = java.lang.JInteger.ParseInt(bufs[no++]);
            digCost_ = java.lang.JInteger.ParseInt(bufs[no++]);
            rareBoost_ = java.lang.JInteger.ParseInt(bufs[no++]);
        }

        public string GetName()
        {
            return name_;
        }
    }
}
