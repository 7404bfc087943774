/*
 * Resets and updates the unlock state kept in GameForm's static fields: discovery, lock and
 * ownership arrays, summonable animals, tools, menus, Zukan lists, the gather and open maps, the
 * bottom hint string and the animal placement markers. The First and Init methods copy start
 * values from the main.AppData tables into arrays that must already have their full length, so
 * each table needs at least as many entries. Opening a cell with SetOpenMap can also spread
 * gatherable cells to its eight neighbours, which CheckGatherMap later tests.
 */
using bririlin.unity.form;
using bririlin.unity.util;
using data;
using java.util;
using Assets.Scripts.data;

namespace form
{
	// GameForm: 初期化、発見・ロック・所持・図鑑・メニューの管理
	public partial class GameForm : MyFormBase
	{
		// 下部に出す案内文字列と色
		public static string reformString_ = string.Empty;
		/// <summary>
		/// Red, green and blue in slots 0, 1 and 2, set together with reformString_.
		/// </summary>
		public static int[] reformColor_ = new int[3];
		// 新しく開いたチャレンジ
		public static bool[] challengeOpen_ = new bool[CONTEST_NEW_ALL];

		//----------------------------------------------------------------
		// 起動時・新規ゲームの初期化

		public static void InitDiscoverAll()
		{
			for (int i = 0; i < discoverChipList_.Length; i++) discoverChipList_[i] = false;
			for (int i = 0; i < discoverBlockList_.Length; i++) discoverBlockList_[i] = false;
			for (int i = 0; i < discoverJobList_.Length; i++) discoverJobList_[i] = false;
			for (int i = 0; i < discoverVehicleList_.Length; i++) discoverVehicleList_[i] = false;
		}

		public static void InitDiscoverAreaAll()
		{
			// Start values come from each area's firstDiscover_, so areaData_ needs at least
			// discoverAreaList_.Length entries.
			for (int i = 0; i < discoverAreaList_.Length; i++) discoverAreaList_[i] = main.AppData.areaData_[i].firstDiscover_;
		}

		//最初から見つかっている職業
		public static void FirstInitDiscoverJob()
		{
			for (int i = 0; i < discoverJobList_.Length; i++)
			{
				// Job flags come from the table while every vehicle is hidden again, so
				// CheckAddVehicleResearch must rediscover them.
				discoverJobList_[i] = main.AppData.jobData_[i].firstDiscover_;
			}
			for (int i = 0; i < discoverVehicleList_.Length; i++) discoverVehicleList_[i] = false;
		}

		//最初から召喚できる動物 (召喚できる動物のうち一番ありふれたもの)
		public static void InitSetFirstSummonableAnimal()
		{
			// Clears every flag first, so only animals with summonOK_, without notUse_, and with
			// rare_ at most 0 end up summonable.
			for (int i = 0; i < summonOKAnimalList_.Length; i++)
			{
				summonOKAnimalList_[i] = false;
			}
			for (int i = 0; i < summonOKAnimalList_.Length; i++)
			{
				Animal a = main.AppData.animalData_[i];
				if (a.summonOK_ && !a.notUse_ && a.rare_ <= 0) SetSummonableAnimal(i);
			}
		}

		public static void SetSummonableAnimal(int kind)
		{
			if (kind < 0 || kind >= summonOKAnimalList_.Length) return;
			summonOKAnimalList_[kind] = true;
		}

		public static void InitEnableParts()
		{
			for (int i = 0; i < enableRod_.Length; i++) enableRod_[i] = false;
			for (int i = 0; i < enableSyaberu_.Length; i++) enableSyaberu_[i] = false;
			enableGather_ = false;
			enableComerFlag_ = true;
			passBoost_ = 0;
			// Reallocated to nowHumanExist_'s length, which drops old values; nowHumanExist_ must
			// already be sized when this runs.
			charaComerFlag_ = new int[nowHumanExist_.Length];
		}

		public static void EnableSyaberu(int kind)
		{
			enableSyaberu_[kind] = true;
		}

