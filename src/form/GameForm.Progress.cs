/*
 * Advances the park's timed progress on static state shared by every part of GameForm. Monthly
 * totals grow through the AddMonth helpers and are reset by InitMonthDataAll. Contest scoring
 * caches three evaluation sums in CulcConcPointList, which GetConcPointA, B and C then divide by a
 * threshold built from difficulty and contest level. UpdateNowChallenge moves the running
 * challenge forward on the game clock; when it ends, the method pushes the result form, grants
 * rewards and clears the slot. Investments count up one step per DoInvestDevelop call and apply
 * their effect through GetInvestEffect, while the vehicle and event-area methods tick per-job
 * experience and per-point timers.
 */
using bririlin.unity.form;
using bririlin.unity.util;
using data;
using game;
using java.util;
using Assets.Scripts.data;

namespace form
{
	// GameForm: 月ごとのデータ、コンクール、チャレンジ、投資・研究、イベントの進行
	public partial class GameForm : MyFormBase
	{
		// 乗り物を覚えるのに必要な経験
		public static int VEHICLE_NEED_EXP = 100;

		// コンクールの評価値 (CulcConcPointList で計算)
		public static int concEvaScene_ = 0;
		public static int concEvaFun_ = 0;
		public static int concEvaHeal_ = 0;

		// チャレンジの時間を進めるための前回の時刻
		public static int prevChallengeTime_ = -1;

		//----------------------------------------------------------------
		// 月ごとのデータ

		public static void InitMonthDataAll()
		{
			// Zeroes the four totals that the AddMonth methods accumulate; monthIncome_ is what
			// GetAllHumanIncome later returns.
			monthHeal_ = 0;
			monthIncome_ = 0;
			monthSatisfy_ = 0;
			monthVisitor_ = 0;
		}

		public static void AddMonthHeal(int add)
		{
			monthHeal_ += add;
		}

		public static void AddMonthIncome(int add)
		{
			monthIncome_ += add;
		}

		public static void AddMonthSatisfy(int add)
		{
			monthSatisfy_ += add;
		}

		public static void AddMonthVisitor(int add)
		{
			monthVisitor_ += add;
		}

		//----------------------------------------------------------------
		// コンクール

		public static int GetConcourLV(int id)
		{
			// Falls back to level 1 for an out-of-range id or a stored level below 1, so
			// GetConcPoint never multiplies its threshold by zero or a negative level.
			if (id < 0 || id >= allConcourLv_.Length || allConcourLv_[id] < 1) return 1;
			return allConcourLv_[id];
		}

		//参加できるコンクールにする
		public static void SetConcourOK(int id)
		{
			// Only raises an unset level to 1 and keeps any higher level; the id must be a valid
			// index into allConcourLv_.
			if (allConcourLv_[id] < 1) allConcourLv_[id] = 1;
		}

		//応募しているコンクール (なければ -1)
		public static int GetNowEntryConcour()
		{
			// Reads slot 12 of the save data's int array; a negative value means there is no
			// entry, and CheckAndGotoConcour relies on that.
			return main.AppData.GetInstance().save_.ints[12];
		}

		//応募しているコンクールがあれば出発する
		public void CheckAndGotoConcour()
		{
			if (GetNowEntryConcour() < 0) return;
			Push(SubForm.MakeConcourForm());
		}

		//園の評価値を計算しておく
		public static void CulcConcPointList()
		{
			// Scene sums nature and sight, fun sums fun and sport, and heal sums comfort and
			// clean. This must run before the getters or the GetConcPoint methods, because they
			// only read these cached fields.
			concEvaScene_ = GetAllBlockNatureSum() + GetAllSightSum();
			concEvaFun_ = GetAllBlockFunSum() + GetAllBlockSportSum();
			concEvaHeal_ = GetAllBlockComfortSum() + GetAllBlockCleanSum();
		}

		public static int GetConcEvaVal_SCENE()
		{
			return concEvaScene_;
		}

		public static int GetConcEvaVal_FUN()
		{
			return concEvaFun_;
		}

		public static int GetConcEvaVal_HEAL()
		{
			return concEvaHeal_;
		}

