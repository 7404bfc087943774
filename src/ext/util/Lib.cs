using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.io;
using bririlin.unity.form;
using bririlin.unity.util;
using bririlin.unity.graph;
using bririlin.common.cfg;
using surface;
using main;
using game;

namespace ext.util
{
    public class Lib
    {
        private static int quickSortBufferSize_ = 0;

        //環境設定
        public const sbyte ERR_NUM = -1;
        public const sbyte NO = 1;
        public const sbyte YES = 0;

        //比較演算子
        public const int COMPARA_OVER_UP = 0;
        public const int COMPARA_OVER = 1;
        public const int COMPARA_UNDER = 2;
        public const int COMPARA_LESS = 3;
        public const int COMPARA_EQUAL = 4;
        public const int COMPARA_NOT_EQUAL = 5;

        public const int COL_RND = 0;
        public const int COL_ADD = 1;
        public const int COL_SUB = 2;
        public const int COL_MUL = 3;
        public const int COL_DIV = 4;
        public const int COL_MOD = 5;

        //方向
        public static readonly int[][] DIR_LIST = new int[][]
        {
            new int[]{ 0, -1},//上
            new int[]{ 1,  0},//右
            new int[]{ 0,  1},//下
            new int[]{-1,  0},//左
        };
        public static readonly string[] DIR_STR = { "UP", "RIGHT", "DOWN", "LEFT" };
        public const sbyte DIR_UP = 0;
        public const sbyte DIR_RIGHT = 1;
        public const sbyte DIR_DOWN = 2;
        public const sbyte DIR_LEFT = 3;

        //sinとcosのテーブル
        private static readonly int[] sin_angle = new int[] {
            0, 175, 349, 523, 698, 872, 1045, 1219, 1392, 1564, 1736, 1908, 2079, 2250, 2419, 2588,
            2756, 2924, 3090, 3256, 3420, 3584, 3746, 3907, 4067, 4226, 4384, 4540, 4695, 4848, 5000, 5150,
            5299, 5446, 5592, 5736, 5878, 6018, 6157, 6293, 6428, 6561, 6691, 6820, 6947, 7071, 7193, 7314,
            7431, 7547, 7660, 7771, 7880, 7986, 8090, 8192, 8290, 8387, 8480, 8572, 8660, 8746, 8829, 8910,
            8988, 9063, 9135, 9205, 9272, 9336, 9397, 9455, 9511, 9563, 9613, 9659, 9703, 9744, 9781, 9816,
            9848, 9877, 9903, 9925, 9945, 9962, 9976, 9986, 9994, 9998, 10000
        };

        public static bririlin.unity.util.SecureString host_ = null;

        private static java.util.JRandom random = new java.util.JRandom();
        private static AppData apdat_ = null;

        private static List<int[]> quickSortBuffer_ = new List<int[]>();//[0]=start, [1]=end

        public static java.util.Vector<bririlin.unity.ui.Image[]> lifeImg_ = new java.util.Vector<bririlin.unity.ui.Image[]>();

        public static void BeginSample(string tag)
        {
            if (Config.DEBUG)
            {
            }
        }

        public static void EndSample()
        {
            if (Config.DEBUG)
            {
            }
        }

        public static List<T> Sort<T>(bool upsort, List<T> list, SortJudge judge)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                for (int n = list.Count - 1; n > i; n--) {
       	            T a = list[i];
       	            T b = list[n];
		            bool f = false;
       	            if(upsort && judge.Invoke(a) < judge.Invoke(b)){
       		            f = true;
       	            }
       	            if(!upsort && judge.Invoke(a) > judge.Invoke(b)){
       		            f = true;
       	            }
       	            if(f){
       		            list[i]=b;
       		            list[n]=a;
       	            }
                }
            }

