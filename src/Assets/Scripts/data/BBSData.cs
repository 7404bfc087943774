/*
 * Models one board entry of four kinds, chosen by kind_: an item request, a block request, an
 * invest offer paid in money and a research offer paid in medals, each with a requirement and a
 * reward. The four-argument constructor parses one tab-separated row through Load. The
 * six-argument constructor instead copies a template from AppData.questData_, laboData_,
 * investData_ or researchData_ through SetThisData, rolls a reward and takes a product id from a
 * shared counter. CheckAchieve compares the requirement with GameForm holdings and sets achieve_,
 * which the Draw methods and GetAchieve read. Serialize and Deserialize must keep one field order,
 * and LoadRewardData must fill the static reward tables before SetRewardQuest or SetRewardLabo
 * run.
 */
namespace Assets.Scripts.data
{
    using global::data;
    using form;
    using java.io;
    using java.lang;
    using java.util;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using main;
    using System.Linq;

    public class BBSData : BaseData
    {
        /// <summary>
        /// Gives an entry with every field at its Init value, mostly -1, and no product id.
        /// </summary>
        public BBSData()
        {
            this.Init();
        }

        /// <summary>
        /// Builds a live entry. kind_ is set before SetThisData because that method switches on
        /// kind_ to pick the template table, and dataKind is the index into it. For kinds 0 and 1,
        /// SetThisData overwrites rank_ with the template's rank, so the rank argument only
        /// survives for kinds 2 and 3. The dammy argument is not read.
        /// </summary>
        public BBSData(bool dammy, int kind, int restTime, int rank, bool bosyu, int dataKind)
        {
            this.Init();
            this.kind_ = kind;
            this.restTime_ = restTime;
            this.rank_ = rank;
            // Runs before SetProductId, so the counter advances only after the template copy and
            // reward roll have finished.
            this.SetThisData(dataKind);
            this.SetProductId();
            // bosyu_ is set last, so nothing in SetThisData can override it.
            this.bosyu_ = bosyu;
        }

        /// <summary>
        /// Builds an entry from one text row. Init is not called here, so any field the row does
        /// not set keeps the C# default (0, false or null) instead of -1. The id comes from the
        /// caller, not from the row.
        /// </summary>
        public BBSData(bool dammy, int no, string src, int kind)
        {
            this.id_ = no;
            this.Load(src, kind);
            // Load only fills the generic needAmount_ and needLv_. These branches copy them into
            // the block fields for kind 1 and the item fields for kind 0, which are the fields
            // CheckAchieve and the Draw methods read.
            if (kind == 1)
            {
                this.needBlockAmount_ = this.needAmount_;
                this.needBlockLv_ = this.needLv_;
            }
            if (kind == 0)
            {
                this.needItemAmount_ = this.needAmount_;
                this.needItemLv_ = this.needLv_;
            }
        }

        /// <summary>
        /// Resets every requirement, reward and state field to its unset value: -1 for indices and
        /// counts, false for flags, 0 for needMoney_ and lv_. Fields such as caption_, talkId_,
        /// needRare_, needLv_, needAmount_, needBlockCategory_ and productId_ are not touched.
        /// </summary>
        public void Init()
        {
            this.id_ = -1;
            this.name_ = string.Empty;
            this.kind_ = -1;
            this.needItem_ = -1;
            this.needItemLv_ = -1;
            this.needItemAmount_ = -1;
            this.needBlock_ = -1;
            this.needBlockLv_ = -1;
            this.needBlockAmount_ = -1;
            this.rank_ = -1;
            this.rare_ = -1;
            this.restTime_ = -1;
            this.rewardKind_ = -1;
            this.rewardVal_ = -1;
            this.rewardAmount_ = -1;
            this.rewardRank_ = -1;
            this.charaId_ = -1;
            this.rewardRare_ = -1;
            this.achieve_ = false;
            this.finish_ = false;
            this.bosyu_ = false;
            this.needMoney_ = 0;
            this.newFlag_ = false;
            this.itemType_ = -1;
            this.needItemId_ = -1;
            this.specifyBlockId_ = -1;
            this.specifyRewardId_ = -1;
            this.infinity_ = false;
            this.keyFlag_ = false;
            this.firstRewardKind_ = -1;
            this.firstRewardVal_ = -1;
            this.lv_ = 0;
        }

        /// <summary>
        /// Reads the tab-split columns strictly in order with one advancing index, so the column
        /// layout of the source row must match the kind exactly. Kind 0 reads 15 columns and kind 1
        /// reads 16. Any other kind reads nothing, and a row with fewer columns than the branch
        /// expects makes an index go past the end of the array.
        /// </summary>
        public void Load(string src, int kind)
        {
            int index = 0;
            string[] strArray = StringUtil.Split(src, "\t");
            string str = string.Empty;
            int num2 = 0;
            if (kind == 0)
            {
                // The first two columns go into locals, and the name follows in the third column.
                str = strArray[index++];
                num2 = JInteger.ParseInt(strArray[index++]);
                this.name_ = strArray[index++];
                // The key column is a presence flag: any non-empty cell sets keyFlag_, and only an
                // empty cell clears it.
                if (strArray[index++] != string.Empty)
                {
                    this.keyFlag_ = true;
                }
                else
                {
                    this.keyFlag_ = false;
                }
                this.rank_ = JInteger.ParseInt(strArray[index++]);
                this.itemType_ = JInteger.ParseInt(strArray[index++]);
                this.needItemId_ = JInteger.ParseInt(strArray[index++]);
                this.needRare_ = JInteger.ParseInt(strArray[index++]);
                this.needLv_ = JInteger.ParseInt(strArray[index++]);
                this.firstRewardKind_ = JInteger.ParseInt(strArray[index++]);
                this.firstRewardVal_ = JInteger.ParseInt(strArray[index++]);
                // For kind 0 the amount column sits after the first-reward columns. The
                // four-argument constructor later copies it into needItemAmount_.
                this.needAmount_ = JInteger.ParseInt(strArray[index++]);
                this.rewardRank_ = JInteger.ParseInt(strArray[index++]);
                this.talkId_ = JInteger.ParseInt(strArray[index++]);
                this.caption_ = strArray[index++];
            }
            if (kind == 1)
            {
                str = strArray[index++];
                num2 = JInteger.ParseInt(strArray[index++]);
                this.name_ = strArray[index++];
                // Kind 1 has two flag columns, key and then infinity. Both treat any non-empty
                // text as true.
                if (strArray[index++] != string.Empty)
                {
                    this.keyFlag_ = true;
                }
                else
                {
                    this.keyFlag_ = false;
                }
                if (strArray[index++] != string.Empty)
                {
                    this.infinity_ = true;
                }
                else
                {
                    this.infinity_ = false;
                }
                this.rank_ = JInteger.ParseInt(strArray[index++]);
                // Kind 1 rows carry block-specific columns (category, specified block id,
                // specified reward id) where kind 0 rows carry item type and item id.
                this.needBlockCategory_ = JInteger.ParseInt(strArray[index++]);
                this.needRare_ = JInteger.ParseInt(strArray[index++]);
                this.needLv_ = JInteger.ParseInt(strArray[index++]);
                this.specifyBlockId_ = JInteger.ParseInt(strArray[index++]);
                this.specifyRewardId_ = JInteger.ParseInt(strArray[index++]);
                this.firstRewardKind_ = JInteger.ParseInt(strArray[index++]);
                this.firstRewardVal_ = JInteger.ParseInt(strArray[index++]);
                this.needAmount_ = JInteger.ParseInt(strArray[index++]);
                this.rewardRank_ = JInteger.ParseInt(strArray[index++]);
                this.talkId_ = JInteger.ParseInt(strArray[index++]);
                this.caption_ = strArray[index++];
            }
        }

        /// <summary>
        /// Only refreshes achieve_. It does not count down restTime_.
        /// </summary>
        public void Update()
        {
            this.CheckAchieve();
        }