		//評価値をコンクールの難しさで割った点 (100 で満点)
		static int GetConcPoint(int val, int diff)
		{
			// The threshold grows with both difficulty and the entered contest's level. For
			// example, diff 1 at level 2 gives (1+1)*100*2 = 400, so a value of 300 scores
			// 300*100/400 = 75 and a value of 400 scores the full 100.
			int need = (diff + 1) * 100 * GetConcourLV(SubForm.nowEntryId);
			// Guards the division when diff is -1 or lower; with need forced to 1, the score
			// becomes val*100.
			if (need <= 0) need = 1;
			int point = val * 100 / need;
			// A negative evaluation is clamped to 0, but there is no upper clamp, so values above
			// the threshold score over 100.
			if (point < 0) point = 0;
			return point;
		}

		public static int GetConcPointA(Award a)
		{
			return GetConcPoint(concEvaScene_, a.diff_1);
		}

		public static int GetConcPointB(Award a)
		{
			return GetConcPoint(concEvaFun_, a.diff_2);
		}

		public static int GetConcPointC(Award a)
		{
			return GetConcPoint(concEvaHeal_, a.diff_3);
		}

		//園にいる客のレベルの合計
		public static int GetAllHumanLvSum()
		{
			int ret = 0;
			for (int i = 0; i < allHumans_.Size(); i++)
			{
				ret += allHumans_.ElementAt(i).lv_;
			}
			return ret;
		}

		public static int GetAllAnimalLvSum()
		{
			int ret = 0;
			for (int i = 0; i < allAnimal_.Size(); i++)
			{
				ret += allAnimal_.ElementAt(i).GetLv();
			}
			return ret;
		}

		//今月のお客さんからの収入
		public static int GetAllHumanIncome()
		{
			return monthIncome_;
		}

		//----------------------------------------------------------------
		// チャレンジ

		public static void AddNewChallenge(int tagId)
		{
			// challengeOpen_ and challengeNew_ are both sized CONTEST_NEW_ALL, so this one length
			// check covers both writes; tags outside the range are ignored.
			if (tagId < 0 || tagId >= challengeOpen_.Length) return;
			challengeOpen_[tagId] = true;
			challengeNew_[tagId] = true;
		}

		public static void AddNewChallengeAll()
		{
			// Opens every tag in the challenge table; any invalid tag is dropped by
			// AddNewChallenge.
			for (int i = 0; i < main.AppData.challengeData_.Length; i++)
			{
				AddNewChallenge(main.AppData.challengeData_[i].tagId_);
			}
		}

		//今開催できるチャレンジ
		public static Vector<Challenge> GetNowAvailChallenge()
		{
			Vector<Challenge> ret = new Vector<Challenge>();
			for (int i = 0; i < main.AppData.challengeData_.Length; i++)
			{
				Challenge c = main.AppData.challengeData_[i];
				// Entries of KIND_NONE are never listed.
				if (c.kind_ == Challenge.KIND_NONE) continue;
				int tag = c.tagId_;
				// A challenge is listed if its difficulty is 1 or lower, if it has been cleared
				// before, or if its tag is marked open or new. A tag outside challengeOpen_ can
				// still pass through the first two tests.
				bool open = c.diff_ <= 1 || c.clearCount_ > 0;
				if (tag >= 0 && tag < challengeOpen_.Length && (challengeOpen_[tag] || challengeNew_[tag])) open = true;
				if (open) ret.AddElement(c);
			}
			return ret;
		}

		public static void SetNowChallenge(int tagId)
		{
			nowChallenge_ = new Challenge(tagId);
			// Resetting the sentinel makes the first UpdateNowChallenge call only record the
			// clock, so no time is credited for the gap before the challenge began.
			prevChallengeTime_ = -1;
			// Only fishing challenges run FirstExe at setup.
			if (nowChallenge_.kind_ == Challenge.KIND_FISHING)
			{
				nowChallenge_.FirstExe();
			}
		}

		public static void SetEggMode(bool set)
		{
			nowSetChallengeEgg_ = set;
		}

		public static void SetNaegiMode(bool set)
		{
			nowSetChallengeNaegi_ = set;
		}

