/*
 * Runs the per-tick behaviour of a human on a 60x60 tile map. Update drives the timers, asks
 * ThinkNextAction for a new plan whenever the script queue is empty, runs the queued script and
 * then integrates motion in Move2. Planning tries activities in the random order built by
 * MakeThinkOrder, and the Seek helpers that succeed append a command 3 (target coordinates and
 * speed) followed by an activity command. Interest drains through UpdateInterest and SubInterest,
 * and at zero GoToHome queues a route out and marks the human as returning. UpdateDijkstra fills
 * routeMap_ with least-cost predecessor links, using a cost-sorted list as its queue, while
 * GetQuaX, GetQuaY and CulcDepth turn tile coordinates into isometric screen offsets and a
 * draw-order key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using java.util;
using bririlin.unity.ui;

namespace game
{
    public partial class Human
    {
        /// <summary>
        /// Draws nothing while a chip is in use. Otherwise it cycles three frames of sprite 175
        /// starting at index kind, 14 px right and 4 px down of (x, y). For example, kind 3 with
        /// frame 7 draws frame 7 % 3 + 3 = 4.
        /// </summary>
        public void DrawFire(Graphics g, int x, int y, int frame, int kind)
        {
            if (NowUseChip()) return;
            apdat_.resCom_.seb[175].DrawFrame(g, x + 14, y + 4, apdat_.resCom_.img, frame % 3 + kind, -1);
        }

        public void DrawJumboFire(Graphics g, int x, int y, int frame, int kind)
        {
        }

        public void ActEffect()
        {
        }

        public void DrawEffectBurst(Graphics g)
        {
        }

        /// <summary>
        /// Isometric projection in which each unit of x or y moves 28 px across, so tile (2, 3)
        /// maps to 28 * 5 = 140.
        /// </summary>
        public int GetQuaX()
        {
            int quaX = (int)(28f * (y_ + x_));
            return quaX;
        }

        /// <summary>
        /// Screen y moves 14 px per unit of y - x and 5 px per unit of z. Because z goes negative
        /// while airborne (see Jump), a jump lifts the sprite. Tile (2, 3) gives 14 at z = 0 and 14
        /// - 20 = -6 at z = -4.
        /// </summary>
        public int GetQuaY()
        {
            int quaY = (int)(14f * (y_ - x_));
            quaY += (int)(5f * z_);
            return quaY;
        }

        /// <summary>
        /// Builds a draw-order key. Tiles with equal y - x share a base of (y - x + 1) * 14, and
        /// the offsets below shift the human within that band in steps of 7, half a row. For x =
        /// 10, y = 12, state 6, no chip and GetUseChipDepth() returning 0, the key is 3 * 14 + 7 =
        /// 49.
        /// </summary>
        public int CulcDepth()
        {
            double depth = y_ - x_;
            depth += 1;
            int offset = 0;
            if (state_ == 6)
            {
                offset += 7;
            }
            // Chip-specific offsets apply only while a chip is in use, and kinds not listed add
            // nothing here.
            if (NowUseChip() && targetChip_ != null)
            {
                if (targetChip_.kind_ == 34 || targetChip_.kind_ == 74)
                {
                    // For kinds 34 and 74 the constant STATE_RAZIKON is added as a depth offset,
                    // less 3.
                    offset += STATE_RAZIKON;
                    offset -= 3;
                }
                else if (targetChip_.kind_ == 75 || targetChip_.kind_ == 110 || targetChip_.kind_ == 111 || targetChip_.kind_ == 112 || targetChip_.kind_ == 113 || targetChip_.kind_ == 114 || targetChip_.kind_ == 115)
                {
                    offset += 7;
                }
                else if (targetChip_.kind_ == 30)
                {
                    offset += 7;
                }
                else if (targetChip_.kind_ == 99)
                {
                    offset += 35;
                }
                else if (targetChip_.kind_ == 0 || targetChip_.kind_ == 120 || targetChip_.kind_ == 121 || targetChip_.kind_ == 122)
                {
                    offset += 7;
                }
                else if (targetChip_.kind_ == 39)
                {
                    offset += 35;
                }
                else if (targetChip_.kind_ == 95)
                {
                    offset += 14;
                }
                else if (targetChip_.kind_ == 40)
                {
                    offset += 21;
                }
                else if (targetChip_.kind_ == 41)
                {
                    offset += 21;
                }
                else if (targetChip_.kind_ == 36)
                {
                    // Kind 36 is the only case that lowers the key, by 5, so the human is drawn
                    // slightly earlier.
                    offset -= 5;
                }
            }
            // This is added whether or not a chip is targeted, so GetUseChipDepth can raise the
            // key on top of the chip-kind offsets.
            offset += GetUseChipDepth() * 7;
            return (int)(depth * 14d) + offset;
        }

        /// <summary>
        /// Returns the constant 9999 whatever the human's state.
        /// </summary>
        public int GetHaveMoney()
        {
            return 9999;
        }

        /// <summary>
        /// Copies identity, appearance, stats, item boosts, rewards and the live_ flag into dst.
        /// Position, velocity, script, interest and targets in dst are left as they were.
        /// </summary>
        public void CopyHuman(Human dst)
        {
            dst.productId_ = productId_;
            dst.name_ = name_;
            dst.jobId_ = jobId_;
            dst.head_ = head_;
            dst.body_ = body_;
            dst.id_ = id_;
            dst.exist_ = exist_;
            dst.flagClerk_ = flagClerk_;
            dst.male_ = male_;
            dst.age_ = age_;
            dst.physique_ = physique_;
            dst.item_boost_make = item_boost_make;
            dst.item_boost_speed = item_boost_speed;
            dst.item_boost_charge = item_boost_charge;
            dst.staSport_ = staSport_;
            dst.staIQ_ = staIQ_;
            dst.staSense_ = staSense_;
            dst.staCharm_ = staCharm_;
            dst.reward_A_ = reward_A_;
            dst.reward_B_ = reward_B_;
            dst.reward_C_ = reward_C_;
            dst.live_ = live_;
        }

        public void SetFlash()
        {
            // Each call restarts flash_ at 8 rather than adding to it.
            flash_ = 8;
        }

        public bool CheckBurstEffectExist()
        {
            if (effectBurst_.Size() == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Integrates one tick of motion, position first and then friction and gravity, so a
        /// velocity set this tick moves the human before it decays. x and y are clamped to 0..59.
        /// Horizontal speed keeps 96% per tick, so a 0.2 push travels about 0.2 / 0.04 = 5 tiles in
        /// total before it drops under 0.001 and is zeroed.
        /// </summary>
        public void Move2()
        {
            x_ += vx_;
            y_ += vy_;
            z_ += vz_;
            if (x_ < 0f)
            {
                x_ = 0f;
            }
            if (y_ < 0f)
            {
                y_ = 0f;
            }
            if (x_ >= 59f)
            {
                x_ = 59f;
            }
            if (y_ >= 59f)
            {
                y_ = 59f;
            }
            vx_ *= 0.96f;
            vy_ *= 0.96f;
            if (apdat_.Abs(vx_) <= 0.001)
            {
                vx_ = 0f;
            }
            if (apdat_.Abs(vy_) <= 0.001)
            {
                vy_ = 0f;
            }
            // Gravity adds 0.045 to vz_ per tick, so a jump that leaves vz_ at -1.31 keeps rising
            // for about 29 ticks (1.31 / 0.045).
            vz_ += 0.045f;
            // The landing clamp holds z_ at limitDepth_ only while falling (vz_ > 0), so upward
            // motion from any height is never snapped.
            if (z_ > limitDepth_ && vz_ > 0f)
            {
                z_ = limitDepth_;
                vz_ = 0f;
            }
        }

        public void SetLimitDepth(int d)
        {
            limitDepth_ = d;
        }

        public bririlin.unity.ui.ResourceManager GetResource()
        {
            return apdat_.resChara_;
        }

        public int[] GetBoundingRect()
        {
            // The rectangle is computed from sprite 0 of the character resources at the integer
            // tile position and the current frame_.
            ResourceManager res = GetResource();
            int[] rect = apdat_.GetBRectSeb(res.seb[0], (int)x_, (int)y_, frame_);
            return rect;
        }

        public static void MakeDijkstraMap()
        {
        }

        /// <summary>
        /// Least-cost search from (fromXi, fromYi). Afterwards each reached routeMap_ node holds
        /// its accumulated cost_ and a from_ link to the node it was reached through, so following
        /// from_ leads back to the start. A start outside 0..59 on either axis computes nothing and
        /// leaves routeMap_ as it was.
        /// </summary>
        public void UpdateDijkstra(int fromXi, int fromYi)
        {
            int width = form.GameForm.map_[0].Length;
            int height = form.GameForm.map_.Length;
            if (fromXi < 0 || fromXi >= 60 || fromYi < 0 || fromYi >= 60)
            {
                return;
            }
            // The permit map is rebuilt first because CheckPermitMap is consulted below, both for
            // blocked cells and for step costs.
            MakePermitMap();
            // routeMap_ is reallocated at 60x60 on every call. Nodes are stored at [row = y][col =
            // x] and built as Node(x, y), which fits in sbyte because coordinates stay below 60.
            routeMap_ = java.util.JTool.MakeArray<Node[][]>(new int[] { 60, 60 });
            for (int row = 0; row < 60; row++)
            {
                for (int col = 0; col < 60; col++)
                {
                    if (routeMap_[row][col] != null)
                    {
                        routeMap_[row][col].Init();
                    }
                    else
                    {
                        routeMap_[row][col] = new Node((sbyte)col, (sbyte)row);
                    }
                }
            }
            // Only the start node is given cost 0 here.
            routeMap_[fromYi][fromXi].cost_ = 0;
            List<Node> queue = new List<Node>();
            PriorityQueuePush(queue, routeMap_[fromYi][fromXi]);
            int steps = 0;
            // Nodes are popped in cost order. The 10000-pop cap bounds the work even though the
            // grid has only 3600 nodes, because a popped node can be queued again when a cheaper
            // path to it turns up.
            while (queue.Count() > 0)
            {
                steps++;
                if (steps > 10000)
                {
                    break;
                }
                Node node = PriorityQueuePop(queue);
                node.done_ = true;
                // The search stops as soon as the entry taken from the front carries cost
                // int.MaxValue.
                if (node.cost_ == int.MaxValue)
                {
                    break;
                }
                for (int dir = 0; dir < DIRECT.Length; dir++)
                {
                    int nextX = node.x_ + DIRECT[dir][0];
                    int nextY = node.y_ + DIRECT[dir][1];
                    // Bounds come from the actual size of map_, not from the fixed 60 used for
                    // routeMap_.
                    if (nextX < 0 || width <= nextX || nextY < 0 || height <= nextY)
                    {
                        continue;
                    }
                    // A cell whose map_ cost is int.MaxValue is impassable unless CheckPermitMap
                    // lets this human through.
                    if (form.GameForm.map_[nextY][nextX] == int.MaxValue)
                    {
                        if (!form.GameForm.CheckPermitMap(nextX, nextY, this))
                        {
                            continue;
                        }
                    }
                    // Fence rule. moveDir is the step from from_ into node: 0 means y decreasing,
                    // 1 x increasing, 2 y increasing and 3 x decreasing, matching Jump's
                    // directions. Each bit of hutiMap_ at node vetoes one of these. moveDir
                    // depends only on from_ and node, not on dir, so a veto skips every neighbour
                    // of node.
                    if (node.from_ != null)
                    {
                        int zSortKind = form.GameForm.hutiMapZSortKind_[(int)node.x_][(int)node.y_];
                        // hutiMap_ is indexed [x][y], the transpose of map_'s [y][x].
                        int fence = form.GameForm.hutiMap_[(int)node.x_][(int)node.y_];
                        int fromFence = form.GameForm.hutiMap_[node.from_.GetX()][node.from_.GetY()];
                        int fromX = node.from_.GetX();
                        int fromY = node.from_.GetY();
                        int toX = node.x_;
                        int toY = node.y_;
                        int moveDir = -1;
                        if (fromX == toX && fromY < toY)
                        {
                            moveDir = 2;
                        }
                        if (fromX == toX && fromY > toY)
                        {
                            moveDir = 0;
                        }
                        if (fromY == toY && fromX < toX)
                        {
                            moveDir = 1;
                        }
                        if (fromY == toY && fromX > toX)
                        {
                            moveDir = 3;
                        }
                        // Bits are peeled from the highest down. Fence 10 (8 + 2) vetoes moveDir
                        // 2, drops to 2 and then vetoes moveDir 0. Bit 4 vetoes moveDir 3 and bit
                        // 1 vetoes moveDir 1.
                        if (fence >= 8)
                        {
                            fence -= 8;
                            if (moveDir == 2)
                            {
                                continue;
                            }
                        }
                        if (fence >= 4)
                        {
                            fence -= 4;
                            if (moveDir == 3)
                            {
                                continue;
                            }
                        }
                        if (fence >= 2)
                        {
                            fence -= 2;
                            if (moveDir == 0)
                            {
                                continue;
                            }
                        }
                        if (fence >= 1)
                        {
                            fence--;
                            if (moveDir == 1)
                            {
                                continue;
                            }
                        }
                    }
                    // Keep-out cells are skipped even when the permit check above allowed them.
                    if (form.GameForm.IsKeepOut(nextX, nextY))
                    {
                        continue;
                    }
                    int cost = node.cost_;
                    if (cost >= int.MaxValue)
                    {
                        continue;
                    }
                    // Leaving the start costs 1 plus the start cell's own map_ cost.
                    if (node.from_ == null)
                    {
                        cost++;
                        cost += form.GameForm.map_[(int)node.y_][(int)node.x_];
                    }
                    else
                    {
                        // A step straight back onto the predecessor is never taken.
                        if (node.from_.x_ == nextX && node.from_.y_ == nextY)
                        {
                            continue;
                        }
                        cost++;
                        // A later step costs 1 plus the map_ cost of node's predecessor, the cell
                        // one step behind. If that predecessor is a permitted cell the step costs
                        // 10000 instead, which makes routes through permitted cells expensive. For
                        // example, node cost 5 with a non-permitted predecessor of map_ cost 2
                        // gives the neighbour 5 + 1 + 2 = 8.
                        int stepCost = form.GameForm.map_[(int)node.from_.y_][(int)node.from_.x_];
                        if (form.GameForm.CheckPermitMap((int)node.from_.x_, (int)node.from_.y_, this)) {
                            stepCost = 10000;
                        }
                        cost += stepCost;
                    }
                    // Because the test is <=, an equal-cost path also replaces from_. A node
                    // already in the queue is not inserted again and keeps its position in the
                    // list.
                    if (cost <= routeMap_[nextY][nextX].cost_)
                    {
                        routeMap_[nextY][nextX].from_ = node;
                        routeMap_[nextY][nextX].cost_ = cost;
                        if (!queue.Contains(routeMap_[nextY][nextX]))
                        {
                            PriorityQueuePush(queue, routeMap_[nextY][nextX]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the next plan; Update calls this only when the script queue is empty. Nothing is
        /// planned while reservGoHome_ is 1 or more.
        /// </summary>
        public void ThinkNextAction()
        {
            if (reservGoHome_ >= 1)
            {
                return;
            }
            if (live_)
            {
                ThinkNextAction_Live();
            }
            else
            {
                ThinkNextAction_NotLive();
                // A visitor who has not entered and is not in a band must first come in through
                // the entrance. If commands are already queued, the four entrance commands are
                // inserted with trailing arguments 0 to 3, one per command. Otherwise command 3 to
                // the entrance, command 1 to y = 59 and command 4 are appended.
                if (!entered_ && !band_)
                {
                    if (scriptLength_ > 0)
                    {
                        InsertScript(3, entrance_x, entrance_y, (int)speed_, 0);
                        InsertScript(1, entrance_x, entrance_y - 1, (int)speed_, 1);
                        InsertScript(20, 2);
                        InsertScript(1, entrance_x, entrance_y - 2, (int)speed_, 3);
                    }
                    else
                    {
                        AddScript(3, entrance_x, entrance_y, (int)speed_);
                        AddScript(1, entrance_x, 59, (int)speed_);
                        AddScript(4);
                    }
                }
            }
        }

        /// <summary>
        /// Debug variant that skips interest and activity order. It only picks a chip through
        /// SeekTargetChipDebugUse and, if one is found, queues command 3 to its start tile followed
        /// by command 5.
        /// </summary>
        public void ThinkNextActionDebugUseChip()
        {
            if (reservGoHome_ >= 1) {
                return;
            }
            SeekTargetChipDebugUse(form.GameForm.allChips_);
            if (targetChip_ != null) {
                AddScript(3, targetChip_.GetStartX(), targetChip_.GetStartY(), (int)speed_);
                AddScript(5);
            }
        }
        
        /// <summary>
        /// Plans for a visitor. Band members who have not entered get a fixed entrance sequence at
        /// speed 8 that replaces anything queued. Others leave once interest_ is spent. Otherwise,
        /// when Random(5) returns 1, the human tries to join or create an event, and failing that
        /// the seven activities are tried in MakeThinkOrder's order until one succeeds.
        /// </summary>
        public void ThinkNextAction_NotLive()
        {
            if (band_ && !entered_)
            {
                ClearScript();
                AddScript(3, entrance_x, entrance_y, 8);
                AddScript(1, entrance_x, entrance_y - 1, 8);
                AddScript(20);
                AddScript(1, entrance_x, entrance_y - 2, 8);
            }
            else
            {
                if (interest_ <= 0)
                {
                    GoToHome();
                    return;
                }
                thinkCount_++;
                bool joinedEvent = false;
                // An existing event area is looked up first, and one is created only if none was
                // found. The human is routed to its arrival position only when an attend id was
                // assigned.
                if (main.AppData.Random(5) == 1)
                {
                    SeekEnableEventArea();
                    if (nowEvent_ == null)
                    {
                        MakeEventArea();
                    }
                    if (nowEvent_ != null && nowEventAttendId_ != -1)
                    {
                        int[] pos = nowEvent_.GetHumanArrivePos(nowEventAttendId_);
                        AddScript(3, pos[0], pos[1], (int)speed_);
                        AddScript(9);
                    }
                    // Any command 9 in the queue, including one queued earlier, counts as joining
                    // and skips the activity search.
                    for (int s = 0; s < scriptLength_; s++)
                    {
                        if (script_[s][0] == 9)
                        {
                            joinedEvent = true;
                            break;
                        }
                    }
                }
                if (!joinedEvent)
                {
                    MakeThinkOrder();
                    // Each value 0..6 appears once in thinkOrder_, so every activity is tried at
                    // most once per plan and the first success returns.
                    for (int order = 0; order < 7; order++)
                    {
                        switch (thinkOrder_[order])
                        {
                            // Cases 0 and 2 judge success by likeAnimal_ being non-null, and no
                            // command is queued here for them.
                            case 0:
                            {
                                likeAnimal_ = SeekLikeAnimal();
                                if (likeAnimal_ != null)
                                {
                                    return;
                                }
                                break;
                            }
                            case 1:
                            {
                                SeekTargetChip(form.GameForm.allChips_);
                                if (targetChip_ != null)
                                {
                                    AddScript(3, targetChip_.GetStartX(), targetChip_.GetStartY(), (int)speed_);
                                    AddScript(5);
                                    return;
                                }
                                break;
                            }
                            case 2:
                            {
                                int rodId = form.GameForm.GetEnableRodId();
                                if (rodId == -1)
                                {
                                    break;
                                }
                                likeAnimal_ = SeekFish();
                                int retry = 8;
                                // During challenge kind 1, SeekFish gets up to 8 more tries,
                                // stopping at the first result.
                                if (form.GameForm.nowChallenge_.GetKind() == 1)
                                {
                                    for (int i = 0; i < retry; i++)
                                    {
                                        if (likeAnimal_ != null)
                                        {
                                            break;
                                        }
                                        likeAnimal_ = SeekFish();
                                    }
                                }
                                if (likeAnimal_ != null)
                                {
                                    return;
                                }
                                break;
                            }
                            case 3:
                                // Digging is considered only when Random(4) returns 1 on the turn
                                // this case comes up.
                                if (main.AppData.Random(4) == 1)
                                {
                                    bool foundDig = SeekDigBlock();
                                    if (foundDig)
                                    {
                                        return;
                                    }
                                }
                                break;
                            case 4:
                            {
                                // Cases 4 and 6 are passed over once challengeActioned_ is set.
                                if (challengeActioned_) {
                                    break;
                                }
                                bool foundJouro = SeekJouroBlock();
                                if (foundJouro)
                                {
                                    return;
                                }
                                break;
                            }
                            // Case 5 does nothing, so it only takes up a slot in the order.
                            case 5:
                                break;
                            case 6:
                            {
                                if (challengeActioned_) {
                                    break;
                                }
                                bool foundEgg = SeekEggBlock();
                                if (foundEgg)
                                {
                                    return;
                                }
                                break;
                            }
                        }
                    }
                }
                // Fallback used when no activity queued anything.
                if (scriptLength_ == 0)
                {
                    GoToRandomPlace();
                }
            }
        }

        /// <summary>
        /// Plans for a resident. A human carrying an item (getItemKind_ != -1) heads to a cash chip
        /// within reach, or home if there is none. Otherwise nowNearArea_ is refreshed, spent
        /// interest sends the human home, and activities 0 to 4 are tried in random order. Order
        /// values 5 and 6 match no case and are passed over.
        /// </summary>
        public void ThinkNextAction_Live()
        {
            if (getItemKind_ != -1)
            {
                if (!GoToCash())
                {
                    GoToHome();
                }
                return;
            }
            nowNearArea_ = GetNearArea(true);
            if (interest_ <= 0) {
                GoToHome();
                return;
            }
            bool flag = false;
            if (!flag)
            {
                MakeThinkOrder();
                for (int i = 0; i < 7; i++) {
                    switch (thinkOrder_[i]) {
                        case 0:
                            likeAnimal_ = SeekLikeAnimal();
                            if (likeAnimal_ != null) {
                                return;
                            }
                            break;
                        case 1:
                            SeekTargetChip(form.GameForm.allChips_);
                            if (targetChip_ != null) {
                                AddScript(3, targetChip_.GetStartX(), targetChip_.GetStartY(), (int)speed_);
                                AddScript(5);
                                return;
                            }
                            break;
                        case 2:
                            int rodId = form.GameForm.GetEnableRodId();
                            if (rodId == -1) {
                                break;
                            }
                            likeAnimal_ = SeekFish();
                            if (likeAnimal_ != null) {
                                return;
                            }
                            break;
                        case 3:
                            bool foundDig = SeekDigBlock();
                            if (foundDig) {
                                return;
                            }
                            break;
                        case 4:
                            bool foundJouro = SeekJouroBlock();
                            if (foundJouro) {
                                return;
                            }
                            break;
                    }
                }
                // GoToRandomPlace is called up to three times while the queue stays empty, because
                // any call can return early. Each call first uses up one invalidAct_ count if any
                // remain.
                if (scriptLength_ == 0) {
                    GoToRandomPlace();
                }
                if (scriptLength_ == 0) {
                    GoToRandomPlace();
                }
                if (scriptLength_ == 0) {
                    GoToRandomPlace();
                }
            }
        }

        /// <summary>
        /// Fills thinkOrder_ with a permutation of 0..6. For each slot a random start is drawn,
        /// then the value is advanced by one (mod 7) until it is not yet in the array. With j slots
        /// filled only j values are taken, so the search always ends. For example, with [3, -1,
        /// ...] and a start of 2, the loop tries 3 (taken) and then 4, so slot 1 gets 4.
        /// </summary>
        public void MakeThinkOrder()
        {
            for (int i = 0; i < 7; i++)
            {
                thinkOrder_[i] = -1;
            }
            for (int j = 0; j < 7; j++)
            {
                int order = main.AppData.Random(7);
                // Under challenge kind 1 the start is forced to 1 when Random(5) <= 3. Since the
                // value is advanced before testing, the first value tried is 2, so slot 0 gets 2
                // in that case.
                if (form.GameForm.nowChallenge_.GetKind() == 1)
                {
                    if (main.AppData.Random(5) <= 3)
                    {
                        order = 1;
                    }
                }
                bool flag = false;
                while (!flag)
                {
                    order = (order + 1) % 7;
                    int freeCount = 0;
                    // Counts the slots not holding order; all 7 free means the value is still
                    // unused.
                    for (int k = 0; k < 7; k++)
                    {
                        if (thinkOrder_[k] == order)
                        {
                            flag = false;
                        }
                        else
                        {
                            freeCount++;
                        }
                    }
                    if (flag || freeCount == 7)
                    {
                        thinkOrder_[j] = order;
                        flag = true;
                    }
                }
            }
        }

        public void GoToRandomPlace()
        {
            // A call made while invalidAct_ is above 0 only decrements it and returns, so
            // invalidAct_ suppresses that many wander attempts.
            if (invalidAct_ > 0)
            {
                invalidAct_--;
                return;
            }
            // targetX is Random(RESTRICT_AREA_X - 6) shifted up by 6, and targetY is drawn from a
            // span of 60 - (RESTRICT_AREA_Y + 6) starting at RESTRICT_AREA_Y. While Random(n)
            // stays below n, this keeps the pick within x < RESTRICT_AREA_X and y >=
            // RESTRICT_AREA_Y.
            int targetX = main.AppData.Random(form.GameForm.RESTRICT_AREA_X - 6) + 6;
            int targetY = main.AppData.Random(60 - (form.GameForm.RESTRICT_AREA_Y + 6)) + form.GameForm.RESTRICT_AREA_Y;
            if (targetY < 0)
            {
                targetY = 0;
            }
            // The pick is dropped unless GetTargetPointInArea accepts it and both coordinates lie
            // in 0..59.
            if (!GetTargetPointInArea(targetX, targetY)) {
                return;
            }
            if (targetX < 0 || 60 <= targetX) {
                return;
            }
            if (targetY < 0 || 60 <= targetY) {
                return;
            }
        }
        
        /// <summary>
        /// Looks for a kind-3 chip with useOk_ set that lies in an accepted area, on an open map
        /// cell and in an area with a product id. The scan starts at a random index and wraps, so 5
        /// chips with start 3 are visited as 3, 4, 0, 1, 2, and the earliest chip in the list does
        /// not always win.
        /// </summary>
        public bool SeekJouroBlock()
        {
            int targetX = -1;
            int targetY = -1;
            bool found = false;
            int start = main.AppData.Random(form.GameForm.allChips_.Size());
            for (int i = start; i < start + form.GameForm.allChips_.Size(); i++)
            {
                int index = i % form.GameForm.allChips_.Size();
                data.Chip chip = form.GameForm.allChips_.ElementAt(index);
                if (chip.kind_ == 3 && chip.useOk_)
                {
                    targetX = (int)chip.x_;
                    targetY = (int)chip.y_;
                    if (!GetTargetPointInArea(targetX, targetY))
                    {
                        continue;
                    }
                    if (!form.GameForm.GetOpenMap(targetX, targetY))
                    {
                        continue;
                    }
                    if (form.GameForm.GetAreaProductId(targetX, targetY) == -1)
                    {
                        continue;
                    }
                    // Reserves the chip by clearing useOk_ so later searches skip it.
                    // GoToHome_Live and GoToHome_NotLive set it back through targetChip_.
                    chip.useOk_ = false;
                    targetChip_ = chip;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return false;
            }
            // Command 3 routes to the chip's own tile rather than GetStartX/GetStartY, and command
            // 17 carries the same coordinates.
            AddScript(3, targetX, targetY, (int)speed_);
            AddScript(17, targetX, targetY, 0);
            return true;
        }

        /// <summary>
        /// Takes the first kind-0 tool in dangeonTools_ list order whose cell is passable (map_
        /// value not int.MaxValue). It neither randomises the starting point nor reserves the tool.
        /// </summary>
        public bool SeekEggBlock()
        {
            int targetX = -1;
            int targetY = -1;
            bool found = false;
            for (int i = 0; i < form.GameForm.dangeonTools_.Size(); i++)
            {
                data.DangeonTool tool = form.GameForm.dangeonTools_.ElementAt(i);
                if (tool.kind_ == 0)
                {
                    targetX = (int)tool.x_;
                    targetY = (int)tool.y_;
                    if (form.GameForm.map_[targetY][targetX] == int.MaxValue)
                    {
                        continue;
                    }
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return false;
            }
            AddScript(3, targetX, targetY, (int)speed_);
            AddScript(23, targetX, targetY, 0);
            return true;
        }

        /// <summary>
        /// Scans the rectangle x in 0..RESTRICT_AREA_X-1 and y in RESTRICT_AREA_Y..59 from a random
        /// offset with wrap-around. It picks the first passable cell whose block has a buried item
        /// and a product id and that lies in an accepted area on an open map.
        /// </summary>
        public bool SeekDigBlock()
        {
            bool found = false;
            int targetX = -1;
            int targetY = -1;
            int offsetX = main.AppData.Random(form.GameForm.RESTRICT_AREA_X);
            int offsetY = main.AppData.Random(60 - form.GameForm.RESTRICT_AREA_Y);
            for (int i = offsetX; i < form.GameForm.RESTRICT_AREA_X + offsetX; i++)
            {
                if (found)
                {
                    break;
                }
                for (int j = form.GameForm.RESTRICT_AREA_Y + offsetY; j < 60 + offsetY; j++)
                {
                    // Wrap-around example. With RESTRICT_AREA_X = 40 and offsetX = 35, i runs
                    // 35..74 and px covers 35..39, then 0..34. With RESTRICT_AREA_Y = 20 and
                    // offsetY = 30, j runs 50..89 and py covers 50..59, then 20..49.
                    int px = i;
                    if (px >= form.GameForm.RESTRICT_AREA_X)
                    {
                        px = i - form.GameForm.RESTRICT_AREA_X;
                    }
                    int py = j;
                    if (py >= 60)
                    {
                        py = j - 60 + form.GameForm.RESTRICT_AREA_Y;
                    }
                    if (form.GameForm.map_[py][px] == int.MaxValue)
                    {
                        continue;
                    }
                    data.Block block = form.GameForm.GetBlockPos2(px, py);
                    int productId = form.GameForm.GetAreaProductId(px, py);
                    if (block != null && productId != -1 && block.buryItem_ != null)
                    {
                        targetX = (int)block.x_;
                        targetY = (int)block.y_;
                        if (!GetTargetPointInArea(targetX, targetY))
                        {
                            continue;
                        }
                        if (!form.GameForm.GetOpenMap(targetX, targetY))
                        {
                            continue;
                        }
                        // The break leaves only the inner loop, and the found check at the top of
                        // the outer loop then ends the scan.
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                return false;
            }
            // The target uses the coordinates of the block that GetBlockPos2 resolved from (px,
            // py).
            AddScript(3, targetX, targetY, (int)speed_);
            AddScript(11, targetX, targetY);
            return true;
        }

        /// <summary>
        /// Runs one tick for this human, and the order of steps matters. Timers and planning come
        /// first, then the script runs, then Move2 and AdjustUseChipDepth. Any velocities the
        /// script leaves this tick are therefore integrated in the same tick.
        /// </summary>
        public void Update()
        {
            if (!exist_)
            {
                return;
            }
            if (live_)
            {
                SeekAndSetMyHome();
            }
            // A running heal effect counts from 1 to 20 and then resets to 0. SubInterest starts
            // it at 1, and DrawHealEffect shows it while it is non-zero.
            if (healEffectFrame_ > 0)
            {
                healEffectFrame_++;
                if (healEffectFrame_ >= 21)
                {
                    healEffectFrame_ = 0;
                }
            }
            // Planning happens only when the queue is empty, and the permit map is rebuilt after
            // each new plan.
            if (scriptLength_ == 0)
            {
                ThinkNextAction();
                MakePermitMap();
            }
            CheckForceGoHome();
            // InitPermitMap runs only on the tick the countdown goes from 1 to 0, not while it
            // stays at 0.
            if (resetPermitMapCount_ > 0)
            {
                resetPermitMapCount_--;
                if (resetPermitMapCount_ == 0)
                {
                    InitPermitMap();
                }
            }
            // frame_ wraps to 0 instead of overflowing: from int.MaxValue - 1 the next value is
            // int.MaxValue % int.MaxValue = 0.
            frame_ = (frame_ + 1) % int.MaxValue;
            CheckFootBlock();
            UpdateInterest();
            UpdateNoAct();
            UpdateTimeLagAddExp();
            // dirChangeRest_ counts down only in state 0 and stops at -1.
            if (state_ == 0 && dirChangeRest_ >= 0)
            {
                dirChangeRest_--;
            }
            // In debug builds script exceptions propagate. Otherwise they are logged, and the rest
            // of the tick (speech bubble, movement, depth) still runs.
            if (bririlin.common.cfg.Config.DEBUG)
            {
                Script();
            }
            else
            {
                try
                {
                    Script();
                }
                catch (Exception ex)
                {
                    bririlin.unity.util.Log.Print(ex.Message);
                    bririlin.unity.util.Log.Print(ex.StackTrace);
                }
            }
            UpdateFukidashi(true);
            Move2();
            AdjustUseChipDepth();
            // A ridden vehicle advances only while the first queued command is 1. Any other
            // command stops it by zeroing nowSpeed_.
            if (rideVehicle_ != null && scriptLength_ > 0)
            {
                if (script_[0][0] == 1)
                {
                    rideVehicle_.UpDate();
                }
                else
                {
                    rideVehicle_.nowSpeed_ = 0f;
                }
            }
        }

        /// <summary>
        /// Keeps the queue sorted by ascending cost_ by inserting before the first entry with a
        /// strictly higher cost, so entries with equal cost leave in push order. For example, costs
        /// [1, 3, 3, 5] plus a 3 give [1, 3, 3, 3, 5]. Each insertion takes time linear in the
        /// queue length.
        /// </summary>
        private void PriorityQueuePush(List<Node> queue, Node node)
        {
            int index = 0;
            for (; index < queue.Count(); index++)
            {
                Node data = queue[index];
                if (node.cost_ < data.cost_)
                {
                    break;
                }
            }
            queue.Insert(index, node);
        }

        /// <summary>
        /// Removes and returns the entry at index 0, the cheapest in a sorted list. The queue must
        /// not be empty, which UpdateDijkstra's loop condition ensures.
        /// </summary>
        private Node PriorityQueuePop(List<Node> queue)
        {
            Node node = queue[0];
            queue.RemoveAt(0);
            return node;
        }
        
        /// <summary>
        /// Rebuilds every row of an already allocated routeMap_ with fresh nodes, each row as wide
        /// as tempInitNode_. Node (j, i) sits at [i][j], matching UpdateDijkstra's [y][x] layout.
        /// </summary>
        public void InitRouteMap()
        {
            for (int i = 0; i < routeMap_.Length; i++)
            {
                routeMap_[i] = new Node[tempInitNode_.Length];
                for (int j = 0; j < routeMap_[i].Length; j++)
                {
                    routeMap_[i][j] = new Node((sbyte)j, (sbyte)i);
                }
            }
        }

        /// <summary>
        /// int.MaxValue on both axes is the no-goal marker that ExistGoal tests for.
        /// </summary>
        public void InitGoal()
        {
            goalX_ = int.MaxValue;
            goalY_ = int.MaxValue;
        }

        public void SetGoal(int x, int y)
        {
            goalX_ = x;
            goalY_ = y;
        }

        /// <summary>
        /// A goal exists only when both coordinates differ from int.MaxValue, so SetGoal with
        /// int.MaxValue on either axis counts as no goal.
        /// </summary>
        public bool ExistGoal()
        {
            bool result = false;
            if (goalX_ != int.MaxValue && goalY_ != int.MaxValue)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Sets a 0.2 push along the facing axis and leaves the other axis untouched, then
        /// subtracts 1.31 from vz_. From rest at z_ = 0 with limitDepth_ 0, Move2 lifts the human
        /// about 19.7 units over 30 ticks, roughly 98 px through GetQuaY. The landing comes after
        /// about 60 ticks, some 4.5 tiles away.
        /// </summary>
        public void Jump()
        {
            if (direction_ == 2)
            {
                vy_ = 0.2f;
            }
            if (direction_ == 0)
            {
                vy_ = -0.2f;
            }
            if (direction_ == 1)
            {
                vx_ = 0.2f;
            }
            if (direction_ == 3)
            {
                vx_ = -0.2f;
            }
            vz_ -= 1.31f;
            jumpNow_ = true;
        }

        /// <summary>
        /// Heal effect frames map to sprite frames as healEffectFrame_ / 5 % 4: 1-4 show 0, 5-9
        /// show 1, 10-14 show 2, 15-19 show 3 and 20 shows 0. The effect is drawn as sprite 17 of
        /// the effect resources, 15 px right and 7 px down of (x, y).
        /// </summary>
        public void DrawHealEffect(Graphics g, int x, int y)
        {
            if (healEffectFrame_ == 0)
            {
                return;
            }
            apdat_.resEffect_.DrawSeb(g, (x + 15), (y + 7), 17, healEffectFrame_ / 5 % 4);
        }

        /// <summary>
        /// Unforced form, so losses can be ignored by the guards in the two-argument overload.
        /// </summary>
        public void SubInterest(int sub)
        {
            SubInterest(sub, false);
        }

        /// <summary>
        /// A positive sub lowers interest_ and a negative sub raises it. Without force, losses are
        /// ignored for workers, for humans using a chip or carrying an item, and while the first
        /// queued command is 7, 8, 9, 10 or 11.
        /// </summary>
        public void SubInterest(int sub, bool force)
        {
            if (!force && sub > 0)
            {
                if (worker_)
                {
                    return;
                }
                if (NowUseChip())
                {
                    return;
                }
                if (script_[0][0] == 10)
                {
                    return;
                }
                if (script_[0][0] == 9)
                {
                    return;
                }
                if (script_[0][0] == 7)
                {
                    return;
                }
                if (getItemKind_ >= 0)
                {
                    return;
                }
                if (script_[0][0] == 8)
                {
                    return;
                }
                if (script_[0][0] == 11)
                {
                    return;
                }
            }
            // A gain starts the heal effect only when none is running, and each active fire flag
            // then scales it in turn, truncating toward zero. For example, sub = -10 with yellow
            // and red gives -12, then -18, so 18 goes to AddMonthHeal and interest_ rises by 18.
            // While the effect is running, a gain is applied unscaled and not reported.
            if (sub < 0 && healEffectFrame_ == 0)
            {
                if (fireNowYellow_)
                {
                    sub = (int)(sub * 1.2);
                }
                if (fireNowRed_)
                {
                    sub = (int)(sub * 1.5);
                }
                if (fireNowRainbow_)
                {
                    sub = (int)(sub * 2.0);
                }
                EraseAura2();
                healEffectFrame_ = 1;
                form.GameForm.AddMonthHeal(-sub);
            }
            interest_ -= sub;
            // interest_ is floored at 0, and no upper limit is applied here.
            if (interest_ <= 0)
            {
                interest_ = 0;
            }
        }

        /// <summary>
        /// Drains interest each tick. Workers and humans already returning home are exempt. For
        /// everyone else, Random(10) returning 1 costs 1 interest through SubInterest, which may
        /// still ignore it.
        /// </summary>
        public void UpdateInterest()
        {
            if (worker_)
            {
                return;
            }
            if (returnHome_)
            {
                return;
            }
            if (main.AppData.Random(10) == 1)
            {
                SubInterest(1);
            }
            // When interest runs out, the animal interest and queued script are reset (exceptions
            // ignored) before GoToHome queues the way out. The unforced GoToHome returns before
            // SetReturnHome when entered_ is false, so this branch can repeat every tick until the
            // human has entered.
            if (interest_ <= 0 && !returnHome_)
            {
                try
                {
                    InitLikeAnimal();
                    ClearScript(6);
                }
                catch (Exception)
                {
                }
                GoToHome();
                // When Random(30) returns 1, one of five speech strings is shown through
                // SetFukidashi with arguments 40 and 0.
                if (main.AppData.Random(30) == 1)
                {
                    string text = string.Empty;
                    switch (main.AppData.Random(5))
                    {
                        case 0:
                            text = main.AppData.GetFukidashiStr(11);
                            break;
                        case 1:
                            text = main.AppData.GetFukidashiStr(20);
                            break;
                        case 2:
                            text = main.AppData.GetFukidashiStr(21);
                            break;
                        case 3:
                            text = main.AppData.GetFukidashiStr(22);
                            break;
                        case 4:
                            text = main.AppData.GetFukidashiStr(23);
                            break;
                    }
                    SetFukidashi(text, 40, 0);
                }
            }
        }

        /// <summary>
        /// Replaces targetChip_ with a cash chip within reach and queues command 3 to its start
        /// tile, then command 15. It returns false, leaving targetChip_ null, when no chip is
        /// within reach.
        /// </summary>
        public bool GoToCash()
        {
            targetChip_ = null;
            targetChip_ = SeekTargetChipCash();
            if (targetChip_ != null)
            {
                AddScript(3, targetChip_.GetStartX(), targetChip_.GetStartY(), (int)speed_);
                AddScript(15);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Candidates are base chips whose reach covers the human's integer tile: x from chip.x_ -
        /// aroundEffMass_ to chip.x_ + width + aroundEffMass_ - 1, and y from chip.y_ - height -
        /// aroundEffMass_ + 1 to chip.y_ + aroundEffMass_. For example, a chip at (10, 20) that is
        /// 2 wide and 3 high with reach 1 covers x 9..12 and y 17..21. One candidate is picked at
        /// random.
        /// </summary>
        public data.Chip SeekTargetChipCash()
        {
            int start = main.AppData.Random(form.GameForm.allChips_.Size());
            Vector<data.Chip> candidates = new Vector<data.Chip>();
            for (int i = start; i < start + form.GameForm.allChips_.Size(); i++)
            {
                int index = i % form.GameForm.allChips_.Size();
                data.Chip chip = form.GameForm.allChips_.ElementAt(index);
                if (chip.baseFlag_)
                {
                    int aroundEffMass = chip.aroundEffMass_;
                    if ((int)x_ <= (chip.x_ + chip.GetSizeW() + aroundEffMass) - 1.0 && (int)x_ >= chip.x_ - aroundEffMass && (int)y_ >= chip.y_ - chip.GetSizeH() - aroundEffMass + 1.0 && (int)y_ <= chip.y_ + aroundEffMass)
                    {
                        candidates.Add(chip);
                    }
                }
            }
            if (candidates.Size() == 0)
            {
                return null;
            }
            return candidates.ElementAt(main.AppData.Random(candidates.Size()));
        }

        /// <summary>
        /// Collects every chip whose productId_ matches GetMyHomeProductId() and picks one at
        /// random, returning null when there is none.
        /// </summary>
        public data.Chip SeekTargetChipHome()
        {
            Vector<data.Chip> candidates = new Vector<data.Chip>();
            for (int i = 0; i < form.GameForm.allChips_.Size(); i++)
            {
                data.Chip chip = form.GameForm.allChips_.ElementAt(i % form.GameForm.allChips_.Size());
                if (chip.productId_ == GetMyHomeProductId())
                {
                    candidates.Add(chip);
                }
            }
            if (candidates.Size() == 0)
            {
                return null;
            }
            return candidates.ElementAt(main.AppData.Random(candidates.Size()));
        }

        public void GoToHome()
        {
            GoToHome(false);
        }

        /// <summary>
        /// While ExEventFlag_[STATE_CAMERA] is false, each call pushes talk 47 for this human,
        /// opens talk form 48 and sets event flag 10026. Without force, a human who has not entered
        /// does nothing more. Otherwise live_ chooses between the resident and visitor routes.
        /// </summary>
        public void GoToHome(bool force)
        {
            if  (!form.GameForm.ExEventFlag_[STATE_CAMERA])
            {
                Assets.Scripts.data.Talk targetTalk = main.AppData.GetTargetTalk(47);
                apdat_.Push(form.SubForm.MakeTalkForm(id_, targetTalk.text_));
                form.GameForm.MakeTalkForm2(48);
                form.GameForm.SetExEventFlagTrue(10026);
            }
            if (!force)
            {
                if (!entered_)
                {
                    return;
                }
                if (live_)
                {
                    GoToHome_Live();
                }
                else if (!live_)
                {
                    GoToHome_NotLive();
                }
            }
            else if (live_)
            {
                GoToHome_Live();
            }
            else if (!live_)
            {
                GoToHome_NotLive();
            }
        }

        /// <summary>
        /// Releases the reserved chip, then queues the way out. An entered visitor gets command 3
        /// to the exit and command 1 two tiles further in +y. Every visitor then gets command 3 to
        /// (exit_x, 59) and command 4. SetReturnHome(true) marks the human as leaving while that
        /// route is still ahead.
        /// </summary>
        public void GoToHome_NotLive()
        {
            if (targetChip_ != null)
            {
                targetChip_.useOk_ = true;
            }
            if (entered_)
            {
                AddScript(3, exit_x, exit_y, (int)speed_);
                AddScript(1, exit_x, exit_y + 2, (int)speed_);
            }
            AddScript(3, exit_x, 59, (int)speed_);
            AddScript(4);
            SetReturnHome(true);
        }

        /// <summary>
        /// Releases and clears the current target, then routes to a random chip of the home with
        /// commands 3 and 18. returnHome_ is set even when no home chip exists and nothing is
        /// queued.
        /// </summary>
        public void GoToHome_Live()
        {
            if (targetChip_ != null)
            {
                targetChip_.useOk_ = true;
            }
            targetChip_ = null;
            targetChip_ = SeekTargetChipHome();
            if (targetChip_ != null)
            {
                AddScript(3, targetChip_.GetStartX(), targetChip_.GetStartY(), (int)speed_);
                AddScript(18);
            }
            SetReturnHome(true);
        }

        /// <summary>
        /// Shows speech bubble 4 and walks with command 1 to (4, 57). It then walks to the last
        /// column of the restricted area at y = 59 - Random(3) and ends with command 4.
        /// </summary>
        public void GoToHomeBrief()
        {
            SetFukidashi(4, 100, 0);
            AddScript(1, 4, 57, (int)speed_);
            AddScript(1, form.GameForm.RESTRICT_AREA_X - 1, 60 - main.AppData.Random(3) - 1, (int)speed_);
            AddScript(4);
            SetReturnHome(true);
        }

        /// <summary>
        /// Picks a chip to use. The previous target's usingNow_ is cleared and targetChip_ reset
        /// first, so the human has no target if the search fails. A chip qualifies only if it lies
        /// in an accepted area inside the restricted rectangle, on an open map cell with a known
        /// area kind. It must also pass the age roll, have IsOnlyObject false and room for another
        /// user, be of a kind this human has not used, and be finished and ready.
        /// </summary>
        public void SeekTargetChip(Vector<data.Chip> chipAll)
        {
            int count = chipAll.Size();
            if (targetChip_ != null)
            {
                targetChip_.usingNow_ = false;
            }
            targetChip_ = null;
            if (count == 0)
            {
                targetChip_ = null;
                return;
            }
            int[] indexes = new int[count];
            int[] pops = new int[count];
            int found = 0;
            int start = main.AppData.Random(form.GameForm.allChips_.Size());
            for (int i = start; i < start + form.GameForm.allChips_.Size(); i++)
            {
                int index = i % form.GameForm.allChips_.Size();
                data.Chip chip = form.GameForm.allChips_.ElementAt(index);
                if (!GetTargetPointInArea((int)chip.x_, (int)chip.y_))
                {
                    continue;
                }
                if (chip.x_ >= form.GameForm.RESTRICT_AREA_X || chip.y_ < form.GameForm.RESTRICT_AREA_Y)
                {
                    continue;
                }
                if (!form.GameForm.GetOpenMap((int)chip.x_, (int)chip.y_))
                {
                    continue;
                }
                if (form.GameForm.GetAreaKind((int)chip.x_, (int)chip.y_) == -1)
                {
                    continue;
                }
                // Age filter: a chip is skipped when GetTargetAgePercent(age_) <= roll - 12. With
                // a percentage of 50, a roll of 70 gives 58 and skips the chip, while a roll of 40
                // gives 28 and keeps it. The 12 tilts the odds toward keeping chips.
                int roll = main.AppData.Random(100);
                if (chip.GetTargetAgePercent(age_) <= roll - 12)
                {
                    continue;
                }
                if (chip.IsOnlyObject())
                {
                    continue;
                }
                if (chip.maxUseAmount_ <= chip.GetUseHumanAmount())
                {
                    continue;
                }
                if (useChip_[chip.kind_])
                {
                    continue;
                }
                if (chip.constFinish_ && chip.CheckSeekUseOk())
                {
                    indexes[found] = index;
                    pops[found] = chip.GetPop();
                    // Random(300) adds noise to each candidate's popularity, so a less popular
                    // chip can still outrank a more popular one.
                    int bonus = main.AppData.Random(300);
                    pops[found] += bonus;
                    found++;
                }
            }
            // GetBubbleSort returns the reordered pops in row 0 and the matching indexes in row 1.
            // The whole arrays are copied back, including any slots past found.
            int[][] bubbleSort = form.SubForm.GetBubbleSort(pops, indexes);
            for (int i = 0; i < indexes.Length; i++)
            {
                pops[i] = bubbleSort[0][i];
                indexes[i] = bubbleSort[1][i];
            }
            // Walks the sorted candidates and accepts each one only when Random(3) returns 1, so
            // the search can end with no target even when candidates exist. Wood chips are skipped
            // when CheckGatherMap rejects them, readiness is re-checked, and the chosen chip's
            // seek count rises by one.
            for (int i = 0; i < found; i++)
            {
                if (main.AppData.Random(3) == 1)
                {
                    data.Chip chip = form.GameForm.allChips_.ElementAt(indexes[i]);
                    if (!form.GameForm.CheckGatherMap(chip) && chip.IsWood())
                    {
                        continue;
                    }
                    if (chip.constFinish_ && chip.CheckSeekUseOk())
                    {
                        chip.AddSeekHumanAmount(1);
                        targetChip_ = chip;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Debug counterpart of SeekTargetChip, with no area checks, no age filter and no random
        /// popularity bonus. exist_ is cleared when the list is empty or when any chip fails the
        /// only-object, capacity or used-kind test. Update then returns at once for this human from
        /// the next tick on, and a chip accepted later does not set exist_ back.
        /// </summary>
        public void SeekTargetChipDebugUse(Vector<data.Chip> chipAll)
        {
            int count = chipAll.Size();
            if (targetChip_ != null)
            {
                targetChip_.usingNow_ = false;
            }
            targetChip_ = null;
            if (count == 0)
            {
                targetChip_ = null;
                exist_ = false;
                return;
            }
            int[] indexes = new int[count];
            int[] pops = new int[count];
            int found = 0;
            int start = main.AppData.Random(form.GameForm.allChips_.Size());
            for (int i = start; i < start + form.GameForm.allChips_.Size(); i++)
            {
                int index = i % form.GameForm.allChips_.Size();
                data.Chip chip = form.GameForm.allChips_.ElementAt(index);
                if (chip.IsOnlyObject())
                {
                    exist_ = false;
                }
                else if (chip.maxUseAmount_ <= chip.GetUseHumanAmount())
                {
                    exist_ = false;
                }
                else if (useChip_[chip.kind_])
                {
                    exist_ = false;
                }
                else if (chip.constFinish_ && chip.CheckSeekUseOk())
                {
                    indexes[found] = index;
                    pops[found] = chip.GetPop();
                    found++;
                }
            }
            int[][] bubbleSort = form.SubForm.GetBubbleSort(pops, indexes);
            for (int i = 0; i < indexes.Length; i++)
            {
                pops[i] = bubbleSort[0][i];
                indexes[i] = bubbleSort[1][i];
            }
            for (int i = 0; i < found; i++)
            {
                if (main.AppData.Random(3) == 1)
                {
                    data.Chip chip = form.GameForm.allChips_.ElementAt(indexes[i]);
                    if (!form.GameForm.CheckGatherMap(chip) && chip.IsWood())
                    {
                        continue;
                    }
                    if (chip.constFinish_ && chip.CheckSeekUseOk())
                    {
                        chip.AddSeekHumanAmount(1);
                        targetChip_ = chip;
                        break;
                    }
                }
            }
        }
    }
}
