/*
 * Vehicle holds a ride's stats, loaded from a tab-separated row, along with its per-ride speed and
 * frame counter. A vehicle built from a kind copies its stats from the entry main.AppData returns
 * for that kind. UpDate then raises nowSpeed_ by accel_ on each call, up to speedMax_. Only kind_
 * and nowSpeed_ are serialized, and Deserialize rebuilds the stats from kind_ before it restores
 * the speed.
 */
using UnityEngine;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;

//プレイヤが乗る乗り物達だが
//プレイヤの移動スピードはそのまま０～９９ぐらい
//踏み台ベキックに対して、その最大値をこの値にする
//あと、アクセルは追加される値を変えるだけだからなあ。

namespace data
{
public class Vehicle : BaseData
{
	// RIDETYPE;
	public const int RIDETYPE_BICYCLE = 0;
	public const int RIDETYPE_BOARD = 1;
	public const int RIDETYPE_STAND = 2;
	public const int RIDETYPE_SANRINSYA = 3;
	public const int RIDETYPE_KICK_BOARD = 4;
	public const int RIDETYPE_BALOON = 5;
	public const int RIDETYPE_DANBORU = 6;

	public int imgId_;
	public string name_;
	public int speedMax_;
	public float accel_;
	public bool fly_;

	public int rideType_;
	
	public float nowSpeed_;
	public int frame_;

	public static int KIND_VEHICLE_ALL = 0;
	public int kind_;

	public Vehicle()
	{
	}
	
	public Vehicle( int kind )
	{
		kind_ =kind;
		InitSet();
	}
	
	public Vehicle(int id,string src)
	{
		id_ = 0;//データバージョン考えずにきっちり0にする。
		Load( src );
	}
	
	//data読み込み
	public void Load(string src)
	{
		int cnt = 0;
		// Columns are read in order: id, name, image id, max speed, acceleration in tenths, fly
		// flag, ride type.
		string[] datas = src.Split("\t");
		
		id_ = JInteger.ParseInt(datas[cnt++]);
		name_ = datas[cnt++];
		imgId_ = JInteger.ParseInt(datas[cnt++]);
		speedMax_ = JInteger.ParseInt(datas[cnt++]);
		accel_ = JInteger.ParseInt(datas[cnt++]);
		// Float division, so a column value of 15 gives an accel_ of 1.5.
		accel_ /= 10;
		// Any non-empty text in this column means the vehicle flies.
		if( datas[cnt++] != string.Empty )fly_ = true;
		else fly_ = false;
		
		rideType_ = JInteger.ParseInt(datas[cnt++]);
	}
	
	public void InitSet()
	{
		Vehicle v = main.AppData.GetTargetVehicle(kind_);
		name_ = v.name_;
		imgId_ = v.imgId_;
		speedMax_ = v.speedMax_;
		accel_ = v.accel_;
		rideType_ = v.rideType_;
		nowSpeed_ = 0;
		frame_ = 0;
	}

	//speedは運転テーブルに返していくのでdataにスピードはいいかなあ
	public int GetSpeed()
	{
		return (int)nowSpeed_;
	}
	
	public int GetImgId()
	{
		return imgId_;
	}
	
	public int GetRideType()
	{
		return rideType_;
	}
	
	public void UpDate()
	{
		// The counter wraps to zero: int.MaxValue-1 plus one becomes int.MaxValue, and the modulo
		// turns that into 0.
		frame_ = ( frame_ +1 ) % int.MaxValue;
		nowSpeed_ += accel_;
		// With accel_ 1.5 and speedMax_ 10, the seventh call reaches 10.5, which is clamped to 10.
		if( nowSpeed_ >= speedMax_ )
		{
			nowSpeed_ = speedMax_;
		}
	}
	
	public void DoMaxSpeed()
	{
		nowSpeed_ = speedMax_;
	}
	
	public void Serialize( java.io.OutputStream os )
	{
		StreamUtil.WriteByte( os, (byte)kind_ );
		StreamUtil.WriteFloat( os, nowSpeed_ );
	}
	
	public void Deserialize( java.io.InputStream stream )
	{
		kind_ = StreamUtil.ReadByte( stream );
		InitSet();//おーばーらいど
		// This read must come after InitSet, because InitSet resets nowSpeed_ to 0.
		nowSpeed_ = StreamUtil.ReadFloat( stream );
	}

	public void LoadInit(bool nowChallenge)
	{
	}

}

}