		//開催中のチャレンジの時間を進め、終わったら結果を出す
		public void UpdateNowChallenge()
		{
			if (nowChallenge_.kind_ == Challenge.KIND_NONE) return;
			// While the egg or Naegi placement flag is set, the challenge is frozen: neither
			// UpDate nor the clock bookkeeping below runs.
			if (nowSetChallengeEgg_ || nowSetChallengeNaegi_) return;
			nowChallenge_.UpDate();
			int time = apdat_.GetTime();
			int hour = time / 3600;
			// Time is taken as seconds, with hour = time / 3600, and is credited four-fold only
			// from hour 8 through CHALLENGE_STOP_HOUR inclusive. For example, prev 32400 and now
			// 32460 give hour 9 and AddTime(240). A clock that went back or did not move adds
			// nothing.
			if (prevChallengeTime_ >= 0 && time > prevChallengeTime_ && hour >= 8 && hour <= CHALLENGE_STOP_HOUR)
			{
				nowChallenge_.AddTime((time - prevChallengeTime_) * 4);
			}
			// Recorded even outside the counting hours, so the next delta starts from now instead
			// of spanning the off-hours.
			prevChallengeTime_ = time;
			if (!nowChallenge_.IsEnd()) return;
			// The result form is pushed, and EndExe runs, before SubForm.challengeResultSuccess_
			// is read; challengeClearForce_ grants the reward and clear count regardless of that
			// flag.
			Push(SubForm.MakeChallengeResultForm(nowChallenge_));
			nowChallenge_.EndExe();
			if (SubForm.challengeResultSuccess_ || challengeClearForce_)
			{
				nowChallenge_.GetReward();
				Challenge data = main.AppData.GetTargetChallenge(nowChallenge_.tagId_);
				if (data != null) data.clearCount_++;
			}
			// Clearing the force flag and both placement ids, then installing an empty Challenge
			// and the -1 sentinel, leaves the slot ready for the next SetNowChallenge.
			challengeClearForce_ = false;
			nowChallengeEgg_ = -1;
			nowChallengeNaegi_ = -1;
			nowChallenge_ = new Challenge();
			prevChallengeTime_ = -1;
		}

		//チャレンジの卵・苗木を置ける場所
		public static bool IsSetChallengeOK(int x, int y)
		{
			// A cell qualifies only inside the restricted park area, already opened, with no chip
			// and no water; any failed test returns false at once.
			if (!CheckInnerRestrictArea(x, y)) return false;
			if (!GetOpenMap(x, y)) return false;
			if (GetPosChip(x, y) != null) return false;
			if (GetPointWaterAmount(x, y) > 0) return false;
			return true;
		}

		//卵はエリアの外の地面に置く
		public static bool CheckSetEggOk(int x, int y)
		{
			// An area kind of -1 means the cell belongs to no area; cells at depth 6 or more are
			// refused.
			if (GetAreaKind(x, y) != -1) return false;
			if (GetPosDepth(x, y) >= 6) return false;
			return true;
		}

		//----------------------------------------------------------------
		// 投資

		public static void SetInvestAvailable_(int id)
		{
			// Only the first unlock, from state 0, sets state 1, raises the new flag and posts a
			// kind-2 bulletin entry; repeated calls just rewrite nowInvestIdOrder_.
			if (investAvailable_[id] == 0)
			{
				investAvailable_[id] = 1;
				newFlagInvest_[id] = true;
				AddNewBbsData(2, id, false);
			}
			nowInvestIdOrder_[id] = id;
		}

		public static bool CheckInvestDoing()
		{
			for (int i = 0; i < investAvailable_.Length; i++)
			{
				// Values at or above Invest.PROGRESS_START mark an investment in progress.
				if (investAvailable_[i] >= Invest.PROGRESS_START) return true;
			}
			return false;
		}

		public static bool CheckNewInvestExist()
		{
			for (int i = 0; i < newFlagInvest_.Length; i++)
			{
				// Counts a new flag only while that investment is still in state 1.
				if (newFlagInvest_[i] && investAvailable_[i] == 1) return true;
			}
			return false;
		}

		public static bool CheckNewInvestId(int id)
		{
			if (id < 0 || id >= newFlagInvest_.Length) return false;
			return newFlagInvest_[id];
		}

