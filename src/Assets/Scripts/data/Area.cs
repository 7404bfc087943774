/*
 * Holds one area definition parsed from a tab-separated text row and answers queries about it. The
 * constructor that takes a row sets id_ from its argument and then calls Load. Load consumes
 * columns strictly in sequence through a running index, so the source column order must match
 * Load's read order exactly. Lock queries select one of four lock slots by an index from 0 to 3.
 * They hand that slot's kind, value and extra value to form.GameForm for naming, formatting and
 * achievement checks. GetSize reads dimensions from the area that main.AppData.GetTargetArea
 * returns for tagId_, not from this instance's own fields.
 */
using UnityEngine;
using data;
using bririlin.unity.util;
using java.io;
using java.lang;
using java.util;

namespace Assets.Scripts.data
{
    public  class Area : BaseData
    {
        public const int AREA_KIND_REMOVE = 0;
        public const int AREA_KIND_REPLACE = 1;

        /// <summary>
        /// Key passed to main.AppData.GetTargetArea by GetSize; stays -1 until Load sets it.
        /// </summary>
        public int tagId_ = -1;
        public int showOrder_ = -1;
        public string name_ = string.Empty;
        public string shortName_ = string.Empty;
        public bool system_ = false;
        public bool firstDiscover_ = false;
        public int openGroup_ = -1;

        /// <summary>
        /// Each activity flag below is true when its source cell is non-empty, whatever the cell
        /// holds; GetAreaIconList turns these flags into icon codes.
        /// </summary>
        public bool recreation_ = false;
        public bool eat_ = false;
        public bool play_ = false;
        public bool fish_ = false;
        public bool dig_ = false;
        public int fishMax_ = 0;
        public bool animal_ = false;
        public int animalMax_ = 0;
        /// <summary>
        /// Threshold read by GetAreaIconList: values below 3 yield icon code 0 and values of 3 or
        /// more yield icon code 4.
        /// </summary>
        public int animalStrMax_ = 0;

        public int paramNature_ = 0;
        public int paramComfort_ = 0;
        public int paramFun_ = 0;
        public int paramSport_ = 0;

        /// <summary>
        /// Four lock slots follow, each made of a kind, a value and an extra value. A negative kind
        /// marks a slot as unused, and CheckAchieveLockAreaAll skips such slots. Slot N here is
        /// addressed as index N-1 by the lock methods.
        /// </summary>
        public bool lock_first_ = false;
        public int lock_kind_1_ = -1;
        public int lock_val_1_ = -1;
        public int lock_val_1b_;
        public int lock_kind_2_ = -1;
        public int lock_val_2_ = -1;
        public int lock_val_2b_;
        public int lock_kind_3_ = -1;
        public int lock_val_3_ = -1;
        public int lock_val_3b_;
        public int lock_kind_4_ = -1;
        public int lock_val_4_ = -1;
        public int lock_val_4b_;

        /// <summary>
        /// GetSize reads these only through the area looked up by tagId_, which may be a different
        /// instance holding the same tag.
        /// </summary>
        public int sizeW_ = -1;
        public int sizeH_ = -1;
        public int land_kind = -1;
        public int land_x = -1;
        public int land_y = -1;
        public int land_w = -1;
        public int land_h = -1;

        public bool enterInner_ = false;
        public int ground_;
        public int heightComp_ = -1;
        /// <summary>
        /// The lengths 3, 5 and 4 are fixed here and must match the loop bounds in Load, Copy and
        /// Init, which index these arrays directly.
        /// </summary>
        public int[] groundComp_ = new int[3];
        public int[] compAll_ = new int[5];
        public int[] ageCompAll_ = new int[4];
        public string caption_ = string.Empty;

        public static int AREA_ALL = 0;

        public Area()
        {
            Init();
        }

