/*
 * Rival is a name and chara id, read from a tab-separated row into main.AppData's rival table. The
 * id constructor copies an existing table entry into a new object. The static helpers pick an
 * entry by id or at random and read its fields.
 */
using UnityEngine;
using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{

	public class Rival : global::data.BaseData
	{
		public int id_;
		public string name_;
		public int charaId_;
		
		public static int RIVAL_ALL = 0;

		/// <summary>
		/// Copy writes this object's fields into its argument, so temp.Copy(this) fills the new
		/// instance from the table entry.
		/// </summary>
		public Rival( int id )
		{
			Rival temp = main.AppData.GetTargetRival(id);
			temp.Copy(this);
		}
		
		public Rival( int id, string src )
		{
			id_ = 0;
			name_ = string.Empty;
			Load ( src );
		}

		/// <summary>
		/// Copies from this into rival, not the other way round.
		/// </summary>
		public void Copy( Rival rival )
		{
			rival.id_ = id_;
			rival.name_= name_;
			rival.charaId_ = charaId_;
		}
		
		public static Rival GetRandomRival()
		{
			return GetRandomRival( -1 );
		}

		/// <summary>
		/// When avoidId is -1, one random index is drawn. For any other value, it keeps drawing
		/// until the index differs from avoidId.
		/// </summary>
		public static Rival GetRandomRival( int avoidId )
		{
			int size = main.AppData.rivalData_.Length;
			int rand = avoidId;
			if( avoidId != -1 )
			{
				while( rand == avoidId )
				{
					rand = main.AppData.Random(size);
				}
			}
			else
			{
				rand = main.AppData.Random(size);
			}
			
			return main.AppData.GetTargetRival(rand);
		}

		/// <summary>
		/// The columns are id, name and chara id, in that order.
		/// </summary>
		public void Load( string src )
		{
			int cnt = 0;
			string[] datas = src.Split( "\t" );

			id_ = JInteger.ParseInt( datas[cnt++] );
			name_ = datas[cnt++];
			charaId_ = JInteger.ParseInt( datas[cnt++] );
		}
		public static string GetName( int id )
		{
			Rival rival = main.AppData.GetTargetRival( id );
			string name = string.Empty;
			name = rival.name_;
			return name;
		}

		public static int GetCharaId( int id )
		{
			Rival rival = main.AppData.GetTargetRival( id );
			return rival.charaId_;
		}
	}
}
