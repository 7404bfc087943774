/*
 * Part of AppData that finds master records by id, keeps clear counters and money, reads settings
 * out of the save properties, and moves data into the next play round. Each GetTarget lookup scans
 * a static array or collection in order and returns the first entry whose id matches, or null when
 * none does; GetTargetAward instead returns a scaled copy. MakeInheritData writes levels, stats,
 * chip levels, money, the medal count, spotZukan_ flags and item counts into numbered
 * sysSave_.bins slots and saves. LoadInheritData reads the same slots back in the same field
 * order, so the two methods must change together. CulcUseChipFukidashi rebuilds useChipFukidashi_,
 * which GetAllFukidashiAmount then counts.
 */
using game;
using java.io;
using java.lang;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.data;
using analytics;
using data;
using form;
using UnityEngine;

namespace main
{
    public partial class AppData
    {
        /// <summary>
        /// Data for one popup. The constructor sets type_ to TYPE_NORMAL, text_ to an empty string,
        /// frameFrame_ to 1, and value_, iconFrame_, frame_ and frameEnd_ to int.MaxValue rather
        /// than zero. y_, drawIconId_ and lvupMoney_ stay 0, and the reference fields stay null.
        /// </summary>
        public class Popup
        {
            /// <summary>
            /// The TYPE_ constants run from 0 to 12 with no gaps, and type_ is compared against
            /// them.
            /// </summary>
            public const int TYPE_HISYO = 0;
            public const int TYPE_NORMAL = 1;
            public const int TYPE_UPDATE_SALES = 2;
            public const int TYPE_UPDATE_MINUS_SALES = 3;
            public const int TYPE_ITEM = 4;
            public const int TYPE_CHARA = 5;
            public const int TYPE_MONEY_GET = 6;
            public const int TYPE_MEDAL_GET = 7;
            public const int TYPE_BUILD = 8;
            public const int TYPE_MATERIAL_LV = 9;
            public const int TYPE_SALES = 10;
            public const int TYPE_CHARA_LVUP = 11;

            public const int TYPE_ENTRANCE_FEE = 12;

            public int type_;

            public String text_;

            public int value_;

            public int iconFrame_;

            public int frame_;

            public int frameEnd_;

            public int y_;

            public int frameFrame_;
            public int drawIconId_;

            public Human lvupHuman_;
            public String charaName_;
            public int lvupMoney_;
            public Material material_;

            public Popup()
            {
                this.type_ = TYPE_NORMAL;
                this.text_ = String.Empty;
                this.value_ = int.MaxValue;
                this.iconFrame_ = int.MaxValue;
                this.frame_ = int.MaxValue;
                this.frameEnd_ = int.MaxValue;
                this.frameFrame_ = 1;
            }
        }

