/*
 * Area-related logic for the park map, which is a 60 by 60 grid of cells. It picks a visiting
 * animal whose requirements fit an area's parameter row, spawns fish in an area's water cells,
 * eases the camera through an auto-scroll, and unlocks chip and area groups. It also keeps the
 * area start-position registry, draws the area summon button together with its touch rectangle,
 * and rebuilds the keep-out and settable maps for the build or road tab in use. Most state is
 * shared through static fields such as allAreaParam_, settableMap_, keepOutArea_, woodMap_ and
 * areaStartPos_. Two call orders matter: DrawAreaCommand fills areaMenuTouchList_ before
 * GetTouchAreaMenuVal reads it, and CulcSetablePos or CheckRoadSetablePos must run before
 * GetSettableMap. Unlock conditions are tested with CheckAchieveLock and then paid with
 * UseUnlockNeed.
 */
using System;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using form;
using game;
using bririlin.unity.form;
using GameDefines = main.GameDefines;

namespace form
{
    public partial class GameForm : MyFormBase
    {
        //現在自然系ｴﾘｱを訪問しているすべてのｹﾓﾉのタグを調べる
        public static int SeekNowComeAnimalTagId(int areaProductId)
        {
            // idからエリアパラメータを求める
            int[] param = new int[11];
            // param starts filled with -1, so when allAreaParam_ is empty the param[0] == -1 test
            // below returns -1 without looking at any animal.
            for (int i = 0; i < 11; i++)
            {
                param[i] = -1;
            }
            // Linear search of allAreaParam_ for the row whose element 0 is the product id. The
            // break keeps that row in param for the threshold reads below.
            for (int i = 0; i < allAreaParam_.Size(); i++)
            {
                param = allAreaParam_.ElementAt(i);
                if (param[0] == areaProductId)
                {
                    break;
                }
            }
            if (param[0] == -1)
            {
                return -1;
            }
            int ret = -1;
            // These two parallel arrays are sized to the animal table and hold the rarity and id
            // of each qualifying animal. A value of -1 marks a slot that is still free.
            int[] pawaRareListNum = new int[main.AppData.animalData_.Length];
            int[] pawaRareListTag = new int[main.AppData.animalData_.Length];
            for (int i = 0; i < main.AppData.animalData_.Length; i++)
            {
                pawaRareListNum[i] = -1;
                pawaRareListTag[i] = -1;
            }
            // Thresholds come from the area row. Brightness and cleanliness are fixed at 0, nature
            // is param[4], comfort param[6], fun param[5] and sport param[3]. An animal qualifies
            // only when each of its six requirements is at most the matching value. For example,
            // nature 3 against param[4] = 5 passes and nature 6 fails. Because bVal and cVal are
            // 0, any animal needing positive brightness or cleanliness is skipped.
            int bVal = 0;
            int nVal = param[4];
            int cVal = 0;
            int kVal = param[6];
            int fVal = param[5];
            int sVal = param[3];
            int okINum = 0;
            for (int i = 0; i < main.AppData.animalData_.Length; i++)
            {
                Animal a = main.AppData.animalData_[i];
                if (bVal < a.paramBright_)
                {
                    continue;
                }
                if (nVal < a.paramNature_)
                {
                    continue;
                }
                if (cVal < a.paramClean_)
                {
                    continue;
                }
                if (kVal < a.paramComfort_)
                {
                    continue;
                }
                if (fVal < a.paramFun_)
                {
                    continue;
                }
                if (sVal < a.paramSport_)
                {
                    continue;
                }
                // Each qualifying animal goes into the first free slot, and okINum counts them.
                // Qualifying animals therefore fill indexes 0 to okINum-1 in table order before
                // sorting.
                for (int j = 0; j < main.AppData.animalData_.Length; j++)
                {
                    if (pawaRareListNum[j] == -1)
                    {
                        pawaRareListNum[j] = a.rare_;
                        pawaRareListTag[j] = a.id_;
                        okINum++;
                        break;
                    }
                }
            }
            //まずパワーランキング順に並び変え
            for (int i = 0; i < pawaRareListNum.Length; i++)
            {
                // Bubble sort by rarity, highest first. Each tag is swapped together with its
                // rarity, so every id stays paired with its own rarity. Free -1 slots only move
                // behind entries whose rarity is larger than -1.
                for (int j = pawaRareListNum.Length - 1; j > i; j--)
                {
                    if (pawaRareListNum[j] > pawaRareListNum[j - 1])
                    {
                        int tp = pawaRareListNum[j];
                        pawaRareListNum[j] = pawaRareListNum[j - 1];
                        pawaRareListNum[j - 1] = tp;
                        tp = pawaRareListTag[j];
                        pawaRareListTag[j] = pawaRareListTag[j - 1];
                        pawaRareListTag[j - 1] = tp;
                    }
                }
            }
            // No qualifying animal means no visitor. This return also keeps Random from being
            // called with 0.
            if (okINum == 0)
            {
                return -1;
            }
            // The index comes from main.AppData.Random(okINum). The sort only reorders entries and
            // keeps qualifying ones ahead of the free slots, so an index below okINum lands on one
            // of them.
            ret = pawaRareListTag[main.AppData.Random(okINum)];
            return ret;
        }
        // place fish that can be used on the selected area
        public void MakeFishToArea(int productId)
        {
            // Clears the 100 [x, y] slots of tempFishArea_. A value of -1 marks a slot with no
            // water cell in it.
            for (int i = 0; i < 100; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    tempFishArea_[i][j] = -1;
                }
            }
            int sum = 0;
            // Scans the whole grid for cells that belong to this area and hold more than 10 water.
            // They are recorded consecutively, and sum ends as their count.
            for (int x = 0; x < 60; x++)
            {
                for (int y = 0; y < 60; y++)
                {
                    if (GetAreaProductId(x, y) == productId)
                    {
                        Block bk = GetBlockPos(x, y);
                        if (GetPointWaterAmount(x, y) > 10)
                        {
                            tempFishArea_[sum][0] = x;
                            tempFishArea_[sum][1] = y;
                            sum++;
                        }
                    }
                }
            }
            
