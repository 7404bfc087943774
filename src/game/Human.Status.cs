/*
 * Handles a character's rewards, stat growth, stamina, income, levels, home area and checks on
 * neighbouring tiles. Stat growth runs in two steps. CheckProgressStatus fills the shared
 * four-slot buffer tUpStaList_ (sport, IQ, sense, charm) and leaves at most one gain in it.
 * ExeUpStatus then applies each nonzero slot through SetProgressEff, which writes into the base
 * data from GetHumanBaseData(id_), and clears the buffer. GetReward pushes a talk form and
 * kind-specific forms onto apdat_, and GetRewardRare maps the same reward kinds to a rarity.
 */
using System ;
using Assets.Scripts.data;
using bririlin.unity.util;
using java.util;
using main;

namespace  game
{
using data;

public partial class Human
{

/// <summary>
/// Maps reward kind 0–9 to a talk kind (605–614, then 604 for kind 0) and pushes that talk form if
/// it exists. It then grants the reward. Kinds 0, 1, 2, 8 and 9 also push a message form, while
/// kinds 3–7 only unlock or add entries. Any other kind grants nothing, and tLv only scales the
/// kind 0 money.
/// </summary>
public void GetReward(int kind, int val, int tLv)
{
	int fKind = 0;
	switch(kind)
	{
	case 0:
		fKind = 605;
		break;
	case 1:
		fKind = 606;
		break;
	case 2:
		fKind = 607;
		break;
	case 3:
		fKind = 608;
		break;
	case 4:
		fKind = 609;
		break;
	case 5:
		fKind = 610;
		break;
	case 6:
		fKind = 611;
		break;
	case 7:
		fKind = 612;
		break;
	case 8:
		fKind = 613;
		break;
	case 9:
		fKind = 614;
		break;
	}
	int r = AppData.Random(2);
	r = 1;
	if(kind == 0)
	{
		fKind = 604;
	}
	Talk talk = main.AppData.GetTargetTalk(fKind);
	// A missing talk only logs; the reward below is still granted.
	if(talk == null)
	{
		Log.Print ("◆◆◆ MakeTalkForm エラー talkKind : " + fKind + " ◆◆◆");
	}
	else
	{
		apdat_.Push( form.SubForm.MakeTalkForm(id_, talk) );
	}

	string str = string.Empty;
	switch(kind)
	{
	case 0:
		{
			if(r == 1)
			{
				// Base amount is (Random(4) + 5) * 1000. tLv 7 multiplies it by 4 and tLv 14 by 8,
				// while other levels leave it unchanged. For example, a roll giving 6 at tLv 7
				// yields 24000.
				int rw = AppData.Random(4) + 5;
				rw *= 1000;
				if(tLv == 1) rw *= 1;
				if(tLv == 7) rw *= 4;
				if(tLv == 14) rw *= 8;
				// The amount fills the <0> placeholder of the translated template; the form is
				// pushed before the money is added.
				string rewardPrice001 = StringUtil.Replace(LT("お金を\n<co=2222FF><0>Ｇ</co>もらいました"), rw + string.Empty );
				apdat_.Push( form.SubForm.MakeEventForm(rewardPrice001, string.Empty, true) );
				apdat_.AddMoney(rw);
			}
			else
			{
				int rw = 1;
				// The name and count are passed tab-joined for the <0> and <1> placeholders.
				string rewardPrice002 = StringUtil.Replace(LT("<0>を\n<co=2222FF><1>枚</co>もらいました"), form.GameForm.wanpakuName_ + "\t" + rw);
				apdat_.Push( form.SubForm.MakeEventForm(rewardPrice002, string.Empty, true) );
				form.GameForm.AddMedal(rw);
			}
		}
		break;
	case 1:
		{
			// val is a chip id here; the looked-up chip's kind_, not val, is what gets added.
			Chip c = main.AppData.GetTargetChip(val);
			form.GameForm.AddHaveChip(c.kind_);
			string rewardPrice003 = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらいました"), c.name_);
			apdat_.Push( form.SubForm.MakeEventForm(rewardPrice003, string.Empty, true) );
		}
		break;
	case 2:
		{
			Animal a = main.AppData.GetTargetAnimal(val);
			string rewardPrice004 = StringUtil.Replace(LT("<co=2222FF><0></co>が\nやってきました"), a.name_);
			// An animal reward only pushes a newcomer form carrying val; this method adds no
			// animal itself.
			apdat_.Push( form.SubForm.MakeNewComerForm(rewardPrice004, string.Empty, val) );
		}
		break;
	case 3:
		form.GameForm.SetInvestAvailable_(val);
		break;
	case 4:
		form.GameForm.SetResearchAvailable_(val);
		break;
	case 5:
		form.GameForm.AddNewBbsData(0, val, 9);
		break;
	case 6:
		form.GameForm.AddNewBbsData(1, val, 10);
		break;
	case 7:
		form.GameForm.AddNewChallenge(val);
		break;
	case 8:
		{
			Item item = main.AppData.GetTargetItem(val);
			form.GameForm.AddHaveItem(item.kind_);
			string rewardPrice005 = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらいました"), item.name_);
			apdat_.Push( form.SubForm.MakeEventForm(rewardPrice005, string.Empty, true) );
		}
		break;
	case 9:
		{
			Block block = main.AppData.GetTargetBlock(val);
			form.GameForm.AddHaveBlock(block.kind_);
			string rewardPrice006 = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらいました"), block.name_);
			apdat_.Push( form.SubForm.MakeEventForm(rewardPrice006, string.Empty, true) );
		}
		break;
	default:
		break;
	}
}

/// <summary>
/// Returns the rarity for a reward kind and value in GetReward's scheme. Money gives 0, kinds 3–7
/// are fixed at 3, and chips, animals, items and blocks read their own data. Unknown kinds return
/// 0.
/// </summary>
public static int GetRewardRare(int rewardKind, int rewardVal)
{
	int ret = 0;
	switch(rewardKind)
	{
	case 0:
		{
			ret = 0;
		}
		break;
	case 1:
		{
			Chip c = main.AppData.GetTargetChip(rewardVal);
			ret = c.GetRareFromKind(c.kind_);
		}
		break;
	case 2:
		{
			Animal a = main.AppData.GetTargetAnimal(rewardVal);
			ret = a.GetRareFromKind();
		}
		break;
	case 3:
		{
			ret = 3;
		}
		break;
	case 4:
		{
			ret = 3;
		}
		break;
	case 5:
		{
			ret = 3;
		}
		break;
	case 6:
		{
			ret = 3;
		}
		break;
	case 7:
		{
			ret = 3;
		}
		break;
	case 8:
		{
			Item item = main.AppData.GetTargetItem(rewardVal);
			ret = item.rare_;
		}
		break;
	case 9:
		{
			Block b = main.AppData.GetTargetBlock(rewardVal);
			ret = b.rare_;
		}
		break;
	default:
		break;
	}
	return ret;
}

public Job GetJob()
{
	return main.AppData.GetTargetJob(jobId_);
}

/// <summary>
/// Rolls a stat gain after using chip c and returns true when a stat rose. It returns false early
/// when band_ is set or Random(3) &lt;= 1. Each stat's gap between the chip's progress value and
/// the current base stat is scaled by a random percent. CulcPercent turns it into a chance and
/// AdjustStatus into a step.
/// </summary>
public bool CheckProgressStatus(Chip c)
{
	if(band_) return false;
	if(AppData.Random(3) <= 1) return false;

	bool towerActivateFlag = false;

	// Clear the shared buffer so leftovers from an earlier call are not applied.
	tUpStaList_[0] = 0;
	tUpStaList_[1] = 0;
	tUpStaList_[2] = 0;
	tUpStaList_[3] = 0;

	int[] pList = c.GetProgressStaList();
	// Gap between the chip's target and the base stat; it is negative when the human already
	// exceeds the target.
	int pSport = pList[0] - form.GameForm.GetHumanBaseData(this.id_).staSport_;
	int pIQ    = pList[1] - form.GameForm.GetHumanBaseData(this.id_).staIQ_;
	int pSense = pList[2] - form.GameForm.GetHumanBaseData(this.id_).staSense_;
	int pCharm = pList[3] - form.GameForm.GetHumanBaseData(this.id_).staCharm_;

	// A negative target disables that stat for this roll.
	if(pList[0] < 0) pSport = 0;
	if(pList[1] < 0) pIQ = 0;
	if(pList[2] < 0) pSense = 0;
	if(pList[3] < 0) pCharm = 0;

	// Scale each gap by Random(100)/100 with truncating integer division; for example, gap 80 with
	// roll 50 gives 40.
	pSport = pSport * AppData.Random(100) / 100;
	pIQ = pIQ * AppData.Random(100) / 100;
	pSense = pSense * AppData.Random(100) / 100;
	pCharm = pCharm * AppData.Random(100) / 100;

	// The chance comes from the scaled gap before AdjustStatus shrinks it to -3..3. Swapping the
	// order would feed the small step into CulcPercent. For example, 40 gives a 30 percent chance
	// and a step of +2.
	int cul_iPSport = CulcPercent(pSport);
	int cul_iPIQ = CulcPercent(pIQ);
	int cul_iPSense = CulcPercent(pSense);
	int cul_iPCharm = CulcPercent(pCharm);

	pSport = AdjustStatus(pSport);
	pIQ = AdjustStatus(pIQ);
	pSense = AdjustStatus(pSense);
	pCharm = AdjustStatus(pCharm);

	if(apdat_.RandPer(cul_iPSport))
	{
		tUpStaList_[0] = pSport;
	}
	if(apdat_.RandPer(cul_iPIQ))
	{
		tUpStaList_[1] = pIQ;
	}
	if(apdat_.RandPer(cul_iPSense))
	{
		tUpStaList_[2] = pSense;
	}
	if(apdat_.RandPer(cul_iPCharm))
	{
		tUpStaList_[3] = pCharm;
	}

	int hitCnt = 0;
	if(tUpStaList_[0] != 0) hitCnt++;
	if(tUpStaList_[1] != 0) hitCnt++;
	if(tUpStaList_[2] != 0) hitCnt++;
	if(tUpStaList_[3] != 0) hitCnt++;


	// Keep at most one gain. Starting at a random slot and wrapping with i % 4, nonzero slots are
	// zeroed until one remains. For example, hits in slots 1 and 3 with start 2 clear slot 3 and
	// keep slot 1.
	if(hitCnt > 1)
	{
		int start = AppData.Random(4);
		for(int i = start; i < start + 4 ; i++)
		{
			int idx = i % 4;
			if(tUpStaList_[idx] != 0)
			{
				tUpStaList_[idx] = 0;
				hitCnt--;
				if(hitCnt <= 1) break;
			}
		}
	}

	towerActivateFlag = ExeUpStatus();
	// The talk flag showTalk31_ is set only while ExEventFlag_[14] is still false; event flag
	// 10014 is set on every gain.
	if(towerActivateFlag)
	{
		if(!form.GameForm.ExEventFlag_[14])
		{
			form.GameForm.showTalk31_ = 40;
		}
		form.GameForm.SetExEventFlagTrue(10014);
	}

	return towerActivateFlag;
}

/// <summary>
/// Applies each nonzero slot of tUpStaList_, then zeroes all four slots; returns true if any slot
/// was applied.
/// </summary>
public bool ExeUpStatus()
{
	bool towerActivateFlag = false;

	int targetQX = GetQuaX();
	int targetQY = GetQuaY();

	if(tUpStaList_[0] != 0)
	{
		SetProgressEff(0, tUpStaList_[0]);
		towerActivateFlag = true;
	}
	if(tUpStaList_[1] != 0)
	{
		SetProgressEff(1, tUpStaList_[1]);
		towerActivateFlag = true;
	}
	if(tUpStaList_[2] != 0)
	{
		SetProgressEff(2, tUpStaList_[2]);
		towerActivateFlag = true;
	}
	if(tUpStaList_[3] != 0)
	{
		SetProgressEff(3, tUpStaList_[3]);
		towerActivateFlag = true;
	}

	tUpStaList_[0] = 0;
	tUpStaList_[1] = 0;
	tUpStaList_[2] = 0;
	tUpStaList_[3] = 0;

	return towerActivateFlag;
}


/// <summary>
/// Maps a scaled gap to a RandPer chance. 10–19 gives 10, 20–39 gives 20, 40–79 gives 30, 80–199
/// gives 40, and 200 or more gives 50. Values below -20 give 30, and -20 to 9 give 0.
/// </summary>
public int CulcPercent(int val)
{
	int iPer = 0;
	if(val >= 200)
	{
		iPer = 50;
	}
	else if(val >= 100)
	{
		iPer = 40;
	}
	else if(val >= 80)
	{
		iPer = 40;
	}
	else if(val >= 60)
	{
		iPer = 30;
	}
	else if(val >= 40)
	{
		iPer = 30;
	}
	else if(val >= 20)
	{
		iPer = 20;
	}
	else if(val >= 10)
	{
		iPer = 10;
	}
	else if(val < -20)
	{
		iPer = 30;
	}
	return iPer;
}

/// <summary>
/// Turns a gap into a step of at most 3 either way: 1–29 gives 1, 30–49 gives 2 and 50 or more
/// gives 3, mirrored for negatives; 0 stays 0.
/// </summary>
public int AdjustStatus(int val)
{
	int aVal = 0;
	if(val > 0)
	{
		if(val >= 50) aVal = 3;
		else if(val >= 30) aVal = 2;
		else if(val > 0) aVal = 1;
	}
	else
	{
		if(val <= -50) aVal = -3;
		else if(val <= -30) aVal = -2;
		else if(val <  0) aVal = -1;
	}
	return aVal;
}

/// <summary>
/// Aura bonuses stack (yellow +1, red +3, rainbow +5), so all three add 9, and the flags are read
/// before EraseAura2 runs. The popup shows the boosted value, and the same value is added to the
/// stat chosen by kind (0 sport, 1 IQ, 2 sense, 3 charm). Other kinds only show the popup.
/// </summary>
public void SetProgressEff(int kind, int val)
{
	if(fireNowYellow_)
	{
		val += 1;
	}

	if(fireNowRed_)
	{
		val += 3;
	}


	if(fireNowRainbow_)
	{
		val += 5;
	}


	EraseAura2();

	apdat_.AddEffectStatusUp(GetQuaX() + 8, GetQuaY()-13, kind, val, productId_);

	switch(kind)
	{
	case 0:
		form.GameForm.GetHumanBaseData(this.id_).staSport_ += val;
		break;
	case 1:
		form.GameForm.GetHumanBaseData(this.id_).staIQ_ += val;
		break;
	case 2:
		form.GameForm.GetHumanBaseData(this.id_).staSense_ += val;
		break;
	case 3:
		form.GameForm.GetHumanBaseData(this.id_).staCharm_ += val;
		break;
	default:
		break;
	}
}

public int GetStaminaFromJob()
{
	int val = 0;
	Job j = main.AppData.GetTargetJob(jobId_);
	if(j != null)
	{
		val += main.AppData.GetTargetJob(jobId_).GetStaminaBoost();
	}
	return val;
}

/// <summary>
/// 100 plus the job boost plus 10 per level, plus effVal_ times the owned count for comp items 24,
/// 25 and 26, capped at LV_MAX. For example, level 3 with no boost or items gives 130.
/// </summary>
public int GetStaminaMax()
{
	int val = 0;

	val = 100 + GetStaminaFromJob();
	val += GetLv() * 10;

	int iId = 24;
	CompItem hKogubu = main.AppData.GetTargetCompItem(iId);
	int hasKogubu = form.GameForm.GetHaveCompItem(iId);
	val += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);

