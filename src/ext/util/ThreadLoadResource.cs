/*
 * Loads a fixed table of resources at startup, reuses any resource the caller already holds, and
 * reports progress through two counters passed by reference. Init must run first to set the table
 * and the get and set callbacks. RegistLoadSound may then route one resource id to a separate
 * loader. Load hands the previous hint and the table to ImageAtlasUtil, walks the table in order,
 * and returns the new hint. All state is static, so only one table is active at a time.
 */
using bririlin.unity.ui;

namespace ext.util
{
	/// <summary>
	/// 起動時のリソース読み込み (BootForm の読み込みスレッドから呼ばれます)。
	/// 登録表 regs の一行は { リソースID, 画像をまとめるアトラスの大きさ (-1 はまとめない) } で、
	/// 表の順に読み込みながら件数を数えます。アトラスのヒントはシステムセーブ (sysSave_.bins[3]) に持ち、
	/// 登録表が前回と同じ時だけ使います (ImageAtlasUtil)。
	/// </summary>
	public class ThreadLoadResource
	{
		public delegate ResourceManager GetFunc(int rsId);
		public delegate void SetFunc(int rsId, ResourceManager res);
		public delegate void LoadFunc(ResourceManager res);

		private static int[][] regs_ = new int[0][];
		private static GetFunc getFunc_;
		private static SetFunc setFunc_;
		private static int soundId_ = -1;
		private static LoadFunc loadSound_;

		public static void Init(int[][] regs, GetFunc getFunc, SetFunc setFunc)
		{
			regs_ = regs;
			getFunc_ = getFunc;
			setFunc_ = setFunc;
			// Init clears the sound hook, so RegistLoadSound must be called after Init or its hook
			// is lost.
			soundId_ = -1;
			loadSound_ = null;
		}

		// 読み込み済みのリソースを返す (無ければnull)
		public static void RegistGetFunc(GetFunc func)
		{
			getFunc_ = func;
		}

		// 読み込んだリソースを渡す先
		public static void RegistSetFunc(SetFunc func)
		{
			setFunc_ = func;
		}

		// サウンドのリソースだけは読み方が違うので、読み込みを任せる
		public static void RegistLoadSound(int rsId, LoadFunc func)
		{
			soundId_ = rsId;
			loadSound_ = func;
		}

		/// <summary>
		/// 登録表のリソースを全て読み込む
		/// loadCnt は読み込んだ数、loadMax は全体の数になります。
		/// 戻り値は次回のためのアトラスのヒント。
		/// </summary>
		public static byte[] Load(byte[] hint, ref int loadCnt, ref int loadMax)
		{
			// The total is set before any work so a progress display can show it from the start.
			loadMax = regs_.Length;
			loadCnt = 0;
			if (ImageAtlasUtil.Load(hint, regs_))
			{
				ImageAtlasUtil.SetHint();
			}
			for (int i = 0; i < regs_.Length; i++)
			{
				int rsId = regs_[i][0];
				ResourceManager res = (getFunc_ != null) ? getFunc_(rsId) : null;
				if (res == null)
				{
					// A resource the getter does not return is created empty and filled here, and
					// only these new resources are passed to setFunc_.
					res = new ResourceManager(null, null, null, null, null, null, null);
					if (rsId == soundId_ && loadSound_ != null)
					{
						loadSound_(res);
					}
					else
					{
						res.Load(main.AppData.RSFILENAMESS[1][rsId], 3);
					}
					if (setFunc_ != null)
					{
						setFunc_(rsId, res);
					}
				}
				// Each row is counted whether it was loaded or reused, so loadCnt ends equal to
				// loadMax.
				loadCnt++;
			}
			return ImageAtlasUtil.Save();
		}
	}
}
