/*
 * Keeps image-atlas layout hints and checks images against them. Each Hint, read from text, lists
 * height points and expected image entries (name, x, y, width, height) for one atlas index. Check
 * reports whether a set of images matches a hint exactly by name and size. SetHint creates atlases
 * from the hints. Save writes the ImageAtlasManager's atlas hints plus loadList_. Load reads that
 * data back, checks the stored list against the caller's list, and then adopts the caller's list.
 */
using System;
using System.Collections.Generic;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using ext.util;

namespace ext.util
{   
    public class ImageAtlasUtil
    {
        public class Hint
        {
            public string text_;
            public int atlasIndex_;
            public List<int[]> heightPointList_;
            public List<ImageInfo> imgInfoList_;

            /// <summary>
            /// The text is split into lines. The first line is a count, followed by that many "x,y"
            /// lines, then a second count and that many image-entry lines. For example,
            /// "1\n0,0\n1\na,0,0,32,32" gives one height point and one entry named a, 32 by 32.
            /// </summary>
            public Hint(int index,string text)
            {
                text_ = text;
                atlasIndex_ = index;
                var sas = new StringArrayStream(text,"\n");
                int hpCount = sas.GetInt();
                heightPointList_ = new List<int[]>();
                for(int i = 0; i < hpCount; i++)
                {
                    var xy = sas.GetString().Split(",");
                    heightPointList_.Add(new int[]{int.Parse(xy[0]),int.Parse(xy[1])});
                }
                int infoCount = sas.GetInt();
                imgInfoList_ = new List<ImageInfo>();
                for(int i = 0; i < infoCount; i++)
                {
                    imgInfoList_.Add( new ImageInfo(sas.GetString()) );
                }
            }

            /// <summary>
            /// The number of height points. SetHint passes it as both the width and the height of
            /// the atlas.
            /// </summary>
            public int imgSize
            {
                get{ return heightPointList_.Count; }
            }

            public class ImageInfo
            {
                public string name_;
                public int x_,y_,w_,h_;
                /// <summary>
                /// Takes comma-separated fields: name, x, y, width, height.
                /// </summary>
                public ImageInfo( string text )
                {
                    var sas = new StringArrayStream(text,",");
                    name_ = sas.GetString();
                    x_ = sas.GetInt();
                    y_ = sas.GetInt();
                    w_ = sas.GetInt();
                    h_ = sas.GetInt();
                }

                /// <summary>
                /// Fails on null or an empty or different name, and logs only the empty-name case.
                /// A matching name is added to imgCount before the size check, so it is recorded
                /// even when the width or height then fails.
                /// </summary>
                public bool Check(Image img,List<string> imgCount)
                {
                    if(img == null)return false;
                    string name = img.GetName();
                    if(name.Length <= 0 || name.Equals(name_)==false)
                    {
                        if(name.Length <= 0)
                        {
                            Log.Info("画像読込時に画像名を消さないでください",null);
                        }
                        return false;
                    }
                    imgCount.Add(name);
                    
                    if(img.GetWidth()!=w_
                    || img.GetHeight()!=h_)
                    {
                        Log.Info("org "+name+" : "+img.GetWidth() + "," + img.GetHeight(),null);
                        Log.Info("atl "+name_+" : "+w_+","+h_,null);
                        return false;
                    }
                    return true;
                }
            }
        }
        public static List<Hint> hints_ = new List<Hint>();
        public static List<int[]> loadList_ = new List<int[]>();


        /// <summary>
        /// Only hints with exactly size height points are tried, in list order, and the first full
        /// match returns true.
        /// </summary>
        public static bool Check(int size, Image[] imgs)
        {
            foreach(var hint in hints_)
            {
                if(hint.heightPointList_.Count != size)continue;
                if(Check(hint,imgs))return true;
            }
            return false;
        }

        /// <summary>
        /// Every image entry in the hint must be matched by some image, by name and exact size; the
        /// first unmatched entry returns false.
        /// </summary>
        private static bool Check(Hint hint,Image[] imgs)
        {
            int count = 0;
            List<string> imgCount = new List<string> ();
            foreach(var info in hint.imgInfoList_)
            {
                bool match = false;
                foreach(var img in imgs)
                {
                    if(info.Check(img,imgCount))
                    {
                        match = true;
                        break;
                    }
                }
                if(!match)
                {
                    return false;
                }
                count ++;
            }

            return hint.imgInfoList_.Count==count;
        }