        /// <summary>
        /// Fills BaseData.apdat_ once if it is still null, before any parsing, then resets defaults
        /// and parses the row. id_ comes from no because Load never reads an id column.
        /// </summary>
        public Area(int no, string src)
        {
            if(BaseData.apdat_ == null)
            {
                BaseData.apdat_ = main.AppData.GetInstance();
            }
            Init();
            id_ = no;
            Load(src);
        }
        /// <summary>
        /// Needs a row of at least 56 tab-separated cells; a shorter row runs past the end of vals
        /// and throws. Fields are assigned as they are read, so in that case the fields read before
        /// the failure keep their new values and the rest keep the values Init set.
        /// </summary>
        public  void Load(string src)
        {
            int idx = 0;
            string[] vals = bririlin.unity.util.StringUtil.Split(src, "\t");
            tagId_ = JInteger.ParseInt(vals[idx++]);
            showOrder_ = JInteger.ParseInt(vals[idx++]);
            name_ = vals[idx++];
            shortName_ = vals[idx++];
            // system_ is set only when the cell exactly equals this marker string; any other
            // content, including other non-empty text, leaves it false.
            if (vals[idx++] == "〇")
            {
                system_ = true;
            }
            else
            {
                system_ = false;
            }
            // From here on, every boolean cell is tested only for non-emptiness, so a cell holding
            // 0 or a dash still yields true.
            if (vals[idx++] != string.Empty)
            {
                firstDiscover_ = true;
            }
            else
            {
                firstDiscover_ = false;
            }
            openGroup_ = JInteger.ParseInt(vals[idx++]);

            if (vals[idx++] != string.Empty)
            {
                recreation_ = true;
            }
            else
            {
                recreation_ = false;
            }
            if (vals[idx++] != string.Empty)
            {
                eat_ = true;
            }
            else
            {
                eat_ = false;
            }
            if (vals[idx++] != string.Empty)
            {
                play_ = true;
            }
            else
            {
                play_ = false;
            }
            // The source puts the dig cell before the fish cell, the opposite of the field
            // declaration order; swapping these reads would exchange the two flags.
            if (vals[idx++] != string.Empty)
            {
                dig_ = true;
            }
            else
            {
                dig_ = false;
            }
            if (vals[idx++] != string.Empty)
            {
                fish_ = true;
            }
            else
            {
                fish_ = false;
            }
            fishMax_ = JInteger.ParseInt(vals[idx++]);
            if (vals[idx++] != string.Empty)
            {
                animal_ = true;
            }
            else
            {
                animal_ = false;
            }
            animalMax_ = JInteger.ParseInt(vals[idx++]);
            animalStrMax_ = JInteger.ParseInt(vals[idx++]);

            paramNature_ = JInteger.ParseInt(vals[idx++]);
            paramComfort_ = JInteger.ParseInt(vals[idx++]);
            paramFun_ = JInteger.ParseInt(vals[idx++]);
            paramSport_ = JInteger.ParseInt(vals[idx++]);

            if (vals[idx++] != string.Empty)
            {
                lock_first_ = true;
            }
            else
            {
                lock_first_ = false;
            }
            // Each lock slot takes three consecutive cells in the order kind, value, extra value,
            // for slots 1 to 4 in turn.
            lock_kind_1_ = JInteger.ParseInt(vals[idx++]);
            lock_val_1_ = JInteger.ParseInt(vals[idx++]);
            lock_val_1b_ = JInteger.ParseInt(vals[idx++]);

            lock_kind_2_ = JInteger.ParseInt(vals[idx++]);
            lock_val_2_ = JInteger.ParseInt(vals[idx++]);
            lock_val_2b_ = JInteger.ParseInt(vals[idx++]);

            lock_kind_3_ = JInteger.ParseInt(vals[idx++]);
            lock_val_3_ = JInteger.ParseInt(vals[idx++]);
            lock_val_3b_ = JInteger.ParseInt(vals[idx++]);

            lock_kind_4_ = JInteger.ParseInt(vals[idx++]);
            lock_val_4_ = JInteger.ParseInt(vals[idx++]);
            lock_val_4b_ = JInteger.ParseInt(vals[idx++]);

            sizeW_ = JInteger.ParseInt(vals[idx++]);
            sizeH_ = JInteger.ParseInt(vals[idx++]);

            land_kind = JInteger.ParseInt(vals[idx++]);
            land_x = JInteger.ParseInt(vals[idx++]);
            land_y = JInteger.ParseInt(vals[idx++]);
            land_w = JInteger.ParseInt(vals[idx++]);
            land_h = JInteger.ParseInt(vals[idx++]);
            if (vals[idx++] != string.Empty)
            {
                enterInner_ = true;
            }
            else
            {
                enterInner_ = false;
            }
            ground_ = JInteger.ParseInt(vals[idx++]);
            heightComp_ = JInteger.ParseInt(vals[idx++]);
            // The three arrays take 3, 5 and 4 consecutive cells, filling their indices in cell
            // order.
            for (int i = 0; i < 3; i++)
            {
                groundComp_[i] = JInteger.ParseInt(vals[idx++]);
            }
            for (int i = 0; i < 5; i++)
            {
                compAll_[i] = JInteger.ParseInt(vals[idx++]);
            }
            for (int i = 0; i < 4; i++)
            {
                ageCompAll_[i] = JInteger.ParseInt(vals[idx++]);
            }

            // The caption is the last cell read, the 56th; any cells after it are ignored.
            caption_ = vals[idx++];
        }
        /// <summary>
        /// Pushes this instance's values into dst, the reverse direction of Award.Copy. id_ is not
        /// copied. Array contents are copied element by element into dst's own arrays, so the two
        /// objects never share an array.
        /// </summary>
        public void Copy(Area dst)
        {
            dst.tagId_ = tagId_;
            dst.showOrder_ = showOrder_;
            dst.name_ = name_;
            dst.shortName_ = shortName_;
            dst.system_ = system_;

            dst.firstDiscover_ = firstDiscover_;
            dst.openGroup_ = openGroup_;

            dst.recreation_ = recreation_;
            dst.eat_ = eat_;
            dst.play_ = play_;
            dst.dig_ = dig_;
            dst.fish_ = fish_;
            dst.fishMax_ = fishMax_;
            dst.animal_ = animal_;
            dst.animalMax_ = animalMax_;
            dst.animalStrMax_ = animalStrMax_;

            dst.paramNature_ = paramNature_;
            dst.paramComfort_ = paramComfort_;
            dst.paramFun_ = paramFun_;
            dst.paramSport_ = paramSport_;

            dst.lock_first_ = lock_first_;
            dst.lock_kind_1_ = lock_kind_1_;
            dst.lock_val_1_ = lock_val_1_;
            dst.lock_val_1b_ = lock_val_1b_;
            dst.lock_kind_2_ = lock_kind_2_;
            dst.lock_val_2_ = lock_val_2_;
            dst.lock_val_2b_ = lock_val_2b_;
            dst.lock_kind_3_ = lock_kind_3_;
            dst.lock_val_3_ = lock_val_3_;
            dst.lock_val_3b_ = lock_val_3b_;
            dst.lock_kind_4_ = lock_kind_4_;
            dst.lock_val_4_ = lock_val_4_;
            dst.lock_val_4b_ = lock_val_4b_;

            dst.sizeW_ = sizeW_;
            dst.sizeH_ = sizeH_;

            dst.land_kind = land_kind;
            dst.land_x = land_x;
            dst.land_y = land_y;
            dst.land_w = land_w;
            dst.land_h = land_h;

            dst.enterInner_ = enterInner_;
            dst.ground_ = ground_;
            dst.heightComp_ = heightComp_;
            for (int i = 0; i < 3; i++)
            {
                dst.groundComp_[i] = groundComp_[i];
            }
            for (int i = 0; i < 5; i++)
            {
                dst.compAll_[i] = compAll_[i];
            }
            for (int i = 0; i < 4; i++)
            {
                dst.ageCompAll_[i] = ageCompAll_[i];
            }
            dst.caption_ = caption_;
        }
        /// <summary>
        /// Restores defaults: -1 for ids, kinds, sizes, land values and groundComp_ entries, 0 for
        /// counts, parameters and the other composition entries, false for flags and empty strings
        /// for text.
        /// </summary>
        public void Init()
        {
            tagId_ = -1;
            showOrder_ = -1;
            name_ = string.Empty;
            shortName_ = string.Empty;
            system_ = false;
            sizeW_ = -1;
            sizeH_ = -1;
            land_kind = -1;
            land_x = -1;
            land_y = -1;
            land_w = -1;
            land_h = -1;
            enterInner_ = false;
            heightComp_ = -1;
            for (int i = 0; i < 3; i++)
            {
                groundComp_[i] = -1;
            }
            for (int i = 0; i < 5; i++)
            {
                compAll_[i] = 0;
            }
            for (int i = 0; i < 4; i++)
            {
                ageCompAll_[i] = 0;
            }
            caption_ = string.Empty;

            firstDiscover_ = false;
            openGroup_ = -1;

            recreation_ = false;
            eat_ = false;
            play_ = false;
            dig_ = false;
            fish_ = false;
            fishMax_ = 0;
            animal_ = false;
            animalMax_ = 0;
            animalStrMax_ = 0;

            paramNature_ = 0;
            paramComfort_ = 0;
            paramFun_ = 0;
            paramSport_ = 0;

            lock_first_ = false;
            lock_kind_1_ = -1;
            lock_val_1_ = -1;
            lock_kind_2_ = -1;
            lock_val_2_ = -1;
            lock_kind_3_ = -1;
            lock_val_3_ = -1;
            lock_kind_4_ = -1;
            lock_val_4_ = -1;
        }