            return list;
        }

        //クイックソート
        public static void QuickSort(long[] buf,int size,int[][] obj)
        {
        	quickSortBufferSize_=0;
        	PushQuickSortBuffer(0,size-1);
        	while(quickSortBufferSize_>0)
        	{
        		int[] tmp=PopQuickSortBuffer();
        		int start=tmp[0];
        		int end=tmp[1];

        		if(start==end)
        		{
        			continue;
        		}

        		int i=start+1;
        		for(;i<=end && buf[start]==buf[i];i++){}
        		if(i>end)
        		{
        			continue;
        		}

        		int p;
        		if(buf[start]>=buf[i])
        		{
        			p=start;
        		}
        		else
        		{
        			p=i;
        		}

        		i=start;
        		int j=end;
        		long t1=buf[p];
        		for(;i<=j;i++,j--)
        		{
        			for(;i<=end && buf[i]<t1;i++){}
        			for(;j>=start && buf[j]>=t1;j--){}
        			if(i>j)
        			{
        				break;
        			}
        			long tmpl=buf[i];
        			buf[i]=buf[j];
        			buf[j]=tmpl;
        			int[] tmpo=obj[i];
        			obj[i]=obj[j];
        			obj[j]=tmpo;
        		}
        		PushQuickSortBuffer(i,end);
        		PushQuickSortBuffer(start,i-1);
        	}
        }
        private static void PushQuickSortBuffer(int v1,int v2)
        {
        	while(quickSortBuffer_.Count<quickSortBufferSize_+1)
        	{
        		quickSortBuffer_.Add(new int[2]);
        	}
        	quickSortBuffer_[quickSortBufferSize_][0]=v1;
        	quickSortBuffer_[quickSortBufferSize_][1]=v2;
        	quickSortBufferSize_ += 1;
        }
        private static int[] PopQuickSortBuffer()
        {
        	if(quickSortBufferSize_==0)
        	{
        		return null;
        	}
        	quickSortBufferSize_ -= 1;
        	return quickSortBuffer_[quickSortBufferSize_];
        }

        public static void AddLifeImage(ResourceManager res)
        {
        }
        public static void AllUnuseImage()
        {
        }

        public static void LifeImgSubLife()
        {
        }

        public static bool IsInstalledApplication(string appID)
        {
            return true;
        }
        private static readonly string[] ROOT_HIDE_APPLICATION_LIST = new string[] { "com.devadvance.rootcloak" };

        public static bool IsInstalledHideRootApplication()
        {
            return false;
        }


        public static void OpenNotesPage(FormBase form)
        {
            if (!Canvas.OpenBrowser(GetNotesUrl()))
            {
                if (form != null)
                {
                    form.Push(global::form.SubForm.MakeDialog(BririlinText.LT("通信に失敗しました")));
                }
            }
        }

        public static string GetPlatform()
        {
            string append = string.Empty;
#if UNITY_IOS
            append = "ios";
#else
            append = "android";
#endif
            return append;
        }
        public static string GetNotesUrl()
        {
            string append = GetPlatform();
            if (Language.Japanese())
            {
                return "http://support.example/" + append + "/policy/app_gm" + Config.PID + "_kiyaku.html";
            }
            else
            {
                return "http://support.example/" + append + "/en/policy/app_gm" + Config.PID + "_kiyaku.html";
            }
        }
        public static string GetFAQUrl()
        {
            string append = GetPlatform();
            if (Language.Japanese())
            {
                return "http://support.example/" + append + "/faq/faq_gm" + Config.PID + ".html#billing";
            }
            else
            {
                return "http://support.example/" + append + "/en/faq/faq_gm" + Config.PID + ".html#billing";
            }
        }
        public static string GetDeclinedPaymentsUrl()
        {
            if (Language.Japanese())
            {
                return "https://support.google.com/googleplay/answer/1267137?hl=ja&ref_topic=6046241";
            }
            else
            {
                return "https://support.google.com/googleplay/answer/1267137?hl=en&ref_topic=6046241";
            }
        }

        public static void SetHost(string host)
        {
            host_ = new SecureString("https://" + host);
            if (!host_.EndsWith("/"))
            {
                host_ = new SecureString(host_ + "/");
            }
        }

        public static byte[] ConnectPHP(string cgi)
        {
            string hosturl = host_.ToString();
            if(Config.APPLI_TYPE == 2 || Config.APPLI_TYPE == 3) {
            	hosturl += "android";
            } else if(Config.APPLI_TYPE == 0) {
            	hosturl += "docomo";
            } else if(Config.APPLI_TYPE == 1) {
            	hosturl += "softbank";
            }
            string url = hosturl + "/gm" + Config.PID + "/cgi/" + cgi;

            return bririlin.unity.io.Http.Connect(url + "", null, false);
        }

        public static void AccessCounter(string title)
        {
            AccessCounter("count", title);
        }

        public static void AccessCounter(string directory, string title)
        {
            try
            {
                string url = (Language.English() ? "en" : "ja") + "/" + directory + "/" + title;
                if (Config.DEBUG) url = "debug/" + url;
                analytics.AnalyticsTracker.TrackPageView(true, url);
            }
            catch (Exception e)
            {
            }
        }

        public static void SetFontSize(Graphics g, Font f, int size)
        {
            if (f == null || g == null || size < 0)
            {
                return;
            }
            f.SetSize(size, true);
            g.SetFont(f);
        }

        public static void Setup(AppData apdat)
        {
            apdat_ = apdat;
        }

        public static string GetYesNoStr(sbyte flag)
        {
            return "" + ((flag == YES) ? "YES" : "NO");
        }


        public static int TagStringWidth(Graphics g, string value, string args)
        {
            return g.GetFont(null).StringWidth(GetEraseTagStr(value, args));
        }

        public static string GetEraseTagStr(string value, string args)
        {
            value = bririlin.unity.util.StringUtil.Replace(value, args);
            string s = "";
            bool f = false;
            for (int i = 0; i < java.lang.StringEx.Length(value); i++)
            {
                char c = java.lang.StringEx.CharAt(value, i);
                if (c == '<')
                {
                    f = true;
                    continue;
                }
                if (c == '>')
                {
                    f = false;
                    continue;
                }
                if (!f) s += c;
            }
            return s;
        }

        public static int DrawTagString(Graphics g, string s, int x, int y, int color, int anchor)
        {
            int w = Lib.TagStringWidth(g, s, "");
            if (anchor == 2)
            {
                x -= (w / 2);
            }
            if (anchor == 4)
            {
                x -= w;
            }
            int ret = color;
            for (int i = 0; i < java.lang.StringEx.Length(s); i++)
            {
                string tmp = "";
                char c = java.lang.StringEx.CharAt(s, i);
                if (c == '<')
                {
                    string tag = "";
                    for (; i < java.lang.StringEx.Length(s); i++)
                    {
                        tag += java.lang.StringEx.CharAt(s, i);
                        if (java.lang.StringEx.CharAt(s, i) == '>')
                        {
                            break;
                        }
                    }
                    if (tag.StartsWith("<co="))
                    {
                        int tmp2 = java.lang.JInteger.ParseInt(java.lang.StringEx.SubstringJ(tag, 4, 10), 16);
                        g.SetColor(Graphics.GetColorOfRGB((tmp2 >> 16) & 0xFF, (tmp2 >> 8) & 0xFF, tmp2 & 0xFF));
                    }
                    else if (tag.StartsWith("</co>"))
                    {
                        g.SetColor(color);
                    }
                }
                else
                {
                    tmp += c;
                }
                g.DrawString(tmp, x, y);
                x += g.GetFont(null).StringWidth(tmp);
                tmp = "";
            }
            return ret;
        }

        private static int[] getTimeSplit_ = new int[3];
        public static int[] GetTimeSplit(long time)
        {
            if (time < 0)
            {
                time = 0;
            }

            getTimeSplit_[0] = (int)(time / (60L * 60L));//hour
            getTimeSplit_[1] = (int)(time - getTimeSplit_[0] * 3600) / 60;//min
            getTimeSplit_[2] = (int)(time - getTimeSplit_[0] * 3600) % 60;//sec

            return getTimeSplit_;
        }
        public static string GetTimeStr(long time)
        {
            int[] split = GetTimeSplit(time);
            string rch = "";
            if (Language.Japanese())
            {
                if (0 < split[0])
                {
                    rch = "" + split[0] + "時間";
                }
                if (0 < split[0] || 0 < split[1])
                {
                    rch += StringUtil.FormatString("" + split[1], 2, '0') + "分";
                }
                rch += StringUtil.FormatString("" + split[2], 2, '0') + "秒";
            }
            else
            {
                if (0 < split[0])
                {
                    rch = "" + split[0] + ":";
                }
                if (0 < split[0] || 0 < split[1])
                {
                    rch += StringUtil.FormatString("" + split[1], 2, '0') + ":";
                }
                rch += StringUtil.FormatString("" + split[2], 2, '0');
            }

            return rch;
        }

        private static int[] clipAreaTmp_ = new int[4];

        private static int[] getGradationColorTmp_ = new int[3];

        private static int[] drawMoney_tmp = new int[2];

        public static bool Comp(long num1, int sign, long num2)
        {
            if (sign == Lib.COMPARA_OVER_UP)
            {
                return num1 < num2;
            }
            else if (sign == Lib.COMPARA_OVER)
            {
                return num1 <= num2;
            }
            else if (sign == Lib.COMPARA_UNDER)
            {
                return num2 <= num1;
            }
            else if (sign == Lib.COMPARA_LESS)
            {
                return num2 < num1;
            }
            else if (sign == Lib.COMPARA_EQUAL)
            {
                return num1 == num2;
            }
            else if (sign == Lib.COMPARA_NOT_EQUAL)
            {
                return num1 != num2;
            }

            return false;
        }

        //パラメータ変更 SP対応
        public static int Col(int ope, int original, int value)
        {
            if (ope == COL_RND)
            {
                //ランダム
                original = Random(value);
            }
            else if (ope == COL_ADD)
            {
                //加算
                original += (value);
            }
            else if (ope == COL_SUB)
            {
                //減算
                original -= (value);
            }
            else if (ope == COL_MUL)
            {
                //乗算
                original *= (value);
            }
            else if (ope == COL_DIV)
            {
                //除算
                original /= (value);
            }
            else if (ope == COL_MOD)
            {
                //余り
                original %= (value);
            }
            return original;
        }

        public static string GetDIRString(int dir)
        {
            return DIR_STR[dir];
        }

        public static int Pow(int loop, int value)
        {
            var ret = value;

            for (var i = 0; i < (loop - 1); i++)
            {
                ret = ret * value;
            }

            return ret;
        }

        public static void Gc()
        {
            java.lang.JSystem.Gc();
            java.lang.JThread.Yield();
            try
            {
                java.lang.JThread.Sleep(100);
            }
            catch (Exception)
            {
            }
        }


        public static int Bezier(long x1, long x2, long x3, int t)
        {
            if (4096 < t)
            {
                t = 4096;
            }
            if (t < 0)
            {
                t = 0;
            }
            long tmp = x1 * (4096 - t) * (4096 - t) + 2 * x2 * t * (4096 - t) + x3 * t * t;
            return (int)(tmp / (4096 * 4096));
        }
        public static int Easing2(int v0, int v1, int length, int frame, int edging)
        {
            if (frame <= length / 2)
            {
                return Graph.Easing(v0, v1, length / 2, frame, edging);
            }
            return Graph.Easing(v1, v0, length - (length / 2), frame - (length / 2), -edging);
        }

        public static void ShowDialog(string str)
        {
            bririlin.unity.ui.Dialog test = new bririlin.unity.ui.Dialog(0, "ｴﾗｰ");
            test.SetText(str);
            test.Show();
        }

        public static void Log(Object obj)
        {
            Log("" + obj);
        }
        public static void Log(long val)
        {
            Log("" + val);
        }
        public static void Log()
        {
            Log("");
        }
        public static void Log(string str)
        {
            if (Config.DEBUG)
            {
                UnityEngine.Debug.Log(str);
            }
        }

        public static sbyte GetDir(int x, int y)
        {
            for (int i = 0; i < DIR_LIST.Length; i++)
            {
                int[] dir = DIR_LIST[i];
                if (dir[0] == x && dir[1] == y)
                {
                    return (sbyte)i;
                }
            }
            return ERR_NUM;
        }

        /**
         * BITがあるかどうかチェック
         */
        public static bool BitCheck(long value, long bit)
        {
            return ((value & bit) != 0);
        }

        /**
         * BITをONにする
         */
        public static int BitON(int value, int bit)
        {
            value = value | bit;
            return value;
        }

        /**
         * BITをOFFにする
         */
        public static int BitOFF(int value, int bit)
        {
            value = value & (~bit);
            return value;
        }

        public static int GetPageMax(int size, int onePageMax)
        {
            if (size <= 0 || onePageMax <= 0)
            {
                return 1;
            }
            return (size / onePageMax) + (0 < (size % onePageMax) ? 1 : 0);
        }

        public static int GetRatioValue(int value, int minRatio, int maxRatio)
        {
            int ratio = GetRand(minRatio, maxRatio);
            int ret = value * ratio / 100;
            if (value != 0 && ret == 0)
            {
                ret = (0 < value) ? 1 : -1;
            }
            return ret;
        }
        
        /// <summary>
        /// 現在値最大値から割合を出す
        /// </summary>
        public static int GetRatio(double now, double max)
        {
            return GetRatio((long)now, (long)max);
        }
        /// <summary>
        /// 現在値最大値から割合を出す
        /// </summary>
        public static int GetRatio(long now, long max)
        {
            return GetRatio(now, max, 100);
        }
        /// <summary>
        /// 現在値最大値から割合を出す
        /// </summary>
        public static int GetRatio(double now, double max, int range)
        {
            return GetRatio((long)now, (long)max, range);
        }
        /// <summary>
        /// 現在値最大値から割合を出す
        /// </summary>
        public static int GetRatio(long now, long max, int range)
        {
            if (now <= 0 || max <= 0 || range <= 0)
            {
                return 0;
            }
            int ret = (int)(now * range / max);
            if ((100 * (range / 100)) < ret)
            {
                ret = range;
            }
            if (ret < 0)
            {
                ret = 0;
            }
            return ret;
        }

        public static int GetNumWidth(long num)
        {
            long d = 1;
            long tmp = 1;
            long value = java.lang.JMath.Abs(num);

            while ((value / 10) > 0)
            {
                value = value / 10;
                tmp = tmp * 10;
                d++;
            }

            return (int)d;
        }

        public static long Length(long x1, long y1, long x2, long y2)
        {
            long x = (x1 - x2) * (x1 - x2);
            long y = (y1 - y2) * (y1 - y2);

            return (x + y);
        }
        public static float Length(float x1, float y1, float x2, float y2)
        {
            float x = (x1 - x2) * (x1 - x2);
            float y = (y1 - y2) * (y1 - y2);

            return (x + y);
        }

        public static int[] ArrayCopy(int[] list)
        {
            if (list == null)
            {
                return null;
            }

            int[] dest = new int[list.Length];

            java.lang.JSystem.Arraycopy(list, 0, dest, 0, list.Length);

            return dest;
        }

        public static void ArrayChange(int[] list, int index1, int index2)
        {
            int tmp = list[index1];
            list[index1] = list[index2];
            list[index2] = tmp;
        }

        public static int[] GetCopyIntArray(int[] ary)
        {
            int[] ret = new int[ary.Length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = ary[i];
            }
            return ret;
        }

        public static float Sin(int angle)
        {
            if (angle < 0)
            {
                angle = -angle;
                int count = (angle / 360) + 1;
                angle = 360 * count - angle;
            }
            int sign = angle / 180;
            angle -= sign * 180;
            if (angle > 90)
            {
                angle = 90 - (angle - 90);
            }
            if ((sign % 2) == 0)
            {
                return (float)sin_angle[angle] / 10000;
            }
            else if ((sign % 2) == 1)
            {
                return -(float)sin_angle[angle] / 10000;
            }
            else
            {
                return 0;
            }
        }

        public static float Cos(int angle)
        {
            return Sin(angle + 90);
        }

        /**
         * int GetRand(int Range1, int Range2)より負荷軽め
         */
        private static int GetRand(int range)
        {
            return random.NextInt() % range;
        }

        public static int Random(int range)
        {
            if (range == 0)
            {
                return 0;
            }
            return (int)java.lang.JMath.Abs(random.NextInt() % range);
        }

        /**
         * Ｒange1,Range2の間でランダムで返す
         */
        public static int GetRand(int range1, int range2)
        {
            if (range1 == range2)
            {
                return range1;
            }

            int r = 0;
            int max = 0;
            int min = 0;

            if (range1 >= range2)
            {
                max = range1;
                min = range2;
            }
            else if (range1 <= range2)
            {
                max = range2;
                min = range1;
            }

            while (true)
            {
                r = GetRand(java.lang.JMath.Abs(max) + 1);

                if (min <= r && r <= max)
                {
                    break;
                }
            }

            return r;
        }

        /**
         * 0以上max未満の数を入れ替えたランダムテーブルを作る
         */
        public static int[] GetRandTable(int max)
        {
            return GetRandTable(0, max);
        }

        public static int[] GetRandTable(int min, int max)
        {
            if (min == max)
            {
                return new int[] { min };
            }

            if (max < min)
            {
                int tmp = min;
                min = max;
                max = tmp;
            }

            int[] ret = new int[max - min];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = min + i;
            }
            for (int i = 0; i < ret.Length; i++)
            {
                ArrayChange(ret, i, Random(ret.Length));
            }
            return ret;
        }

        public static bool CheckLength(object[] ary, int index)
        {
            if (ary == null || ary.Length <= 0)
            {
                return false;
            }
            return (0 <= index && index < ary.Length);
        }
        public static bool CheckLength(int[] ary, int index)
        {
            if (ary == null || ary.Length <= 0)
            {
                return false;
            }
            return (0 <= index && index < ary.Length);
        }
        public static bool CheckLength(short[] ary, int index)
        {
            if (ary == null || ary.Length <= 0)
            {
                return false;
            }
            return (0 <= index && index < ary.Length);
        }
        public static bool CheckLength(byte[] ary, int index)
        {
            if (ary == null || ary.Length <= 0)
            {
                return false;
            }
            return (0 <= index && index < ary.Length);
        }
        public static bool CheckLength(sbyte[] ary, int index)
        {
            if (ary == null || ary.Length <= 0)
            {
                return false;
            }
            return (0 <= index && index < ary.Length);
        }
        public static bool CheckLength(java.util.Vector ary, int index)
        {
            if (ary == null || ary.Size() <= 0)
            {
                return false;
            }
            return (0 <= index && index < ary.Size());
        }
        public static bool CheckLength(object[][] ary, int ix, int iy)
        {
            return (ary != null && 0 <= iy && iy < ary.Length && 0 <= ix && ix < ary[iy].Length);
        }

        public static void DrawScaleSeb(Graphics g, ResourceManager res, float x, float y,
            int seb, int frame, float scale)
        {
            DrawScaleSeb(g, res, x, y, seb, frame, scale, scale);
        }

        public static void DrawScaleSeb(Graphics g, ResourceManager res, float x, float y,
            int seb, int frame, float scaleW, float scaleH)
        {
            DrawScaleSeb(g, res, x, y, seb, frame, -1, scaleW, scaleH);
        }

        public static void DrawScaleSeb(Graphics g, ResourceManager res, float x, float y,
            int seb, int frame, int layer, float scaleW, float scaleH)
        {
            if (frame < 0 || res.seb[seb].GetMaxFrame() - 1 < frame)
            {
                return;
            }

            bririlin.unity.ui.Image[] imgs = res.img;
            int[][] sprites = res.seb[seb].GetSprites(frame);

            if (Lib.CheckLength(sprites, layer))
            {
                g.PushMatrix(Matrix.Scale(scaleW, scaleH, 0, 0));
                res.DrawSeb(g, x, y, seb, frame, layer);
                g.PopMatrix();
            }
            else
            {
                g.PushMatrix(Matrix.Scale(scaleW, scaleH, 0, 0));
                res.DrawSeb(g, x, y, seb, frame);
                g.PopMatrix();
            }
        }

        public static int[] ClipArea(Graphics g, int x, int y, int w, int h)
        {
            int[] clip = g.GetClip();
            int scale = (int)g.GetScale();
            int tmpX = clip[0];
            int tmpY = clip[1];
            int tmpW = clip[2];
            int tmpH = clip[3];
            int clipX = (tmpX * 100 / scale) - g.GetOriginX();
            int clipY = (tmpY * 100 / scale) - g.GetOriginY();
            int clipW = (tmpW * 100 / scale);
            int clipH = (tmpH * 100 / scale);
            return ClipArea(clipX, clipY, clipW, clipH, x, y, w, h);
        }

        public static int[] ClipArea(int clipX, int clipY, int clipW, int clipH, int x, int y, int w, int h)
        {
            int tmp = 0;
            if (x < clipX)
            {
                tmp = clipX - x;
                x += tmp;
                w -= tmp;
            }
            if (clipX + clipW < x + w)
            {
                tmp = (x + w) - (clipX + clipW);
                w -= tmp;
            }
            if (y < clipY)
            {
                tmp = clipY - y;
                y += tmp;
                h -= tmp;
            }
            if (clipY + clipH < y + h)
            {
                tmp = (y + h) - (clipY + clipH);
                h -= tmp;
            }

            clipAreaTmp_[0] = x;
            clipAreaTmp_[1] = y;
            clipAreaTmp_[2] = w;
            clipAreaTmp_[3] = h;

            if (clipAreaTmp_[2] <= 0 || clipAreaTmp_[3] <= 0)
            {
                return null;
            }
            return clipAreaTmp_;
        }



        public static void SetAlpha(Graphics g, int alpha)
        {
            if (alpha < 0)
            {
                alpha = 0;
            }
            if (255 < alpha)
            {
                alpha = 255;
            }
            if (0 < alpha)
            {
                g.SetRenderMode(1, alpha, 255 - alpha);
            }
        }

        public static void SetHalfDarkAlpha(Graphics g)
        {
            g.SetRenderMode(0, 128, 0);
        }

        public static void ClearAlpha(Graphics g)
        {
            g.SetRenderMode();
        }

        public static void SetCenterOrigin(Graphics g)
        {
            SetCenterOrigin(g, 240, 240);
        }

        public static void SetCenterOrigin(Graphics g, int width, int height)
        {
            var gv = GameView.GetInstance();
            g.SetOrigin((gv.GetGameWidth() - width) / 2, (gv.GetGameHeight() - height) / 2);
        }

        public static void FillGradationRectV(Graphics g, int x, int y, int w, int h, int startColor, int endColor, int step)
        {
            if (w <= 0 || h <= 0)
            {
                return;
            }

            if (step <= 0)
            {
                step = 1;
            }

            int sr = (startColor & 0xFF0000) >> 16;
            int sg = (startColor & 0x00FF00) >> 8;
            int sb = (startColor & 0x0000FF);

            int er = (endColor & 0xFF0000) >> 16;
            int eg = (endColor & 0x00FF00) >> 8;
            int eb = (endColor & 0x0000FF);

            int r = 0;
            int gg = 0;
            int b = 0;
            int hh = h;

            for (int i = 0; i < h - step; i += step)
            {
                int ratio = i * 100 / h;

                r = sr + (((er - sr) * ratio) / 100);
                gg = sg + (((eg - sg) * ratio) / 100);
                b = sb + (((eb - sb) * ratio) / 100);

                g.SetColor(r, gg, b);
                g.FillRect(x, y + i, w, step);

                hh -= step;
            }

            if (0 < hh)
            {
                g.SetColor(r, gg, b);
                g.FillRect(x, y + (h - hh), w, hh);
            }
        }

        public static void FillGradationRectU(Graphics g, int x, int y, int w, int h, int startColor, int endColor, int step)
        {
            if (w <= 0 || h <= 0)
            {
                return;
            }

            if (step <= 0)
            {
                step = 1;
            }

            int sr = (startColor & 0xFF0000) >> 16;
            int sg = (startColor & 0x00FF00) >> 8;
            int sb = (startColor & 0x0000FF);

            int er = (endColor & 0xFF0000) >> 16;
            int eg = (endColor & 0x00FF00) >> 8;
            int eb = (endColor & 0x0000FF);

            int r = 0;
            int gg = 0;
            int b = 0;
            int ww = w;

            for (int i = 0; i < w; i += step)
            {
                int ratio = i * 100 / w;

                r = sr + (((er - sr) * ratio) / 100);
                gg = sg + (((eg - sg) * ratio) / 100);
                b = sb + (((eb - sb) * ratio) / 100);

                g.SetColor(r, gg, b);
                g.FillRect(x + i, y, step, h);

                ww -= step;
            }

            if (0 < ww)
            {
                g.SetColor(r, gg, b);
                g.FillRect(x + (w - ww), y, ww, h);
            }
        }

        public static int[] GetGradationColor(int startColor, int endColor, int ratio)
        {
            int sr = (startColor & 0xFF0000) >> 16;
            int sg = (startColor & 0x00FF00) >> 8;
            int sb = (startColor & 0x0000FF);

            int er = (endColor & 0xFF0000) >> 16;
            int eg = (endColor & 0x00FF00) >> 8;
            int eb = (endColor & 0x0000FF);

            int r = sr + (((er - sr) * ratio) / 100);
            int g = sg + (((eg - sg) * ratio) / 100);
            int b = sb + (((eb - sb) * ratio) / 100);

            getGradationColorTmp_[0] = r;
            getGradationColorTmp_[1] = g;
            getGradationColorTmp_[2] = b;

            return getGradationColorTmp_;
        }

        public static void DrawBrokenLine(Graphics g, int x, int y, int w, int step)
        {
            if (step < 1)
            {
                return;
            }

            int count = 0;
            while (0 < w)
            {
                if (w - step < 0)
                {
                    w = step;
                }

                if (count % 2 == 0)
                {
                    g.FillRect(x, y, step, 1);
                }

                x += step;
                w -= step;

                count++;
            }
        }

        public static int GetColorOfRGB(int r, int g, int b)
        {
            if (r < 0)
            {
                r = 0;
            }
            if (g < 0)
            {
                g = 0;
            }
            if (b < 0)
            {
                b = 0;
            }
            if (255 < r)
            {
                r = 255;
            }
            if (255 < g)
            {
                g = 255;
            }
            if (255 < b)
            {
                b = 255;
            }

            return (r << 16 | g << 8 | b);
        }

        public static void DrawMater(Graphics g, int sebID, int x, int y, int ratio, int[] blendColor = null)
        {
            DrawMater(g, apdat_.resCom_, sebID, x, y, ratio, blendColor);
        }
        public static void DrawMater(Graphics g, ResourceManager res, int sebID, int x, int y, int ratio, int[] blendColor = null)
        {
            if (ratio < 0)
            {
                ratio = 0;
            }
            if (100 < ratio)
            {
                ratio = 100;
            }
            Seb seb = res.seb[sebID];
            int[][] sprites = seb.GetSprites(0);
            bririlin.unity.ui.Image[] imgs = res.img;
            for (int i = 0; i < sprites.Length; i++)
            {
                int[] part = sprites[i];
                if (i == 0)
                {
                    g.DrawImage(imgs[part[1]], x + part[6], y + part[7], // MAX値MAX
                        part[2], part[3], part[4], part[5]);
                }
                if (i == 1)
                {
                    int w = part[4] * ratio / 100;
                    if (blendColor != null) g.PushBlendMode(2, blendColor[0], blendColor[1], blendColor[2], 255);
                    g.DrawImage(imgs[part[1]], x + part[6], y + part[7], // 現在値/MAX値
                        part[2], part[3], w, part[5]);
                    if (blendColor != null) g.PopBlendMode();
                }
            }
        }

        public static void DrawMaterReverse(Graphics g, int sebID, int x, int y, int ratio)
        {
            DrawMaterReverse(g, apdat_.resCom_, sebID, x, y, ratio);
        }

        public static void DrawMaterReverse(Graphics g, ResourceManager res, int sebID, int x, int y, int ratio)
        {
            if (ratio < 0)
            {
                ratio = 0;
            }
            if (100 < ratio)
            {
                ratio = 100;
            }
            Seb seb = res.seb[sebID];
            int[][] sprites = seb.GetSprites(0);
            bririlin.unity.ui.Image[] imgs = res.img;
            for (int i = 0; i < sprites.Length; i++)
            {
                int[] part = sprites[i];
                if (i == 0)
                {
                    g.DrawImage(imgs[part[1]], x + part[6], y + part[7], // MAX値MAX
                        part[2], part[3], part[4], part[5]);
                }
                if (i == 1)
                {
                    int w = part[4] * ratio / 100;
                    g.DrawImage(imgs[part[1]], x + part[6] + (part[4] - w), y + part[7], // 現在値/MAX値
                        part[2], part[3], w, part[5]);
                }
            }
        }

        public static void DrawMaterV(Graphics g, ResourceManager res, int sebID, int x, int y, int ratio)
        {
            if (ratio < 0)
            {
                ratio = 0;
            }
            if (100 < ratio)
            {
                ratio = 100;
            }
            Seb seb = res.seb[sebID];
            int[][] sprites = seb.GetSprites(0);
            bririlin.unity.ui.Image[] imgs = res.img;
            for (int i = 0; i < sprites.Length; i++)
            {
                int[] part = sprites[i];
                if (i == 0)
                {
                    g.DrawImage(imgs[part[1]], x + part[6], y + part[7], // MAX値MAX
                        part[2], part[3], part[4], part[5]);
                }
                if (i == 1)
                {
                    int h = part[5] * ratio / 100;
                    g.DrawImage(imgs[part[1]], x + part[6], y + part[7] + (part[5] - h), // 現在値/MAX値
                        part[2], part[3], part[4], h);
                }
            }
        }

        public static void DrawWide(Graphics g, ResourceManager res, int seb, int x, int y, int width)
        {
            DrawWide(g, res, seb, x, y, width, 0);
        }

        public static void DrawWide(Graphics g, ResourceManager res, int seb, int x, int y, int width, int anchor)
        {
            Seb wide = res.seb[seb];
            int left = wide.GetSprite(0, 0)[4];
            int center = wide.GetSprite(1, 0)[4];
            int right = wide.GetSprite(2, 0)[4];
            int drawX = x;
            int drawY = y;
            int drawWidth = width - left - right;
            if (drawWidth < 0)
            {
                drawWidth = 0;
            }
            int totalW = drawWidth + left + right;

            if ((anchor & 2) != 0)
            {
                drawX -= (totalW / 2);
            }
            else if ((anchor & 4) != 0)
            {
                drawX -= totalW;
            }

            int tmpW = 0;
            Image[] imgs = res.img;
            int[] tmp = new int[]{0, 1, 2};
            for (int i = 0; i < tmp.Length; i++) {
            	int[] wideImgList = wide.GetSprite(tmp[i], 0);
            	int w = 0;
            	if(tmp[i] == 0 || tmp[i] == 2) {
                  	w = wideImgList[4];
                	g.DrawImage(imgs[wideImgList[1]], drawX + tmpW + wideImgList[6], drawY + wideImgList[7],
                	        wideImgList[2], wideImgList[3], w, wideImgList[5]);
                	tmpW += w;
            	} else {
                    while (0 < drawWidth) {
                        w = center;
                        if (drawWidth - w < 0) {
                            w = drawWidth;
                        }
                        if (wideImgList[4] < w) {
                            w = wideImgList[4];
                        }
                    	g.DrawImage(imgs[wideImgList[1]], drawX + tmpW + wideImgList[6], drawY + wideImgList[7],
                    	        wideImgList[2], wideImgList[3], w, wideImgList[5]);
                    	tmpW += w;
                        drawWidth -= w;
                    }
            	}
            }
        }

        public static void DrawRepeat(Graphics g, ResourceManager res, int seb, int x, int y, int w)
        {
            int[] c = res.seb[seb].GetSprite(0, 0);
            if (c[4] <= 0 || w <= 0)
            {
                return;
            }
            Graphics.SetImageExpand(0);
            bririlin.unity.ui.Image img = res.img[c[1]];
            while (0 < w)
            {
                int cw = c[4];
                if (w - cw < 0)
                {
                    cw = w;
                }
                g.DrawImage(img, x + c[6], y + c[7], c[2], c[3], cw, c[5]);
                x += cw;
                w -= cw;
            }
            Graphics.SetImageExpand(0.2f);
        }

        public static int[] FillString(Graphics g, string s, int fontColor, int backColor, int x, int y, int anchor)
        {
            Font f = g.GetFont(null);
            int w = f.StringWidth(s);
            int h = f.GetHeight();
            int[] ret = GetAnchorPos(x, y, w, h, anchor);
            g.SetColor(backColor);
            g.FillRect(ret[0] - 1, ret[1] - 1, w + 1, h + 1);
            g.SetColor(fontColor);
            g.DrawString(s, ret[0], ret[1]);
            return ret;
        }
        private static int[] anchor_tmp = new int[2];
        public static int[] GetAnchorPos(int x, int y, int objW, int objH, int anchor)
        {
            if ((anchor & 2) != 0)
            {
                x -= (objW / 2);
            }
            else if ((anchor & 4) != 0)
            {
                x -= (objW);
            }
            if ((anchor & 32) != 0)
            {
                y -= (objH / 2);
            }
            else if ((anchor & 64) != 0)
            {
                y -= (objH);
            }
            anchor_tmp[0] = x;
            anchor_tmp[1] = y;

            return anchor_tmp;
        }

        //タグ無視 改行自動
        public static void DrawString2(Graphics g, string text, int x, int y, int anchor, int lineSpace)
        {
            TextLayout.Draw(g, text, x, y, -1, -1, g.GetColor(), lineSpace, anchor);
        }

        public static void FillFade(Graphics g, int frame, int length)
        {
            if (frame < 0)
            {
                frame = 0;
            }
            if (length < frame)
            {
                frame = length;
            }
            var gv = GameView.GetInstance();
            int sY = 0;
            int endY = gv.GetGameHeight();

            g.PushOrigin(0, 0);
            g.PushClip(0, 0, gv.GetGameWidth(), gv.GetGameHeight());

            g.BeginGLRender(true);

            var isWeakDevice = bririlin.unity.native.BririlinPlugin.IsWeakDrawDevice();

            int step = isWeakDevice ? 20 : 2;

            for (int i = 0; i < endY; i += step)
            {
                int rate = main.AppData.ClampMax(step, endY - i);
                int alpha = 255;
                int line = System.Math.Abs(endY / 2 - (i + rate / 2));
                alpha = Graph.Easing(0, 255, endY / 2, line + Graph.Easing(endY / 2, -endY / 2, length, length - frame, 0), 80);
                if (alpha <= 0)
                {
                    continue;
                }
                g.SetColor(0, 0, 0, alpha);
                g.FillRect(0, sY + i, gv.GetGameWidth(), rate);
            }
            g.PopOrigin();
            g.PopClip();
            g.EndGLRender(false);
        }

        public static void WriteIntArray(java.io.OutputStream os, int[] ary)
        {
            if (ary == null)
            {
                StreamUtil.WriteByte(os, 1);
            }
            else
            {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++)
                {
                    StreamUtil.WriteInt(os, ary[i]);
                }
            }
        }
        public static void WriteExIntArray(java.io.OutputStream os, ExInt[] ary)
        {
            if (ary == null)
            {
                StreamUtil.WriteByte(os, 1);
            }
            else
            {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++)
                {
                    StreamUtil.WriteInt(os, ary[i].Get());
                }
            }
        }

        public static int[] ReadIntArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                int[] ret = new int[StreamUtil.ReadInt(stream)];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = StreamUtil.ReadInt(stream);
                }
                return ret;
            }
            else
            {
                return null;
            }
        }
        public static ExInt[] ReadExIntArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                ExInt[] ret = new ExInt[StreamUtil.ReadInt(stream)];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = new ExInt(StreamUtil.ReadInt(stream));
                }
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static void WriteIntDoubleArray(java.io.OutputStream stream, int[][] array)
        {
            if (array != null)
            {
                StreamUtil.WriteByte(stream, 0);
                StreamUtil.WriteInt(stream, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    WriteIntArray(stream, array[i]);
                }
            }
            else
            {
                StreamUtil.WriteByte(stream, 1);
            }
        }

        public static int[][] ReadIntDoubleArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                int[][] ret = new int[StreamUtil.ReadInt(stream)][];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = ReadIntArray(stream);
                }
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static void WriteLongArray(java.io.OutputStream os, long[] ary) {
            if(ary == null) {
                StreamUtil.WriteByte(os, 1);
            } else {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++) {
                    StreamUtil.WriteLong(os, ary[i]);
                }
            }
        }
        public static void WriteExLongArray(java.io.OutputStream os, ExLong[] ary) {
            if (ary == null) {
                StreamUtil.WriteByte(os, 1);
            } else {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++) {
                    StreamUtil.WriteLong(os, ary[i].Get());
                }
            }
        }

        public static long[] ReadLongArray(java.io.InputStream stream){
        	if(StreamUtil.ReadByte(stream) == 0) {
        		long[] ret = new long[StreamUtil.ReadInt(stream)];
        		for(int i = 0; i < ret.Length; i++) {
        		  ret[i] = StreamUtil.ReadLong(stream);
        		}
        		return ret;
        	} else {
        		return null;
        	}
        }
        public static ExLong[] ReadExLongArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                ExLong[] ret = new ExLong[StreamUtil.ReadInt(stream)];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = new ExLong(StreamUtil.ReadLong(stream));
                }
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static void WriteLongDoubleArray(java.io.OutputStream stream, long[][] ary) {
            if(ary != null){
         	   StreamUtil.WriteByte(stream, 0);
         	   StreamUtil.WriteInt(stream, ary.Length);
         	   for(int i = 0; i < ary.Length; i++) {
         	     WriteLongArray(stream, ary[i]);
         	   }
            }else{
         	   StreamUtil.WriteByte(stream, 1);
            }
        }

        public static long[][] ReadLongDoubleArray(java.io.InputStream stream){
          if(StreamUtil.ReadByte(stream) == 0){
         	  long[][] ret = new long[(int)StreamUtil.ReadInt(stream)][];
         	  for(int i = 0; i < ret.Length; i++) {
         		  ret[i] = ReadLongArray(stream);
         	  }
         	  return ret;
          }else{
         	  return null;
          }
        }

        public static void WriteSByteArray(java.io.OutputStream os, sbyte[] ary)
        {
            if (ary == null)
            {
                StreamUtil.WriteByte(os, 1);
            }
            else
            {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++)
                {
                    StreamUtil.WriteByte(os, ary[i]);
                }
            }
        }

        public static sbyte[] ReadSByteArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                sbyte[] ret = new sbyte[StreamUtil.ReadInt(stream)];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = StreamUtil.ReadByte(stream);
                }
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static void WriteByteArray(java.io.OutputStream os, byte[] ary)
        {
            if (ary == null)
            {
                StreamUtil.WriteByte(os, 1);
            }
            else
            {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++)
                {
                    StreamUtil.WriteByte(os, ary[i]);
                }
            }
        }

        public static byte[] ReadByteArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                byte[] ret = new byte[StreamUtil.ReadInt(stream)];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = StreamUtil.ReadUnsignedByte(stream);
                }
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static void WriteSByteDoubleArray(java.io.OutputStream os, sbyte[][] ary)
        {
            if (ary == null)
            {
                StreamUtil.WriteByte(os, 1);
            }
            else
            {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++)
                {
                    WriteSByteArray(os, ary[i]);
                }
            }
        }

        public static sbyte[][] ReadSByteDoubleArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                sbyte[][] ret = new sbyte[StreamUtil.ReadInt(stream)][];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = ReadSByteArray(stream);
                }
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static void WriteShortArray(java.io.OutputStream os, short[] ary)
        {
            if (ary == null)
            {
                StreamUtil.WriteByte(os, 1);
            }
            else
            {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++)
                {
                    StreamUtil.WriteShort(os, ary[i]);
                }
            }
        }

        public static short[] ReadShortArray(java.io.InputStream stream)
        {
            if (StreamUtil.ReadByte(stream) == 0)
            {
                short[] ret = new short[StreamUtil.ReadInt(stream)];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = StreamUtil.ReadShort(stream);
                }
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static void WriteIntArrayLength(java.io.OutputStream os, int[] ary)
        {
            if (ary == null)
            {
                StreamUtil.WriteByte(os, 1);
            }
            else
            {
                StreamUtil.WriteByte(os, 0);
                StreamUtil.WriteInt(os, ary.Length);
                for (int i = 0; i < ary.Length; i++)
                {
                    StreamUtil.WriteInt(os, ary[i]);
                }
            }
        }

        public static int[] ReadIntArrayLength(java.io.InputStream stream, int[] def)
        {
          if(StreamUtil.ReadByte(stream) == 0){
              int len = StreamUtil.ReadInt(stream);
              int[] ret = new int[def.Length];
              for(int i = 0; i < def.Length; i++){
              	if(i < len){
              		ret[i] = StreamUtil.ReadInt(stream);
              	}else{
              		ret[i] = def[i];
              	}
              }
              for(int i = def.Length; i < len; i++){
              	StreamUtil.ReadInt(stream);
              }
              return ret;
          }else{
              return null;
          }
        }

        public static string ConvBlockWord(string str) {
            if (str == null) {
                return string.Empty;
            }
       	    if(Config.LANGUAGE != 0) {
       		    return str;
       	    }

            string [] censorship = new string[0];
            for (int i = 0; i < censorship.Length; ++i) {
                int index = 0;
   	            for(;;){
     	            index = str.IndexOf(censorship[i], index);
     	            if(index == -1) {
     	                break;
                    }
     	            string tmp = "";
     	            for(int n = 0; n < java.lang.StringEx.Length(censorship[i]); n++){
     	              tmp += "*";
     	            }
     	            str = bririlin.unity.util.StringUtil.Replace(str, censorship[i], tmp);
     	            index += java.lang.StringEx.Length(censorship[i]);
                }
            }
       	    return str;
        }

        public delegate double SortJudge(object obj);
    }
}
