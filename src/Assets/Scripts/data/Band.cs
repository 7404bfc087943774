/*
 * Band entry from a tab-separated row: a tag id, a name, two timing values and fifteen slots where
 * negative values mean empty. An instance either parses a row or copies the master entry for a tag
 * id, and only the tag id goes to a stream.
 */
using System;

using java.lang;
using java.io;

using bririlin.unity.util;
using data;

namespace Assets.Scripts.data
{
	public class Band : BaseData
	{
		public string name_;

		public int tagId_;

		public int comeHour_;

		public int comeComp_;

		/// <summary>
		/// Init fills every slot with -99, which GetBandAmount skips, so only slots loaded with 0
		/// or more are counted.
		/// </summary>
		public int[] bandArray_ = new int[15];

		public static int BAND_ALL;

		public Band() {
			Init();
		}

		public Band(int tagId) {
			Init();
			main.AppData.GetTargetBand(tagId).Copy(this);
		}

		public Band(int no, string src) {
			if (apdat_ == null) {
				apdat_ = main.AppData.GetInstance();
			}
			Init();
			id_ = no;
			Load(src);
		}

		/// <summary>
		/// Reads 19 fields: tag, name, hour, comp, then one per slot in order.
		/// </summary>
		public void Load(string src) {
			int n = 0;
			string[] strArray = StringUtil.Split(src, "\t");
			this.tagId_ = JInteger.ParseInt(strArray[n++]);
			this.name_ = strArray[n++];
			this.comeHour_ = JInteger.ParseInt(strArray[n++]);
			this.comeComp_ = JInteger.ParseInt(strArray[n++]);
			for (int i = 0; i < this.bandArray_.Length; ++i) {
				this.bandArray_[i] = JInteger.ParseInt(strArray[n++]);
			}
		}

		/// <summary>
		/// Writes into the argument, not into this; the argument's name_ and id_ stay unchanged.
		/// </summary>
		public void Copy(Band band) {
			band.tagId_ = this.tagId_;
			for (int i = 0; i < this.bandArray_.Length; ++i) {
				band.bandArray_[i] = this.bandArray_[i];
			}
			band.comeComp_ = this.comeComp_;
			band.comeHour_ = this.comeHour_;
		}

		public void Init() {
			for (int i = 0; i < this.bandArray_.Length; ++i) {
				this.bandArray_[i] = -99;
				this.name_ = string.Empty;
				this.comeHour_ = -1;
				this.comeComp_ = 0;
			}
		}

		public int GetBandAmount() {
			int i = 0;
			for (int j = 0; j < this.bandArray_.Length; ++j) {
				if (this.bandArray_[j] >= 0) {
					++i;
				}
			}
			return i;
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, this.tagId_);
		}

		public void Deserialize(InputStream stream, bool nowChallenge) {
			this.tagId_ = StreamUtil.ReadInt(stream);
			LoadInit(nowChallenge);
		}

		public void LoadInit(bool nowChallenge) {
		}
	}
}