        public int GetGroundBlockId()
        {
            return ground_;
        }
        public string GetName()
        {
            return name_;
        }

        /// <summary>
        /// Result index i holds the name for lock slot i+1. This is the same order as
        /// GetLockKindAll, GetLockValStringAll and GetLockValPossessStringAll, so callers can index
        /// these arrays together.
        /// </summary>
        public string[] GetLockNameAll()
        {
            string[] str = new string[4];
            str[0] = GetLockName(0);
            str[1] = GetLockName(1);
            str[2] = GetLockName(2);
            str[3] = GetLockName(3);
            return str;
        }
        /// <summary>
        /// Returns the kinds as stored, including negative values for unused slots.
        /// </summary>
        public int[] GetLockKindAll()
        {
            int[] lockKind = new int[4];
            lockKind[0] = lock_kind_1_;
            lockKind[1] = lock_kind_2_;
            lockKind[2] = lock_kind_3_;
            lockKind[3] = lock_kind_4_;
            return lockKind;
        }
        /// <summary>
        /// An index outside 0 to 3 matches no case and passes kind -1 to GameForm.GetLockName, the
        /// same kind an unused slot carries.
        /// </summary>
        public string GetLockName(int lockId)
        {
            string str = string.Empty;
            int lockKind = -1;

            switch (lockId)
            {
                case 0:
                    lockKind = lock_kind_1_;
                    break;
                case 1:
                    lockKind = lock_kind_2_;
                    break;
                case 2:
                    lockKind = lock_kind_3_;
                    break;
                case 3:
                    lockKind = lock_kind_4_;
                    break;
            }
            str = form.GameForm.GetLockName(lockKind);
            return str;
        }
        public string[] GetLockValStringAll()
        {
            string[] strAry = new string[4];
            strAry[0] = GetLockValString(0);
            strAry[1] = GetLockValString(1);
            strAry[2] = GetLockValString(2);
            strAry[3] = GetLockValString(3);
            return strAry;
        }
        /// <summary>
        /// Gathers the slot's kind, value and extra value and lets GameForm.GetLockValString format
        /// them. An out-of-range index sends -1 for all three.
        /// </summary>
        public string GetLockValString(int lockId)
        {
            string str = string.Empty;
            int lockKind = -1;
            int lockVal = -1;
            int lockValEx = -1;
            switch (lockId)
            {
                case 0:
                    lockKind = lock_kind_1_;
                    lockVal = lock_val_1_;
                    lockValEx = lock_val_1b_;
                    break;
                case 1:
                    lockKind = lock_kind_2_;
                    lockVal = lock_val_2_;
                    lockValEx = lock_val_2b_;
                    break;
                case 2:
                    lockKind = lock_kind_3_;
                    lockVal = lock_val_3_;
                    lockValEx = lock_val_3b_;
                    break;
                case 3:
                    lockKind = lock_kind_4_;
                    lockVal = lock_val_4_;
                    lockValEx = lock_val_4b_;
                    break;
            }
            str = form.GameForm.GetLockValString(lockKind, lockVal, lockValEx);
            return str;
        }