	iId = 25;
	hKogubu = main.AppData.GetTargetCompItem(iId);
	hasKogubu = form.GameForm.GetHaveCompItem(iId);
	val += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);

	iId = 26;
	hKogubu = main.AppData.GetTargetCompItem(iId);
	hasKogubu = form.GameForm.GetHaveCompItem(iId);
	val += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);
	if(val > LV_MAX) val = LV_MAX;
	return val;
}

/// <summary>
/// Frame from interest_ as a truncated percent of GetStaminaMax: 60 or more gives 0, 30–59 gives 1
/// and above 0 gives 2. When the percent truncates to 0, the frame is still 2 if interest_ is
/// positive, so interest_ 1 of 130 gives 2.
/// </summary>
public int GetStaminaGaugeFrame()
{
	int gFrame = 0;
	int per = interest_ * 100 / GetStaminaMax();
	if(per >= 60)
	{
		gFrame = 0;
	}
	else if(per >= 30)
	{
		gFrame = 1;
	}
	else if(per > 0)
	{
		gFrame = 2;
	}
	else if(per == 0)
	{
		if(interest_ <= 0)
		{
			gFrame = 3;
		}
		else
		{
			gFrame = 2;
		}
	}
	return gFrame;
}

/// <summary>
/// Job income times 1 + (level - 1) / 10 from the base human's level, truncated; income 200 at
/// level 4 gives 260.
/// </summary>
public int GetIncome()
{
	Human human = GetThisBaseHuman();;
	int val = 0;
	val = GetJob().GetIncome();
	int lv = human.GetLv() - 1;
	double d = 1.0;
		d = 1.0 + ((double)lv / 10.0) ;
	val = (int)(val * d);
	return val;
}

