/*
 * Holds one research entry read from a tab-separated row, and gives static lookups by id. Name,
 * cost and caption come from main.AppData.investData_, and talk text comes from the AppData
 * instance's talks_.
 */
using UnityEngine;
using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{
	//研究完了に必要なポイント
	public class Research : global::data.BaseData
	{

		public string tag_;
		public int id_;
		public string name_;
		public bool infinity_;
		public int timeNow_;
		public int timeEnd_;
		public string caption_;
		public int cost_;
		public int effKind_;
		public int effVal_;
		public int charaId_;
		public int endTalkId_;

		public static int RESEARCH_ALL = 0;

		/// <summary>
		/// Needs main.AppData.investData_ to be loaded already with an entry at index id, because
		/// name and cost are copied from it.
		/// </summary>
		public Research( int id )
		{
			tag_ = string.Empty;
			id_ = id;
			name_ = GetName( id );
			cost_ = GetCost( id );
		}
		
		public Research( int id, string src )
		{
			id_ = 0;//最初は。
			name_ = string.Empty;
			cost_ = 0;
			
			Load( src );
		}
		
		/// <summary>
		/// Reads the columns in this order: tag, id, name, infinity mark, cost, effect kind, effect
		/// value, end talk id, caption. A row with fewer than nine columns throws on the array
		/// index.
		/// </summary>
		public void Load( string src )
		{
			int cnt = 0;
			string[] datas = src.Split( "\t" );

			tag_ = datas[cnt++];
			id_ = JInteger.ParseInt( datas[cnt++] );
			name_ = datas[cnt++];
			// Only the exact text "〇" turns infinity_ on; any other text, empty included, leaves
			// it false.
			if( datas[cnt++] == "〇" )infinity_ = true;
			else infinity_ = false;
			cost_ = JInteger.ParseInt( datas[cnt++] );
			effKind_ = JInteger.ParseInt( datas[cnt++] );
			effVal_ = JInteger.ParseInt( datas[cnt++] );
			endTalkId_ = JInteger.ParseInt( datas[cnt++] );
			caption_ = datas[cnt++];
			// The row has no chara column, so every loaded entry gets 1.
			charaId_ = 1;
		}
		
		public static string GetName( int id )
		{
			string name = "投資" + id;
			name = main.AppData.investData_[id].name_;
			return name;
		}
		
		public static int GetCost( int id )
		{
			int cost = 555;
			cost = main.AppData.investData_[id].cost_;
			return cost;
		}
		
		public static string GetCaption( int id )
		{
			string cap = string.Empty + id;
			cap = main.AppData.investData_[id].caption_;
			return cap;
		}

		public static string GetTalk( int id )
		{
			return main.AppData.GetInstance().talks_[id];
		}
	}
}
