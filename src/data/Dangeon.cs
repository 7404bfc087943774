/*
 * Holds one dungeon's settings: id, kind, difficulty, six per_ ratios for block types, a norma_
 * and a time_. Init zeroes every field except norma_, MakeRandom writes a fixed set of ratios and
 * a norma_ of 200, and SettingDifficulty sets time_ to 100.
 */
namespace data
{
	using Java = java.lang;

	/// <summary>
	/// ダンジョンのデータを管理するクラス。
	/// 
	/// 頻出ワード
	///	per 	：割合（パーセント）
	///	norma 	：ノルマ
	///
	/// </summary>
	public class Dangeon
	{
		public int		id_;
		public int		kind_;
		public int		dif_;
		public int		per_sand_;
		public int		per_tresure_;
		public int		per_cracks_;
		public int		per_magma_;
		public int		per_water_;
		public int		per_unbreakable_;
		public int		norma_;
		public int		time_;

		public Dangeon()
		{
			Init();
		}

		public void Init()
		{
			id_ = 0;
			kind_ = 0;
			dif_ = 0;
			per_sand_ = 0;
			per_tresure_ = 0;
			per_cracks_ = 0;
			per_magma_ = 0;
			per_water_ = 0;
			per_unbreakable_ = 0;
			time_ = 0;
		}

		public void SetPercentage(int per_sand, int per_treasure, int per_cracks, int per_magma,
			int per_water, int per_unbreakable)
		{
			per_sand_ = per_sand;
			per_tresure_	= per_treasure;
			per_cracks_	= per_cracks;
			per_magma_	= per_magma;
			per_water_ = per_water;
			per_unbreakable_ = per_unbreakable;
		}

		public void MakeRandom()
		{
			// These values are constants, so every call yields the same ratios.
			int s = 9999;
			int t = 2;
			int c = 24;
			int m = 10;
			int w = 5;
			int u = 1;

			SetPercentage(s, t, c, m, w, u);

			norma_ = 200;
		}

		public void SettingDifficulty()
		{
			time_ = 100;
		}
	}  // Dangeon
}