        public string[] GetLockValPossessStringAll()
        {
            string[] strAry = new string[4];
            strAry[0] = GetLockValPossessString(0);
            strAry[1] = GetLockValPossessString(1);
            strAry[2] = GetLockValPossessString(2);
            strAry[3] = GetLockValPossessString(3);
            return strAry;
        }
        /// <summary>
        /// Uses the same slot selection as GetLockValString, but the formatting goes through
        /// GameForm.GetLockValPossessString.
        /// </summary>
        public string GetLockValPossessString(int lockId)
        {
            string str = string.Empty;
            int lockKind = -1;
            int lockVal = -1;
            int lockValEx = -1;
            switch(lockId)
            {
                case 0:
                    lockKind = lock_kind_1_;
                    lockVal = lock_val_1_;
                    lockValEx = lock_val_1b_;
                    break;
                case 1:
                    lockKind = lock_kind_2_;
                    lockVal = lock_val_2_;
                    lockValEx = lock_val_2b_;
                    break;
                case 2:
                    lockKind = lock_kind_3_;
                    lockVal = lock_val_3_;
                    lockValEx = lock_val_3b_;
                    break;
                case 3:
                    lockKind = lock_kind_4_;
                    lockVal = lock_val_4_;
                    lockValEx = lock_val_4b_;
                    break;
            }
            str = form.GameForm.GetLockValPossessString(lockKind, lockVal, lockValEx);
            return str;
        }