		//使える釣り竿の一番いいもの (なければ -1)
		public static int GetEnableRodId()
		{
			// Scans from the top so the highest enabled rod wins: {true, false, true, false,
			// false} gives 2.
			for (int i = enableRod_.Length - 1; i >= 0; i--)
			{
				if (enableRod_[i]) return i;
			}
			return -1;
		}

		public static void InitHaveRoad()
		{
			for (int i = 0; i < haveRoad_.Length; i++) haveRoad_[i] = false;
			haveRoad_[0] = true;
		}

		public static void InitHaveBlock()
		{
			for (int i = 0; i < haveBlockAll_.Length; i++) haveBlockAll_[i] = 0;
		}

		public static void InitHaveChip()
		{
			for (int i = 0; i < haveChipAll_.Length; i++) haveChipAll_[i] = 0;
		}

		public static void InitBlockLvAll()
		{
			for (int i = 0; i < blockLvAll_.Length; i++) blockLvAll_[i] = 0;
			for (int i = 0; i < blockExpAll_.Length; i++) blockExpAll_[i] = 0;
		}

		//ブロックのレベルアップに必要な経験値 (レアほど多い)
		public static int GetNeedBlockExp(int lv, int rare)
		{
			// Levels past the table clamp to 99, and rarity adds tenths: lv 3 with rare 5 gives
			// 280 + 280*5/10 = 420.
			if (lv >= blockLvExpTable.Length) lv = blockLvExpTable.Length - 1;
			return blockLvExpTable[lv] + blockLvExpTable[lv] * rare / 10;
		}

		//レベルごとの必要経験値の表
		static int[] MakeBlockLvExpTable()
		{
			int[] table = new int[100];
			// Growth is quadratic: lv 0 needs 100, lv 1 needs 120, lv 10 needs 2100 and lv 99
			// needs 196120.
			for (int i = 0; i < table.Length; i++) table[i] = 100 + i * i * 20;
			return table;
		}

		//最初に持っている施設
		public static void SetChipFirstHave()
		{
			for (int i = 0; i < main.AppData.chipData_.Length; i++)
			{
				Chip c = main.AppData.chipData_[i];
				// Reads lockChipList_, so FirstSetLockChip must run first; each unlocked chip with
				// rare_ 0 is given one copy and marked discovered.
				if (c.rare_ == 0 && !lockChipList_[i])
				{
					AddHaveChip(i, 1);
					discoverChipList_[i] = true;
				}
			}
		}

		public static void SetDiscoverBlock(int kind)
		{
			if (kind < 0 || kind >= discoverBlockList_.Length) return;
			discoverBlockList_[kind] = true;
		}

		public static bool GetDiscoverChip(int id)
		{
			if (id < 0 || id >= discoverChipList_.Length) return false;
			return discoverChipList_[id];
		}

		//----------------------------------------------------------------
		// ロック

		public static void FirstSetLockChip()
		{
			for (int i = 0; i < lockChipList_.Length; i++)
			{
				// A chip starts locked whenever lock_kind_1_ is 0 or more.
				lockChipList_[i] = main.AppData.chipData_[i].lock_kind_1_ >= 0;
			}
		}

		public static void FirstSetLockArea()
		{
			for (int i = 0; i < lockAreaList_.Length; i++)
			{
				lockAreaList_[i] = main.AppData.areaData_[i].lock_first_;
			}
		}

		public static bool GetLockArea(int id)
		{
			if (id < 0 || id >= lockAreaList_.Length) return false;
			return lockAreaList_[id];
		}

		public static void SetLockArea(int id, bool val)
		{
			lockAreaList_[id] = val;
		}

		public static void AddHaveArea(int kind, int amount)
		{
			haveAreaAll_[kind] += amount;
		}

		//----------------------------------------------------------------
		// メニュー

		public static void InitMenuEnableFlag()
		{
			for (int i = 0; i < menuEnableFlag_.Length; i++) menuEnableFlag_[i] = false;
		}

		public static void SetMenuEnableFlag(int id, bool val)
		{
			menuEnableFlag_[id] = val;
		}

		public static bool GetMenuEnableFlag(int id)
		{
			return menuEnableFlag_[id];
		}