        //ヒント
        public static bool SetHint()
        {
            var im = ImageAtlasManager.GetInstance();
            foreach(var hint in hints_)
            {
                im.CreateImageAtlas(hint.atlasIndex_,hint.imgSize,hint.imgSize,Image.Format.ARGB32,Image.Filter.Default);
                im.GetAtlas(hint.atlasIndex_).SetHint(hint.text_);
            }
            return 0<hints_.Count;
        }

        /// <summary>
        /// Pairs each non-null image with its atlas index, or -1 when no hint lists its name.
        /// </summary>
        public static List<object[]> GetImgList(Image[] imgs)
        {
            var list = new List<object[]>();

            foreach(var img in imgs)
            {
                if( img == null)continue;
                int atid = GetAtlasIndex(img.GetName());
                list.Add(new object[]{img,atid});
            }
            return list;
        }

        /// <summary>
        /// When several hints list the same name, the earliest hint in hints_ wins.
        /// </summary>
        private static int GetAtlasIndex(string name)
        {
            foreach( var hint in hints_)
            {
                foreach(var info in hint.imgInfoList_)
                {
                    if(info.name_.Equals(name))
                    {
                        return hint.atlasIndex_;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// The layout is an int count, then (int index, string hint) for each non-null atlas, then
        /// an int count and (atlas id, size) pairs from loadList_. Load reads the same order.
        /// </summary>
        public static byte[] Save()
        {
            var bbos = new java.io.ByteArrayOutputStream();
            var im = ImageAtlasManager.GetInstance();
            var sizelist = new List<object[]>();
            for(int i = 0; i < im.GetAtlasCount(); i++)
            {
                var ia = im.GetAtlas(i);
                if(ia == null)continue;
                sizelist.Add(new object[]{i,ia.GetHint()});
            }
            StreamUtil.WriteInt(bbos,sizelist.Count);
            foreach( var o in sizelist )
            {
                StreamUtil.WriteInt(bbos,(int)o[0]);
                StreamUtil.WriteString(bbos,(string)o[1]);
            }

            StreamUtil.WriteInt(bbos,loadList_.Count);
            foreach(int[] ll in loadList_)
            {
                StreamUtil.WriteInt(bbos,ll[0]);
                StreamUtil.WriteInt(bbos,ll[1]);
            }
            return bbos.ToByteArray();
        }

        /// <summary>
        /// Both lists are cleared first, so missing or unreadable data leaves them empty and
        /// returns false.
        /// </summary>
        public static bool Load(byte[] dat,int[][] list)
        {
            loadList_ = new List<int[]>();
            hints_ = new List<Hint>();

            if(dat == null || dat.Length<=0)
            {
                return false;
            }
            try
            {
                var bbis = new java.io.ByteArrayInputStream(dat);

                int size = StreamUtil.ReadInt(bbis);
                for(int i = 0; i < size; i++)
                {
                    hints_.Add(new Hint(
                        StreamUtil.ReadInt(bbis),
                        StreamUtil.ReadString(bbis)
                    ));
                }

                size = StreamUtil.ReadInt(bbis);
                for(int i = 0; i < size; i++)
                {
                    int atlasId = StreamUtil.ReadInt(bbis);
                    int imgSize = StreamUtil.ReadInt(bbis);
                    loadList_.Add(new int[]{atlasId,imgSize});
                }
            }
            catch(Exception e)
            {
                if(Config.DEBUG)
                {
                    UnityEngine.Debug.LogException(e);
                    Log.Info("ImageAtlasのヒントの読込に失敗しました",null);
                }
                loadList_ = new List<int[]>();
                hints_ = new List<Hint>();
                return false;
            }
            // Returns true only when list has the same length and the same pairs, in order, as the
            // stored loadList_. Either way, the finally block replaces loadList_ with copies of
            // list's pairs, and the loaded hints_ are kept. For example, stored [[0,512]] against
            // {{0,1024}} returns false, and the next Save writes [[0,1024]].
            try
            {
                if(list.Length!=loadList_.Count)
                {
                    return false;
                }
                for(int i = 0; i < list.Length; i++)
                {
                    if(list[i][0] != loadList_[i][0])
                    {
                        return false;
                    }
                    if(list[i][1] != loadList_[i][1])
                    {
                        return false;
                    }
                }
            }
            finally
            {
                loadList_ = new List<int[]>();
                foreach(var i in list)
                {
                    loadList_.Add(new int[]{i[0],i[1]});
                }
            }
            return true;
        }
    }
}