/// <summary>
/// One tenth of job income, truncated, which matches the per-level step in GetIncome's multiplier.
/// </summary>
public int GetLvUpIncomeUp()
{
	int val = 0;
	val = (int)( ((double)GetJob().GetIncome()) / 10.0);
	return val;
}

/// <summary>
/// lv_ is zero-based, so the reported level adds 1; it is read from GetThisBaseHuman(), not this
/// instance.
/// </summary>
public int GetLv()
{
	return GetThisBaseHuman().lv_+1;
}

/// <summary>
/// Option 0, 1 and 2 map to 3, 8 and 13; any other value gives 0.
/// </summary>
public int EventOptKindToDangeonKind(int eventOptKind) {
	int ret = 0;
	switch(eventOptKind)
	{
	case 0:
		ret = 3;
		break;
	case 1:
		ret = 8;
		break;
	case 2:
		ret = 13;
		break;
	}
	return ret;
}

/// <summary>
/// Decrements the target chip's use count and clears the liked animal's reservation before dropping
/// each reference, so neither stays claimed. It also zeroes useChipFrame_.
/// </summary>
public void ResetTarget()
{
	if(targetChip_ != null)
	{
		targetChip_.SubUseCount(1);
		targetChip_ = null;
	}
	if(likeAnimal_ != null)
	{
		likeAnimal_.reserved_ = false;
		likeAnimal_ = null;
		Log.Print ("■");
	}
	useChipFrame_ = 0;
}