            // The water quality class from CulcWaterQua selects a fish kind through
            // GetCulcFishKind. A tag of -1 means no fish fits, and nothing is spawned.
            int kind = CulcWaterQua();
            int tag = GetCulcFishKind(kind);
            if (tag != -1)
            {
                // Picks one recorded cell at random. If the picked slot was never filled, its -1
                // coordinates make the method return without spawning.
                int num = main.AppData.Random(sum);
                int[] pos = tempFishArea_[num];
                int x = pos[0];
                int y = pos[1];
                if (x == -1 || y == -1)
                {
                    return;
                }
                // The fish is created at the chosen cell with that cell's depth. areaProductId_
                // ties it to the area before it joins allAnimal_.
                Animal a = new Animal(tag, x, y, depthMap_[x][y], null);
                a.areaProductId_ = productId;
                allAnimal_.AddElement(a);
            }
        }
        
        /// <summary>
        /// Extra event ids are offset by 10000, so id 10005 sets ExEventFlag_[5].
        /// </summary>
        public static void SetExEventFlagTrue(int id) {
            int val=id-10000;
            ExEventFlag_[val]=true;
        }
        
        /// <summary>
        /// With all four values at zero, the next CameraAutoScroll leaves them at zero and does not
        /// move the camera.
        /// </summary>
        public void InitCameraAutoScroll()
        {
            scrollCamX_ = 0;
            scrollCamY_ = 0;
            scrollValX_ = 0;
            scrollValY_ = 0;
        }
        public void CameraAutoScroll()
        {
            if (!cameraAutoScrollOn_)
            {
                return;
            }
            // vecX and vecY are the per-call camera moves. rf_x and rf_y hold their magnitudes,
            // which decide when scrolling stops.
            double vecX = 0, vecY = 0;
            bool stopX = false, stopY = false;
            
            double rf_x = 0;
            double rf_y = 0;
            // Both branches subtract the step scrollValX_ from scrollCamX_ and take the result as
            // the move. They differ only in the sign given to rf_x, which makes rf_x the absolute
            // size of the new value. For example, 10 with step 2 gives 8, 6, 4, 2 and then 0.
            if (scrollCamX_ >= scrollValX_)
            {
                scrollCamX_ -= scrollValX_;
                vecX = scrollCamX_;
                rf_x = scrollCamX_;
            }
            else if (scrollCamX_ <= scrollValX_)
            {
                scrollCamX_ -= scrollValX_;
                vecX = scrollCamX_;
                rf_x = -scrollCamX_;
            }
            // Once the remaining magnitude drops below half a unit, both value and step are
            // zeroed, which ends horizontal scrolling.
            if (rf_x < 0.5)
            {
                scrollCamX_ = 0;
                scrollValX_ = 0;
            }
            // Same step-and-stop logic as the X axis, applied to the vertical scroll.
            if (scrollCamY_ >= scrollValY_)
            {
                scrollCamY_ -= scrollValY_;
                vecY = scrollCamY_;
                rf_y = scrollCamY_;
            }
            else if (scrollCamY_ <= scrollValY_)
            {
                scrollCamY_ -= scrollValY_;
                vecY = scrollCamY_;
                rf_y = -scrollCamY_;
            }
            if (rf_y < 0.5)
            {
                scrollCamY_ = 0;
                scrollValY_ = 0;
            }
            
            // Converts the move to zoom: it is multiplied by 100 / scale_. For example, scale_ 200
            // turns a move of 8 into 4.
            vecX *= 100f / (float)scale_;
            vecY *= 100f / (float)scale_;
            // The camera only moves while no area, chip or road placement is in progress and some
            // scroll value remains. The step that zeroes both axes therefore moves nothing.
            if (nowSetArea_ == -1 &&
               nowSetChip_ == null &&
               nowSetRoadKind_ == -1 &&
               (scrollCamY_ != 0 || scrollCamX_ != 0))
            {
                SetCameraPosition((int)(camX_ - vecX), (int)(camY_ - vecY));
            }
        }
        public static void OpenChipSet(int groupId)
        {
            // Marks as discovered every chip whose openGroup_ equals groupId, passing the chip's
            // index in chipData_.
            for (int i = 0; i < main.AppData.chipData_.Length; i++)
            {
                data.Chip c = main.AppData.chipData_[i];
                if (c.openGroup_ == groupId)
                {
                    form.GameForm.SetDiscoverChip(i);
                }
            }
        }
        public static bool[] GetOpenChipSet(int groupId)
        {
            // Index i is true exactly when chip i belongs to the group. Indexes beyond chipData_
            // stay false by default. chipData_ must not be longer than KIND_CHIP_ALL, or ret[i]
            // throws.
            bool[] ret = new bool[data.Chip.KIND_CHIP_ALL];
            for (int i = 0; i < main.AppData.chipData_.Length; i++)
            {
                data.Chip c = main.AppData.chipData_[i];
                if (c.openGroup_ == groupId)
                {
                    ret[i] = true;
                }
                else
                {
                    ret[i] = false;
                }
            }
            return ret;
        }
        public static void OpenAreaSet(int groupId)
        {
            // Area counterpart of OpenChipSet: every area whose openGroup_ equals groupId is
            // marked discovered by its index.
            for (int i = 0; i < main.AppData.areaData_.Length; i++)
            {
                Assets.Scripts.data.Area c = main.AppData.areaData_[i];
                if (c.openGroup_ == groupId)
                {
                    form.GameForm.SetDiscoverArea(i);
                }
            }
        }
        public static void InitReserveBlock()
        {
            // A reserved X of -1 means nothing is reserved, and it is the only field
            // SetReserveBlock tests.
            reservePlaceBlockX_ = -1;
            reservePlaceBlockY_ = -1;
            reservePlaceBlockZ_ = -1;
            reservePlaceBlockArrayX_ = -1;
            reservePlaceBlockArrayY_ = -1;
            reservePlaceBlockArrayZ_ = -1;
        }
        public static void SetReserveBlock()
        {
            // Does nothing without a reservation, and placeBlock_ then keeps its current value.
            // The reservation itself is not cleared here.
            if (reservePlaceBlockX_ == -1)
            {
                return;
            }
            // placeBlock_ is replaced by a new Block built from the reserved position and array
            // coordinates.
            placeBlock_ = new Block();
            placeBlock_.x_ = reservePlaceBlockX_;
            placeBlock_.y_ = reservePlaceBlockY_;
            placeBlock_.z_ = reservePlaceBlockZ_;
            placeBlock_.arrayX_ = reservePlaceBlockArrayX_;
            placeBlock_.arrayY_ = reservePlaceBlockArrayY_;
            placeBlock_.arrayZ_ = reservePlaceBlockArrayZ_;
        }
        public void SetAreaStartPosProductId(int productId, int x, int y)
        {
            // Entries are [productId, x, y]. They are appended without a duplicate check, so
            // lookups find the earliest entry for an id.
            int[] add = new int[3] { productId, x, y };
            areaStartPos_.AddElement(add);
        }
        public static int[] GetAreaStartPosFromProductId(int productId)
        {
            // Returns {x, y} of the first matching entry. When no entry matches, the freshly
            // allocated {0, 0} is returned, which looks the same as a real origin.
            int[] ret = new int[2];
            for (int i = 0; i < areaStartPos_.Size(); i++)
            {
                int[] add = areaStartPos_.ElementAt(i);
                if (add[0] == productId)
                {
                    ret[0] = add[1];
                    ret[1] = add[2];
                    break;
                }
            }
            return ret;
        }
        public void DeleteAreaStartPosFromProductId(int productId)
        {
            int[] ret = new int[2];
            // Removes only the first entry with this product id, then stops.
            for (int i = 0; i < areaStartPos_.Size(); i++)
            {
                int[] add = areaStartPos_.ElementAt(i);
                if (add[0] == productId)
                {
                    areaStartPos_.RemoveElementAt(i);
                    break;
                }
            }
        }
        public static int GetAreaKindFromProductId(int productId)
        {
            // Scans rows first (y outer) and returns the kind of the first cell carrying this
            // product id. It returns -1 when the area is not on the map.
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    int pId = GetAreaProductId(x, y);
                    if (pId == productId)
                    {
                        return GetAreaKind(x, y);
                    }
                }
            }
            return -1;
        }
        public void DrawAreaCommand(Graphics g, int camX, int camY)
        {
            // The areaProductId field is reset on every call, so it stays -1 whenever the summon
            // command is not shown. The three returns below skip the command during road
            // placement, with no placeBlock_, and in menuMode_ 1.
            areaProductId = -1;
            if (nowSetRoadKind_ != -1)
            {
                return;
            }
            if (placeBlock_ == null)
            {
                return;
            }
            if (menuMode_ == 1)
            {
                return;
            }
            areaProductId = GetAreaProductId((int)placeBlock_.x_, (int)placeBlock_.y_);
            if (areaProductId == -1)
            {
                return;
            }
            // The button is anchored to the area's registered start cell. The Area definition
            // comes from areaKind_ at the hovered cell and supplies the footprint size.
            int[] startP = GetAreaStartPosFromProductId(areaProductId);
            int bX = startP[0];
            int bY = startP[1];
            int placedAreaId = areaKind_[(int)placeBlock_.x_][(int)placeBlock_.y_];
            Assets.Scripts.data.Area targetArea = main.AppData.GetTargetArea(placedAreaId);
            int[] areaSize = targetArea.GetSize();
            int areaW = areaSize[0];
            int areaH = areaSize[1];
            int screenX = bX;
            int screenY = bY;
            screenX += SAVE_DATA_EX_GAMESPEED;
            screenY += 6;
            // Centers the button over the area's footprint. X shifts by (areaW - areaH) * 28 / 2,
            // so a 4 by 2 area moves 28 right. Y rises by (areaW - 1 + areaH - 1) times
            // SAVE_DATA_EX_SUMMON_ANIMAL_SELECT / 2, which is twice that constant for a 4 by 2
            // area.
            screenX += ((areaW - areaH) * 28 / 2);
            screenY -= ((areaW - 1 + (areaH - 1)) * SAVE_DATA_EX_SUMMON_ANIMAL_SELECT / 2);
            // The summon target is recorded before the capacity checks, so it is set even when the
            // button ends up hidden.
            SubForm.nowSummonAreaProductId_ = areaProductId;
            int nowSummonAmount = 0;
            int maxSummonAmount = 0;
            maxSummonAmount = targetArea.GetAnimalMax();
            int prodId = areaProductId;
            // areaAnimalAmount_ entries are [productId, count]. The first match gives the current
            // count, and an area with no entry counts as 0.
            for (int i = 0; i < areaAnimalAmount_.Size(); i++)
            {
                int[] nd = areaAnimalAmount_.ElementAt(i);
                if (prodId == nd[0])
                {
                    nowSummonAmount = nd[1];
                    break;
                }
            }
            // A full area shows no button. For example, with maximum 3 and current 3 the method
            // returns here.
            if (nowSummonAmount > 0 && maxSummonAmount > 0)
            {
                if (nowSummonAmount >= maxSummonAmount)
                {
                    return;
                }
            }
            
            // An area with a maximum of 0 never gets a summon button.
            if (maxSummonAmount > 0)
            {
                int depth = 999;
                int ax = screenX - camX;
                int ay = screenY - camY - 30;
                // Queues draw object 28 at depth 999 with the current and maximum counts. The
                // touch rectangle is stored in screen pixels scaled by scale_ / 100, so at scale_
                // 150 the 52 px button is 78 px wide. The last value, 0, is what
                // GetTouchAreaMenuVal returns for it.
                apdat_.InsertGameObject(28, 0, depth, nowSummonAmount, maxSummonAmount, ax, ay);
                int summonBtnX = (ax - SAVE_DATA_EX_18) * scale_ / 100;
                int summonBtnY = (ay + SAVE_DATA_EX_18) * scale_ / 100;
                int summonBtnWidth = 52 * scale_ / 100;
                int summonBtnHeight = 52 * scale_ / 100;
                areaMenuTouchList_.AddElement(new int[] { summonBtnX, summonBtnY, summonBtnWidth, summonBtnHeight, 0 });
            }
        }
        public int GetTouchAreaMenuVal(int touchX, int touchY)
        {
            int val = -1;
            for (int i = 0; i < areaMenuTouchList_.Size(); i++)
            {
                // Stored entries are [x, y, width, height, id], and y is the rectangle's bottom
                // edge. That is why up is by minus the height.
                int[] buf = areaMenuTouchList_.ElementAt(i);
                int bx = buf[0];
                int by = buf[1];
                int bw = buf[2];
                int left = bx;
                int right = bx + bw;
                int up = by - buf[3];
                int down = by;
                // Edges are inclusive. The first rectangle containing the touch wins and gives its
                // id; otherwise the result is -1.
                if (touchX >= left && touchX <= right && touchY >= up && touchY <= down)
                {
                    val = buf[4];
                    break;
                }
            }
            return val;
        }
        public int[] GetTargetAreaSize(int areaId)
        {
            int[] ret = new int[2];
            // Reads the width and height straight from the area definition for areaId.
            Assets.Scripts.data.Area a = main.AppData.GetTargetArea(areaId);
            ret[0] = a.sizeW_;
            ret[1] = a.sizeH_;
            return ret;
        }
        public static void InitKeepOut()
        {
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    // Clears the keep-out flag on every cell of the grid.
                    keepOutArea_[x][y] = false;
                }
            }
        }
        public void SetKeepOut(bool val, int x, int y)
        {
            keepOutArea_[x][y] = val;
        }
        public static bool IsKeepOut(int x,int y)
        {
			// An index outside the grid throws and falls through to return true. Off-map cells
			// therefore count as keep-out, which GetLookingArea relies on at the map edges.
			try
			{
            	return keepOutArea_[x][y];
			}
			catch (Exception e)
			{
			}
			return true;
        }
        public static int[] GetLookingArea(int productId)
        {
            int[] ret = new int[2];
            Vector<int[]> cnd=new Vector<int[]>();
            // Collects this area's cells that are not keep-out themselves but touch a keep-out
            // cell or the map edge on one of their four sides.
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    if (GetAreaProductId(x, y) == productId)
                    {
                        if(IsKeepOut(x,y)==true){continue;}
                        if(IsKeepOut(x - 1, y)==true ||
                            IsKeepOut(x + 1, y)==true ||
                            IsKeepOut(x, y - 1)==true ||
                            IsKeepOut(x, y + 1)==true)
                        {
                            int[] val=new int[]{x,y};
                            cnd.AddElement(val);
                        }
                    }
                }
            }
            // One candidate is picked at random. The initial two-element ret is replaced by the
            // chosen {x, y} pair.
            int num=cnd.Size();
            ret=cnd.ElementAt(main.AppData.Random(num));
            return ret;
        }
        public bool GetSettableMap(int x, int y)
        {
            // The flag is reset on each query, so it only describes the last cell asked about.
            setHakkutuArea_ = false;
            // Cells whose area kind equals SAVE_DATA_EX_SUMMON_ANIMAL_SELECT are never settable
            // and raise setHakkutuArea_. Every other cell reads the map built by CulcSetablePos or
            // CheckRoadSetablePos.
            if (GetAreaKind(x, y) == SAVE_DATA_EX_SUMMON_ANIMAL_SELECT)
            {
                setHakkutuArea_ = true;
                return false;
            }
            return settableMap_[x][y];
        }
        public static void CulcSetablePos()
        {
            // The map is only rebuilt in build menu mode 1 with a non-zero buildSelect_. Otherwise
            // the previous settableMap_ stays in force.
            if (menuMode_ != 1)
            {
                return;
            }
            if (buildSelect_ == 0)
            {
                return;
            }
            // These flags report that at least one cell somewhere was rejected by the eat or
            // play-machine rule. They are cleared on each rebuild.
            setOnlyEat_ = false;
            setOnlyPlay_ = false;
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    // Each cell starts settable, and every rule below can only turn it off. Rows
                    // 55 and below are never settable.
                    bool val = true;
                    if (y >= 55)
                    {
                        //ここから下は配置できないよ
                        val = false;
                    }
                    // Tab 6 follows canSetChip_, tab 2 excludes road cells, and tabs 0 and 1 need
                    // a cell inside an area that carries no road.
                    if (tabChipSelect_ == 6)
                    {
                        if (canSetChip_[x][y] == false)
                        {
                            val = false;
                        }
                    }
                    if (tabChipSelect_ == 2)
                    {
                        if (form.GameForm.GetRoadMap(x, y) != -1)
                        {
                            val = false;
                        }
                    }
                    if (tabChipSelect_ == 0 || tabChipSelect_ == 1)
                    {
                        if (GetAreaProductId(x, y) == -1)
                        {
                            val = false;
                        }
                        if (form.GameForm.GetRoadMap(x, y) != -1)
                        {
                            val = false;
                        }
                    }
                    if (nowSetChip_ != null)
                    {
                        // When the area lookup returns null, the eat and play rules do not block
                        // the cell.
                        Assets.Scripts.data.Area a = main.AppData.GetTargetArea(form.GameForm.GetAreaKind(x, y));
                        if (nowSetChip_.eatFlag_)
                        {
                            if (a != null)
                            {
                                if (a.IsEat() == false)
                                {
                                    val = false;
                                    setOnlyEat_ = true;
                                }
                            }
                        }
                        if (nowSetChip_.playMachine_)
                        {
                            if (a != null)
                            {
                                if (a.IsPlay() == false)
                                {
                                    val = false;
                                    setOnlyPlay_ = true;
                                }
                            }
                        }
                    }
                    // For tabs 0 to 2, a cell inside an area stays settable only if its four
                    // neighbours all belong to the same area. A neighbour in another area, or the
                    // grid edge, marks it as border and rejects it. In a 3 by 3 area only the
                    // centre stays settable. Cells outside any area are not affected by this rule.
                    if (tabChipSelect_ == 0 || 
                        tabChipSelect_ == 1 ||
                        tabChipSelect_ == 2)
                    {
                        //エリア設置時は、エリアが隣接時のみ配置可能
                        //エリア道タブを開いてるなら道も隣接のみ配置可能
                        int pId = GetAreaProductId(x, y);
                        if (pId >= 0)
                        {
                            bool ok = false;
                            if (!ok)
                            {
                                if (x + 1 < 60)
                                {
                                    if (GetAreaProductId(x + 1, y) != pId)
                                    {
                                        ok = true;
                                    }
                                }
                            }
                            if (!ok)
                            {
                                if (x - 1 >= 0)
                                {
                                    if (GetAreaProductId(x - 1, y) != pId)
                                    {
                                        ok = true;
                                    }
                                }
                            }
                            if (!ok)
                            {
                                if (y + 1 < 60)
                                {
                                    if (GetAreaProductId(x, y + 1) != pId)
                                    {
                                        ok = true;
                                    }
                                }
                            }
                            if (!ok)
                            {
                                if (y - 1 >= 0)
                                {
                                    if (GetAreaProductId(x, y - 1) != pId)
                                    {
                                        ok = true;
                                    }
                                }
                            }
                            // These checks treat a cell on the grid edge as a border cell, because
                            // its off-grid side was skipped above.
                            if (!ok)
                            {
                                if (x + 1 >= 60)
                                {
                                    ok = true;
                                }
                            }
                            if (!ok)
                            {
                                if (x - 1 < 0)
                                {
                                    ok = true;
                                }
                            }
                            if (!ok)
                            {
                                if (y + 1 >= 60)
                                {
                                    ok = true;
                                }
                            }
                            if (!ok)
                            {
                                if (y - 1 < 0)
                                {
                                    ok = true;
                                }
                            }
                            if (ok)
                            {
                                val = false;
                            }
                        }
                    }
                    settableMap_[x][y] = val;
                }
            }
        }
        public static void SetAllSettablePos(bool set)
        {
            // Overwrites every cell of settableMap_ with the same value.
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    settableMap_[x][y] = set;
                }
            }
        }
        public void CheckRoadSetablePos()
        {
            // Rebuilt only while a road kind is selected. Every cell is overwritten, so nothing
            // from an earlier area map carries over.
            if (nowSetRoadKind_ == -1)
            {
                return;
            }
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    // A road cell must be above row 55, have a block with a digCost_ of at least
                    // 0, lie outside any area, and be allowed by canSetChip_.
                    bool w = true;
                    if (y >= 55)
                    {
                        //ここから下は配置できないよ
                        w = false;
                    }
                    Block block = GetBlockPos(x, y);
                    if (block == null)
                    {
                        w = false;
                    }
                    else
                    {
                        if (block.digCost_ < 0)
                        {
                            w = false;
                        }
                        if (GetAreaProductId(x, y) != -1)
                        {
                            w = false;
                        }
                        if (canSetChip_[x][y] == false)
                        {
                            w = false;
                        }
                    }
                    settableMap_[x][y] = w;
                }
            }
        }
        public static int GetAllCustomerLvSum()
        {
            int ret = 0;
            for (int i = 0; i < allHumansBaseData_.Size(); i++)
            {
                // For each human in allHumansBaseData_, the level is read from the base record
                // fetched by id, and the levels are summed.
                Human human = allHumansBaseData_.ElementAt(i) as Human;
                Human bh = GetHumanBaseData(human.id_);
                ret += bh.lv_;
            }
            return ret;
        }
        public static int GetComeableCustomerAmount()
        {
            int ret = 0;
            // Counts the entries of charaComerFlag_ that equal 100.
            for (int i = 0; i < charaComerFlag_.Length; i++)
            {
                if (charaComerFlag_[i] == 100)
                {
                    ret++;
                }
            }
            return ret;
        }
        public static int GetCustomerAgeAmount(int age)
        {
            int ret = 0;
            Vector<Human> v = new Vector<Human>();
            v.RemoveAllElements();
            // Gathers the base humans whose flag is 100, counts all four age_ buckets, and returns
            // the bucket asked for. Ages outside 0 to 3 return 0.
            for (int i = 0; i < charaComerFlag_.Length; i++)
            {
                if (charaComerFlag_[i] == 100)
                {
                    v.AddElement(main.AppData.GetTargetBaseHuman(i));
                }
            }
            int kodomo = 0;
            int wakamono = 0;
            int tyuunen = 0;
            int otosiyori = 0;
            for (int i = 0; i < v.Size(); i++)
            {
                Human h = v.ElementAt(i) as Human;
                switch (h.age_)
                {
                    case 0: kodomo++; break;
                    case 1: wakamono++; break;
                    case 2: tyuunen++; break;
                    case 3: otosiyori++; break;
                }
            }
            switch (age)
            {
                case 0: ret = kodomo; break;
                case 1: ret = wakamono; break;
                case 2: ret = tyuunen; break;
                case 3: ret = otosiyori; break;
            }
            return ret;
        }
        public void DrawNowMonthStatus(Graphics g)
        {
            // Returns at once and draws nothing.
            return;
        }
        public static void DrawNowMonthStatus2(Graphics g)
        {
            // Draws one strip at y 24 with the month's satisfaction, healing and visitor numbers
            // using number image 183. vx shifts the labels 60 px right. The font is reset to 12 px
            // at the end.
            int uiy = 25;
            main.AppData.GetInstance().resCom_.DrawSeb(g, 0, 24, 280);
            g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
            g.SetFont(font9px_);
            g.DrawString("今月のお客ﾃﾞｰﾀ", 3, uiy - 1);
            int vx = 60;
            g.DrawString("満足", 26 + vx, uiy - 1);
            main.AppData.GetInstance().DrawNumImage(g, 183, GetMonthSatisfy(), 47 + vx - 2, uiy);
            g.DrawString("癒し", 81 + vx, uiy - 1);
            main.AppData.GetInstance().DrawNumImage(g, 183, GetMonthHeal(), 102 + vx - 2, uiy);
            g.DrawString("来客", 136 + vx, uiy - 1);
            main.AppData.GetInstance().DrawNumImage(g, 183, GetMonthVisitor(), 157 + vx - 2, uiy);
            g.SetFont(font12px_);
        }
        public void DrawNowAreaInfo(Graphics g)
        {
            // Skips drawing in menu mode 1 with nothing selected, or when another form is on top.
            if (menuMode_ == 1)
            {
                if (select_ == -1)
                {
                    return;
                }
            }
            if (formMan_.GetTopForm() != this)
            {
                return;
            }
            int absX = g.GetOriginX();
            int absY = g.GetOriginY();
            // Outside menu mode 0 the panel is raised by GetBottomRaise. Every later exit restores
            // the saved origin so other drawing is not offset.
            if (menuMode_ != 0)
            {
                g.SetOrigin(absX, absY + GetBottomRaise());
            }
            if (targetBlock_ == null)
            {
                g.SetOrigin(absX, absY);
                return;
            }
            int x = (int)targetBlock_.x_;
            int y = (int)targetBlock_.y_;
            int prodId = GetAreaProductId(x, y);
            if (prodId == -1)
            {
                g.SetOrigin(absX, absY);
                return;
            }
            // The panel only appears for a cell inside an area that also passes
            // CheckInnerRestrictArea.
            if (CheckInnerRestrictArea((int)targetBlock_.x_, (int)targetBlock_.y_) == false)
            {
                g.SetOrigin(absX, absY);
                return;
            }
            int uiY = height_ - 60;
            int uiW = 104;
            apdat_.resCom_.DrawSeb(g, 0, uiY, uiW, 1);
            // p is the area's parameter row. p[10] goes under the first label and p[1] under the
            // second. p[3], p[4], p[5] and p[6] fill the right-hand columns, matching the sport,
            // nature, fun and comfort thresholds used in SeekNowComeAnimalTagId.
            int[] p = GetTargetProductIdAreaParam(prodId);
            Assets.Scripts.data.Area b = main.AppData.GetTargetArea(GetAreaKind(x, y));
            apdat_.resCom_.DrawSeb(g, 7, uiY + SAVE_DATA_EX_16, CONTEST_NEW_ALL);
            g.SetColor(CONTEST_NEW_ALL, CONTEST_NEW_ALL, CONTEST_NEW_ALL);
            g.SetFont(font9px_);
            g.DrawString("" + b.GetName(), 2, uiY + 1);
            {
                g.SetFont(font11px_);
                g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
                g.DrawString("景観", 23, uiY + 20, 2);
                g.DrawString("品質", 23, uiY + 41, 2);
                g.SetColor(63, (int)SAVE_DATA_EX_GAMESPEED, 226);
                g.DrawString(STATUS_NAME_1, 107, uiY + 20, 2);
                g.DrawString("自然", 107, uiY + 41, 2);
                g.DrawString("娯楽", 184, uiY + 20, 2);
                g.DrawString("快適", 184, uiY + 41, 2);

                apdat_.DrawNumImage(g, 29, p[3], 153, uiY + SAVE_DATA_EX_21, 4);
                apdat_.DrawNumImage(g, 29, p[5], 230, uiY + SAVE_DATA_EX_21, 4);
                apdat_.DrawNumImage(g, 29, p[4], 153, uiY + 42, 4);
                apdat_.DrawNumImage(g, 29, p[6], 230, uiY + 42, 4);
                apdat_.DrawNumImage(g, 106, p[10], 73, uiY + 20, 4);
                apdat_.DrawNumImage(g, 106, p[1], 73, uiY + 41, 4);
            }
            // While a chip is being placed, each of its positive parameters is overlaid in the
            // matching column, 10 px higher, on a backing plate. The plate starts GetKeta(value) +
            // 1 digits of 8 px left of the number's x. If GetKeta returns 2 for 25, the sport
            // plate starts at 153 - 24 - 1 = 128.
            if (nowSetChip_ != null)
            {
                int sport = nowSetChip_.GetParamSport_();
                int fun = nowSetChip_.GetParamFun_();
                int nature = nowSetChip_.GetParamNature_();
                int comfort = nowSetChip_.GetParamComfort_();
                int sight = nowSetChip_.GetHiddenSight();
                int quality = nowSetChip_.GetQuality();
                int offY = -10;
                if (sport > 0)
                {
                    int numX = 153, numY = uiY + SAVE_DATA_EX_21 + offY+1;
                    int keta = GetKeta(sport) + 1;
                    apdat_.resCom_.DrawSeb(g, numX - keta * 8 - 1, numY, 171, 10);
                    apdat_.DrawNumImage(g, 171, sport, numX, numY, 4);
                }
                if (fun > 0)
                {
                    int numX = 230, numY = uiY + SAVE_DATA_EX_21 + offY+1;
                    int keta = GetKeta(fun) + 1;
                    apdat_.resCom_.DrawSeb(g, numX - keta * 8 - 1, numY, 171, 10);
                    apdat_.DrawNumImage(g, 171, fun, numX, numY, 4);
                }
                if (nature > 0)
                {
                    int numX = 153, numY = uiY + 42 + offY+1;
                    int keta = GetKeta(nature) + 1;
                    apdat_.resCom_.DrawSeb(g, numX - keta * 8 - 1, numY, 171, 10);
                    apdat_.DrawNumImage(g, 171, nature, numX, numY, 4);
                }
                if (comfort > 0)
                {
                    int numX = 230, numY = uiY + 42 + offY+1;
                    int keta = GetKeta(comfort) + 1;
                    apdat_.resCom_.DrawSeb(g, numX - keta * 8 - 1, numY, 171, 10);
                    apdat_.DrawNumImage(g, 171, comfort, numX, numY, 4);
                }
                if (sight > 0)
                {
                    int numX = 73, numY = uiY + 20 + offY;
                    int keta = GetKeta(sight) + 1;
                    apdat_.resCom_.DrawSeb(g, numX - keta * 8 - 1, numY, 163, 11);
                    apdat_.DrawNumImage(g, 163, sight, numX, numY, 4);
                }
                if (quality > 0)
                {
                    int numX = 73, numY = uiY + 41 + offY;
                    int keta = GetKeta(quality) + 1;
                    apdat_.resCom_.DrawSeb(g, numX - keta * 8 - 1, numY, 163, 11);
                    apdat_.DrawNumImage(g, 163, quality, numX, numY, 4);
                }
            }
            g.SetFont(font12px_);
            g.SetOrigin(absX, absY);
        }
        public static string GetLockName(int lockKind)
        {
            // Label for each lock kind: 0 money, 1 to 4 generation, 5 customer level, 6 material,
            // 7 dig points and 8 medals. Unknown kinds give an empty string.
            string ret = string.Empty;
            switch (lockKind)
            {
                case 0: ret = "お金"; break;
                case 1: ret = "世代"; break;
                case 2: ret = "世代"; break;
                case 3: ret = "世代"; break;
                case 4: ret = "世代"; break;
                case 5: ret = "お客LV"; break;
                case 6: ret = "素材"; break;
                case 7: ret = "掘ﾎﾟｲﾝﾄ"; break;
                case 8:
					ret="ﾒﾀﾞﾙ"; 
					break;
                default: ret = string.Empty; break;
            }
            return ret;
        }
        public static string GetLockValString(int lockKind,int val,int val2)
        {
            // Text for the required amount; val2 is not used here. Money is comma-separated with
            // the yen suffix, and kind 6 names the item with id val. Kind 7 picks its suffix by
            // GameDefines.ISForShenHe, and kind 8 goes through LT.
            string ret = string.Empty;
            switch (lockKind)
            {
                case 0: 
					ret = main.AppData.CommaSeparate(val) + main.AppData.YEN_STR_LAN; 
					break;
                case 1: ret = "子供客数"; break;
                case 2: ret = "若者客数"; break;
                case 3: ret = "中年客数"; break;
                case 4: ret = "年配客数"; break;
                case 5: ret = "お客LV合計"; break;
                case 6:
                    data.Item item = main.AppData.GetTargetItem(val);
                    ret += item.GetName();
                    break;
                case 7: 
					if (!GameDefines.ISForShenHe)
					{
						ret = StringUtil.Replace("<0>P", "" + val); 
					}
					else
					{
						ret = StringUtil.Replace("<0>点", "" + val);
					}
					break;
                case 8: 
					ret = StringUtil.Replace(LT("<0>枚"), "" + val); 
					break;
                default: ret = string.Empty; break;
            }
            return ret;
        }
        public static string GetLockValPossessString(int lockKind,int val,int val2)
        {
            // Builds "required/current" text. The two numbers are passed as one tab-joined string
            // for the <0> and <1> placeholders. Kinds 1 to 4 show val first and then the comeable
            // count for ages 0 to 3. Kind 5 shows val against the level sum.
            string ret = string.Empty;
            switch (lockKind)
            {
                case 0: 
					ret = string.Empty; 
					break;
                case 1: 
					ret=StringUtil.Replace(LT("<0>人/<1>"), ""+val+"\t"+GetCustomerAgeAmount(0)); 
					break;
                case 2: 
					ret=StringUtil.Replace(LT("<0>人/<1>"), ""+val+"\t"+GetCustomerAgeAmount(1)); 
					break;
                case 3: 
					ret=StringUtil.Replace(LT("<0>人/<1>"), ""+val+"\t"+GetCustomerAgeAmount(2)); 
					break;
                case 4: 
					ret=StringUtil.Replace(LT("<0>人/<1>"), ""+val+"\t"+GetCustomerAgeAmount(3)); 
					break;
                case 5:
                    ret = StringUtil.Replace(LT("<0>以上/<1>"), "" + val + "\t" + GetAllCustomerLvSum());
                    break;
                case 6:
					// For items the owned count of the item's kind comes first and val2 second.
					ret = StringUtil.Replace(LT("<0>ｺ/<1>ｺ"), ""+haveItemAll_[main.AppData.GetTargetItem(val).kind_]+"\t"+val2);
					break;
                case 7: 
					ret = "";
					break;
                case 8: 
					ret = "";
					break;
                default: 
					ret = string.Empty; 
					break;
            }
            return ret;
        }
        public static bool CheckAchieveLock(int lockKind, int lockVal)
        {
            // Uses -1 as the second value for callers whose lock kind needs no second number.
            return CheckAchieveLock(lockKind, lockVal, -1);
        }
        public static bool CheckAchieveLock(int lockKind, int lockVal, int lockVal2)
        {
            bool ret = false;
            // Each kind passes when the current amount is at least lockVal: money, comeable
            // customers of ages 0 to 3, level sum, dig power or medals. Item kind 6 instead
            // compares haveItemAll_[lockVal] with lockVal2. Unknown kinds always fail.
            switch (lockKind)
            {
                case 0: if (main.AppData.GetInstance().GetMoney() >= lockVal) { ret = true; } break;
                case 1: if (GetCustomerAgeAmount(0) >= lockVal) { ret = true; } break;
                case 2: if (GetCustomerAgeAmount(1) >= lockVal) { ret = true; } break;
                case 3: if (GetCustomerAgeAmount(2) >= lockVal) { ret = true; } break;
                case 4: if (GetCustomerAgeAmount(3) >= lockVal) { ret = true; } break;
                case 5: if (GetAllCustomerLvSum() >= lockVal) { ret = true; } break;
                case 6: if (haveItemAll_[lockVal] >= lockVal2) { ret = true; } break;
                case 7: if (GetDigPower() >= lockVal) { ret = true; } break;
                case 8: if (GetWanpakuMedal() >= lockVal) { ret = true; } break;
                default: break;
            }
            return ret;
        }
        public static bool CheckAchieveLockChip(data.Chip c)
        {
            return c.CheckAchieveLockChipAll();
        }
        public static bool CheckAchieveLockArea(Assets.Scripts.data.Area a)
        {
            return a.CheckAchieveLockAreaAll();
        }
        public static void UseUnlockNeed(data.Chip c)
        {
            // The unlock count for this chip kind is raised first and then used as the money
            // multiplier. A 500 money lock costs 500 the first time and 1500 the third time. Only
            // money is scaled.
            chipUnlockCount_[c.kind_]++;
            int cnt = chipUnlockCount_[c.kind_];
            UseUnlockNeed(c.lock_kind_1_, c.lock_val_1_, c.lock_val_1b_, cnt);
            UseUnlockNeed(c.lock_kind_2_, c.lock_val_2_, c.lock_val_2b_, cnt);
            UseUnlockNeed(c.lock_kind_3_, c.lock_val_3_, c.lock_val_3b_, cnt);
            UseUnlockNeed(c.lock_kind_4_, c.lock_val_4_, c.lock_val_4b_, cnt);
        }
        public static void UseUnlockNeed(Assets.Scripts.data.Area a)
        {
            // Areas pay each of their four lock slots at the plain price, with multiplier 1.
            UseUnlockNeed(a.lock_kind_1_, a.lock_val_1_, a.lock_val_1b_);
            UseUnlockNeed(a.lock_kind_2_, a.lock_val_2_, a.lock_val_2b_);
            UseUnlockNeed(a.lock_kind_3_, a.lock_val_3_, a.lock_val_3b_);
            UseUnlockNeed(a.lock_kind_4_, a.lock_val_4_, a.lock_val_4b_);
        }
        public static void UseUnlockNeed(int lockKind, int lockVal, int lockVal2)
        {
            UseUnlockNeed(lockKind, lockVal, lockVal2, 1);
        }
        public static void UseUnlockNeed(int lockKind, int lockVal, int lockVal2,int moneyMul)
        {
            // A negative kind marks an unused lock slot.
            if (lockKind < 0)
            {
                return;
            }
            // Only kinds 0, 6, 7 and 8 consume anything. Kinds 1 to 5 are thresholds and subtract
            // nothing.
            switch (lockKind)
            {
                case 0: main.AppData.GetInstance().SubMoney(lockVal*moneyMul); break;
                case 6: SubHaveItem(lockVal, lockVal2); break;
                case 7: SubDigPoint(lockVal); break;
                case 8: SubMedal(lockVal); break;
            }
        }
        public static void CulcAllSightSum()
        {
            int sum = 0;
            // Sums the hidden sight of every chip in the region x below RESTRICT_AREA_X and y from
            // RESTRICT_AREA_Y to 59. The total replaces allSightSum_.
            for (int x = 0; x < RESTRICT_AREA_X; x++)
            {
                for (int y = RESTRICT_AREA_Y; y < 60; y++)
                {
                    Chip c = SeekChipAtPos(x, y);
                    if (c != null)
                    {
                        sum += c.GetHiddenSight();
                    }
                }
            }
            allSightSum_ = sum;
        }
        public static int GetAllSightSum()
        {
            return allSightSum_;
        }
        /// <summary>
        /// Incremental updates between full recounts. They must match each chip placed or removed,
        /// or the total drifts until CulcAllSightSum runs again.
        /// </summary>
        public static void AddAllSightSum(int add)
        {
            allSightSum_ += add;
        }
        public static void SubAllSightSum(int sub)
        {
            allSightSum_ -= sub;
        }
        public static void InitWoodMapAll()
        {
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    InitWoodMap(x, y);
                }
            }
        }
        public static void InitWoodMap(int x, int y)
        {
            // Each cell holds [kind, value], and -1 in both means no wood effect.
            for (int i = 0; i < 2; i++)
            {
                woodMap_[x][y][i] = -1;
            }
        }
        public static void SetWoodMap(int x, int y, int kind, int val)
        {
            woodMap_[x][y][0] = kind;
            woodMap_[x][y][1] = val;
        }
        public static int[] GetWoodMap(int x, int y)
        {
            // Returns the grid's own inner array, so writes through it change woodMap_.
            return woodMap_[x][y];
        }
        public static void FirstSetWoodMap()
        {
            // Records the wood effect kind and value of every wood chip. No cell is cleared here,
            // so InitWoodMapAll should run first to drop stale entries.
            for (int y = 0; y < 60; y++)
            {
                for (int x = 0; x < 60; x++)
                {
                    Chip c = GetPosChip(x, y);
                    if (c != null)
                    {
                        if (c.IsWood())
                        {
                            SetWoodMap(x, y, c.woodEffKind_, c.woodEffVal_);
                        }
                    }
                }
            }
        }
        public void DrawNowSetInfo(Graphics g)
        {
            // Forwards with force set to false. The two-argument overload returns at once and
            // draws nothing.
            DrawNowSetInfo(g, false);
        }
        public void DrawNowSetInfo(Graphics g, bool force)
        {
            return;
        }
    }
}