        /// <summary>
        /// Raises the level by one and rescales the requirement and reward from the new level. For
        /// kind 0, going from level 4 to 5 gives needItemAmount_ = 3 + 5 = 8 and rewardAmount_ = 1
        /// + 5 / 5 = 2. Integer division means the reward grows by one every five levels.
        /// </summary>
        public void LvUp()
        {
            this.lv_++;
            if (this.kind_ == 0)
            {
                this.needItemAmount_ = 3 + this.GetLv();
                this.rewardAmount_ = 1 + (this.GetLv() / 5);
            }
            else if (this.kind_ == 1)
            {
                // For kind 1 the reward stays at 1 at every level, and needItemAmount_ is set to 3
                // plus the new level.
                this.needItemAmount_ = 3 + this.GetLv();
                this.rewardAmount_ = 1;
            }
        }

        /// <summary>
        /// Tells the caller whether the entry should be removed. Entries with infinity_ set are
        /// never removed; others are removed once restTime_ has reached zero or gone below it.
        /// </summary>
        public bool CheckEraseMySelf()
        {
            if (this.infinity_)
            {
                return false;
            }
            bool flag = false;
            if (this.restTime_ <= 0)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Invest entries (kind 2) take their caption from Invest.GetCaption by id_. Every other
        /// kind returns the stored caption_, which may be null for an entry built without a
        /// template or a row.
        /// </summary>
        public string GetCaption()
        {
            Log.Print("id_ : " + this.id_);
            if (this.kind_ == 2)
            {
                return Invest.GetCaption(this.id_);
            }
            return this.caption_;
        }

        /// <summary>
        /// Writes the live fields in a fixed order and width. Casts to short or byte drop the high
        /// bits, so only values that fit those widths survive unchanged. Deserialize must read the
        /// same widths in the same order, so adding a field means adding it at the same position in
        /// both methods. caption_, talkId_, productId_ and achieve_ are not written.
        /// </summary>
        public void Serialize(OutputStream os)
        {
            StreamUtil.WriteShort(os, (short)this.id_);
            StreamUtil.WriteByte(os, (byte)this.kind_);
            StreamUtil.WriteShort(os, (short)this.needItem_);
            StreamUtil.WriteShort(os, (short)this.needItemLv_);
            StreamUtil.WriteByte(os, (byte)this.needItemAmount_);
            StreamUtil.WriteShort(os, (short)this.needBlock_);
            StreamUtil.WriteShort(os, (short)this.needBlockLv_);
            StreamUtil.WriteByte(os, (byte)this.needBlockAmount_);
            StreamUtil.WriteShort(os, (short)this.rank_);
            StreamUtil.WriteByte(os, (byte)this.rare_);
            StreamUtil.WriteInt(os, this.restTime_);
            StreamUtil.WriteShort(os, (short)this.rewardKind_);
            StreamUtil.WriteShort(os, (short)this.rewardVal_);
            StreamUtil.WriteShort(os, (short)this.rewardAmount_);
            StreamUtil.WriteShort(os, (short)this.rewardRank_);
            StreamUtil.WriteShort(os, (short)this.charaId_);
            StreamUtil.WriteByte(os, (byte)this.rewardRare_);
            StreamUtil.WriteBoolean(os, this.finish_);
            StreamUtil.WriteInt(os, this.needMoney_);
            StreamUtil.WriteBoolean(os, this.bosyu_);
            StreamUtil.WriteByte(os, (byte)this.needBlockCategory_);
            StreamUtil.WriteByte(os, (byte)this.needRare_);
            StreamUtil.WriteShort(os, (short)this.needLv_);
            StreamUtil.WriteShort(os, (short)this.needAmount_);
            // name_ is the only string in the record and sits between fixed-width fields, so its
            // encoding is whatever StreamUtil.WriteString and ReadString agree on.
            StreamUtil.WriteString(os, this.name_);
            StreamUtil.WriteBoolean(os, this.newFlag_);
            StreamUtil.WriteShort(os, (short)this.itemType_);
            StreamUtil.WriteShort(os, (short)this.needItemId_);
            StreamUtil.WriteShort(os, (short)this.specifyBlockId_);
            StreamUtil.WriteShort(os, (short)this.specifyRewardId_);
            StreamUtil.WriteBoolean(os, this.infinity_);
            StreamUtil.WriteBoolean(os, this.keyFlag_);
            StreamUtil.WriteByte(os, (byte)this.firstRewardKind_);
            StreamUtil.WriteShort(os, (short)this.firstRewardVal_);
            StreamUtil.WriteByte(os, (byte)this.lv_);
        }

        /// <summary>
        /// Reads back what Serialize wrote, field by field in the same order. caption_ is not
        /// stored and is looked up again from the AppData template table for kind_ using id_. Those
        /// tables must already be loaded, and id_ must be a valid index into the table for the
        /// kind. Kinds outside 0 to 3 leave caption_ unchanged.
        /// </summary>
        public void Deserialize(InputStream stream)
        {
            this.id_ = StreamUtil.ReadShort(stream);
            this.kind_ = StreamUtil.ReadByte(stream);
            this.needItem_ = StreamUtil.ReadShort(stream);
            this.needItemLv_ = StreamUtil.ReadShort(stream);
            this.needItemAmount_ = StreamUtil.ReadByte(stream);
            this.needBlock_ = StreamUtil.ReadShort(stream);
            this.needBlockLv_ = StreamUtil.ReadShort(stream);
            this.needBlockAmount_ = StreamUtil.ReadByte(stream);
            this.rank_ = StreamUtil.ReadShort(stream);
            this.rare_ = StreamUtil.ReadByte(stream);
            this.restTime_ = StreamUtil.ReadInt(stream);
            this.rewardKind_ = StreamUtil.ReadShort(stream);
            this.rewardVal_ = StreamUtil.ReadShort(stream);
            this.rewardAmount_ = StreamUtil.ReadShort(stream);
            this.rewardRank_ = StreamUtil.ReadShort(stream);
            this.charaId_ = StreamUtil.ReadShort(stream);
            this.rewardRare_ = StreamUtil.ReadByte(stream);
            this.finish_ = StreamUtil.ReadBoolean(stream);
            this.needMoney_ = StreamUtil.ReadInt(stream);
            this.bosyu_ = StreamUtil.ReadBoolean(stream);
            this.needBlockCategory_ = StreamUtil.ReadByte(stream);
            this.needRare_ = StreamUtil.ReadByte(stream);
            this.needLv_ = StreamUtil.ReadShort(stream);
            this.needAmount_ = StreamUtil.ReadShort(stream);
            this.name_ = StreamUtil.ReadString(stream);
            // When MonkeyForBanhao.USEBANHAO is set, a separate copy of the stored name is added
            // to MonkeyForBanhao.BBSDataList. name_ is then replaced by the result of
            // MonkeyGaojiChange.GetChangeToStr.
            if (MonkeyForBanhao.USEBANHAO)
            {
                // new string over the char array makes a distinct string instance rather than
                // adding a reference to name_.
                MonkeyForBanhao.BBSDataList.Add(new string(this.name_.ToCharArray()));
                this.name_ = MonkeyGaojiChange.GetChangeToStr(this.name_);
            }
            this.newFlag_ = StreamUtil.ReadBoolean(stream);
            this.itemType_ = StreamUtil.ReadShort(stream);
            this.needItemId_ = StreamUtil.ReadShort(stream);
            this.specifyBlockId_ = StreamUtil.ReadShort(stream);
            this.specifyRewardId_ = StreamUtil.ReadShort(stream);
            this.infinity_ = StreamUtil.ReadBoolean(stream);
            this.keyFlag_ = StreamUtil.ReadBoolean(stream);
            this.firstRewardKind_ = StreamUtil.ReadByte(stream);
            this.firstRewardVal_ = StreamUtil.ReadShort(stream);
            this.lv_ = StreamUtil.ReadByte(stream);
            // The caption comes from the template with the same id in the table for this kind,
            // because only the id was saved.
            if (this.kind_ == 0)
            {
                this.caption_ = AppData.questData_[this.id_].caption_;
            }
            else if (this.kind_ == 1)
            {
                this.caption_ = AppData.laboData_[this.id_].caption_;
            }
            else if (this.kind_ == 2)
            {
                this.caption_ = AppData.investData_[this.id_].caption_;
            }
            else if (this.kind_ == 3)
            {
                this.caption_ = AppData.researchData_[this.id_].caption_;
            }
        }

        /// <summary>
        /// Returns the value SetProductId gave this entry. It is 0 for entries that never called
        /// SetProductId, because Init does not set it.
        /// </summary>
        public int GetProductId()
        {
            return this.productId_;
        }

        /// <summary>
        /// Takes the next value of the shared GameForm counter, then advances the counter modulo
        /// 0x7fffffff (int.MaxValue). The counter never reaches int.MaxValue itself: from
        /// 2147483646 the next value is 2147483647 % 2147483647 = 0. A counter that starts
        /// non-negative stays non-negative.
        /// </summary>
        public void SetProductId()
        {
            this.productId_ = GameForm.totalBbsDataProductId_;
            GameForm.totalBbsDataProductId_ = (GameForm.totalBbsDataProductId_ + 1) % 0x7fffffff;
        }

        /// <summary>
        /// Same as SetThisData(0): copies template 0 of the table for the current kind_.
        /// </summary>
        public void SetThisData()
        {
            this.SetThisData(0);
        }

        /// <summary>
        /// Copies the template at index dataKind from the table chosen by kind_ and rolls the
        /// random parts. id_ becomes that index, which Deserialize and GetCaption later use to find
        /// the template again. For kinds outside 0 to 3 only id_ changes.
        /// </summary>
        public void SetThisData(int dataKind)
        {
            this.id_ = dataKind;
            switch (this.kind_)
            {
                case 0:
                    {
                        // Quest template: the same BBSData type, read from AppData.questData_.
                        BBSData qData = AppData.questData_[dataKind];
                        this.name_ = qData.name_;
                        this.needItemId_ = qData.needItemId_;
                        this.needItem_ = GameForm.GetHaveAnyItemKind();
                        // The requested item is picked by GameForm.GetAnyItemRareKind with the
                        // argument AppData.Random(2) + 1.
                        this.needItem_ = GameForm.GetAnyItemRareKind(AppData.Random(2) + 1);
                        // A template with a fixed item id (needItemId_ >= 0) overrides the random
                        // pick.
                        if (this.needItemId_ >= 0)
                        {
                            this.needItem_ = this.needItemId_;
                        }
                        this.needItemLv_ = qData.needItemLv_;

                        this.needItemAmount_ = qData.needItemAmount_;
                        // The requirement grows with the template's level: a template amount of 3
                        // at level 2 asks for 5.
                        this.needItemAmount_ += qData.GetLv();

                        this.rare_ = qData.rare_;
                        this.rewardRank_ = qData.rewardRank_;
                        this.rank_ = qData.rank_;
                        // Rolls a default reward from the quest reward table. The block search
                        // below replaces rewardVal_ only when it finds a match.
                        this.SetRewardQuest();

                        this.charaId_ = qData.talkId_;
                        this.caption_ = qData.caption_;
                        this.keyFlag_ = qData.keyFlag_;
                        this.firstRewardKind_ = qData.firstRewardKind_;
                        this.firstRewardVal_ = qData.firstRewardVal_;
                        // lv_ is copied before the block search because the amount reset below
                        // uses GetLv.
                        this.lv_ = qData.lv_;

                        // Only an entry with a valid item index reaches the block search, because
                        // the item's element values are read from AppData.itemData_[needItem_].
                        if (this.needItem_ >= 0)
                        {
                            int restTime = 2 + AppData.Random(4);
                            int time = restTime * 60 * 60 * 24;
                            // Slots 0 to 4 take the item's five element values (nature, water,
                            // stone, metal, fire). Slots 5 and 6 start at 0 and later take the
                            // last matching block's rarity and kind.
                            this.seekRewardParam_[0] = AppData.itemData_[this.needItem_].GetP_nature_();
                            this.seekRewardParam_[1] = AppData.itemData_[this.needItem_].GetP_water_();
                            this.seekRewardParam_[2] = AppData.itemData_[this.needItem_].GetP_stone_();
                            this.seekRewardParam_[3] = AppData.itemData_[this.needItem_].GetP_metal_();
                            this.seekRewardParam_[4] = AppData.itemData_[this.needItem_].GetP_fire_();
                            this.seekRewardParam_[5] = 0;
                            this.seekRewardParam_[6] = 0;
                            // Each element value gets a random bonus and is then scaled by 1.8 and
                            // truncated. A nature value of 10 with a roll of 2 becomes (10 + 2) *
                            // 1.8 = 21.6, stored as 21.
                            for (int i = 0; i < 5; i++)
                            {
                                this.seekRewardParam_[i] += AppData.Random(5);
                                this.seekRewardParam_[i] = (int)(this.seekRewardParam_[i] * 1.8);
                            }

                            // seekRewardList_ is static, so it is cleared before each search and
                            // its contents only mean something until the next SetThisData call on
                            // any entry.
                            seekRewardList_.RemoveAllElements();
                            // A block qualifies only when every one of the five scaled values is
                            // at least the block's matching value. One short element is enough to
                            // exclude it.
                            for (int j = 0; j < AppData.blockData_.Length; j++)
                            {
                                Block block = AppData.blockData_[j];
                                bool flag = true;
                                if (this.seekRewardParam_[0] < block.p_nature_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[1] < block.p_water_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[2] < block.p_stone_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[3] < block.p_metal_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[4] < block.p_fire_)
                                {
                                    flag = false;
                                }
                                if (flag)
                                {
                                    this.seekRewardParam_[5] = block.rare_;
                                    this.seekRewardParam_[6] = block.kind_;
                                    // Each candidate is stored as seven ints: the five element
                                    // values, then rarity at index 5 and block kind at index 6.
                                    int[] item = new int[] { block.p_nature_, block.p_water_, block.p_stone_, block.p_metal_, block.p_fire_, block.rare_, block.kind_ };
                                    seekRewardList_.AddElement(item);
                                }
                            }
                            // Finds the highest rarity among the candidates, starting from 0, so
                            // candidates of rarity 0 or below never set it.
                            int num7 = 0;
                            for (int k = 0; k < seekRewardList_.Size(); k++)
                            {
                                int[] numArray2 = seekRewardList_.ElementAt(k);
                                if (numArray2[5] > num7)
                                {
                                    num7 = numArray2[5];
                                }
                            }
                            // Walks backwards so RemoveElementAt does not shift entries not yet
                            // visited. Afterwards only the candidates of the highest rarity
                            // remain. For rarities 2, 3, 3 only the two rarity-3 blocks are kept.
                            for (int m = seekRewardList_.Size() - 1; m >= 0; m--)
                            {
                                int[] numArray3 = seekRewardList_.ElementAt(m);
                                if (numArray3[5] < num7)
                                {
                                    seekRewardList_.RemoveElementAt(m);
                                }
                            }
                            // With one or more survivors, one is picked at random. Its block kind
                            // becomes the reward value and is also used as the index into
                            // AppData.blockData_ for the reward rarity. rewardKind_ stays as
                            // SetRewardQuest set it.
                            if (seekRewardList_.Size() > 0)
                            {
                                int index = AppData.Random(seekRewardList_.Size());
                                this.rewardVal_ = seekRewardList_.ElementAt(index)[6];

                                // Here the requirement is reset to 3 plus the copied level, which
                                // replaces the template amount used above.
                                this.needItemAmount_ = 3;
                                this.needItemAmount_ += this.GetLv();

                                this.rewardRare_ = AppData.blockData_[this.rewardVal_].rare_;
                            }
                            // Keeps rewardVal_ usable as an array index when neither the table nor
                            // the search gave a value of 0 or more.
                            if (this.rewardVal_ < 0)
                            {
                                this.rewardVal_ = 0;
                            }
                        }
                        break;
                    }
                case 1:
                    {
                        // Labo template, read from AppData.laboData_. Its needBlockAmount_ and
                        // needBlockLv_ were set from the row's generic amount and level by the
                        // four-argument constructor.
                        BBSData labodata = AppData.laboData_[dataKind];
                        this.name_ = labodata.name_;
                        this.needBlockLv_ = labodata.needBlockLv_;
                        this.needBlock_ = labodata.needBlock_;

                        // The requested block is picked by GameForm.GetAnyBlockRareKind with the
                        // argument AppData.Random(2) + 1, which replaces the template's block.
                        this.needBlock_ = GameForm.GetAnyBlockRareKind(AppData.Random(2) + 1);
                        this.needBlockAmount_ = labodata.needBlockAmount_;
                        this.needBlockAmount_ = 3;
                        // The requirement is 3 plus the template level, so a level-4 template asks
                        // for 7 blocks.
                        this.needBlockAmount_ += labodata.GetLv();

                        this.rare_ = labodata.rare_;
                        this.rewardRank_ = labodata.rewardRank_;
                        this.rank_ = labodata.rank_;
                        this.SetRewardLabo();

                        this.charaId_ = labodata.talkId_;
                        this.caption_ = labodata.caption_;
                        this.keyFlag_ = labodata.keyFlag_;
                        this.firstRewardKind_ = labodata.firstRewardKind_;
                        this.firstRewardVal_ = labodata.firstRewardVal_;
                        this.lv_ = labodata.lv_;

                        // A template with a specified block skips the random search. It asks for
                        // that exact block in the template's own amount and gives the specified
                        // reward id as one chip (rewardKind_ 2).
                        if (labodata.specifyBlockId_ >= 0)
                        {
                            int restTime = 2 + AppData.Random(4);
                            int time = restTime * 60 * 60 * 24;

                            this.needBlock_ = labodata.specifyBlockId_;
                            this.rewardVal_ = labodata.specifyRewardId_;
                            this.needBlockAmount_ = labodata.needBlockAmount_;

                            this.rewardAmount_ = 1;
                            this.rewardKind_ = 2;
                        }
                        else if (this.needBlock_ >= 0)
                        {
                            int restTime = 2 + AppData.Random(4);
                            int time = restTime * 60 * 60 * 24;

                            this.seekRewardParam_[0] = AppData.blockData_[this.needBlock_].GetP_nature_();
                            this.seekRewardParam_[1] = AppData.blockData_[this.needBlock_].GetP_water_();
                            this.seekRewardParam_[2] = AppData.blockData_[this.needBlock_].GetP_stone_();
                            this.seekRewardParam_[3] = AppData.blockData_[this.needBlock_].GetP_metal_();
                            this.seekRewardParam_[4] = AppData.blockData_[this.needBlock_].GetP_fire_();
                            this.seekRewardParam_[5] = 0;
                            this.seekRewardParam_[6] = 0;
                            // Each element gets Random(amount) * amount / 3, evaluated left to
                            // right in integer arithmetic. It is then multiplied by the amount, so
                            // larger requests reach rarer chips.
                            this.seekRewardParam_[0] += AppData.Random(this.needBlockAmount_) * this.needBlockAmount_ / 3;
                            this.seekRewardParam_[1] += AppData.Random(this.needBlockAmount_) * this.needBlockAmount_ / 3;
                            this.seekRewardParam_[2] += AppData.Random(this.needBlockAmount_) * this.needBlockAmount_ / 3;
                            this.seekRewardParam_[3] += AppData.Random(this.needBlockAmount_) * this.needBlockAmount_ / 3;
                            this.seekRewardParam_[4] += AppData.Random(this.needBlockAmount_) * this.needBlockAmount_ / 3;

                            this.seekRewardParam_[0] *= this.needBlockAmount_;
                            this.seekRewardParam_[1] *= this.needBlockAmount_;
                            this.seekRewardParam_[2] *= this.needBlockAmount_;
                            this.seekRewardParam_[3] *= this.needBlockAmount_;
                            this.seekRewardParam_[4] *= this.needBlockAmount_;

                            // A final random bonus, plus 20, then a 1.5 scale with truncation. For
                            // amount 4, element 5, first roll 2 and second roll 10: 5 + 2*4/3 = 7,
                            // then 7 * 4 = 28, then 28 + 10 + 20 = 58, then 58 * 1.5 = 87.
                            for (int i = 0; i < 5; i++)
                            {
                                this.seekRewardParam_[i] += AppData.Random(50);
                                this.seekRewardParam_[i] += 20;
                                this.seekRewardParam_[i] = (int)(this.seekRewardParam_[i] * 1.5);
                            }

                            seekRewardList_.RemoveAllElements();
                            for (int j = 0; j < AppData.chipData_.Length; j++)
                            {
                                Chip chip = AppData.chipData_[j];
                                // Chips with rarity 0 or below are never offered as rewards.
                                if (chip.rare_ <= 0)
                                {
                                    continue;
                                }
                                bool flag = true;
                                if (this.seekRewardParam_[0] < chip.p_nature_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[1] < chip.p_water_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[2] < chip.p_stone_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[3] < chip.p_metal_)
                                {
                                    flag = false;
                                }
                                if (this.seekRewardParam_[4] < chip.p_fire_)
                                {
                                    flag = false;
                                }
                                if (flag)
                                {
                                    this.seekRewardParam_[5] = chip.rare_;
                                    this.seekRewardParam_[6] = chip.kind_;
                                    int[] item = new int[] { chip.p_nature_, chip.p_water_, chip.p_stone_, chip.p_metal_, chip.p_fire_, chip.rare_, chip.kind_ };
                                    seekRewardList_.AddElement(item);
                                }
                            }
                            // Same reduction as the quest branch: keep only the highest-rarity
                            // candidates, walking backwards for safe removal.
                            int num7 = 0;
                            for (int k = 0; k < seekRewardList_.Size(); k++)
                            {
                                int[] numArray2 = seekRewardList_.ElementAt(k);
                                if (numArray2[5] > num7)
                                {
                                    num7 = numArray2[5];
                                }
                            }
                            for (int m = seekRewardList_.Size() - 1; m >= 0; m--)
                            {
                                int[] numArray3 = seekRewardList_.ElementAt(m);
                                if (numArray3[5] < num7)
                                {
                                    seekRewardList_.RemoveElementAt(m);
                                }
                            }
                            if (seekRewardList_.Size() > 0)
                            {
                                int index = AppData.Random(seekRewardList_.Size());
                                this.rewardVal_ = seekRewardList_.ElementAt(index)[6];
                                // The chip kind is also used as the index into AppData.chipData_.
                                // The entry's needItemLv_ becomes the chip level plus a roll, and
                                // rank_ rises by half that roll on top of the template rarity,
                                // capped at 8. Template rarity 7 with a roll of 2 gives 7 + 1 = 8.
                                int num10 = AppData.chipData_[this.rewardVal_].GetLv();
                                int num11 = AppData.Random(3);
                                this.needItemLv_ = num10 + num11;
                                this.rewardAmount_ = 1;
                                this.rank_ = this.rare_ + (num11 / 2);
                                if (this.rank_ > 8)
                                {
                                    this.rank_ = 8;
                                }
                                this.rewardRare_ = AppData.chipData_[this.rewardVal_].rare_;
                            }
                            if (this.rewardVal_ < 0)
                            {
                                this.rewardVal_ = 0;
                            }
                        }
                        break;
                    }
                case 2:
                    {
                        // Invest entries copy their cost and effect from AppData.investData_.
                        // needAmount_ holds the template index rather than a count.
                        Invest investdata = AppData.investData_[dataKind];
                        this.charaId_ = investdata.charaId_;
                        this.name_ = investdata.name_;
                        this.rewardKind_ = investdata.effKind_;
                        this.rewardVal_ = investdata.effVal_;
                        this.rewardAmount_ = 1;
                        this.needMoney_ = investdata.cost_;
                        this.needAmount_ = dataKind;
                        this.caption_ = investdata.caption_;
                        break;
                    }
                case 3:
                    {
                        // Research entries work like invest entries but read
                        // AppData.researchData_. They also copy infinity_, which keeps them from
                        // ever being removed by CheckEraseMySelf.
                        Research research = AppData.researchData_[dataKind];
                        this.charaId_ = research.charaId_;
                        this.name_ = research.name_;
                        this.rewardKind_ = research.effKind_;
                        this.rewardVal_ = research.effVal_;
                        this.rewardAmount_ = 1;
                        this.needMoney_ = research.cost_;
                        this.needAmount_ = dataKind;
                        this.infinity_ = research.infinity_;
                        this.caption_ = research.caption_;
                        break;
                    }
            }
        }

        /// <summary>
        /// Clears achieve_ and then sets it only when the holding for this kind covers the
        /// requirement. Kind 0 compares owned items, kind 1 owned blocks, kind 2 money against the
        /// discounted invest cost and kind 3 the medal count against needMoney_. needItem_ or
        /// needBlock_ must be a valid index for kinds 0 and 1. Other kinds stay not achieved.
        /// </summary>
        public void CheckAchieve()
        {
            this.achieve_ = false;
            switch (this.kind_)
            {
                case 0:
                    {
                        if (GameForm.haveItemAll_[this.needItem_] >= this.needItemAmount_)
                        {
                            this.achieve_ = true;
                        }
                        return;
                    }
                case 1:
                    {
                        if (GameForm.haveBlockAll_[this.needBlock_] >= this.needBlockAmount_)
                        {
                            this.achieve_ = true;
                        }
                        return;
                    }
                case 2:
                    {
                        if (apdat_.secureMoney_.Get() >= this.GetNeedMoneyInvest())
                        {
                            this.achieve_ = true;
                        }
                        return;
                    }
                case 3:
                    {
                        if (GameForm.GetWanpakuMedal() >= this.needMoney_)
                        {
                            this.achieve_ = true;
                        }
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Fills the six static reward tables. Each of the six rows of every quest table holds kind
        /// 1 (block), value 14 and that block's rarity. Each row of every labo table holds kind 2
        /// (chip), value 0 and that chip's rarity. AppData.blockData_ and chipData_ must already be
        /// loaded, and this must run before SetRewardQuest or SetRewardLabo.
        /// </summary>
        public static void LoadRewardData()
        {
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    quest_rewardList_1_[i][0] = 1;
                    quest_rewardList_1_[i][1] = 14;
                    quest_rewardList_1_[i][2] = AppData.blockData_[14].rare_;
                    quest_rewardList_2_[i][0] = 1;
                    quest_rewardList_2_[i][1] = 14;
                    quest_rewardList_2_[i][2] = AppData.blockData_[14].rare_;
                    quest_rewardList_3_[i][0] = 1;
                    quest_rewardList_3_[i][1] = 14;
                    quest_rewardList_3_[i][2] = AppData.blockData_[14].rare_;
                    labo_rewardList_1_[i][0] = 2;
                    labo_rewardList_1_[i][1] = 0;
                    labo_rewardList_1_[i][2] = AppData.chipData_[0].rare_;
                    labo_rewardList_2_[i][0] = 2;
                    labo_rewardList_2_[i][1] = 0;
                    labo_rewardList_2_[i][2] = AppData.chipData_[0].rare_;
                    labo_rewardList_3_[i][0] = 2;
                    labo_rewardList_3_[i][1] = 0;
                    labo_rewardList_3_[i][2] = AppData.chipData_[0].rare_;
                }
            }
        }

        /// <summary>
        /// Picks the quest reward table by rewardRank_: 100 and above uses table 3, 50 to 99 table
        /// 2, and 0 to 49 table 1. A negative rank leaves the static tempList_ as the last call
        /// left it. One of the six rows is drawn with AppData.Random(6, true), and its columns 0, 1
        /// and 2 give the reward kind, value and rarity.
        /// </summary>
        public void SetRewardQuest()
        {
            if (this.rewardRank_ >= 100)
            {
                tempList_ = quest_rewardList_3_;
            }
            else if (this.rewardRank_ >= 50)
            {
                tempList_ = quest_rewardList_2_;
            }
            else if (this.rewardRank_ >= 0)
            {
                tempList_ = quest_rewardList_1_;
            }
            int lot = AppData.Random(6, true);
            this.rewardKind_ = tempList_[lot][0];
            this.rewardVal_ = tempList_[lot][1];
            this.rewardRare_ = tempList_[lot][2];
        }

        /// <summary>
        /// Same selection as SetRewardQuest, using the labo tables and the same rank thresholds.
        /// </summary>
        public void SetRewardLabo()
        {
            if (this.rewardRank_ >= 100)
            {
                tempList_ = labo_rewardList_3_;
            }
            else if (this.rewardRank_ >= 50)
            {
                tempList_ = labo_rewardList_2_;
            }
            else if (this.rewardRank_ >= 0)
            {
                tempList_ = labo_rewardList_1_;
            }
            int lot = AppData.Random(6, true);
            this.rewardKind_ = tempList_[lot][0];
            this.rewardVal_ = tempList_[lot][1];
            this.rewardRare_ = tempList_[lot][2];
        }

        /// <summary>
        /// Builds the display name of the reward. At level 0, if a first-time reward is defined
        /// (firstRewardKind_ &gt;= 0), that kind and value are named instead. For an entry at level
        /// 0 with firstRewardKind_ 3, the item name of firstRewardVal_ is returned even if
        /// rewardKind_ is 1. The value must be a valid index into the table for that kind.
        /// </summary>
        public string GetRewardName()
        {
            string str = string.Empty;
            int num = this.rewardKind_;
            int num2 = this.rewardVal_;
            if ((this.GetLv() == 0) && (this.firstRewardKind_ >= 0))
            {
                num = this.firstRewardKind_;
                num2 = this.firstRewardVal_;
            }
            switch (num)
            {
                case 0:
                    {
                        return (str + "ｺﾞｰﾙﾄﾞ");
                    }
                case 1:
                    {
                        // Block rewards get a fixed suffix after the block name.
                        str = str + AppData.blockData_[num2].GetName();
                        return (str + "ﾌﾞﾛｯｸ");
                    }
                case 2:
                    {
                        return (str + AppData.chipData_[num2].GetName());
                    }
                case 3:
                    {
                        return (str + AppData.itemData_[num2].GetName());
                    }
                case 4:
                    {
                        str = str + AppData.animalData_[num2].name_;
                        // Animal rewards return the fixed masked text rather than the looked-up
                        // animal name.
                        return "？？？？";
                    }
                case 5:
                    {
                        return (str + GameForm.wanpakuName_);
                    }
                case 6:
                    {
                        return (str + "新客層");
                    }
                case 7:
                    {
                        return (str + "特殊");
                    }
                case 8:
                    {
                        return (str + "ﾚｸﾘｴｰｼｮﾝ");
                    }
                case 9:
                    {
                        return (str + "設計図");
                    }
                // The chipset and areaset reward kinds have no name text, and unknown kinds also
                // return an empty string.
                case REWARD_KIND_OPEN_CHIPSET: // 10
                    {
                        return (str + string.Empty);
                    }
                case REWARD_KIND_OPEN_AREASET: // 11
                    {
                        return (str + string.Empty);
                    }
            }
            return str;
        }

        /// <summary>
        /// Draws the requirement row for kinds 0 and 1: frame sprite, required level, required
        /// amount, name and one rarity mark per rarity point, spaced 6 pixels apart. Other kinds
        /// draw nothing but still change the font. The font is always reset to font12px_ at the
        /// end, whatever font was passed in.
        /// </summary>
        public void DrawName(Graphics g, int x, int y, Font font)
        {
            string text = string.Empty;
            int num = 0;
            g.SetFont(font);
            switch (this.kind_)
            {
                case 0:
                    {
                        string name = AppData.itemData_[this.needItem_].GetName();
                        apdat_.resGame_.DrawSeb(g, (float)(x - 3), (float)(y + 2), 0x45);
                        num = this.needItemLv_;
                        apdat_.DrawNumImage(g, 0x6a, (long)num, (x + 15) - 7, y);
                        apdat_.DrawNumImage(g, 0x56, (long)this.needItemAmount_, x + 0x84, y, 4);
                        apdat_.resGame_.DrawSeb(g, (float)(x + 0x86), (float)(y + 2), 70);
                        text = name;
                        g.DrawString2(text, (float)(x + 0x31), (float)y);
                        for (int j = 0; j < AppData.itemData_[this.needItem_].rare_; j++)
                        {
                            int num3 = 6;
                            apdat_.resCom_.DrawSeb(g, (float)((x + (j * num3)) + 0x31), (float)(y - 7), 0x61);
                        }
                        break;
                    }
                case 1:
                    {
                        string str3 = AppData.blockData_[this.needBlock_].GetName();
                        apdat_.resGame_.DrawSeb(g, (float)(x - 3), (float)(y + 2), 0x45);
                        num = this.needBlockLv_;
                        apdat_.DrawNumImage(g, 0x6a, (long)num, (x + 15) - 7, y);
                        apdat_.DrawNumImage(g, 0x56, (long)this.needBlockAmount_, x + 0x84, y, 4);
                        apdat_.resGame_.DrawSeb(g, (float)(x + 0x86), (float)(y + 2), 70);
                        text = str3 + "ﾌﾞﾛｯｸ";
                        // The offset works out to x + 49 (0x19 - 3 + 0x1b), the same x + 0x31 used
                        // for item names in the kind 0 branch.
                        g.DrawString2(text, (float)(((x + 0x19) - 3) + 0x1b), (float)y);
                        for (int k = 0; k < AppData.blockData_[this.needBlock_].rare_; k++)
                        {
                            int num5 = 6;
                            apdat_.resCom_.DrawSeb(g, (float)((x + (k * num5)) + 0x31), (float)(y - 7), 0x61);
                        }
                        break;
                    }
            }
            g.SetFont(GameForm.font12px_);
        }

        /// <summary>
        /// Draws only the requested item or block name. Kinds 2 and 3 draw an empty string.
        /// </summary>
        public void DrawNeedName(Graphics g, int x, int y)
        {
            string text = string.Empty;
            if (this.kind_ == 1)
            {
                text = AppData.blockData_.ElementAt(this.needBlock_).GetName();
            }
            if (this.kind_ == 0)
            {
                text = AppData.GetTargetItem(this.needItem_).GetName();
            }
            g.DrawString(text, (float)x, (float)y);
        }

        /// <summary>
        /// Draws one rarity mark every 6 pixels for the requested item or block. Kinds other than 0
        /// and 1 draw none.
        /// </summary>
        public void DrawNeedRare(Graphics g, int x, int y)
        {
            int num = 0;
            if (this.kind_ == 1)
            {
                num = AppData.blockData_.ElementAt(this.needBlock_).rare_;
            }
            if (this.kind_ == 0)
            {
                num = AppData.itemData_.ElementAt(this.needItem_).rare_;
            }
            for (int i = 0; i < num; i++)
            {
                int num3 = 6;
                apdat_.resCom_.DrawSeb(g, (float)((x + (i * num3)) - 5), (float)(y - 7), 0x61);
            }
        }

        /// <summary>
        /// Chooses the genre icon frame: 3 for items, 1 for blocks, 0 for invest and 5 for
        /// research. The last two also draw a text label 18 pixels to the right. Any other kind
        /// falls back to frame 0 without a label.
        /// </summary>
        public void DrawNeedGenreIcon(Graphics g, int x, int y)
        {
            int index = 0;
            if (this.kind_ == 1)
            {
                index = 1;
            }
            else if (this.kind_ == 0)
            {
                index = 3;
            }
            else if (this.kind_ == 2)
            {
                index = 0;
                g.SetColor(22, 22, 22);
                g.DrawString("ｺﾞｰﾙﾄﾞ", (float)(x + 0x12), (float)(y + 3));
            }
            else if (this.kind_ == 3)
            {
                index = 5;
                g.DrawString(GameForm.wanpakuName_, (float)(x + 0x12), (float)(y + 3));
            }
            apdat_.resCom_.DrawSeb(g, (float)x, (float)y, 0x59, index);
        }

        /// <summary>
        /// Passes the requested block (image kind 1) or item (image kind 3) to DrawBbsDataImage.
        /// That method returns early based on rewardKind_, not on the image kind passed here, so
        /// the requirement image is hidden whenever the reward is money, a medal or another kind on
        /// its skip list.
        /// </summary>
        public void DrawBbsDataNeedImage(Graphics g, int x, int y)
        {
            int kind = 0;
            int kindVal = 0;
            if (this.kind_ == 1)
            {
                kind = 1;
                kindVal = this.needBlock_;
                this.DrawBbsDataImage(g, x, y, kind, kindVal);
            }
            if (this.kind_ == 0)
            {
                kind = 3;
                kindVal = this.needItem_;
                this.DrawBbsDataImage(g, x, y, kind, kindVal);
            }
        }

        /// <summary>
        /// Picks the amount to show by kind: needed blocks, needed items, the discounted invest
        /// cost, or the research medal cost. Kinds 0 and 1 also draw a small separator sprite.
        /// Invest uses the comma money format with a currency sprite. Research draws a medal sprite
        /// and the number 30 pixels to the right.
        /// </summary>
        public void DrawNeedAmount(Graphics g, int x, int y)
        {
            int num = 0;
            if (this.kind_ == 1)
            {
                num = this.needBlockAmount_;
            }
            if (this.kind_ == 0)
            {
                num = this.needItemAmount_;
            }
            if (this.kind_ == 2)
            {
                num = this.GetNeedMoneyInvest();
            }
            if (this.kind_ == 3)
            {
                num = this.needMoney_;
            }
            if ((this.kind_ == 1) || (this.kind_ == 0))
            {
                g.SetFont(GameForm.font11px_);
                apdat_.resGame_.DrawSeb(g, (float)(x - 5), (float)(y + 4), 70, 4);
                g.SetFont(GameForm.font12px_);
            }
            if (this.kind_ == 2)
            {
                AppData.DrawNumMoneyCommaImage(g, apdat_.resCom_, 0xa5, 0x7fffffff, num, 0x7fffffff, x + 0x18, y, 0, 4);
                apdat_.resCom_.DrawSeb(g, (float)(x + 0x1a), (float)y, 0x8a, 10);
            }
            else if (this.kind_ == 3)
            {
                apdat_.resCom_.DrawSeb(g, (float)(x - 0x13), (float)(y - 2), 0xf6);
                apdat_.DrawNumImage(g, 0x3e, (long)num, x + 30, y, 4);
            }
            else
            {
                apdat_.DrawNumImage(g, 0x3e, (long)num, x - 7, y, 4);
            }
        }

        /// <summary>
        /// Shows how many of the requested block or item the player owns. The number image set
        /// switches depending on whether the owned count meets the requirement. For kinds 2 and 3
        /// both values stay 0, so the "met" set is used and 0 is drawn.
        /// </summary>
        public void DrawNeedHaveAmount(Graphics g, int x, int y)
        {
            int num = 0;
            int num2 = 0;
            if (this.kind_ == 1)
            {
                num = GameForm.haveBlockAll_[this.needBlock_];
                num2 = this.needBlockAmount_;
            }
            if (this.kind_ == 0)
            {
                num = GameForm.haveItemAll_[this.needItem_];
                num2 = this.needItemAmount_;
            }
            g.SetFont(GameForm.font11px_);
            apdat_.resGame_.DrawSeb(g, (float)(x - 5), (float)(y + 4), 70, 4);
            g.SetFont(GameForm.font12px_);
            int num3 = 0;
            if (num >= num2)
            {
                num3 = 0xa3;
            }
            else
            {
                num3 = 0xa2;
            }
            apdat_.DrawNumImage(g, num3, (long)num, x - 7, y, 4);
        }

        /// <summary>
        /// Draws the text from GetRewardName, so a level-0 entry shows its first-time reward.
        /// </summary>
        public void DrawRewardName(Graphics g, int x, int y)
        {
            string rewardName = string.Empty;
            rewardName = this.GetRewardName() ;
            g.DrawString(rewardName, (float)x, (float)y);
        }

        /// <summary>
        /// Uses rewardKind_ as the icon frame. For kind 7 only, a value of 999 switches to frame 1
        /// and a value of 1000 (0x3e8) to frame 2. Any other kind-7 value keeps frame 7.
        /// </summary>
        public void DrawRewardGenreIcon(Graphics g, int x, int y)
        {
            int index = this.rewardKind_;
            if (this.rewardKind_ == 7)
            {
                if (this.rewardVal_ == 999)
                {
                    index = 1;
                }
                if (this.rewardVal_ == 0x3e8)
                {
                    index = 2;
                }
            }
            apdat_.resCom_.DrawSeb(g, (float)x, (float)y, 0x59, index);
        }

        /// <summary>
        /// Draws the genre label for rewardKind_. Kinds 10 and 11, and any unknown kind, draw an
        /// empty string.
        /// </summary>
        public void DrawRewardGenreName(Graphics g, int x, int y)
        {
            string text = string.Empty;
            switch (this.rewardKind_)
            {
                case 4:
                    {
                        text = "動物";
                        break;
                    }
                case 1:
                    {
                        text = "ﾌﾞﾛｯｸ";
                        break;
                    }
                case 2:
                    {
                        text = "施設";
                        break;
                    }
                case 5:
                    {
                        text = GameForm.wanpakuName_;
                        break;
                    }
                case 7:
                    {
                        text = "その他";
                        break;
                    }
                case 8:
                    {
                        text = "ﾚｸﾘｴｰｼｮﾝ";
                        break;
                    }
                case 3:
                    {
                        text = "ｱｲﾃﾑ";
                        break;
                    }
                case 0:
                    {
                        text = "ｺﾞｰﾙﾄﾞ";
                        break;
                    }
                case 6:
                    {
                        text = "新客層";
                        break;
                    }
                case 9:
                    {
                        text = "設計図";
                        break;
                    }
                case REWARD_KIND_OPEN_CHIPSET: // 10
                    {
                        text = string.Empty;
                        break;
                    }
                case REWARD_KIND_OPEN_AREASET: // 11
                    {
                        text = string.Empty;
                        break;
                    }
            }
            g.DrawString(text, (float)x, (float)y);
        }

        /// <summary>
        /// Draws one rarity mark every 6 pixels. A rewardRare_ of 0 or -1 draws nothing.
        /// </summary>
        public void DrawRewardRare(Graphics g, int x, int y)
        {
            for (int i = 0; i < this.rewardRare_; i++)
            {
                int num2 = 6;
                apdat_.resCom_.DrawSeb(g, (float)((x + (i * num2)) - 5), (float)(y - 7), 0x61);
            }
        }

        /// <summary>
        /// Blocks, chips and items show rewardAmount_ as a count. Money and medal rewards instead
        /// show rewardVal_ as the quantity, in the money comma format or next to a medal sprite.
        /// Other reward kinds draw nothing.
        /// </summary>
        public void DrawRewardAmount(Graphics g, int x, int y)
        {
            if (((this.rewardKind_ == 1) || (this.rewardKind_ == 2)) || (this.rewardKind_ == 3))
            {
                g.SetFont(GameForm.font11px_);
                apdat_.resGame_.DrawSeb(g, (float)(x - 5), (float)(y + 4), 70, 4);
                g.SetFont(GameForm.font12px_);
                apdat_.DrawNumImage(g, 0x3e, (long)this.rewardAmount_, (x - 5) - 2, y, 4);
            }
            else if (this.rewardKind_ == 0)
            {
                AppData.DrawNumMoneyCommaImage(g, apdat_.resCom_, 0xa5, 0x7fffffff, this.rewardVal_, 0x7fffffff, x + 0x18, y, 0, 4);
                apdat_.resCom_.DrawSeb(g, (float)(x + 0x1a), (float)y, 0x8a, 10);
            }
            else if (this.rewardKind_ == 5)
            {
                apdat_.resCom_.DrawSeb(g, (float)(x - 0x13), (float)(y - 2), 0xf6);
                apdat_.DrawNumImage(g, 0x3e, (long)this.rewardVal_, x + 30, y, 4);
            }
        }

        /// <summary>
        /// Draws a framed thumbnail centred on (x, y), unless the reward kind is one of money,
        /// medal, 7, 8, 9, 10 or 11. The frame is 34 pixels square from x - 17 to x + 17, filled
        /// three times, each fill inset by one more pixel to give a two-colour border. Drawing is
        /// then clipped to the inner 30-pixel square, and the clip is cleared before returning.
        /// </summary>
        public void DrawBbsDataImage(Graphics g, int x, int y, int kind, int kindVal)
        {
            if ((((((this.rewardKind_ == 5) || (this.rewardKind_ == 7)) || ((this.rewardKind_ == 0) || (this.rewardKind_ == 8))) || ((this.rewardKind_ == 9) || (this.rewardKind_ == REWARD_KIND_OPEN_CHIPSET) || (this.rewardKind_ == REWARD_KIND_OPEN_AREASET))) || false))
            {
                return;
            }
            int x_ = x - 0x11;
            int y_ = y - 0x11;
            int width = 0x22;
            int height = 0x22;
            g.SetColor(130, 0x94, 0xa8);
            g.FillRect((float)x_, (float)y_, (float)width, (float)height);
            g.SetColor(0xb6, 0xe1, 0xf1);
            g.FillRect((float)(x_ + 1), (float)(y_ + 1), (float)(width - 2), (float)(height - 2));
            g.SetColor(0xfe, 0xf9, 0xed);
            g.FillRect((float)(x_ + 2), (float)(y_ + 2), (float)(width - 4), (float)(height - 4));
            g.SetClip(x - 15, y - 15, 30f, 30f);
            g.SetColor(0xff, 0, 0);
            switch (kind)
            {
                case 1:
                    {
                        // Image kind 1 draws the block with index kindVal centred. Image kind 3
                        // draws item kindVal at scale 2. Image kind 2 draws chip kindVal fitted to
                        // 30 by 30.
                        global::data.Block.DrawBlockCenter(g, kindVal, x, y);
                        break;
                    }
                case 3:
                    {
                        global::data.Item.DrawDirectScaledTransImageCenter(g, x, y, kindVal, 2f, 0);
                        break;
                    }
                case 2:
                    {
                        global::data.Chip.DrawChipCheckOverSize(g, kindVal, x, y, 30, 30);
                        break;
                    }
                case 4:
                    {
                        // The animal and customer images come from rewardVal_, not kindVal. They
                        // are drawn five times under render mode (0, 10), and the render mode is
                        // reset afterwards. No shown caller passes image kind 2, 4 or 6;
                        // DrawBbsDataNeedImage only passes 1 or 3.
                        global::data.Animal animal = new global::data.Animal(this.rewardVal_)
                        {
                            dir_ = 2
                        };
                        g.SetRenderMode(0, 10);
                        for (int m = 0; m < 5; m++)
                        {
                            animal.Draw(g, x - 12, y + 2);
                        }
                        g.SetRenderMode();
                        break;
                    }
                case 6:
                    {
                        game.Human human = new game.Human
                        {
                            exist_ = true
                        };
                        global::data.Character charaData = apdat_.GetCharaData(this.rewardVal_);
                        human.SetCharacter(charaData);
                        human.state_ = 1;
                        human.direction_ = 2;
                        g.SetRenderMode(0, 10);
                        for (int k = 0; k < 5; k++)
                        {
                            human.Draw(g, x - 14, y + 8);
                        }
                        g.SetRenderMode();
                        break;
                    }
            }
            g.ClearClip();
        }

        /// <summary>
        /// rank_ is used directly as the frame index, so it must be within the sprite's frames. The
        /// labo roll caps it at 8.
        /// </summary>
        public void DrawRank(Graphics g, int x, int y)
        {
            apdat_.resCom_.DrawSeb(g, (float)x, (float)y, 0x66, this.rank_);
        }

        /// <summary>
        /// Shows the level counting from one: an internal lv_ of 0 is drawn as 1.
        /// </summary>
        public void DrawLevel(Graphics g, int x, int y)
        {
            apdat_.resCom_.DrawSeb(g, (float)(x - 9), (float)(y + 8), 0xf5);
            apdat_.DrawNumImage(g, 0x1d, (long)(this.GetLv() + 1), x + 0x15, y + 6, 4);
        }

        public int GetLv()
        {
            return this.lv_;
        }

        /// <summary>
        /// Blinks the achieved marker by switching frames every 15 frames. Frame 20 gives (20 / 15)
        /// % 2 = 1 and frame 30 gives 0. Nothing is drawn until CheckAchieve has set achieve_.
        /// </summary>
        public void DrawOK(Graphics g, int x, int y, int frame)
        {
            if (this.achieve_)
            {
                int index = (frame / 15) % 2;
                apdat_.resCom_.DrawSeb(g, (float)x, (float)y, 0xa1, index);
            }
        }

        public bool GetAchieve()
        {
            return this.achieve_;
        }

        public void DrawHaveItem(Graphics g, int x, int y)
        {
        }

        /// <summary>
        /// Draws the requested block's level, its image 15 pixels lower, and the owned count 30
        /// pixels below the start. needBlock_ must be a valid block index, so this only suits kind
        /// 1 entries.
        /// </summary>
        public void DrawHaveBlock(Graphics g, int x, int y)
        {
            g.DrawString("LV" + AppData.blockData_[this.needBlock_].lv_, (float)x, (float)y);
            AppData.blockData_[this.needBlock_].Draw(g, x, y + 15);
            g.DrawString("×" + GameForm.haveBlockAll_[this.needBlock_], (float)x, (float)(y + 30));
        }

        /// <summary>
        /// Lays out the caption in a box 146 pixels wide and 0x6a + 2 * 0x12 = 106 + 36 = 142
        /// pixels tall, with 2 pixels of line spacing. Text beyond that box is handled by
        /// TextLayout, not here.
        /// </summary>
        public void DrawCaption(Graphics g, int x, int y)
        {
            string caption = this.GetCaption();
            int rows = 2;
            TextLayout layout = new TextLayout();
            layout.SetSize(146f, (float)(0x6a + (rows * 0x12)));
            layout.SetColor(Graphics.GetColorOfRGB(0x25, 0x23, 0x36));
            layout.SetLineSpace(2);
            layout.SetText(caption);
            layout.Flush();
            layout.Draw(g, (float)x, (float)y);
        }

        /// <summary>
        /// Discounts the invest cost by the effect value of comp item 7 for each one owned, with a
        /// floor of 1000 (0x3e8). A cost of 5000 with an effect of 500 and 3 owned gives 3500. With
        /// 10 owned it would be 0, so 1000 is returned.
        /// </summary>
        public int GetNeedMoneyInvest()
        {
            int needMoney_ = this.needMoney_;
            int kind_ = 7;
            CompItem item = AppData.GetTargetCompItem(kind_);
            int num3 = GameForm.GetHaveCompItem(kind_);
            needMoney_ -= item.effVal_ * num3;
            if (needMoney_ < 0x3e8)
            {
                needMoney_ = 0x3e8;
            }
            return needMoney_;
        }

        /// <summary>
        /// These kind values are the cases that SetThisData, CheckAchieve and the Draw methods
        /// switch on.
        /// </summary>
        public const int KIND_QUEST = 0;
        public const int KIND_LABO = 1;
        public const int KIND_INVEST = 2;
        public const int KIND_RESEARCH = 3;
        /// <summary>
        /// These reward kind values are the cases used by GetRewardName, DrawRewardGenreName,
        /// DrawRewardAmount and the skip list in DrawBbsDataImage. The reward tables store kind 1
        /// for quests and 2 for labo.
        /// </summary>
        public const int REWARD_KIND_MONEY = 0;
        public const int REWARD_KIND_BLOCK = 1;
        public const int REWARD_KIND_CHIP = 2;
        public const int REWARD_KIND_ITEM = 3;
        public const int REWARD_KIND_ANIMAL = 4;
        public const int REWARD_KIND_MEDAL = 5;
        public const int REWARD_KIND_NEW_COMER = 6; // 新客層
        public const int REWARD_KIND_ETC = 7;
        public const int REWARD_KIND_RECREATION = 8;
        public const int REWARD_KIND_BLUEPRINT = 9;
        public const int REWARD_KIND_OPEN_CHIPSET = 10;
        public const int REWARD_KIND_OPEN_AREASET = 11;
        public const int REWARD_KIND_ALL = 12;
        /// <summary>
        /// Matches the six rows of each reward table and the bound passed to AppData.Random in
        /// SetRewardQuest and SetRewardLabo.
        /// </summary>
        public const int REWARD_LIST_LENGTH = 6;
        public string name_;
        /// <summary>
        /// Set from GameForm's shared counter by SetProductId. It is not serialized.
        /// </summary>
        public int productId_;
        public int kind_;
        public int needItem_;
        public int needItemLv_;
        public int needItemAmount_;
        public int needBlock_;
        public int needBlockLv_;
        public int needBlockAmount_;
        public int rank_;
        public int rare_;
        /// <summary>
        /// A non-infinity entry is removed by CheckEraseMySelf once this is 0 or below. It is saved
        /// as a full int.
        /// </summary>
        public int restTime_;
        public int rewardKind_;
        public int rewardVal_;
        public int rewardAmount_;
        public int rewardRank_;
        public int charaId_;
        public int rewardRare_;
        public bool finish_;
        public int needBlockCategory_;
        public int needRare_;
        /// <summary>
        /// needLv_ and needAmount_ hold the generic level and amount from a text row. For invest
        /// and research entries needAmount_ holds the template index instead.
        /// </summary>
        public int needLv_;
        public int needAmount_;
        public bool keyFlag_;
        public int specifyBlockId_;
        public int specifyRewardId_;
        public bool infinity_;
        /// <summary>
        /// The cost for invest (before GetNeedMoneyInvest's discount) and the medal cost for
        /// research.
        /// </summary>
        public int needMoney_;
        public bool bosyu_;
        public bool newFlag_;
        public int itemType_;
        public int needItemId_;
        /// <summary>
        /// The reward named and shown while the entry is at level 0. A negative kind means there is
        /// none.
        /// </summary>
        public int firstRewardKind_;
        public int firstRewardVal_;
        public int lv_;
        /// <summary>
        /// Scratch for the reward search: five scaled element values, then the rarity and kind of
        /// the last matching candidate.
        /// </summary>
        public int[] seekRewardParam_ = new int[7];
        /// <summary>
        /// Static scratch list shared by every entry. Each element is the seven-int candidate built
        /// during the search.
        /// </summary>
        public static Vector<int[]> seekRewardList_ = new Vector<int[]>();
        public bool achieve_;
        public string caption_;
        public int talkId_;
        /// <summary>
        /// Six rows by twelve columns. Only columns 0 to 2 (reward kind, value and rarity) are
        /// written by LoadRewardData and read by the reward pickers.
        /// </summary>
        public static int[][] quest_rewardList_1_ = JTool.MakeArray<int[][]>(new int[] { 6, 12 });
        public static int[][] quest_rewardList_2_ = JTool.MakeArray<int[][]>(new int[] { 6, 12 });
        public static int[][] quest_rewardList_3_ = JTool.MakeArray<int[][]>(new int[] { 6, 12 });
        public static int[][] labo_rewardList_1_ = JTool.MakeArray<int[][]>(new int[] { 6, 12 });
        public static int[][] labo_rewardList_2_ = JTool.MakeArray<int[][]>(new int[] { 6, 12 });
        public static int[][] labo_rewardList_3_ = JTool.MakeArray<int[][]>(new int[] { 6, 12 });
        /// <summary>
        /// Holds the table chosen by the last SetRewardQuest or SetRewardLabo call. Those methods
        /// assign a whole table to it, so the 6 by 3 array allocated here is replaced on the first
        /// pick with rank 0 or above.
        /// </summary>
        public static int[][] tempList_ = JTool.MakeArray<int[][]>(new int[] { 6, 3 });
    }
}