/// <summary>
/// States 0, 1, 5, 10, 13 and 15 refuse a reset; every other state allows it.
/// </summary>
public bool IsResetOKState() {
	bool ret = true;
	if(state_ == 1
		|| state_ == 15
		|| state_ == 5
		|| state_ == 10
		|| state_ == 0
		|| state_ == 13
		)
	{
		ret = false;
	}
	return ret;
}

/// <summary>
/// Uses the level after next, tLv = GetLv() + 1, in (tLv + 10·tLv²)/5 + 10 with integer division.
/// For example, level 1 gives tLv 2 and (2 + 40)/5 + 10 = 18.
/// </summary>
public int GetNeedNextLvExp()
{
	if(band_) return 99999999;
	int val = 0;
	int tLv = GetLv() + 1;

	val = (tLv + 10 * tLv * tLv) / 5 + 10;

	return val;
}

/// <summary>
/// One plus Random(staIQ_)/100 from the base data, capped at 10; a roll of 350 gives 4.
/// </summary>
public int CulcGetItemAmount()
{
	int ret = 1;
	ret += AppData.Random(form.GameForm.GetHumanBaseData(this.id_).staIQ_) / 100;
	if(ret > 10) ret = 10;
	return ret;
}

/// <summary>
/// Runs only while no home is set (-1). Later chips with baseFlag_ overwrite earlier ones, so the
/// last match in allChips_ wins.
/// </summary>
public void SeekAndSetMyHome() {
	if(GetMyHomeProductId() == -1)
	{
		for(int i=0;i<form.GameForm.allChips_.Size();i++) {
			Chip c = form.GameForm.allChips_.ElementAt(i);
			if(c.baseFlag_==true) {
				SetMyHomeProductId(c.productId_);
			}
		}
	}
}