		//----------------------------------------------------------------
		// 図鑑

		public static void InitAllZukan()
		{
			for (int i = 0; i < zukanItem_.Length; i++) zukanItem_[i] = false;
			for (int i = 0; i < zukanPlant_.Length; i++) zukanPlant_[i] = false;
			for (int i = 0; i < zukanPlay_.Length; i++) zukanPlay_[i] = false;
			for (int i = 0; i < spotZukan_.Length; i++) spotZukan_[i] = false;
		}

		//----------------------------------------------------------------
		// 採取・開拓のマップ

		public static void InitGatherMap()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					gatherMap_[i][j] = false;
				}
			}
		}

		//採取できる施設 (採取マップで許された場所にある)
		public static bool CheckGatherMap(Chip c)
		{
			if (c == null) return false;
			// The chip's position is cast to int before the 60 by 60 check; enableGather_ lets any
			// chip on the map pass.
			int x = (int)c.x_;
			int y = (int)c.y_;
			if (x < 0 || y < 0 || x >= 60 || y >= 60) return false;
			return gatherMap_[x][y] || enableGather_;
		}

		public static void InitOpenMap()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					openMap_[i][j] = false;
				}
			}
		}

		//最初から開拓されている場所 (入口の周り)
		public static void FirstOpenMapSet()
		{
			// Opens x 0 to 11, capped by RESTRICT_AREA_X, and y 48 to 59, skipping rows above
			// RESTRICT_AREA_Y. With 20 and 40 that is 144 cells, and around set to true makes
			// gather cells reach x 12 and y 47.
			for (int i = 0; i < 12 && i < RESTRICT_AREA_X; i++)
			{
				for (int j = 60 - 12; j < 60; j++)
				{
					if (j < RESTRICT_AREA_Y) continue;
					SetOpenMap(i, j, true, false);
				}
			}
		}

		public static bool GetOpenMap(int x, int y)
		{
			if (x < 0 || y < 0 || x >= 60 || y >= 60) return false;
			return openMap_[x][y];
		}

		public static void SetOpenMap(int x, int y)
		{
			SetOpenMap(x, y, true, false);
		}

		//開拓する (around が true なら周りに採取できる場所を広げ、huti が true なら縁を描き直す)
		public static void SetOpenMap(int x, int y, bool around, bool huti)
		{
			if (x < 0 || y < 0 || x >= 60 || y >= 60) return;
			openMap_[x][y] = true;
			// Marks the 3 by 3 block centred on the cell, clipped at the map edges, so edge cells
			// spread to fewer neighbours.
			if (around)
			{
				for (int i = x - 1; i <= x + 1; i++)
				{
					for (int j = y - 1; j <= y + 1; j++)
					{
						if (i < 0 || j < 0 || i >= 60 || j >= 60) continue;
						gatherMap_[i][j] = true;
					}
				}
			}
			// Only sets the two flags; nothing is redrawn here.
			if (huti)
			{
				updateHutiFlag_ = true;
				updateAreaHutiFlag_ = true;
			}
		}

		//----------------------------------------------------------------
		// 案内文字列

		public static void InitReformString()
		{
			reformString_ = string.Empty;
			reformColor_[0] = 0;
			reformColor_[1] = 0;
			reformColor_[2] = 0;
		}

		public static void SetReformString(string str, int r, int g, int b)
		{
			// The string is passed through LT before it is stored, while the colour values are
			// stored as given.
			reformString_ = LT(str);
			reformColor_[0] = r;
			reformColor_[1] = g;
			reformColor_[2] = b;
		}

		//----------------------------------------------------------------
		// 動物を置ける場所の印 { x, y, エリアの生産物ID }

		public static void MakeAnimalOKIcon(int x, int y, int areaProductId)
		{
			int[] para = new int[ANIMAL_OK_ALL];
			para[ANIMAL_OK_X] = x;
			para[ANIMAL_OK_Y] = y;
			para[ANIMAL_OK_PID] = areaProductId;
			// Appends without checking for an existing marker at the same cell, so repeated calls
			// add duplicates.
			animalOkMass_.AddElement(para);
		}
	}
}