        /// <summary>
        /// Returns the first entry of compItemData_ whose id_ equals tagId, or null if there is
        /// none. The entry itself is returned, not a copy, so any change to it changes the master
        /// array.
        /// </summary>
        public static CompItem GetTargetCompItem(int tagId)
        {
            for (int i = 0; i < AppData.compItemData_.Length; i++)
            {
                CompItem e = AppData.compItemData_[i];
                if (e.id_ == tagId)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear scan of animalData_ on id_. It returns the shared entry, or null when no id
        /// matches.
        /// </summary>
        public static Animal GetTargetAnimal(int tagId)
        {
            for (int i = 0; AppData.animalData_.Length > i; i = i + 1)
            {
                Animal e = AppData.animalData_[i];
                if (e.id_ == tagId)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Reverse lookup from kind_ to id_. The first animal with that kind wins, and 0 is
        /// returned when no animal has it.
        /// </summary>
        public static int GetTagIdAnimalFromKind(int kind)
        {
            for (int i = 0; AppData.animalData_.Length > i; i = i + 1)
            {
                Animal e = AppData.animalData_[i];
                if (e.kind_ == kind)
                {
                    return e.id_;
                }
            }
            return 0;
        }

        /// <summary>
        /// Matches on tagId_ rather than id_. It returns the shared entry or null.
        /// </summary>
        public static Assets.Scripts.data.Challenge GetTargetChallenge(int tagId)
        {
            for (int i = 0; i < AppData.challengeData_.Length; i++)
            {
                Assets.Scripts.data.Challenge e = AppData.challengeData_[i];
                if (e.tagId_ == tagId)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches bandData_ on tagId_ and returns the shared entry, or null when no entry matches.
        /// </summary>
        public static Band GetTargetBand(int tagId)
        {
            for (int i = 0; i < AppData.bandData_.Length; i++)
            {
                Band e = AppData.bandData_[i];
                if (e.tagId_ == tagId)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Each award is copied into a fresh Award before its id is compared, so the scaling below
        /// never touches awardData_. The result is a new object per call, or null when no id
        /// matches.
        /// </summary>
        public static Award GetTargetAward(int tagId)
        {
            for (int i = 0; AppData.awardData_.Length > i; i = i + 1)
            {
                Award e = new Award();
                e.Copy(AppData.awardData_[i]);
                if (e.id_ == tagId)
                {
                    // allConcourLv_ is read at the same position i as awardData_, so the two
                    // arrays must stay in the same order and allConcourLv_ must be at least as
                    // long.
                    int lv = form.GameForm.allConcourLv_[i];
                    // The multiplier grows by 5% per level. For example, level 10 gives 1 + 10/20
                    // = 1.5, and level 0 leaves values unchanged.
                    double mag =  1f + ((float)lv / 20);
                    // The (int) cast truncates toward zero. With mag 1.5, a mag1_ of 201 becomes
                    // 301.5 and is stored as 301.
                    e.mag1_ = (int)((double)e.mag1_ * mag);
					e.mag2_ = (int)((double)e.mag2_ * mag);
					e.mag3_ = (int)((double)e.mag3_ * mag);
					e.mag4_ = (int)((double)e.mag4_ * mag);
					e.mag5_ = (int)((double)e.mag5_ * mag);
					e.mag6_ = (int)((double)e.mag6_ * mag);
					e.mag7_ = (int)((double)e.mag7_ * mag);

                    e.mag8_ = (int)((double)e.mag8_ * mag);
					e.mag9_ = (int)((double)e.mag9_ * mag);
					e.mag10_ = (int)((double)e.mag10_ * mag);
					e.mag11_ = (int)((double)e.mag11_ * mag);
					e.mag12_ = (int)((double)e.mag12_ * mag);
					
					// winPoint_ is scaled the same way and then capped. A base of 250 at level 10
					// gives 375, which the check below cuts to 300.
					e.winPoint_ = (int)((double)e.winPoint_ * mag);

                    if (e.winPoint_ > 300)
                    {
                        e.winPoint_ = 300;
                    }
                    
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear scan of blockData_ on id_. It returns the shared entry or null.
        /// </summary>
        public static Block GetTargetBlock(int tagId)
        {
            for (int i = 0; AppData.blockData_.Length > i; i = i + 1)
            {
                Block e = AppData.blockData_[i];
                if (e.id_ == tagId)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the Human base data held by GameForm. These are the same objects that
        /// LoadInheritData overwrites, so lookups see inherited levels and stats.
        /// </summary>
        public static Human GetTargetBaseHuman(int tagId)
        {
            for (int i = 0; i < GameForm.allHumansBaseData_.Size(); i++)
            {
                Human e = GameForm.allHumansBaseData_.ElementAt(i);
                if (e.id_ == tagId)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Draws amount star sprites 8 pixels apart, starting half the total spacing left of x. For
        /// example, x = 100 with amount 3 gives defx = -12 and draws at 88, 96 and 104. With amount
        /// 0 nothing is drawn.
        /// </summary>
        public void DrawRareStarCenter(Graphics g, int x, int y, int amount)
        {
            int seam = 8;
            int defx = (-amount) * (seam / 2);
            for (int i = 0; i < amount; i++)
            {
                this.resCom_.DrawSeb(g, (float)(x + defx + i * seam), (float)y, AppData.RESCOM_SEB_RARE_STAR_2);
            }
        }

        public void AddChallengeClearCount()
        {
            challengeClearCount_++;
        }

        public void AddQuestClearCount()
        {
            questClearCount_++;
        }

        public void AddLaboClearCount()
        {
            laboClearCount_++;
        }

        public void AddInvestClearCount()
        {
            investClearCount_++;
        }

        public int GetChallengeClearCount()
        {
            return challengeClearCount_;
        }

        public int GetQuestClearCount()
        {
            return questClearCount_;
        }

        public int GetLaboClearCount()
        {
            return laboClearCount_;
        }

        public int GetInvestClearCount()
        {
            return investClearCount_;
        }

        /// <summary>
        /// This overload always counts the amount toward the month and year income totals.
        /// </summary>
        public void AddMoney(int add)
        {
            AddMoney(add, true);
        }

        /// <summary>
        /// With monthIncome true, the amount is added to GameForm's month and year income before
        /// the balance changes; pass false for transfers that should not show as income. A negative
        /// add lowers both the totals and the balance.
        /// </summary>
        public void AddMoney(int add, bool monthIncome)
        {
            if (monthIncome)
            {
                GameForm.AddMonthIncome(add);
                GameForm.AddYearIncome(add);
            }
            // The sum is done in long on the stored value and then wrapped back into a SecureLong.
            this.secureMoney_ = (SecureLong)(this.secureMoney_.Get() + (long)add);
        }

        public int GetMoney()
        {
            return (int)secureMoney_.Get();
        }

        /// <summary>
        /// Reads slot 17 of the system save ints.
        /// </summary>
        public int GetScreenQuality()
        {
            return this.sysSave_.ints[17];
        }

        /// <summary>
        /// True only when the stored quality value is 0. Any other value counts as not high.
        /// </summary>
        public bool IsScreenQualityHigh()
        {
            if (GetScreenQuality() == 0)
            {
                return true;
            }
            return false;
        }

        public string GetParkName()
        {
            return this.save_.strs[0];
        }

        /// <summary>
        /// The month is stored zero-based in save_.ints[1], so a stored 0 is reported as 1.
        /// </summary>
        public int GetMonth()
        {
            return this.save_.ints[1] + 1;
        }

        /// <summary>
        /// The year is stored zero-based in save_.ints[0], so a stored 0 is reported as 1.
        /// </summary>
        public int GetYear()
        {
            return this.save_.ints[0] + 1;
        }

        /// <summary>
        /// Looks up the talk by id and pushes a talk form onto the app's form stack. An unknown id
        /// only logs the id and returns, so no form appears.
        /// </summary>
        public static void MakeTalkForm2(int talkId)
        {
            Talk talk = GetTargetTalk(talkId);
            if (talk == null)
            {
                Log.Print("◆◆◆ MakeTalkForm エラー talkId : " + talkId + " ◆◆◆");
                return;
            }
            AppData.GetInstance().Push(form.SubForm.MakeTalkForm(talk));
        }

        /// <summary>
        /// Each slot is read only when its byte array is non-empty, so a slot missing from the save
        /// leaves the current value untouched. Slots are read as: round counter, base human data,
        /// chip levels, money, medal count, spotZukan_ flags, haveCompItemAll_ and haveItemAll_.
        /// </summary>
        public void LoadInheritData()
        {
            Log.Print("□■□■ 周回ﾌﾟﾚｲデータ読み込み ■□■□");
            if (this.sysSave_.bins[12].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[12]);
                GameForm.nowPlayRound_ = StreamUtil.ReadInt(bis);
                bis.Close();
            }
            if (this.sysSave_.bins[4].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[4]);
                // The stored count drives the loop, so it must not exceed the current size of
                // allHumansBaseData_, or ElementAt goes out of range.
                int num = StreamUtil.ReadInt(bis);
                for (int a = 0; a < num; a++)
                {
                    int lv = StreamUtil.ReadShort(bis);
                    // Only a quarter of the saved level carries over, plus one, truncated. A saved
                    // level 40 gives 10 + 1 = 11, and a saved level 3 gives 0 + 1 = 1.
                    lv = (int)((float)lv * 0.25f) + 1;
                    
                    GameForm.allHumansBaseData_.ElementAt(a).lv_ = lv;
                    // Stats are read in the order charm, IQ, sense, sport, which matches the write
                    // order in MakeInheritData.
                    GameForm.allHumansBaseData_.ElementAt(a).staCharm_ = StreamUtil.ReadShort(bis);
                    GameForm.allHumansBaseData_.ElementAt(a).staIQ_ = StreamUtil.ReadShort(bis);
                    GameForm.allHumansBaseData_.ElementAt(a).staSense_ = StreamUtil.ReadShort(bis);
                    GameForm.allHumansBaseData_.ElementAt(a).staSport_ = StreamUtil.ReadShort(bis);
                }

                bis.Close();
            }
            if (this.sysSave_.bins[6].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[6]);
                // The count comes from the stored data, so it must not exceed the size of
                // chipData_.
                int num = StreamUtil.ReadInt(bis);
                for (int b = 0; b < num; b++)
                {
                    int lv = StreamUtil.ReadShort(bis);
                    AppData.chipData_.ElementAt(b).lv_ = lv;
                }
                bis.Close();
            }
            if (this.sysSave_.bins[7].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[7]);
                // Money is stored as a full long. A negative value is treated as 0 before scaling.
                long money = StreamUtil.ReadLong(bis);
                if (money < 0) money = 0;
                // The new balance is 15% of the saved amount plus 50000, truncated. A saved 200000
                // gives 30000 + 50000 = 80000, and a saved 0 gives 50000.
                this.secureMoney_ = new SecureLong((long)(money * 0.15) + 50000L);
                bis.Close();
            }
            if (this.sysSave_.bins[14].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[14]);
                int par = StreamUtil.ReadInt(bis);
                // Integer division: a stored 250 gives 25 + 10 = 35, and a stored 5 gives 0 + 10 =
                // 10.
                int medal_inherit = (par/10) + 10;

                GameForm.wanpakuMedal_ = medal_inherit;

                bis.Close();
            }
            if (this.sysSave_.bins[8].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[8]);
                // The stored count indexes spotZukan_ directly, so a count longer than the current
                // array raises an index error.
                int num = StreamUtil.ReadInt(bis);
                for (int b = 0; b < num; b++)
                {
                    GameForm.spotZukan_[b] = StreamUtil.ReadBoolean(bis);
                }
                bis.Close();
            }
            if (this.sysSave_.bins[11].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[11]);
                // As above, the stored count must fit within haveCompItemAll_.
                int num = StreamUtil.ReadInt(bis);
                for (int b = 0; b < num; b++)
                {
                    GameForm.haveCompItemAll_[b] = StreamUtil.ReadShort(bis);
                }
                bis.Close();
            }
            if (this.sysSave_.bins[13].Length > 0)
            {
                ByteArrayInputStream bis = new ByteArrayInputStream(
                    this.sysSave_.bins[13]);
                // The stored count must fit within haveItemAll_.
                int num = StreamUtil.ReadInt(bis);
                for (int b = 0; b < num; b++)
                {
                    GameForm.haveItemAll_[b] = StreamUtil.ReadShort(bis);
                }
                bis.Close();
            }
        }

        /// <summary>
        /// Writes each carried-over value into its own sysSave_.bins slot, each from a fresh
        /// stream, and then calls SaveSystem so the slots are persisted. Levels and money are
        /// stored unscaled, and LoadInheritData applies the reductions when reading.
        /// </summary>
        public void MakeInheritData()
        {
            Log.Print("■□■□ 周回プレイデータ作成 □■□■");
            int max = 0;
            Property prop = this.sysSave_;
            ByteArrayOutputStream bos = new ByteArrayOutputStream();

            bos = new ByteArrayOutputStream();
            // The round counter is raised to at least 1 before it is incremented. A first pass
            // from 0 therefore stores 2, and a stored 2 becomes 3.
            if (GameForm.nowPlayRound_ < 1) GameForm.nowPlayRound_ = 1;
            GameForm.nowPlayRound_++;
            StreamUtil.WriteInt(bos, GameForm.nowPlayRound_);
            prop.bins[12] = bos.ToByteArray();
            bos.Close();
            bos = new ByteArrayOutputStream();
            // The element count is written first so the reader knows how many records follow. The
            // five shorts per human must keep this order for LoadInheritData.
            max = GameForm.allHumansBaseData_.Size();
            StreamUtil.WriteInt(bos, max);
            for (int i = 0; i < max; i++)
            {
                // Values are narrowed to short, so anything outside -32768..32767 wraps when
                // written.
                StreamUtil.WriteShort(bos, (short)GameForm.allHumansBaseData_.ElementAt(i).lv_);
                StreamUtil.WriteShort(bos, (short)GameForm.allHumansBaseData_.ElementAt(i).staCharm_);
                StreamUtil.WriteShort(bos, (short)GameForm.allHumansBaseData_.ElementAt(i).staIQ_);
                StreamUtil.WriteShort(bos, (short)GameForm.allHumansBaseData_.ElementAt(i).staSense_);
                StreamUtil.WriteShort(bos, (short)GameForm.allHumansBaseData_.ElementAt(i).staSport_);
            }
            prop.bins[4] = bos.ToByteArray();
            bos.Close();
            bos = new ByteArrayOutputStream();
            max = chipData_.Length;
            StreamUtil.WriteInt(bos, max);
            for (int i = 0; i < max; i++)
            {
                StreamUtil.WriteShort(bos, (short)AppData.chipData_.ElementAt(i).lv_);
            }
            prop.bins[6] = bos.ToByteArray();
            bos.Close();
            bos = new ByteArrayOutputStream();
            // The full long balance is written here, unlike GetMoney, which returns an int.
            StreamUtil.WriteLong(bos, this.secureMoney_.Get());
            prop.bins[7] = bos.ToByteArray();
            bos.Close();
            bos = new ByteArrayOutputStream();
            // The medal count is read through GetWanpakuMedal but restored by LoadInheritData
            // straight into wanpakuMedal_.
            StreamUtil.WriteInt(bos, GameForm.GetWanpakuMedal());
            prop.bins[14] = bos.ToByteArray();
            bos.Close();
            bos = new ByteArrayOutputStream();
            max = GameForm.spotZukan_.Length;
            StreamUtil.WriteInt(bos, max);
            for (int i = 0; i < max; i++)
            {
                StreamUtil.WriteBoolean(bos, GameForm.spotZukan_[i]);
            }
            prop.bins[8] = bos.ToByteArray();
            bos.Close();
            bos = new ByteArrayOutputStream();
            max = GameForm.haveCompItemAll_.Length;
            StreamUtil.WriteInt(bos, max);
            for (int i = 0; i < max; i++)
            {
                StreamUtil.WriteShort(bos, (short)GameForm.haveCompItemAll_[i]);
            }
            prop.bins[11] = bos.ToByteArray();
            bos.Close();
            bos = new ByteArrayOutputStream();
            max = GameForm.haveItemAll_.Length;
            StreamUtil.WriteInt(bos, max);
            for (int i = 0; i < max; i++)
            {
                StreamUtil.WriteShort(bos, (short)GameForm.haveItemAll_[i]);
            }
            prop.bins[13] = bos.ToByteArray();
            bos.Close();
            SaveSystem();
        }
        
        /// <summary>
        /// Linear search that returns the index of the first element equal to key. It returns -1
        /// for a null array, an empty array, or a key that is not present; with duplicates, the
        /// lowest index wins.
        /// </summary>
        public static int Search(int[] array, int key)
        {
            if (array == null)
            {
                return -1;
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == key)
                {
                    return i;
                }
            }
            return -1;
        }

        public static string GetFukidashiStr(int fukidashiID)
        {
            // Returns column 0 of the given row in FUKIDASHI_DATA. An id outside the table raises
            // an index error.
            return GameForm.FUKIDASHI_DATA[fukidashiID][0];
        }
        
        /// <summary>
        /// Clears useChipFukidashi_, appends every string from every chip's GetUseTalkAll in chip
        /// order, and then drops unusable entries. Duplicates are kept.
        /// </summary>
        public static void CulcUseChipFukidashi()
        {
            AppData.useChipFukidashi_.RemoveAllElements();
            for (int i = 0; i < AppData.chipData_.Length; ++i)
            {
                Chip c = AppData.chipData_.ElementAt(i);
                Vector<string> talks = c.GetUseTalkAll();
				for(int j=0;j<talks.Size();++j)
				{
                    AppData.useChipFukidashi_.AddElement(talks.ElementAt(j));
                }
            }
			// The loop walks backward so that removing an element does not shift entries that have
			// not been checked yet. Entries that are null, empty, or the literal text "null" are
			// removed.
			for(int i=AppData.useChipFukidashi_.Size()-1;0<=i;--i)
			{
				if(
					AppData.useChipFukidashi_.ElementAt(i)==null
					||AppData.useChipFukidashi_.ElementAt(i)==string.Empty
					||AppData.useChipFukidashi_.ElementAt(i)=="null"
				)
				{
					AppData.useChipFukidashi_.RemoveElementAt(i);
				}
			}
        }

        public static int GetAllFukidashiAmount()
        {
            // Adds a fixed 31 to the filtered chip string count. The result is only current after
            // CulcUseChipFukidashi has run.
            return AppData.useChipFukidashi_.Size() + 31;
        }

        /// <summary>
        /// True for any language code that is neither "ja-JP" nor "en-US" and does not start with
        /// "*". For example, "zh-CN" gives true and "*test" gives false. A null code gives false.
        /// </summary>
        public static bool IsLanguageThird()
        {
            string code = Language.GetLanguageCode();
            if (code == null) return false;
            if (!(code.Equals("ja-JP")
				||code.Equals("en-US")
                || Language.GetLanguageCode().StartsWith("*")))
            {
                return true;
            }
            return false;
        }

        public static bool IsJapaneseStyleTextLayout()
        {
            string code = Language.GetLanguageCode();
            if (code == null) return false;
            // The match is a case-insensitive prefix test. "zh-TW" and "JA-jp" match, "en-US" does
            // not, and a null code returned false above.
            if (Regex.IsMatch(code, "^(ja|zh|th|ar)", RegexOptions.IgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