public void SetMyHomeProductId(int id) {
	myHomeProductId_ = id;
}

public int GetMyHomeProductId() {
	return myHomeProductId_;
}

/// <summary>
/// Linear search of allChips_ by productId_; returns null when no chip matches.
/// </summary>
public Chip  GetMyHome() {
	for(int i=0;i<form.GameForm.allChips_.Size();i++) {
		Chip c = form.GameForm.allChips_.ElementAt(i);
		if(c.productId_==GetMyHomeProductId()) {
			return c;
		}
	}
	return null;
}

/// <summary>
/// Builds a 60×60 grid indexed [x][y] that stays all false without a home chip. Around the home it
/// marks columns homeX-aEff..homeX+aEff and rows homeY-1-aEff..homeY+aEff-1, skipping cells off the
/// grid. For example, a home at (10,10) with aEff 1 marks x 9–11 and y 8–10.
/// </summary>
public bool[][] GetNearArea(bool live)
{
	bool[][] bArray = JTool.MakeArray<bool[][]>(new int[]{60, 60});
	for(int i = 0; i < 60; i++)
	{
		for(int i2 = 0; i2 < 60; i2++)
		{
			bArray[i][i2] = false;
		}
	}

	Chip fChip = GetMyHome();
	if(fChip != null)
	{
		int homeQuaX = (int)fChip.x_;
		int homeQuaY = (int)fChip.y_;
		int aEff = fChip.aroundEffMass_;
		for(int fy = homeQuaY-1-aEff;fy < homeQuaY+aEff;fy++)
		{
			if(fy < 0 || fy >= 60) continue ;
			for(int fx = homeQuaX-aEff;fx < homeQuaX+1+aEff; fx++)
			{
				if(fx < 0 || fx >= 60) continue ;
				bArray[fx][fy] = true ;
			}
		}
	}
	return bArray;
}

