/*
 * Runs the per-character behaviour of a park visitor on a 60×60 grid. It picks a chip to use and
 * finds animals or fish to interact with, queuing movement and actions through AddScript. It
 * grants experience in timed steps and handles level-ups, rewards and medals. It also creates or
 * joins event areas and draws pose animations. The methods share state on the Human: targetChip_
 * and the chips' seeker counts, the nowUpExp* fields, and nowEvent_. Experience flows in a fixed
 * order: AddExpTimeLag sets it up, repeated UpdateTimeLagAddExp calls pay it out, then
 * CheckLevelUp leads to LevelUp, which calls GetRewardCheck.
 */
using System;
using bririlin.unity.ui;

namespace game
{
	// ゲーム中のキャラクター
	public partial class Human
    {
		/// <summary>
		/// Picks a chip for this human to head for, leaving targetChip_ null when nothing
		/// qualifies. The previous target's usingNow_ flag is cleared first, so an old claim never
		/// outlives the switch. Only the size of chipAll is read: it gates the early return and
		/// sizes the two candidate arrays. The scan itself walks form.GameForm.allChips_.
		/// </summary>
		public void SeekTargetLiveChip(java.util.Vector<data.Chip> chipAll)
		{
			int chipAmount = chipAll.Size();
			if (targetChip_ != null) {
				targetChip_.usingNow_ = false;
			}
			targetChip_ = null;
			int[] liveChipNo, livePop;
			int liveChipAmount = 0;
			if (chipAmount == 0) {
				this.targetChip_ = null;
				return;
			}
			liveChipNo = new int[chipAmount];
			livePop = new int[chipAmount];

			// The scan starts at a random index and wraps with the modulo, so ties do not always
			// favour low indices. For example, with 5 chips and top = 3, it visits 3, 4, 0, 1, 2.
			int top = main.AppData.Random(form.GameForm.allChips_.Size());
			for (int k = top; k < top + form.GameForm.allChips_.Size(); k++) {
				int i = k % form.GameForm.allChips_.Size();
				data.Chip c = form.GameForm.allChips_.ElementAt(i);
				// A candidate must be a base chip and lie inside this human's target area on an
				// opened cell. It must sit inside the public rectangle (x < RESTRICT_AREA_X, y >=
				// RESTRICT_AREA_Y) and still have a free user slot. Its kind must also not be one
				// this human has already used.
				if (!c.baseFlag_)
					continue;
				if (!this.GetTargetPointInArea((int)c.x_, (int)c.y_))
					continue;
				if (!form.GameForm.GetOpenMap((int)c.x_, (int)c.y_))
					continue;
				if (c.x_ >= form.GameForm.RESTRICT_AREA_X || c.y_ < form.GameForm.RESTRICT_AREA_Y)
					continue;
				if (c.maxUseAmount_ <= c.GetUseHumanAmount())
					continue;
				if (this.useChip_[c.kind_] == true)
					continue;
				if (c.constFinish_ == true && c.CheckSeekUseOk() == true) {
					liveChipNo[liveChipAmount] = i;
					livePop[liveChipAmount] = c.GetPop();
					liveChipAmount++;
				}
			}
			// Popularity values and chip indices are sorted as a pair, so each index stays with
			// its popularity after the reorder.
			int[][] b = form.SubForm.GetBubbleSort(livePop, liveChipNo);
			for (int i = 0; i < liveChipNo.Length; i++) {
				livePop[i] = b[0][i];
				liveChipNo[i] = b[1][i];
			}
			// Candidates are tried in sorted order, each accepted only when Random(3) returns 1,
			// so a low-ranked chip can still win. If no roll succeeds, targetChip_ stays null. The
			// chosen chip's seeker count is raised here and lowered again in UpdateNoAct.
			for (int i = 0; i < liveChipAmount; i++) {
				if (main.AppData.Random(3) == 1) {
					data.Chip c = form.GameForm.allChips_.ElementAt(liveChipNo[i]);
					if (c.constFinish_ == true && c.CheckSeekUseOk() == true) {
						c.AddSeekHumanAmount(1);
						this.targetChip_ = c;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Clears every per-kind used flag, which makes all chip kinds eligible again in
		/// SeekTargetLiveChip.
		/// </summary>
		public void InitUseChipAll()
		{
			for (int i = 0; i < useChip_.Length; i++)
			{
				useChip_[i] = false;
			}
		}

		/// <summary>
		/// Counts consecutive calls with an empty script; the count resets whenever a script is
		/// queued or live_ is set. After more than 200 idle calls, the first escalation sends the
		/// human home and restarts the count. The second escalation gives back the seek claim on
		/// the target chip and sets deleteFlag_.
		/// </summary>
		public void UpdateNoAct()
		{
			if(scriptLength_ == 0)
			{
				noActFrame_++;
			}
			else
			{
				noActFrame_ = 0;
			}

			if(live_)
			{
				noActFrame_ = 0;
			}
			if(noActFrame_ > 200)
			{
				if(noActAttemptCount_ == 0)
				{
					this.GoToHome();
					noActFrame_ = 0;
					noActAttemptCount_ = 1;
				}
				else if(noActAttemptCount_ == 1)
				{
					if(targetChip_ != null)
					{
						targetChip_.AddSeekHumanAmount(-1);
						if(targetChip_.seekHumanAmount_ < 0)
						{
							// A seeker count below zero means the claim was released more times
							// than it was taken; it is only logged.
							bririlin.unity.util.Log.Print("■");
						}
					}
					deleteFlag_ = true;
				}
			}
		}

		public void InitHaveBlock()
        {
			// Kind -1 marks "holding no block"; SubHaveBlock then fails for every kind.
			this.haveBlockKind_ = -1;
			this.haveBlockAmount_ = 0;
		}

		/// <summary>
		/// Removes blocks only when the kind matches and enough are held; otherwise nothing changes
		/// and false is returned. For example, holding 3 of kind 2, SubHaveBlock(2, 2) leaves 1 and
		/// returns true, while SubHaveBlock(2, 4) returns false.
		/// </summary>
		public bool SubHaveBlock(int kind, int amount)
        {
			if(this.haveBlockKind_ != kind)
            {
				return false;
            }
			else
            {
				if (this.haveBlockAmount_ < amount)
				{
					return false;
				}
				else
				{
					this.haveBlockAmount_ -= amount;
					return true;
				}
			}
		}

		/// <summary>
		/// Draws one block image per held unit, starting 32 px above y and stacking 5 px higher for
		/// each further unit.
		/// </summary>
		public void DrawHaveBlock(Graphics g, int x, int y)
		{
			if (this.haveBlockAmount_ <= 0)
				return;
			for (int i = 0; i < this.haveBlockAmount_; i++)
			{
				data.Block.DrawBlock(g, this.haveBlockKind_, x, y - 32 - i * 5);
			}
		}

		/// <summary>
		/// Returns the first reservable animal found in the public rectangle, after queuing a walk
		/// and an action for it. Workers and humans that have already interacted once get null. If
		/// the first eligible animal lies outside this human's target area, the whole search ends
		/// with null instead of trying the next cell.
		/// </summary>
		public data.Animal SeekLikeAnimal()
		{
			if (worker_) return null;
			if (animalInteractAmount_ >= 1) return null;
			int chipNo = -1;

			for (int x = 0; x < form.GameForm.RESTRICT_AREA_X; x++)
			{
				for (int y = form.GameForm.RESTRICT_AREA_Y; y < 60; y++)
				{
					bool isKeepOut = false;
					if (form.GameForm.IsKeepOut(x, y)) {
						isKeepOut = true;
					}
					// map_ is indexed [y][x] here, and int.MaxValue cells are skipped as unusable.
					if (form.GameForm.map_[y][x] == int.MaxValue) continue;
					data.Animal ani = form.GameForm.GetAnimalFromAnimalMap(x, y);
					if (ani == null) continue;

					// On an ordinary cell the human walks onto the animal's cell and queues script
					// 7. In a keep-out cell it walks to the area's looking point from
					// GetLookingArea and queues script 21 instead.
					if (!isKeepOut) {
						if (ani != null && !ani.reserved_ && ani.interactOk_ && ani.birthFrame_ == 0) {
							if (!this.GetTargetPointInArea((int)ani.x_, (int)ani.y_)) {
								return null;
							}
							// Reserving the animal stops other humans from choosing it.
							// animalInteractAmount_ then blocks further calls to this method for
							// this human.
							ani.reserved_ = true;
							likeAnimalProductId_ = ani.productId_;
							AddScript(3, x, y, (int)speed_);
							AddScript(7);
							animalInteractAmount_++;
							return ani;
						}
					}
					else {
						if (ani != null && !ani.reserved_ && ani.interactOk_ && ani.birthFrame_ == 0) {
							if (!this.GetTargetPointInArea((int)ani.x_, (int)ani.y_)) {
								return null;
							}
							ani.reserved_ = true;
							likeAnimalProductId_ = ani.productId_;
							int areaProductId = form.GameForm.GetAreaProductId((int)ani.x_, (int)ani.y_);
							int[] p = form.GameForm.GetLookingArea(areaProductId);
							AddScript(3, p[0], p[1], (int)speed_);
							AddScript(21);
							animalInteractAmount_++;
							return ani;
						}

					}

				}
			}
			return null;
		}

		/// <summary>
		/// Looks for a fish with a shallow neighbouring cell (water amount ≤ 30) to stand on,
		/// reserves the fish and that standing point, and queues a walk plus script 8. Any
		/// exception during the scan is swallowed and yields null.
		/// </summary>
		public data.Animal SeekFish()
		{
			if (worker_) return null;

			int chipNo = -1;
			try {
				for (int i = 0; i < form.GameForm.allAnimal_.Size(); i++ )
				{
					data.Animal ani = form.GameForm.allAnimal_.ElementAt(i);
					if (!ani.IsFish()) continue;
					if (ani == null) continue;
					int aniX = (int)ani.x_;
					int aniY = (int)ani.y_;
					int lookingDirection = 0;
					bool isEnable = false;
					// Neighbours are tried in the order right, left, below, above; the first
					// shallow one becomes the standing point. fishDir_ is written here, before the
					// remaining checks, so after a null result it holds the direction from the
					// last fish tested.
					if (form.GameForm.GetPointWaterAmount(aniX + 1, aniY) <= 30)
					{
						aniX = aniX + 1;
						isEnable = true;
						fishDir_ = 3;
					}
					else if (form.GameForm.GetPointWaterAmount(aniX - 1, aniY) <= 30)
					{
						aniX = aniX - 1;
						isEnable = true;
						fishDir_ = 1;
					}
					else if (form.GameForm.GetPointWaterAmount(aniX, aniY + 1) <= 30)
					{
						aniY = aniY + 1;
						isEnable = true;
						fishDir_ = 0;
					}
					else if (form.GameForm.GetPointWaterAmount(aniX, aniY - 1) <= 30)
					{
						aniY = aniY - 1;
						isEnable = true;
						fishDir_ = 2;
					}
					if (!isEnable) continue;

					if (!this.GetTargetPointInArea((int)ani.x_, (int)ani.y_))
					{
						continue;
					}
					
					if (!form.GameForm.GetOpenMap((int)ani.x_, (int)ani.y_))
					{
						continue;
					}

					
					
					// The standing point must be on the grid and have a map_ value of at least 1
					// that is not int.MaxValue. It must also lie inside the public rectangle,
					// using a strict y > RESTRICT_AREA_Y test here.
					if (aniX < 0 || aniX >= 60 || aniY < 0 || aniY >= 60) continue;
					if (form.GameForm.map_[aniY][aniX] == int.MaxValue || form.GameForm.map_[aniY][aniX] < 1) continue;


					if (!(aniX < form.GameForm.RESTRICT_AREA_X && aniY > form.GameForm.RESTRICT_AREA_Y)) continue;

					if (form.GameForm.GetUseFishPoint(aniX, aniY)) continue;

					if (ani != null && !ani.reserved_)
					{
						ani.reserved_ = true;
						likeAnimalProductId_ = ani.productId_;
						AddScript(3, aniX, aniY, (int)speed_);
						// Marking the point as used keeps a second human from choosing the same
						// spot through GetUseFishPoint.
						form.GameForm.SetUseFishPoint(aniX, aniY, true);
						AddScript(8);
						animalInteractAmount_++;
						return ani;
					}
					
				}
			}
			catch (Exception) {
			}
			return null;
		}

		/// <summary>
		/// True when x_ is at least 5 and y_ is below 55.
		/// </summary>
		public bool InParkNow()
		{
			bool ret = false;
			if (x_ >= 5 && y_ < 55)
			{
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Adds at most the remaining scheduled experience to the base human record, skipping the
		/// add when band_ is set, and always reduces the remainder. For example, with 4.5 left, an
		/// amount of 2 adds 2 and leaves 2.5.
		/// </summary>
		public void AddExp(int expKind, float amount)
        {
			showExpComp_ = 10;

			if (amount > nowUpExpRest_)
			{
				amount = nowUpExpRest_;
			}

			if (this.band_ == false)
			{
				this.GetThisBaseHuman().exp_ += amount;
			}

			nowUpExpRest_ -= amount;
		}

		/// <summary>
		/// Experience and level are stored on the base record looked up by id_, not on this
		/// instance.
		/// </summary>
		public Human GetThisBaseHuman()
		{
			return form.GameForm.GetHumanBaseData(id_);
		}

		/// <summary>
		/// Pays out a pending AddExpTimeLag grant. A negative nowUpExp_ means nothing is pending.
		/// For example, 30 exp over lagTime 25 gives 3 per step. The first 6 calls only count down
		/// to 19. From 18 onward each call adds 3 until the remainder reaches 0 after ten calls;
		/// the later calls add 0 because AddExp caps at the remainder. At 0 any whole remainder is
		/// flushed and the grant ends.
		/// </summary>
		public void UpdateTimeLagAddExp()
		{
			if (nowUpExp_ < 0) return;

			nowUpExpTime_--;
			if (nowUpExpTime_ <= 18)
			{
				this.AddExp(nowUpExpKind_, nowUpExp_);
				if (nowUpExpTime_ <= 0)
				{
					if ((int)nowUpExpRest_ > 0)
					{
						this.AddExp(nowUpExpKind_, (int)nowUpExpRest_);
						nowUpExpRest_ = 0;
					}
					nowUpExp_ = -1;
				}
				// Runs after every paying call, so a level-up can happen partway through a grant.
				this.CheckLevelUp();
			}
		}
		


		/// <summary>
		/// Schedules an experience grant and applies bonuses from comp items 4 and 5, each adding
		/// effVal_ percent per owned copy. For example, effVal_ 10 with two owned plus effVal_ 5
		/// with one owned gives +25%, so 100 becomes 125, with integer division.
		/// </summary>
		public void AddExpTimeLag(int expKind, int amount, int lagTime)
        {

			int effPer = 0;
			amount *= (100 + effPer) / 100;
			bool isReverse = false;
			if (effPer > 0) isReverse = true;


			int effExpUp = 0;

            int exitemkind = 4;
            Assets.Scripts.data.CompItem cip = main.AppData.GetTargetCompItem(exitemkind);
            int haveamount = form.GameForm.GetHaveCompItem(exitemkind);
            effExpUp += cip.effVal_ * haveamount;

			exitemkind = 5;
			cip = main.AppData.GetTargetCompItem(exitemkind);
			haveamount = form.GameForm.GetHaveCompItem(exitemkind);
			effExpUp += cip.effVal_ * haveamount;

			amount = (100 + effExpUp) * amount / 100;
			

			// 経験値取得処理
			this.nowUpExp_ = ((float)amount / (float)(lagTime - 15)); // 15フレーム前で終わる

			this.nowUpExpTime_ = lagTime;
			this.nowUpExpRest_ = amount;
			// The stored kind is always 0, whatever expKind was passed.
			this.nowUpExpKind_ = 0;



			// The full boosted amount is added to the month's satisfaction immediately, not as it
			// is paid out.
			form.GameForm.AddMonthSatisfy(amount);

			if (amount > 0)
			{
				apdat_.AddEffectExpUp(GetQuaX() + 10, GetQuaY() - 20, expKind, amount, this.productId_, isReverse);
			}
		}


		/// <summary>
		/// Only counts showLvComp_ down by one per call while it is positive; nothing is drawn.
		/// </summary>
		public void DrawExpVariosLevelUp(Graphics g, int x, int y)
		{
			bool viewLevelUp = false;

			if (this.showLvComp_ > 0)
			{
				viewLevelUp = true;
			}

			if (!viewLevelUp)
				return;
			

			this.showLvComp_--;
		}

		public void DrawExpVarios(Graphics g, int x, int y)
        {
			// In watch mode the level-up counter is not advanced.
			if (form.GameForm.watchMode_)
				return;
			
			this.DrawExpVariosLevelUp(g, x, y);
			if (this.showExpComp_ == 0)
				return;
		}

		public int GetNowExp()
		{
			// The base record's float exp_ is truncated to an int.
			int experience = (int)this.GetThisBaseHuman().exp_;
			return experience;
		}


		/// <summary>
		/// Raises at most one level per call.
		/// </summary>
		public void CheckLevelUp()
		{
			if (GetNowExp() >= GetNeedNextLvExp())
			{
				LevelUp(0);
			}
		}


		/// <summary>
		/// Raises the base record's level and the job level. It resets experience to 0, discarding
		/// any excess. It then shows the level-up effect and popup and checks rewards. Finally it
		/// sets event flag 10000 and drops medals.
		/// </summary>
		public void LevelUp(int expKind)
		{

			data.Job job = main.AppData.GetTargetJob(jobId_);
			Human h = GetThisBaseHuman();
			int quaX = GetQuaX();
			int quaY = GetQuaY() - STATE_EGG;
			String boardName = string.Empty;



			// 現レベル獲得
			h.lv_ = h.lv_ + 1;

			GetThisBaseHuman().exp_ = 0;

			int nowLv = h.lv_;

			job.lv_ += 1;
			this.showLvComp_ = 80;
			apdat_.AddEffectLevelUp(this.GetQuaX() + 1, this.GetQuaY() - STATE_RAZIKON, expKind, frame_, this.productId_);
			this.showExpComp_ = 0;
			boardName = "LVｱｯﾌﾟ!!";


			apdat_.AddPopupCharaLevelUp(GetName() + " <co=0000FF>" + boardName + "</co>", 120, this, GetLvUpIncomeUp());



			GetRewardCheck();
			

			form.GameForm.SetExEventFlagTrue(10000);

			// One medal per ten levels plus one, capped at 5. For example, level 23 gives 3 and
			// level 45 gives 5.
			int medalTime = (nowLv / 10) + 1;
			if (medalTime > 5) medalTime = 5;
			form.GameForm.GenerateMedal(x_, y_, z_, medalTime);
		}

		public String GetName()
		{
			return this.name_;
		}

		/// <summary>
		/// Draws a sparkle for each block_rare_ slot with a positive value, placed 5 px higher per
		/// slot index, looping through the sprite's frames at half the frame_ rate.
		/// </summary>
		public void DrawKirakira(Graphics g, int x, int y) {
			if (this.haveBlockAmount_ <= 0) return;
			for (int i = 0; i < block_rare_.Length; i++) {
				if (block_rare_[i] > 0) {
					int amo = i * 5;
					apdat_.resEffect_.DrawSeb(g, (float)(x + 2), (float)(y - 2 - STATE_EGG - amo), 0, (this.frame_ / 2) % apdat_.resEffect_.seb[0].GetMaxFrame());
				}
			}
		}

		/// <summary>
		/// A chip is in use whenever useChipFrame_ is nonzero.
		/// </summary>
		public bool NowUseChip()
		{
			if (this.useChipFrame_ == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}


		/// <summary>
		/// Joins the first event area with spare capacity, taking one place and the next attendance
		/// number, which is then advanced for the next joiner.
		/// </summary>
		public void SeekEnableEventArea()
		{
			for (int i = 0; i < form.GameForm.allEventArea_.Size(); i++)
			{
				data.EventArea ea = form.GameForm.allEventArea_.ElementAt(i);
				if (ea.capacity_ > 0)
				{
					this.nowEvent_ = ea;
					ea.capacity_--;
					this.nowEventAttendId_ = ea.attendId_;
					ea.attendId_++;
					break;
				}
			}
		}

		/// <summary>
		/// Builds a list of event numbers 0–12 that CheckEventAble accepts and picks one at random.
		/// Mode 0 becomes 0 or 1. Mode 5 needs age_ != 0 and id_ &lt; 90. Modes 3 and 4 need a
		/// month from 6 to 9 and an hour of 15 or later. Modes 1, 7, 8 and 11, or an unmet
		/// condition, return -1.
		/// </summary>
		public int LotteryEvent()
		{
			int evNo = -1;

			int[] order = new int[13];
			for (int i = 0; i < order.Length; i++)
			{
				order[i] = -1;
			}

			int order_top = 0;
			for (int i = 0; i < 13; i++)
			{
				if (main.AppData.CheckEventAble(i))
				{
					order[order_top] = i;
					order_top++;
				}
			}


			int mode = order[main.AppData.Random(order_top)];
			int nowMonth = main.AppData.GetInstance().GetMonth();
			int nowHour = main.AppData.GetInstance().GetHour();

			if (mode == 0)
			{
				switch (main.AppData.Random(2))
				{
					case 0: evNo = 0; break;
					case 1: evNo = 1; break;
				}
			}
			else if (mode == 6)
			{
				evNo = 6;
			}
			else if (mode == 2)
			{
				evNo = 2;
			}
			else if (mode == 5)
			{
				if (age_ != 0 && id_ < 90)
				{
					evNo = 5;
				}
			}
			else if (mode == 10)
			{
				evNo = 10;
			}
			else if (mode == 12)
			{
				evNo = 12;
			}
			else if (mode == 3)
			{
				if (nowMonth >= 6 && nowMonth <= 9 && nowHour >= 15)
				{
					evNo = 3;
				}
			}
			else if (mode == 4)
			{
				if (nowMonth >= 6 && nowMonth <= 9 && nowHour >= 15)
				{
					evNo = 4;
				}
			}
			else if (mode == 9)
			{
				evNo = 9;
			}


			return evNo;
		}

		/// <summary>
		/// Does nothing while this human already owns an event, or when the lottery returns -1.
		/// </summary>
		public void MakeEventArea()
		{
			if (nowEventProductId_ != -1) return;

			int evNo = LotteryEvent();
			if (evNo == -1) return;
			

			int safetyCount = 0;
			java.util.Vector<int[]> recreationLookingPoint = new java.util.Vector<int[]>();
			// 行楽地を探す
			for (int x = 0; x < 60; x++)
			{
				// areaProductIdMap_ and areaKind_ are indexed [x][y], unlike map_. Every cell with
				// an area product id and a recreation area kind becomes a candidate centre.
				for (int y = 0; y < 60; y++)
				{
					int[] p = new int[3];
					int pId = form.GameForm.areaProductIdMap_[x][y];
					int kind = form.GameForm.areaKind_[x][y];
					Assets.Scripts.data.Area ar = main.AppData.GetTargetArea(kind);
					if (pId != -1 && ar.IsRecreation())
					{
						p[0] = pId;
						p[1] = x;
						p[2] = y;
						recreationLookingPoint.AddElement(p);
					}
				}
			}
			// Up to 10 failed placements are tried. Failures come from CheckMakeEventEnable or
			// from overlapping an existing event; a success breaks out at once.
			while (safetyCount < 10)
			{
				int maxRecreationHere = recreationLookingPoint.Size();
				if (maxRecreationHere == 0) 
					return;// 行楽地がないのでイベントを作れない

				int makeX = -1;
				int makeY = -1;
				int num = main.AppData.Random(maxRecreationHere);
				makeX = recreationLookingPoint.ElementAt(num)[1];
				makeY = recreationLookingPoint.ElementAt(num)[2];

				data.EventArea ea = new data.EventArea(evNo, makeX, makeY);
				if (!this.CheckMakeEventEnable(makeX, makeY, ea))
				{ // このポイントに範囲を作れない
					safetyCount++;
					continue;
				}

				// 矩形チェック
				// 作ろうと思ってる場所　左、右、上、下
				int tmpl = ea.x_;
				// The overlap test spans x to x + w on the horizontal axis but y to y + h - 1 on
				// the vertical. For example, an existing area at x 10 with w 3 covers 10–13 here,
				// so a new area starting at 13 counts as overlapping.
				int tmpr = ea.x_ + ea.w_;
				int tmpu = ea.y_;
				int tmpd = ea.y_ + (ea.h_ - 1);
				bool alreadyEventAreaHere = false;
				for (int i = 0; i < form.GameForm.allEventArea_.Size(); i++)
				{
					data.EventArea node = form.GameForm.allEventArea_.ElementAt(i);
					// 既にイベントの場所　左、右、上、下
					int tmpl2 = node.x_;
					int tmpr2 = node.x_ + node.w_;
					int tmpu2 = node.y_;
					int tmpd2 = node.y_ + (node.h_ - 1);

					// 矩形判定 //
					if (tmpl <= tmpr2 && tmpl2 <= tmpr && tmpu <= tmpd2 && tmpu2 <= tmpd)
					{
						alreadyEventAreaHere = true;
						break;
					}
				}

				if (alreadyEventAreaHere)
				{// 既にイベントの範囲が作る位置に存在するのでやり直す
					safetyCount++;
					continue;
				}

				// The creator becomes the first attendee: it takes attendance number 0 of the new
				// area and one place of its capacity.
				form.GameForm.allEventArea_.AddElement(ea);
				this.nowEventProductId_ = form.GameForm.allEventArea_.LastElement().productId_;
				this.nowEvent_ = form.GameForm.allEventArea_.LastElement();
				this.nowEventAttendId_ = form.GameForm.allEventArea_.LastElement().attendId_;
				form.GameForm.allEventArea_.LastElement().attendId_++;

				form.GameForm.allEventArea_.LastElement().capacity_--; // 自分の定員数を減らす


				break;
			}
		}

		/// <summary>
		/// Every cell of the w×h block from (x, y) must share the first cell's depth, allow chip
		/// placement, be opened and belong to a recreation area. After that, each human standing
		/// point of the event must lie inside the public rectangle.
		/// </summary>
		public bool CheckMakeEventEnable(int x, int y, data.EventArea EA)
		{
			int aId = form.GameForm.GetAreaProductId(x, y);

			
			int tmpDepth = -1;
			int tmp = 0;
			for (int i = x; i < x + EA.w_; i++)
			{
				for (int j = y; j < y + EA.h_; j++)
				{
					// 深さ一定
					if (tmpDepth == -1)
					{
						tmpDepth = form.GameForm.GetPosDepth(i, j);
					}
					tmp = form.GameForm.GetPosDepth(i, j);
					if (tmpDepth != tmp)
					{
						return false;
					}
					if (!form.GameForm.GetCheckChipSetablePoint(i, j))
					{
						return false;
					}
					// イベント開始点が未開放
					if (!form.GameForm.GetOpenMap(i, j))
					{
						return false;
					}
					Assets.Scripts.data.Area ar = main.AppData.GetTargetArea(form.GameForm.areaKind_[i][j]);
					if (ar == null)
					{
						return false;
					}
					if (!ar.IsRecreation()) {
						return false;
					}
				}
			}

			// 公共スペースチェック
			for (int i = 0; i < EA.humanPoint_.Size(); i++)
			{
				int xx = EA.humanPoint_.ElementAt(i)[1];
				int yy = EA.humanPoint_.ElementAt(i)[2];
				if (xx >= form.GameForm.RESTRICT_AREA_X || yy < form.GameForm.RESTRICT_AREA_Y) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The entered_ flag makes the visitor count, the month's visitor total and the entrance
		/// fee effect happen only once per human.
		/// </summary>
		public void DoEnter()
		{
			if (!entered_)
			{
				apdat_.secureUserCount_ += 1;
				form.GameForm.AddMonthVisitor(1);
				this.entered_ = true;
				int entFee = form.GameForm.GetEntranceFee();
				apdat_.AddEffectGetMoney(this.GetQuaX(), this.GetQuaY() - 20, entFee, false);
			}
		}

		public void SetDigTime(int time)
		{
			this.digTime_ = time;
		}

		/// <summary>
		/// Puts the human into state 1 with a cleared dig timer.
		/// </summary>
		public void InitDig()
		{
			state_ = 1;
			digTime_ = 0;
		}

		/// <summary>
		/// Overload that draws without moveUpper.
		/// </summary>
		public void DrawDig(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			DrawDig(g, x, y, img_body, img_head, seb_hand, direction, type, frame, timing, false);
		}
		/// <summary>
		/// Draws only when facing direction 3. It uses two layers on a 21-frame loop advancing
		/// every third frame: the dig body, then a second sprite set at index STATE_TAIKYOKU
		/// shifted one pixel left and down.
		/// </summary>
		public void DrawDig(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing, bool moveUpper)
		{
			if (direction != 3) return;
            int sebRef = data.Character.SEB_BODY_DIG[direction];
            int ch_frame = (frame_ / 3) % 21;
            apdat_.DrawSebHuman(g, x - 3, y - 4, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
            int sebRef2 = STATE_TAIKYOKU;
            apdat_.DrawSebHuman(g, x - 3 - 1, y - 4 + 1, apdat_.resBody_.seb[sebRef2], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawGetItem(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			if (direction != 3) return;
            int sebRef = data.Character.SEB_BODY_GETITEM[direction];
            // Three frames, each held for 10 ticks of frame_.
            int ch_frame = (frame_ / 10) % 3;
            apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawJouro(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			if (direction != 3) return;
            int sebRef = data.Character.SEB_BODY_JOURO[direction];
            int ch_frame = (this.frame_ / 15) % 2;
            apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawEgg(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			if (direction != 3) return;
            int sebRef = data.Character.SEB_BODY_EGG[direction];
            int ch_frame = (this.frame_ / 15) % 2;
            apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawNawatobi(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			// Unlike the methods above, this draws for any direction by indexing the per-direction
			// table.
			int sebRef = data.Character.SEB_BODY_NAWATOBI[direction];
            int ch_frame = (this.frame_ / 2) % 10;
            apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawCamera(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int sebRef = data.Character.SEB_BODY_CAMERA[direction];
            int ch_frame = (this.frame_ / 2) % 10;
            apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawShabon(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int sebRef = data.Character.SEB_BODY_SHABON[direction];
            int ch_frame = (this.frame_ / 4) % 24;
            apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawRazikon(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int sebRef = data.Character.SEB_BODY_RAZIKON[direction];
            // Always draws the first frame.
            int ch_frame = 0;
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		public void DrawTake(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int sebRef = 0;
			// Even and odd productId_ values pick different sprite sets, so neighbouring humans do
			// not move in sync.
			if(productId_ % 2 == 0)
			{
				sebRef = 51;
			}
			else
			{
				sebRef = 52;
			}

			int ch_frame = (this.frame_ / 2) % 20;
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
		}

		/// <summary>
		/// Draws carried items as a stack, 4 px per item, bobbing 1 px on frames 1 and 3. For
		/// directions 0 and 1 the items are drawn before the body so they appear behind it; for
		/// directions 2 and 3 they are drawn after, in front.
		/// </summary>
		public void DrawHaveMove(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int sebRef = data.Character.SEB_BODY_HAVEMOVE[direction];
            int ch_frame = (this.frame_ / 5) % 4;
			if (direction == 0 || direction == 1) {
				int basex = 0;
				int basey = 0;
				if (direction == 0) {
					basex = -4;
				}
				else if (direction == 1) {
					basex = 4;
				}
				if (ch_frame == 1 || ch_frame == 3) {
					basey = 1;
				}
				for (int i = 0; i < this.haveItemAmount_; i++) {
					apdat_.DrawScaledItemImage(g, x - 2 + basex, y - 13 + basey - (i * 4), 1f, data.Item.GetSebFromKind(this.getItemKind_), 1);
				}
			}
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[sebRef], apdat_.resBody_.img[img_body], ch_frame, apdat_.resBody_, img_head, this.physique_);
			if (direction == 2 || direction == 3) {
				int basex = 0;
				int basey = 0;
				if (direction == 2) {
					basex = 3;
				}
				else if (direction == 3) {
					basex = -3;
				}
				if (ch_frame == 1 || ch_frame == 3) {
					basey = 1;
				}
				for (int i = 0; i < this.haveItemAmount_; i++) {
					apdat_.DrawScaledItemImage(g, x - 2 + basex, y - 12 + basey - (i * 4), 1f, data.Item.GetSebFromKind(this.getItemKind_), 1);
				}
			}
		}


		/// <summary>
		/// Copies the dug item's effect kind and value into this human and starts a 100-step timer.
		/// </summary>
		public void DigItemEffect(int itemkind)
		{
			int eKind = main.AppData.itemData_[itemkind].digEffectKind_;
			int eVal = main.AppData.itemData_[itemkind].digEffectVal_;

			this.effTime_ = 100;
			this.effVal_ = eVal;
			this.effKind_ = eKind;
		}

		/// <summary>
		/// When the timer reaches 0, the effect kind returns to -1 and its value to 0.
		/// </summary>
		public void UpdateDigEff()
		{
			if (this.effTime_ > 0)
			{
                effTime_--;
				if (this.effTime_ == 0)
				{
					this.effKind_ = -1;
					this.effVal_ = 0;
				}
			}
		}

		/// <summary>
		/// Reads the sprite list of the current use animation frame. An entry whose second value is
		/// at or below -500 carries a depth offset of that value + 500; for example, -503 gives -3.
		/// It returns 0 when no chip is in use, there is no target, or there is no such entry.
		/// </summary>
		public int GetUseChipDepth()
		{
			int depth = 0;

			if (!this.NowUseChip())
				return 0;

			if (this.targetChip_ == null)
				return 0;


			int sebRef = this.targetChip_.GetUseSeb(this.useChipOrder_);
			ResourceManager resbody = apdat_.resBody_;
			
			foreach(int[] item in resbody.seb[sebRef].GetSprites(this.frame_))
			{ 
				if(item != null)
				{
					if(item[1] <= -500)
					{
						depth = item[1] + 500;
						return depth;
					}
				}
			}
			return depth;
		}

		/// <summary>
		/// int.MaxValue marks each of the three end-move entries as unset.
		/// </summary>
		public void InitUseChipEndMove()
		{
			for (int i= 0;i < 3;i++)
			{
				end_move_[i] = int.MaxValue;
			}
		}

		public int GetPhysique()
		{
			return physique_;
		}

		/// <summary>
		/// permitMap_ is a 60×60 grid indexed [x][y]; this clears all of it.
		/// </summary>
		public void InitPermitMap() 
		{
			for(int i = 0; i < 60; i++)
			{
				for(int j = 0; j < 60; j++)
				{
					this.permitMap_[i][j] = false;
				}
			}
		}

		public void SetPermitMap(bool set, int x, int y)
		{
			this.permitMap_[x][y] = set;
		}

		public bool GetPermitMap(int x, int y)
		{
			return this.permitMap_[x][y];
		}

		/// <summary>
		/// Marks the target chip's footprint as permitted. The chip's y is its bottom row, so for a
		/// chip at (10, 20) of size 2×3 this marks x 10–11 and y 18–20. Cells off the grid are
		/// skipped, and nothing is cleared here; InitPermitMap does that.
		/// </summary>
		public void MakePermitMap()
		{
			if (this.targetChip_ != null)
			{
				data.Chip target = this.targetChip_;
				for (int i = (int)target.x_; i < (int)target.x_ + target.GetSizeW(); i++)
				{
					for (int j = (int)target.y_; j > (int)target.y_ - target.GetSizeH(); j--)
					{
						if(i >= 0 && i < 60 && j >= 0 && j < 60)
						{
							this.SetPermitMap(true, i, j);
						}
					}
				}
			}
		}

		public void CheckResetPermitMap()
		{
			if (this.targetChip_ == null)
			{

			}
		}

		public void CheckFootBlock()
		{
			// Latches the first block found under the feet until ResetFootBlock sets the kind back
			// to -1.
			if (this.checkFootBlockKind_ != -1)
				return;
			this.footBlock_ = form.GameForm.GetBlockPos((int)x_, (int)y_);
			if (this.footBlock_ == null)
				return;
			this.checkFootBlockKind_ = this.footBlock_.kind_;
		}

		public void ResetFootBlock()
		{
			this.checkFootBlockKind_ = -1;
		}

		public void DrawFukidashi(Graphics g, string strOrg, string color)
        {
			// The text is translated through Language.LT and trimmed. The balloon is placed from
			// the human's own x_ and y_, not from any passed coordinates.
			String text = bririlin.unity.util.Language.LT(strOrg, string.Empty).Trim();

			bririlin.unity.ui.Balloon b = new bririlin.unity.ui.Balloon(text, -15972869);
			// "赤" is the only colour name that changes the text colour.
			if (color == "赤")
			{
				b.TextColor = -51144;
			}
			b.Draw(g, x_ + 14f, y_ - 23f);
		}

		public void DrawFukidashi(Graphics g, string strOrg)
        {
			DrawFukidashi(g, strOrg, "");
		}

		/// <summary>
		/// While a chip is in use, the human takes the chip's z so it is layered with the chip.
		/// </summary>
		public void AdjustUseChipDepth()
		{
			if (!this.NowUseChip())
			{
				return;
			}
			if (this.targetChip_ != null) {
				this.z_ = (int)this.targetChip_.z_;
			}
		}

        /// <summary>
        /// Returns 0 when there is no target chip.
        /// </summary>
        public int GetTargetChipUseEndMoveX()
		{
			if(this.targetChip_ == null)
            {
				return 0;
            }

			return this.targetChip_.UseEndMoveX();
		}

		public int GetTargetChipUseEndMoveY()
		{
			if (this.targetChip_ == null)
			{
				return 0;
			}

			return this.targetChip_.UseEndMoveY();
		}

		/// <summary>
		/// The success chance is the sport stat as a percentage of the fish's required level,
		/// capped at 70, plus 3, truncated. For example, stat 5 and need 10 give 50, so 53%.
		/// </summary>
		public bool CheckFishSuccess(data.Animal fish)
		{
			bool result = false;

			float per_f = 0;
			per_f = (float)(GetStaSport_() * 100) / (float)fish.needLvSport_;

			if (per_f > 70) per_f = 70;

			int per_i = (int)(per_f + 3);

			result = apdat_.RandPer(per_i);

			int exeventProductId = 10034;
			// Until extended event flag 34 is set, every fishing attempt succeeds.
			if (!form.GameForm.ExEventFlag_[exeventProductId - 10000]) {
				result = true;
			}

			return result;
		}

		public bool CheckLikeAnimalExist()
		{
			for (int i = 0; i < form.GameForm.allAnimal_.Size(); i++)
			{
				if (form.GameForm.allAnimal_.ElementAt(i).kind_ == this.likeAnimalKind_)
				{
					return true;
				}
			}

			return false;
		}
		
		public void EmitLikeAnimalOnpu()
		{
			// The note appears when frame_ divides evenly by STATE_NAWATOBI plus a random value
			// from Random(20), and only if an animal of the liked kind exists.
			if (this.frame_ % (STATE_NAWATOBI + main.AppData.Random(20)) == 0 && this.CheckLikeAnimalExist())
			{
				apdat_.AddEffectOnpu(this.GetQuaX() + 2, this.GetQuaY() - 14);
			}
		}

		public bool GetBicycleEnable()
		{
			return this.bicycle_;
		}

		public int GetBackTime()
		{
			return this.backTime_;
		}


		/// <summary>
		/// Grants level rewards at levels 1, 7 and 14. Each tier is flagged on both this instance
		/// and the base record, so each is paid once. The else-if chain grants only the lowest
		/// unclaimed tier per call.
		/// </summary>
		public void GetRewardCheck()
		{
			Human bh = main.AppData.GetTargetBaseHuman(this.id_);
			if (bh == null)
			{
				bririlin.unity.util.Log.Print("★★★★★ GetRewardCheck でキャラ取得失敗 ★★★★★");
				return;
			}

			int talk = -1;
			int time = -1;
			string boardName = string.Empty;
			// The greeting talk string is chosen by sex and by whether age_ is 0, using strings
			// 600–603.
			if (bh.male_ == true)
			{
				if (bh.age_ == 0) {
					boardName = main.AppData.GetTargetTalkString(600);
				}
				else {
					boardName = main.AppData.GetTargetTalkString(602);
				}
			}
			else if (bh.male_ == false)
			{
				if (bh.age_ == 0)
				{
					boardName = main.AppData.GetTargetTalkString(601);
				}
				else
				{
					boardName = main.AppData.GetTargetTalkString(603);
				}
			}


			int level = bh.lv_;
			if (level >= 1 && this.getReward_[0] == false && bh.getReward_[0] == false)
			{
				apdat_.Push(form.SubForm.MakeTalkForm(this.id_, boardName));
				this.getReward_[0] = true;
				bh.getReward_[0] = true;
				talk = this.reward_A_[0];
				time = this.reward_A_[1];
			}
			else if (level >= 7 && this.getReward_[1] == false && bh.getReward_[1] == false)
			{
				apdat_.Push(form.SubForm.MakeTalkForm(this.id_, boardName));
				this.getReward_[1] = true;
				bh.getReward_[1] = true;
				talk = this.reward_B_[0];
				time = this.reward_B_[1];
			}
			else if (level >= 14 && this.getReward_[2] == false && bh.getReward_[2] == false)
			{
				apdat_.Push(form.SubForm.MakeTalkForm(this.id_, boardName));
				this.getReward_[2] = true;
				bh.getReward_[2] = true;
				talk = this.reward_C_[0];
				time = this.reward_C_[1];
			}

			if (talk != -1)
            {
				// Reward kind 10 reserves an event: the second value is the event number, and the
				// event is run instead of calling GetReward.
				if (talk == 10)                   // イベント予約
                {
					int eventNumber = time;
					data.FixEvent fev = main.AppData.GetTargetEvent(eventNumber);
					if (fev != null)
					{
						// ExeEvent(true) is called once for each entry in moveScript_.
						for (int i = 0; i < fev.moveScript_.Length; i++)
						{
							fev.ExeEvent(true);
						}
					}
					string evdesc = string.Empty;
					// A missing event gives mode -1, so no description talk is pushed.
					int evmode = fev != null ? fev.moveScript_[0][0] : -1;
					switch (evmode)
					{
						case 32: evdesc = main.AppData.GetTargetTalkString(606); break;
						case 31: evdesc = main.AppData.GetTargetTalkString(616); break;
						case 7: evdesc = main.AppData.GetTargetTalkString(608); break;
						case 8: evdesc = main.AppData.GetTargetTalkString(609); break;
						case 12: evdesc = main.AppData.GetTargetTalkString(612); break;
						case 21: evdesc = main.AppData.GetTargetTalkString(607); break;
						default: break;
					}
					if (evdesc != string.Empty)
						apdat_.Push(form.SubForm.MakeTalkForm(this.id_, evdesc));
				}
				else
				{
					this.GetReward(talk, time, level);
				}
			}
		}
	}
}
