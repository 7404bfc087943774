/*
 * LandMark is a buildable landmark. Its master data comes from a tab-separated row, and on top of
 * that it keeps per-instance state: level, frame counter, four skill-mastery flags and stock
 * parameters. Save data holds only the instance state and stock values. Deserialize calls InitSet
 * to copy the rest back from the master entry in main.AppData with the same id. A landmark can run
 * its main skill on request, and which effect runs depends on mainSkillId_.
 */
using UnityEngine;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace data
{
public class LandMark : BaseData
{

	public string name_;
	public int buildTime_;
	public int needParam_1;
	public int needParam_2;
	public int needParam_3;
	public int needParam_4;
	public int needParam_5;
	public int stockParam_1;
	public int stockParam_2;
	public int stockParam_3;
	public int stockParam_4;
	public int stockParam_5;
	public string skillName_;
	public int skillKind_;
	public int skillVal_;
	public int chipTagId_;
	public int mainSkillId_;

	public int skillLv_1;
	public int skillID_1;
	public int skillLv_2;
	public int skillID_2;
	public int skillLv_3;
	public int skillID_3;
	public int skillLv_4;
	public int skillID_4;

	public bool masterSkillLv_1;
	public bool masterSkillLv_2;
	public bool masterSkillLv_3;
	public bool masterSkillLv_4;

	/// <summary>
	/// ExeSkill case 0 picks from these ids, each equally likely per draw.
	/// </summary>
	public int[] FallBlockIdList_ = {0,2,10,13,14,16,17,23,24,27,32,34,36
							};

	public int lv_;
	public Chip targetChip_;
	public int frame_;

    public static int KIND_LANDMARK_ALL = 0;

	public LandMark()
	{
		Init();
	}

	/// <summary>
	/// Init runs first so that frame_, lv_ and the mastery flags have their defaults; Load sets
	/// only the master-data fields.
	/// </summary>
	public LandMark( int id, string src )
	{
		Init();//一応。

		id_ = 0;//データバージョン考えずにきっちり0にする。
		Load( src );
	}

	public void Init()
	{
		frame_ = 0;
		lv_ = 1;

		masterSkillLv_1 = false;
		masterSkillLv_2 = false;
		masterSkillLv_3 = false;
		masterSkillLv_4 = false;
	}

	/// <summary>
	/// Reads 26 columns in order: id, name, build time, five need params, five stock params, skill
	/// name, kind, value, chip tag id, main skill id, then four level/id pairs. After that it
	/// resolves targetChip_ from the chip table using chipTagId_.
	/// </summary>
	public void Load( string src )
	{
		int cnt = 0;
		string[] datas = src.Split( "\t" );

		id_ = JInteger.ParseInt( datas[cnt++] );
		name_ = datas[cnt++];
		buildTime_ = JInteger.ParseInt( datas[cnt++] );
		needParam_1 = JInteger.ParseInt( datas[cnt++] );
		needParam_2 = JInteger.ParseInt( datas[cnt++] );
		needParam_3 = JInteger.ParseInt( datas[cnt++] );
		needParam_4 = JInteger.ParseInt( datas[cnt++] );
		needParam_5 = JInteger.ParseInt( datas[cnt++] );
		stockParam_1 = JInteger.ParseInt( datas[cnt++] );
		stockParam_2 = JInteger.ParseInt( datas[cnt++] );
		stockParam_3 = JInteger.ParseInt( datas[cnt++] );
		stockParam_4 = JInteger.ParseInt( datas[cnt++] );
		stockParam_5 = JInteger.ParseInt( datas[cnt++] );
		skillName_ = datas[cnt++];
		skillKind_ = JInteger.ParseInt( datas[cnt++] );
		skillVal_ = JInteger.ParseInt( datas[cnt++] );
		chipTagId_ = JInteger.ParseInt( datas[cnt++] );
		mainSkillId_ = JInteger.ParseInt( datas[cnt++] );

		skillLv_1 = JInteger.ParseInt( datas[cnt++] );
		skillID_1 = JInteger.ParseInt( datas[cnt++] );
		skillLv_2 = JInteger.ParseInt( datas[cnt++] );
		skillID_2 = JInteger.ParseInt( datas[cnt++] );
		skillLv_3 = JInteger.ParseInt( datas[cnt++] );
		skillID_3 = JInteger.ParseInt( datas[cnt++] );
		skillLv_4 = JInteger.ParseInt( datas[cnt++] );
		skillID_4 = JInteger.ParseInt( datas[cnt++] );


		targetChip_ = new Chip();
		targetChip_ = main.AppData.GetTargetChip(chipTagId_);
	}

	/// <summary>
	/// Copies the master data for the current id_ from main.AppData. It leaves lv_, frame_ and the
	/// mastery flags as they are, so call it after id_ is set.
	/// </summary>
	public void InitSet()
	{
		LandMark nlm = main.AppData.GetTargetLandMark(id_);

		name_ = nlm.name_;
		buildTime_ = nlm.buildTime_;
		needParam_1 = nlm.needParam_1;
		needParam_2 = nlm.needParam_2;
		needParam_3 = nlm.needParam_3;
		needParam_4 = nlm.needParam_4;
		needParam_5 = nlm.needParam_5;
		stockParam_1 = nlm.stockParam_1;
		stockParam_2 = nlm.stockParam_2;
		stockParam_3 = nlm.stockParam_3;
		stockParam_4 = nlm.stockParam_4;
		stockParam_5 = nlm.stockParam_5;
		skillName_ = nlm.skillName_;
		skillKind_ = nlm.skillKind_;
		skillVal_ = nlm.skillVal_;
		chipTagId_ = nlm.chipTagId_;
		mainSkillId_ = nlm.mainSkillId_;

		skillLv_1 = nlm.skillLv_1;
		skillID_1 = nlm.skillID_1;
		skillLv_2 = nlm.skillLv_2;
		skillID_2 = nlm.skillID_2;
		skillLv_3 = nlm.skillLv_3;
		skillID_3 = nlm.skillID_3;
		skillLv_4 = nlm.skillLv_4;
		skillID_4 = nlm.skillID_4;

		targetChip_ = main.AppData.GetTargetChip(chipTagId_);
	}

	/// <summary>
	/// The counter runs from 0 to int.MaxValue-1 and then returns to 0.
	/// </summary>
	public void UpDate()
	{
		frame_ = (frame_ + 1) % int.MaxValue;
	}



	//==============================

	public string GetName()
	{
		return name_;
	}

	//-------------------------

	public void Serialize( java.io.OutputStream os )
	{
		StreamUtil.WriteByte( os, (byte)id_ );
		StreamUtil.WriteInt( os, frame_ );
		StreamUtil.WriteByte( os, (byte)lv_ );

		StreamUtil.WriteBoolean( os, masterSkillLv_1 );
		StreamUtil.WriteBoolean( os, masterSkillLv_2 );
		StreamUtil.WriteBoolean( os, masterSkillLv_3 );
		StreamUtil.WriteBoolean( os, masterSkillLv_4 );

		StreamUtil.WriteShort( os, (short)stockParam_1 );
		StreamUtil.WriteShort( os, (short)stockParam_2 );
		StreamUtil.WriteShort( os, (short)stockParam_3 );
		StreamUtil.WriteShort( os, (short)stockParam_4 );
		StreamUtil.WriteShort( os, (short)stockParam_5 );
	}

	/// <summary>
	/// Must read fields in the same order Serialize writes them.
	/// </summary>
	public void Deserialize( java.io.InputStream stream )
	{
		id_ = StreamUtil.ReadByte( stream );
		frame_ = StreamUtil.ReadInt( stream );
		lv_ = StreamUtil.ReadByte( stream );

		masterSkillLv_1 = StreamUtil.ReadBoolean( stream );
		masterSkillLv_2 = StreamUtil.ReadBoolean( stream );
		masterSkillLv_3 = StreamUtil.ReadBoolean( stream );
		masterSkillLv_4 = StreamUtil.ReadBoolean( stream );

		// Runs after id_ is read, so it can find the master entry. It runs before the stock reads,
		// so the saved stock values replace the master ones it copied.
		InitSet();//おーばーらいど

		stockParam_1 = StreamUtil.ReadShort( stream );
		stockParam_2 = StreamUtil.ReadShort( stream );
		stockParam_3 = StreamUtil.ReadShort( stream );
		stockParam_4 = StreamUtil.ReadShort( stream );
		stockParam_5 = StreamUtil.ReadShort( stream );
	}


	//============

	//アップグレード条件を決める。
	public bool CheckListUpSuggest( Chip c )
	{
		//上位の条件
		bool ok = true;
		if( c.rare_ < targetChip_.rare_-1 )ok = false;

		return ok;
	}

	public void SetTargetChip()
	{
		targetChip_ = new Chip();
		targetChip_ = main.AppData.GetTargetChip(chipTagId_);
	}

	public bool UseSkill_1_OK()
	{
		if( masterSkillLv_1 == true )return true;
		return false;
	}
	public bool UseSkill_2_OK()
	{
		if( masterSkillLv_2 == true )return true;
		return false;
	}
	public bool UseSkill_3_OK()
	{
		if( masterSkillLv_3 == true )return true;
		return false;
	}
	public bool UseSkill_4_OK()
	{
		if( masterSkillLv_4 == true )return true;
		return false;
	}


	/// <summary>
	/// Looks up the main skill by mainSkillId_ and has it draw its caption at x, y.
	/// </summary>
	public void DrawMainSkillText( bririlin.unity.ui.Graphics g, int x, int y )
	{
		BaseMainSkill bm = main.AppData.GetTargetBaseMainSkill(mainSkillId_);
		bm.DrawCaption( g, x, y );
	}

	//リクエストがきたら、発動してあげる感じ。
	public void ExeSkill( Chip c )
	{
		switch( mainSkillId_ )
		{
			case 0:
				for(int i = 0; i < 100; i++)
				{
					int fallId = FallBlockIdList_[main.AppData.Random(FallBlockIdList_.Length)];
					form.GameForm.FallBlockRandom(fallId);
				}
				break;
			case 1:
				break;
			case 2:
				form.GameForm.MakeComeBand(0,true);
				form.GameForm.MakeComeBand(0,false);
				break;
		}
	}
}

}//namespace