/// <summary>
/// Live humans are limited to nowNearArea_, so x and y must be 0–59; others accept any point.
/// </summary>
public bool GetTargetPointInArea(int x, int y)
{
	if(live_)
	{
		return nowNearArea_[x][y];
	}
	return true;
}


public void SeekVehicle() {
}

/// <summary>
/// Later checks overwrite earlier ones, so rainbow beats red beats yellow (10, 7, 4). Any aura also
/// sets auraShowUp_.
/// </summary>
public int GetAuraSpeed()
{
	int speedVal = 0;
	if(fireNowYellow_)
	{
		speedVal = 4;
	}
	if(fireNowRed_)
	{
		speedVal = 7;
	}
	if(fireNowRainbow_)
	{
		speedVal = 10;
	}
	if(speedVal > 0)
	{
		form.GameForm.auraShowUp_ = true;
	}
	return speedVal;
}

	/// <summary>
	/// Sends a flying-object effect from offset positions near this human to near the animal. Does
	/// nothing if the product id matches no animal.
	/// </summary>
	public void MakeLikeToAnimal(int animalProductId)
	{

		Animal animal = form.GameForm.GetAnimalFromProductId(animalProductId);
		if(animal == null) return;

		int fromQuaX = GetQuaX() + 14;
		int fromQuaY = GetQuaY() - 10;
		int toQuaX = animal.GetQuaX() + 14;
		int toQuaY = animal.GetQuaY() + 8;

		apdat_.AddEffectFlyingObjectAnimal(fromQuaX, fromQuaY, toQuaX, toQuaY, animalProductId, id_);
	}

	/// <summary>
	/// Runs CheckChip on the four orthogonal neighbours. Each start point shifts by ±28/±14 per
	/// tile step, while all end at the same point near this human.
	/// </summary>
	public void CheckAroundChip()
	{
		int fromQuaX = GetQuaX() + 14;
		int fromQuaY = GetQuaY() + 5;
		int toQuaX = GetQuaX() + 18;
		int toQuaY = GetQuaY() + 6;
		CheckChip((int)x_-1, (int)y_, fromQuaX - 28, fromQuaY + 14, toQuaX, toQuaY);
		CheckChip((int)x_+1, (int)y_, fromQuaX + 28, fromQuaY - 14, toQuaX, toQuaY);
		CheckChip((int)x_, (int)y_-1, fromQuaX - 28, fromQuaY - 14, toQuaX, toQuaY);
		CheckChip((int)x_, (int)y_+1, fromQuaX + 28, fromQuaY + 14, toQuaX, toQuaY);
	}

	/// <summary>
	/// Only a 10 percent roll proceeds. On an in-grid tile, a wood map first value of 0 and a
	/// bright map value of 100 or more each spawn an effect, so one call can spawn two.
	/// </summary>
	public void CheckChip(int x, int y, int startQuaX, int startQuaY, int endQuaX, int endQuaY)
	{
		int per = 10;
		if(!apdat_.RandPer(per)) return ;

		if(x>=0 && x<60 && y >= 0 && y <60)
		{

			int[] aWood = form.GameForm.GetWoodMap(x, y);
			if(aWood[0] == 0)
			{
				apdat_.AddEffectFlyingObjectFromWood(startQuaX, startQuaY, endQuaX, endQuaY, id_);
			}

			if(form.GameForm.GetBrightMap(x, y) >= 100)
			{
				apdat_.AddEffectFlyingObjectFromWood(startQuaX, startQuaY, endQuaX, endQuaY, id_);
			}
		}
	}

	public void CheckAroundChallengeObject()
	{
		CheckChallengeObject((int)x_-1, (int)y_);
		CheckChallengeObject((int)x_+1, (int)y_);
		CheckChallengeObject((int)x_, (int)y_-1);
		CheckChallengeObject((int)x_, (int)y_+1);
	}

	/// <summary>
	/// Drains the active challenge's opt1_ by a truncated 5 percent of it plus Random(3) + 1,
	/// clamps it at 0 and shows the amount. A matching dangeon tool is checked first and returns at
	/// once; otherwise an in-grid chip doing a challenge is used. For example, opt1_ 100 with roll
	/// 1 drains 7.
	/// </summary>
	public void CheckChallengeObject(int x, int y)
	{
		for(int i=0;i<form.GameForm.dangeonTools_.Size();i++) {
			DangeonTool dt = form.GameForm.dangeonTools_.ElementAt(i);
			if(dt.IsChallengeNow() && (int)dt.x_ == x && (int)dt.y_ == y)
			{
				int d = (int)(form.GameForm.nowChallenge_.opt1_ * 0.05) + main.AppData.Random(3) + 1;
				form.GameForm.nowChallenge_.opt1_ -= d;
				if(form.GameForm.nowChallenge_.opt1_ < 0)
				{
					form.GameForm.nowChallenge_.opt1_ = 0;
				}
				int eX = dt.GetQuaX();
				int eY = dt.GetQuaY();
				apdat_.SubEffectScoreUp(eX + 15, eY + 5, d);
				return ;
			}
		}

		if(x>=0 && x<60 && y >= 0 && y <60)
		{

			Chip c = form.GameForm.GetPosChip(x, y);
			if(c != null)
			{
				if(c.IsChallengeNow())
				{
					int d = (int)(form.GameForm.nowChallenge_.opt1_ * 0.05) + main.AppData.Random(3) + 1;
					form.GameForm.nowChallenge_.opt1_ -= d;
					if(form.GameForm.nowChallenge_.opt1_ < 0)
					{
						form.GameForm.nowChallenge_.opt1_ = 0;
					}
					int eX = c.GetQuaX();
					int eY = c.GetQuaY();
					apdat_.SubEffectScoreUp(eX + 15, eY + 5, d);
				}
			}

		}
	}

	/// <summary>
	/// Square root of heal + charm + charisma, truncated, with a minimum of 3; a sum of 50 gives 7.
	/// </summary>
	public int GetCulcAnimalHeal(Animal animal) {
		int total = 0;
		total  = animal.GetParamHeal();
		total += animal.GetParamCharm();
		total += animal.GetParamCharisma();
		total = (int)Math.Sqrt(total);
		if(total < 3) total = 3;
		return total;
	}


	/// <summary>
	/// This instance's staSport_, not the base data, plus comp items 16 and 20 scaled by owned
	/// count. The sibling getters use items 17/21, 18/22 and 19/23.
	/// </summary>
	public int GetStaSport_()
	{
		int ret = staSport_;
		int iId = 16;
		CompItem hKogubu = main.AppData.GetTargetCompItem(iId);
		int hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);

		iId = 20;
		hKogubu = main.AppData.GetTargetCompItem(iId);
		hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);
		return ret;
	}

	public int GetStaIQ_()
	{
		int ret = staIQ_;
		int iId = 17;
		CompItem hKogubu = main.AppData.GetTargetCompItem(iId);
		int hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);

		iId = 21;
		hKogubu = main.AppData.GetTargetCompItem(iId);
		hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);
		return ret;
	}

	public int GetStaSense_()
	{
		int ret = staSense_;
		int iId = 18;
		CompItem hKogubu = main.AppData.GetTargetCompItem(iId);
		int hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);

		iId = 22;
		hKogubu = main.AppData.GetTargetCompItem(iId);
		hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);
		return ret;
	}

	public int GetStaCharm_()
	{
		int ret = staCharm_;
		int iId = 19;
		CompItem hKogubu = main.AppData.GetTargetCompItem(iId);
		int hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);

		iId = 23;
		hKogubu = main.AppData.GetTargetCompItem(iId);
		hasKogubu = form.GameForm.GetHaveCompItem(iId);
		ret += System.Convert.ToInt32(hKogubu.effVal_ * hasKogubu);
		return ret;
	}

	/// <summary>
	/// Setting true during round play also runs GetRewardCheck; clearing never does.
	/// </summary>
	public void SetReturnHome(bool set)
	{
		returnHome_ = set;
		if(form.GameForm.IsRoundPlay() && set)
		{
			this.GetRewardCheck();
		}
	}

	/// <summary>
	/// The reward messages pass their templates through this before filling placeholders.
	/// </summary>
	public static String LT(String text) {
		return Language.TranslateText(text, true);
	}
	

	
}
}