        /// <summary>
        /// Returns true only when every slot with a non-negative kind passes. Slots are checked 1
        /// to 4, and the first failure returns at once, so later slots are not evaluated. Example:
        /// kinds {2, -1, 5, -1} check slots 1 and 3 only, while all-negative kinds return true
        /// without calling GameForm.
        /// </summary>
        public bool CheckAchieveLockAreaAll()
        {
            bool flg = false;

            if (lock_kind_1_ >= 0)
            {
                flg = CheckAchieveLockArea(0);
                if (!flg)
                {
                    return false;
                }
            }
            if (lock_kind_2_ >= 0)
            {
                flg = CheckAchieveLockArea(1);
                if (!flg)
                {
                    return false;
                }
            }
            if (lock_kind_3_ >= 0)
            {
                flg = CheckAchieveLockArea(2);
                if (!flg)
                {
                    return false;
                }
            }
            if (lock_kind_4_ >= 0)
            {
                flg = CheckAchieveLockArea(3);
                if (!flg)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Does not check whether the slot is in use; the kind, possibly negative, goes straight to
        /// GameForm.CheckAchieveLock. Callers that want unused slots to pass must filter them
        /// first, as CheckAchieveLockAreaAll does.
        /// </summary>
        public bool CheckAchieveLockArea(int lockId)
        {
            bool flg = false;
            int lockKind = -1;
            int lockVal = -1;
            int lockValEx = -1;
            switch(lockId)
            {
                case 0:
                    lockKind = lock_kind_1_;
                    lockVal = lock_val_1_;
                    lockValEx = lock_val_1b_;
                    break;
                case 1:
                    lockKind = lock_kind_2_;
                    lockVal = lock_val_2_;
                    lockValEx = lock_val_2b_;
                    break;
                case 2:
                    lockKind = lock_kind_3_;
                    lockVal = lock_val_3_;
                    lockValEx = lock_val_3b_;
                    break;
                case 3:
                    lockKind = lock_kind_4_;
                    lockVal = lock_val_4_;
                    lockValEx = lock_val_4b_;
                    break;
            }
            flg = form.GameForm.CheckAchieveLock(lockKind, lockVal, lockValEx);
            return flg;
        }

        public bool IsRecreation()
        {
            return recreation_;
        }
        public bool IsEat()
        {
            return eat_;
        }
        public bool IsPlay()
        {
            return play_;
        }
        public bool IsDig()
        {
            return dig_;
        }
        public bool IsAnimal()
        {
            return animal_;
        }
        public int GetAnimalMax()
        {
            return animalMax_;
        }
        public int GetAnimalStrMax()
        {
            return animalStrMax_;
        }
        /// <summary>
        /// Returns {width, height} of the area found by tagId_, so it does not reflect sizeW_ and
        /// sizeH_ set on this instance unless this instance is that area.
        /// </summary>
        public int[] GetSize()
        {
            int[] retInt = new int[2];
            Area a = main.AppData.GetTargetArea(tagId_);
            retInt[0] = a.sizeW_;
            retInt[1] = a.sizeH_;
            return retInt;
        }
        /// <summary>
        /// Builds icon codes 0 to 6 in ascending order. The animal flag maps to code 0 or code 4
        /// depending on GetAnimalStrMax, so at most one of those two appears. Example: animal_ true
        /// with animalStrMax_ 3, plus play_ and dig_ true, gives {1, 4, 5}; with animalStrMax_ 2 it
        /// gives {0, 1, 5}.
        /// </summary>
        public Vector<int> GetAreaIconList()
        {
            Vector < int > retVector = new Vector<int>();
            if (animal_ && (GetAnimalStrMax() < 3))
            {
                retVector.Add(0);
            }
            if (play_)
            {
                retVector.Add(1);
            }
            if (eat_)
            {
                retVector.Add(2);
            }
            if (fish_)
            {
                retVector.Add(3);
            }
            if (animal_ && (GetAnimalStrMax() >= 3))
            {
                retVector.Add(4);
            }
            if (dig_)
            {
                retVector.Add(5);
            }
            if (recreation_)
            {
                retVector.Add(6);
            }
            return retVector;
        }
        public  void Serialize(java.io.OutputStream os)
        {
            
        }
        public  void Deserialize(java.io.InputStream stream)
        {
            
        }
    }
}
