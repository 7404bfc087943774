/*
 * Talk pairs a tag and a chara id with a line of text, and its static helpers look up entries by
 * id through main.AppData.GetTargetTalk.
 */
using UnityEngine;
using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{
	public class Talk : global::data.BaseData
	{
		public int talkTag_;
		public int charaId_;
		public string text_;

		//--------------------

		public Talk( int talkTag, int charaId, string text )
		{
			talkTag_ = talkTag;
			charaId_ = charaId;
			text_ = text;
		}
		
		public static string GetText( int id )
		{
			return main.AppData.GetTargetTalk(id).text_;
		}

		public static Talk GetTalk( int id )
		{
			return main.AppData.GetTargetTalk(id);
		}
	}
}