		public static void DeleteNewInvest(int id)
		{
			if (id < 0 || id >= newFlagInvest_.Length) return;
			newFlagInvest_[id] = false;
		}

		//投資中のものを一時間進め、時間が来たら完了 (2 にして効果を出す)
		public void DoInvestDevelop()
		{
			for (int i = 0; i < investAvailable_.Length; i++)
			{
				// Elapsed steps are the stored value minus PROGRESS_START, so an investment with
				// time_ 5 that sits at PROGRESS_START completes on the fifth call.
				if (investAvailable_[i] < Invest.PROGRESS_START) continue;
				investAvailable_[i]++;
				Invest inv = new Invest(i);
				if (investAvailable_[i] - Invest.PROGRESS_START < inv.time_) continue;
				// Completion sets state 2 and zeroes restTime_ on kind-2 bulletin entries whose
				// needAmount_ equals this investment id. It then refreshes the bulletin data,
				// applies the effect and shows a popup.
				investAvailable_[i] = 2;
				for (int j = 0; j < bbsData_.Size(); j++)
				{
					if (bbsData_.ElementAt(j).kind_ == 2 && bbsData_.ElementAt(j).needAmount_ == i) bbsData_.ElementAt(j).restTime_ = 0;
				}
				UpdateBbsdataAll();
				GetInvestEffect(inv.effKind_, inv.effVal_);
				apdat_.AddPopup(inv.name_ + LT("の投資が完了しました"), 90);
			}
		}

		//投資の効果 (BBSData.rewardKind_ と同じ種類)
		void GetInvestEffect(int kind, int val)
		{
			// Kinds 0 to 8 give money, a chip, a summonable animal, another investment, a
			// research, two bulletin kinds, a challenge and an item. Every other kind, negatives
			// included, adds medals. Kinds 3 and 4 can chain further unlocks.
			switch (kind)
			{
			case 0:
				apdat_.AddMoney(val);
				break;
			case 1:
				AddHaveChip(val);
				break;
			case 2:
				SetSummonableAnimal(val);
				break;
			case 3:
				SetInvestAvailable_(val);
				break;
			case 4:
				SetResearchAvailable_(val);
				break;
			case 5:
				AddNewBbsData(0, val, 9);
				break;
			case 6:
				AddNewBbsData(1, val, 10);
				break;
			case 7:
				AddNewChallenge(val);
				break;
			case 8:
				AddHaveItem(val);
				break;
			default:
				AddMedal(val);
				break;
			}
		}

		//----------------------------------------------------------------
		// 研究

		public static void SetResearchAvailable_(int id)
		{
			// Follows the same pattern as SetInvestAvailable_: the first unlock from 0 sets state
			// 1, the new flag and a kind-3 bulletin entry, and later calls only rewrite
			// nowResearchIdOrder_.
			if (researchAvailable_[id] == 0)
			{
				researchAvailable_[id] = 1;
				newFlagResearch_[id] = true;
				AddNewBbsData(3, id, false);
			}
			nowResearchIdOrder_[id] = id;
		}

		public static bool CheckNewResearchExist()
		{
			for (int i = 0; i < newFlagResearch_.Length; i++)
			{
				// Counts a new flag only while that research is still in state 1.
				if (newFlagResearch_[i] && researchAvailable_[i] == 1) return true;
			}
			return false;
		}

		public static bool CheckNewResearchId(int id)
		{
			if (id < 0 || id >= newFlagResearch_.Length) return false;
			return newFlagResearch_[id];
		}

		public static void DeleteNewResearch(int id)
		{
			if (id < 0 || id >= newFlagResearch_.Length) return;
			newFlagResearch_[id] = false;
		}

		//----------------------------------------------------------------
		// 依頼・合成

		public static bool CheckNewQuestExist()
		{
			for (int i = 0; i < bbsData_.Size(); i++)
			{
				if (bbsData_.ElementAt(i).newFlag_) return true;
			}
			return false;
		}

