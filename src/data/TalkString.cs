/*
 * TalkString has only an empty constructor and holds no data.
 */
using UnityEngine;
using bririlin.unity.util;

namespace data
{
	class TalkString
	{
		public TalkString()
		{
		}
	}
}