		//まだ持っていない合成アイテムで、材料がそろっているものがある
		public static bool CheckNewItemGouseiExist()
		{
			for (int i = 0; i < CompItem.COMPITEM_ALL; i++)
			{
				// Composite items already owned are skipped.
				if (haveCompItemAll_[i] > 0) continue;
				int[] list = main.AppData.GetTargetCompItem(i).GetNeedItemList();
				bool ok = false;
				// The need list holds pairs of item id and count. Pairs with a negative id or a
				// count of 0 or less are skipped, and the first unmet pair stops the scan. For
				// example, {3,2, 7,1} with two of item 3 and none of item 7 fails on item 7. An
				// item whose pairs are all skipped leaves ok false, and a trailing odd element is
				// ignored.
				for (int j = 0; j + 1 < list.Length; j += 2)
				{
					if (list[j] < 0 || list[j + 1] <= 0) continue;
					ok = haveItemAll_[list[j]] >= list[j + 1];
					if (!ok) break;
				}
				if (ok) return true;
			}
			return false;
		}

		//----------------------------------------------------------------
		// 乗り物

		//職業の乗り物の経験を園にいる人数だけ増やし、たまったら乗り物を使えるようにする
		public void CheckAddVehicleResearch()
		{
			// Experience is kept per job, not per human: each human with a given job adds one per
			// call, so three of them reach VEHICLE_NEED_EXP of 100 after 34 calls.
			for (int i = 0; i < allHumans_.Size(); i++)
			{
				Job job = allHumans_.ElementAt(i).GetJob();
				if (job == null) continue;
				int jobId = job.id_;
				int vehicleId = job.GetVehicleId();
				if (vehicleId < 0 || jobId < 0 || jobId >= jobVehicleExp_.Length) continue;
				// Once the vehicle is discovered, its job gains no further experience.
				if (discoverVehicleList_[vehicleId]) continue;
				jobVehicleExp_[jobId]++;
				if (jobVehicleExp_[jobId] < VEHICLE_NEED_EXP) continue;
				discoverVehicleList_[vehicleId] = true;
				Vehicle v = main.AppData.GetTargetVehicle(vehicleId);
				apdat_.AddPopup(v.name_ + LT("が使えるようになりました"), 90);
			}
		}

		//----------------------------------------------------------------
		// イベントエリア

		//始まったイベントエリアの参加者とオプションの時間を進める
		public static void DoEventAll()
		{
			for (int i = 0; i < allEventArea_.Size(); i++)
			{
				EventArea ea = allEventArea_.ElementAt(i);
				// Areas that have not started are left untouched.
				if (!ea.IsStartOk()) continue;
				for (int j = 0; j < ea.humanPoint_.Size(); j++)
				{
					int[] p = ea.humanPoint_.ElementAt(j);
					// Each human and option point's TEMP_ACT_TIME drops by one per call and stops
					// at 0.
					if (p[EventArea.TEMP_ACT_TIME] > 0) p[EventArea.TEMP_ACT_TIME]--;
				}
				for (int j = 0; j < ea.optionPoint_.Size(); j++)
				{
					int[] p = ea.optionPoint_.ElementAt(j);
					if (p[EventArea.TEMP_ACT_TIME] > 0) p[EventArea.TEMP_ACT_TIME]--;
				}
			}
		}

		//一時間ごと: 時間の終わったイベントエリアを次の参加者のために空ける
		public static void DoEventElaTimeAll()
		{
			for (int i = 0; i < allEventArea_.Size(); i++)
			{
				EventArea ea = allEventArea_.ElementAt(i);
				if (!ea.IsStartOk()) continue;
				// An area counts as finished only when every human point's timer is 0; an area
				// with no human points also counts as finished, with nothing to mark.
				bool end = true;
				for (int j = 0; j < ea.humanPoint_.Size(); j++)
				{
					if (ea.humanPoint_.ElementAt(j)[EventArea.TEMP_ACT_TIME] > 0) end = false;
				}
				if (!end) continue;
				for (int j = 0; j < ea.humanPoint_.Size(); j++)
				{
					// Marks each human point READY_NG so the area can take the next participants.
					ea.humanPoint_.ElementAt(j)[EventArea.TEMP_READY] = EventArea.READY_NG;
				}
			}
		}
	}
}
