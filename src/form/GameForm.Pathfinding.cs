/*
 * Keeps a per-tile movement-cost grid for pathfinding and also runs several world routines: season
 * changes, queued block-break effects, random terrain, animal spawning and raising or dropping
 * blocks. MakeDijkstraMap fills the whole grid. Changed tiles are then queued through
 * AddUpdateDijkstraMapList, either directly, by a chip's footprint, or through DoDikstraReservMap,
 * which drains the reserved queue a few entries per call. MakeDijkstraMapVectorList recomputes
 * only the queued tiles. Costs use int.MaxValue for impassable, 1 for open, and block data for
 * everything else. map_ is indexed [y][x], while allBlock_, depthMap_ and canSetChip_ are indexed
 * [x][y].
 */
using bririlin.unity.ui;
using bririlin.unity;
using java.util;
using game;
using data;
using System;
using bririlin.unity.form;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Moves reserved tiles into the update queue, adding one extra per call for each size
		/// threshold passed. For example, with 120 reserved entries and amount 2, the 10, 50 and
		/// 100 thresholds raise amount to 5. The size check inside the loop stops it from draining
		/// more entries than exist.
		/// </summary>
		public void DoDikstraReservMap(int amount)
		{
			int num = GameForm.dijkstraReservMap_.Size();
			if (num >= 10)
			{
				amount++;
			}
			if (num >= 50)
			{
				amount++;
			}
			if (num >= 100)
			{
				amount++;
			}
			if (num >= 200)
			{
				amount++;
			}
			for (int i = 0; i < amount; i++)
			{
				if (GameForm.dijkstraReservMap_.Size() > 0)
				{
					int[] array = GameForm.dijkstraReservMap_.ElementAt(0);
					GameForm.AddUpdateDijkstraMapList(array[0], array[1]);
					// Each drained tile is queued for recompute, and its reservedMap_ flag is
					// cleared so it can be reserved again.
					GameForm.reservedMap_[array[0]][array[1]] = false;
					GameForm.dijkstraReservMap_.RemoveElementAt(0);
				}
			}
		}

		/// <summary>
		/// Rebuilds every cell of map_. i is the row (y) and j the column (x), so the helpers are
		/// called as (j, i) and the grid is written as map_[i][j].
		/// </summary>
		public static void MakeDijkstraMap()
		{
			for (int i = 0; i < GameForm.map_.Length; i++)
			{
				for (int j = 0; j < GameForm.map_[0].Length; j++)
				{
					int areaKind = GameForm.GetAreaKind(j, i);
					if (areaKind != -1)
					{
						// On area tiles, water of 50 or more blocks the tile. Otherwise the cost
						// is 1, unless chips can't be set there: then a chip there makes the tile
						// impassable, and no chip gives a cost of 1000.
						if (GameForm.GetPointWaterAmount(j, i) >= 50)
						{
							GameForm.map_[i][j] = int.MaxValue;
						}
						else
						{
							GameForm.map_[i][j] = 1;
							if (!GameForm.canSetChip_[j][i])
							{
								Chip posChip = GameForm.GetPosChip(j, i);
								if (posChip != null)
								{
									GameForm.map_[i][j] = int.MaxValue;
								}
								else
								{
									GameForm.map_[i][j] = 1000;
								}
							}
						}
					}
					else if (GameForm.depthMap_[j][i] >= 6)
					{
						GameForm.map_[i][j] = int.MaxValue;
					}
					else
					{
						Block block = GameForm.allBlock_[j][i][GameForm.depthMap_[j][i]];
						if (block == null)
						{
							GameForm.map_[i][j] = 1;
						}
						else
						{
							int kind_ = GameForm.allBlock_[j][i][GameForm.depthMap_[j][i]].kind_;
							if (kind_ == -1)
							{
								GameForm.map_[i][j] = 100;
							}
							else
							{
								GameForm.map_[i][j] = main.AppData.blockData_[kind_].GetMovingCost();
							}
							// -9999 from block data marks a block that can't be walked on; it
							// becomes int.MaxValue so comparisons treat it as the highest cost.
							if (GameForm.map_[i][j] == -9999)
							{
								GameForm.map_[i][j] = int.MaxValue;
							}
							if (GameForm.GetPointWaterAmount(j, i) >= 50)
							{
								GameForm.map_[i][j] = int.MaxValue;
							}
							else if (!GameForm.GetCheckHumanWalkablePoint(j, i))
							{
								Chip posChip2 = GameForm.GetPosChip(j, i);
								if (posChip2 != null)
								{
									if (posChip2.kind_ == 22)
									{
										GameForm.map_[i][j] = 1;
									}
									else
									{
										GameForm.map_[i][j] = int.MaxValue;
									}
								}
								else
								{
									GameForm.map_[i][j] = int.MaxValue;
								}
							}
							else if (j > GameForm.RESTRICT_AREA_X || i < GameForm.RESTRICT_AREA_Y)
							{
								GameForm.map_[i][j] = int.MaxValue;
							}
						}
					}
				}
			}
			// Runs after the per-tile pass so it overrides it: each kind 131 chip opens cells
			// (x+1,y), (x+1,y-1), (x+3,y) and (x+3,y-1).
			for (int k = 0; k < GameForm.allChips_.Size(); k++)
			{
				Chip chip = GameForm.allChips_.ElementAt(k);
				int num = (int)chip.x_;
				int num2 = (int)chip.y_;
				if (chip.kind_ == 131)
				{
					GameForm.map_[num2][num + 1] = 1;
					GameForm.map_[num2 - 1][num + 1] = 1;
					GameForm.map_[num2][num + 3] = 1;
					GameForm.map_[num2 - 1][num + 3] = 1;
				}
			}
		}

		/// <summary>
		/// Queues a single tile as an [x, y] pair for MakeDijkstraMapVectorList.
		/// </summary>
		public static void AddUpdateDijkstraMapList(int x, int y)
		{
			int[] item = new int[]
			{
				x,
				y
			};
			GameForm.updateDijkstraList_.AddElement(item);
		}

		/// <summary>
		/// Queues a chip's footprint, which runs right in x from x_ and upward, with decreasing y,
		/// from y_. A chip at (10,20) of size 2x3 queues x 10–11 with y 20, 19 and 18. Cells
		/// outside 0..59 are skipped.
		/// </summary>
		public static void AddUpdateDijkstraMapList(Chip c)
		{
			for (int i = (int)c.x_; i < (int)c.x_ + c.GetSizeW(); i++)
			{
				for (int j = (int)c.y_; j > (int)c.y_ - c.GetSizeH(); j--)
				{
					if (i >= 0 && i < 60 && j >= 0 && j < 60)
					{
						GameForm.AddUpdateDijkstraMapList(i, j);
					}
				}
			}
		}

		/// <summary>
		/// Takes (x, y) but reads map_[y][x], matching the grid's row-major layout.
		/// </summary>
		public static int GetMapPosMoveCost(int x, int y)
		{
			return GameForm.map_[y][x];
		}

		/// <summary>
		/// Drains the update queue in FIFO order and recomputes each tile's cost. The rules follow
		/// MakeDijkstraMap's non-area branch, with these differences: the area-kind branch is not
		/// applied, an area-product override is added, and the water test is strictly greater than
		/// 50.
		/// </summary>
		public static void MakeDijkstraMapVectorList()
		{
			if (GameForm.updateDijkstraList_.Size() == 0)
			{
				return;
			}
			while (GameForm.updateDijkstraList_.Size() > 0)
			{
				int[] array = GameForm.updateDijkstraList_.ElementAt(0);
				GameForm.updateDijkstraList_.RemoveElementAt(0);
				int num = array[0];
				int num2 = array[1];
				// num3 is y and num4 is x, so reads use [num4][num3] and writes use
				// map_[num3][num4].
				int num3 = num2;
				int num4 = num;
				if (GameForm.depthMap_[num4][num3] >= 6)
				{
					GameForm.map_[num3][num4] = int.MaxValue;
				}
				else
				{
					Block block = GameForm.allBlock_[num4][num3][GameForm.depthMap_[num4][num3]];
					if (block == null)
					{
						GameForm.map_[num3][num4] = 1;
					}
					else
					{
						int kind_ = GameForm.allBlock_[num4][num3][GameForm.depthMap_[num4][num3]].kind_;
						if (kind_ == -1)
						{
							GameForm.map_[num3][num4] = 100;
						}
						else
						{
							GameForm.map_[num3][num4] = main.AppData.blockData_[kind_].GetMovingCost();
						}
						// A tile with an area product that is not in a keep-out area is forced to
						// cost 1. This comes before the -9999 check, but the water and walkability
						// checks below can still raise it.
						if (GameForm.GetAreaProductId(num4, num3) != -1 && !GameForm.keepOutArea_[num4][num3])
						{
							GameForm.map_[num3][num4] = 1;
						}
						if (GameForm.map_[num3][num4] == -9999)
						{
							GameForm.map_[num3][num4] = int.MaxValue;
						}
						if (GameForm.GetPointWaterAmount(num4, num3) > 50)
						{
							GameForm.map_[num3][num4] = int.MaxValue;
						}
						else if (!GameForm.GetCheckHumanWalkablePoint(num4, num3))
						{
							Chip posChip = GameForm.GetPosChip(num4, num3);
							if (posChip != null)
							{
								if (posChip.kind_ == 22)
								{
									GameForm.map_[num3][num4] = 1;
								}
								else
								{
									GameForm.map_[num3][num4] = int.MaxValue;
								}
							}
							else
							{
								GameForm.map_[num3][num4] = int.MaxValue;
							}
						}
						else if (num4 > GameForm.RESTRICT_AREA_X || num3 < GameForm.RESTRICT_AREA_Y)
						{
							GameForm.map_[num3][num4] = int.MaxValue;
						}
					}
				}
			}
		}

		public static void initHumanPermitMap()
		{
			for (int i = 0; i < GameForm.allHumans_.Size(); i++)
			{
				GameForm.allHumans_.ElementAt(i).InitPermitMap();
			}
		}

		/// <summary>
		/// Delegates to the human's own permit map.
		/// </summary>
		public static bool CheckPermitMap(int x, int y, Human h)
		{
			return h.GetPermitMap(x, y) ? true : false;
		}

		public static void GenerateNaegi(int x, int y)
		{
		}

		/// <summary>
		/// Places a challenge seedling (chip kind 3) only if the surface block exists, allows
		/// seedlings and the chip fits. opt_ stores the negated target id of the current challenge.
		/// SetCantSetChip then marks the footprint as taken.
		/// </summary>
		public void GenerateChallengeNaegi(int x, int y)
		{
			Chip chip = new Chip(3, (double)x, (double)y);
			chip.challenge_ = true;
			Block block = GameForm.allBlock_[x][y][GameForm.GetPosDepth(x, y)];
			if (block == null)
			{
				return;
			}
			if (!block.IsNaegiEnable())
			{
				return;
			}
			if (GameForm.GetCheckCanSetChip(chip))
			{
				chip.opt_ = -GameForm.nowChallenge_.targetId_;
				chip.constFinish_ = true;
				GameForm.allChips_.AddElement(chip);
				GameForm.SetCantSetChip(chip);
			}
		}

		/// <summary>
		/// Returns the first chip flagged challenge_, or null if there is none.
		/// </summary>
		public static Chip GetChallengeNaegi()
		{
			for (int i = 0; i < GameForm.allChips_.Size(); i++)
			{
				Chip chip = GameForm.allChips_.ElementAt(i);
				if (chip.challenge_)
				{
					return chip;
				}
			}
			return null;
		}

		public static void CulcAllChipBlockBoost()
		{
			for (int i = 0; i < GameForm.allChips_.Size(); i++)
			{
				GameForm.allChips_.ElementAt(i).CulcAroundBlockBoost();
			}
		}

		/// <summary>
		/// Runs only while buildSelect_ is 1 and a selection exists. Screen positions are
		/// GetQuaX/GetQuaY minus the camera offset.
		/// </summary>
		public void DrawNowSetBlockBoostChip(Graphics g, int camX, int camY)
		{
			if (GameForm.buildSelect_ != 1)
			{
				return;
			}
			if (GameForm.select_ < 0)
			{
				return;
			}
			for (int i = 0; i < GameForm.allChips_.Size(); i++)
			{
				Chip chip2 = GameForm.allChips_.ElementAt(i);
				int x = chip2.GetQuaX() - camX;
				int y = chip2.GetQuaY() - camY;
			}
		}

		public static int GetNowSeason()
		{
			return GameForm.GetNowSeason(main.AppData.GetInstance().GetMonth());
		}

		/// <summary>
		/// Maps month to season: 3–5 gives 0, 6–8 gives 1, 9–11 gives 2, and 12, 1 and 2 give 3.
		/// Any other value gives -1, for example month 12 gives 3.
		/// </summary>
		public static int GetNowSeason(int month)
		{
			int result = -1;
			switch (month)
			{
			case 1:
				result = 3;
				break;
			case 2:
				result = 3;
				break;
			case 3:
				result = 0;
				break;
			case 4:
				result = 0;
				break;
			case 5:
				result = 0;
				break;
			case 6:
				result = 1;
				break;
			case 7:
				result = 1;
				break;
			case 8:
				result = 1;
				break;
			case 9:
				result = 2;
				break;
			case 10:
				result = 2;
				break;
			case 11:
				result = 2;
				break;
			case 12:
				result = 3;
				break;
			}
			return result;
		}

		public static void SeasonChange()
		{
			GameForm.SeasonChange(main.AppData.GetInstance().GetMonth());
		}

		/// <summary>
		/// The season comes from GetNowSeason(), which reads AppData's current month. If that
		/// yields -1, no branch runs and nothing changes.
		/// </summary>
		public static void SeasonChange(int month)
		{
			int nowSeason = GameForm.GetNowSeason();
			if (nowSeason == 2)
			{
				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						for (int k = 0; k < 6; k++)
						{
							Block block = GameForm.allBlock_[i][j][k];
							if (block != null)
							{
								// Only block kinds 0, 2 and 10 change appearance. Season 2 sets
								// wither with no snow, season 3 sets snow with no wither, and
								// seasons 0 and 1 clear both.
								if (block.kind_ == 2 || block.kind_ == 0 || block.kind_ == 10)
								{
									block.wither_ = true;
									block.snow_ = false;
								}
							}
						}
					}
				}
				// The offscreen caches are rebuilt so the changed block flags are redrawn. The
				// second argument differs per season: 5, 4 or 3.
				GameForm.ResetOffscreenAll();
				GameForm.ResetOffscreenId(8, 5);
			}
			if (nowSeason == 3)
			{
				for (int l = 0; l < 60; l++)
				{
					for (int m = 0; m < 60; m++)
					{
						for (int n = 0; n < 6; n++)
						{
							Block block2 = GameForm.allBlock_[l][m][n];
							if (block2 != null)
							{
								if (block2.kind_ == 2 || block2.kind_ == 0 || block2.kind_ == 10)
								{
									block2.wither_ = false;
									block2.snow_ = true;
								}
							}
						}
					}
				}
				GameForm.ResetOffscreenAll();
				GameForm.ResetOffscreenId(8, 4);
			}
			if (nowSeason == 0 || nowSeason == 1)
			{
				for (int num = 0; num < 60; num++)
				{
					for (int num2 = 0; num2 < 60; num2++)
					{
						for (int num3 = 0; num3 < 6; num3++)
						{
							Block block3 = GameForm.allBlock_[num][num2][num3];
							if (block3 != null)
							{
								if (block3.kind_ == 2 || block3.kind_ == 0 || block3.kind_ == 10)
								{
									block3.wither_ = false;
									block3.snow_ = false;
								}
							}
						}
					}
				}
				GameForm.ResetOffscreenAll();
				GameForm.ResetOffscreenId(8, 3);
			}
		}

		/// <summary>
		/// Plays queued block-break effects, at most crashPerFrame_ per call. A negative limit is
		/// reset to 1. A limit of 0 acts like 1, because num is already 1 when first compared.
		/// </summary>
		public void CheckCrashReserv()
		{
			if (GameForm.crashPerFrame_ < 0)
			{
				GameForm.crashPerFrame_ = 1;
			}
			int num = 0;
			// crashReservList_ is indexed [x][y] and holds a block kind, or -1 when empty. x is
			// scanned from 59 down, so the higher-x tiles fire first.
			for (int i = 59; i >= 0; i--)
			{
				for (int j = 0; j < 60; j++)
				{
					if (GameForm.crashReservList_[i][j] != -1)
					{
						num++;
						int posDepth = GameForm.GetPosDepth(i, j);
						int quaX = this.apdat_.Get2DtoQuaX(i, j);
						int quaY = this.apdat_.Get2DtoQuaY(i, j, posDepth);
						// The effect is placed 6 pixels right of the tile's projected position.
						// The entry is cleared before the stop check so it isn't replayed.
						this.apdat_.AddEffectGetBlock(quaX + 6, quaY, GameForm.crashReservList_[i][j]);
						GameForm.crashReservList_[i][j] = -1;
						this.apdat_.PlaySe(9);
						if (num >= GameForm.crashPerFrame_)
						{
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks every tile as having no pending break.
		/// </summary>
		public void InitCrashReserv()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					GameForm.crashReservList_[i][j] = -1;
				}
			}
		}

		/// <summary>
		/// Fills tempMap with patches of random height from Random(7), using sizes from
		/// Random(5)+2. num is redrawn inside the loops, so the i stride is whatever num was last
		/// drawn, and the patches don't form a regular grid.
		/// </summary>
		public static void MakeRandMap()
		{
			int num = 3;
			num = main.AppData.Random(5) + 2;
			for (int i = 0; i < 60; i += num)
			{
				num = main.AppData.Random(5) + 2;
				for (int j = 0; j < 60; j += num)
				{
					num = main.AppData.Random(5) + 2;
					int num2 = main.AppData.Random(7);
					for (int k = i; k < i + num; k++)
					{
						for (int l = j; l < j + num; l++)
						{
							// Patches that would reach index 60 are skipped, so tiles near the far
							// edges keep their previous tempMap values.
							if (i + num < 60)
							{
								if (j + num < 60)
								{
									GameForm.tempMap[k][l] = num2;
								}
							}
						}
					}
				}
			}
			// For x 5..59 and y 0..54, stacks kind 0 blocks from layer tempMap up to layer 5. A
			// value of 3 fills layers 3, 4 and 5, and a value of 6 adds nothing.
			for (int m = 5; m < 60; m++)
			{
				for (int n = 0; n < 55; n++)
				{
					for (int num3 = GameForm.tempMap[m][n], num4 = 5; num4 >= num3; num4--)
					{
						GameForm.allBlock_[m][n][num4] = null;
						GameForm.allBlock_[m][n][num4] = new Block();
						GameForm.allBlock_[m][n][num4].SetKind(0);
					}
				}
			}
		}

		/// <summary>
		/// For each animal type below its cap, adds a fixed group at fixed tiles, taking the start
		/// depth from depthMap_. The whole group is added, however close the count is to the cap;
		/// the duck branch alone adds six.
		/// </summary>
		public static void GenerateManyAnimal()
		{
			if (GameForm.GetAnimalBirdAmount() < GameForm.ANIMAL_BIRD_MAX)
			{
				GameForm.allAnimal_.AddElement(new Animal(0));
				GameForm.allAnimal_.AddElement(new Animal(6));
			}
			if (GameForm.GetAnimalDogAmount() < GameForm.ANIMAL_DOG_MAX)
			{
				GameForm.allAnimal_.AddElement(new Animal(3, 46, 47, GameForm.depthMap_[20][20], null));
				GameForm.allAnimal_.AddElement(new Animal(11, 48, 48, GameForm.depthMap_[40][20], null));
			}
			if (GameForm.GetAnimalCatAmount() < GameForm.ANIMAL_CAT_MAX)
			{
				GameForm.allAnimal_.AddElement(new Animal(4, 20, 50, GameForm.depthMap_[20][20], null));
			}
			if (GameForm.GetAnimalDuckAmount() < GameForm.ANIMAL_DUCK_MAX)
			{
				GameForm.allAnimal_.AddElement(new Animal(8, 18, 45, GameForm.depthMap_[28][28], null));
				GameForm.allAnimal_.AddElement(new Animal(8, 18, 46, GameForm.depthMap_[28][28], null));
				GameForm.allAnimal_.AddElement(new Animal(8, 18, 47, GameForm.depthMap_[28][28], null));
				GameForm.allAnimal_.AddElement(new Animal(8, 18, 48, GameForm.depthMap_[28][28], null));
				GameForm.allAnimal_.AddElement(new Animal(8, 18, 49, GameForm.depthMap_[28][28], null));
				GameForm.allAnimal_.AddElement(new Animal(7, 18, 50, GameForm.depthMap_[28][28], null));
			}
			if (GameForm.GetAnimalTonboAmount() < GameForm.ANIMAL_TONBO_MAX)
			{
				GameForm.allAnimal_.AddElement(new Animal(5, 20, 20, GameForm.depthMap_[20][20], null));
			}
			if (GameForm.GetAnimalTyoutyoAmount() < GameForm.ANIMAL_TYOUTYO_MAX)
			{
				if (main.AppData.Random(2) == 1)
				{
					GameForm.allAnimal_.AddElement(new Animal(9, 30, 30, GameForm.depthMap_[30][30], null));
				}
				else
				{
					GameForm.allAnimal_.AddElement(new Animal(10, 30, 30, GameForm.depthMap_[30][30], null));
				}
			}
			if (GameForm.GetAnimalFishAmount() < GameForm.ANIMAL_FISH_MAX)
			{
				GameForm.allAnimal_.AddElement(new Animal(12, 49, 40, GameForm.depthMap_[49][40], null));
			}
		}

		public void CheckCantSelect()
		{
		}

		/// <summary>
		/// Drops a block onto (x, y). It does so only if chips can be set there, a surface block
		/// exists, that block is diggable (kind 5 is exempt from the dig-cost test), its kind is
		/// not in the excluded list and the depth is above 0. It then adds two DangeonTool entries,
		/// of types 1 and 4, at heights depth-10 and depth.
		/// </summary>
		public static void FallBlock(int x, int y, int kind)
		{
			int posDepth = GameForm.GetPosDepth(x, y);
			if (!GameForm.canSetChip_[x][y])
			{
				return;
			}
			if (GameForm.allBlock_[x][y][posDepth] == null)
			{
				return;
			}
			int kind_ = GameForm.allBlock_[x][y][posDepth].kind_;
			if (main.AppData.blockData_[kind_].digCost_ < 0 && kind_ != 5)
			{
				return;
			}
			if (kind_ == 1 || kind_ == 4 || kind_ == 6 || kind_ == 7 || kind_ == 8 || kind_ == 11 || kind_ == 12 || kind_ == 15 || kind_ == 17 || kind_ == 23 || kind_ == 24 || kind_ == 25 || kind_ == 26 || kind_ == 35)
			{
				return;
			}
			int num = GameForm.depthMap_[x][y];
			if (num <= 0)
			{
				return;
			}
			GameForm.dangeonTools_.AddElement(new DangeonTool(1, (double)x, (double)y, (double)(num - 10), kind, null, 0, 0, 0, 0));
			GameForm.dangeonTools_.AddElement(new DangeonTool(4, (double)x, (double)y, (double)(num - 0), kind, null, 0, 0, 0, 0));
		}

		/// <summary>
		/// Picks x from 5 upward and y from RESTRICT_AREA_Y upward. This keeps the drop on the side
		/// that MakeDijkstraMap leaves open.
		/// </summary>
		public static void FallBlockRandom(int kind)
		{
			int x = main.AppData.Random(GameForm.RESTRICT_AREA_X - 5) + 5;
			int y = main.AppData.Random(60 - GameForm.RESTRICT_AREA_Y - 5) + GameForm.RESTRICT_AREA_Y;
			GameForm.FallBlock(x, y, kind);
		}

		public void UpliftBlock(int x, int y)
		{
			this.UpliftBlock(x, y, false);
		}

		/// <summary>
		/// Requires the same checks as FallBlock: a settable tile, a surface block with
		/// non-negative dig cost, and depth above 0. ignoreChipCheck isn't read here.
		/// </summary>
		public void UpliftBlock(int x, int y, bool ignoreChipCheck)
		{
			int posDepth = GameForm.GetPosDepth(x, y);
			if (!GameForm.canSetChip_[x][y])
			{
				return;
			}
			if (GameForm.allBlock_[x][y][GameForm.GetPosDepth(x, y)] == null)
			{
				return;
			}
			if (GameForm.allBlock_[x][y][GameForm.GetPosDepth(x, y)].digCost_ < 0)
			{
				return;
			}
			int num = GameForm.depthMap_[x][y];
			if (num <= 0)
			{
				return;
			}
			// For each layer from the surface to 4, Copy is called on layer i with layer i-1,
			// creating i-1 first if it is empty. Layer 4 is then rebuilt from the tile's original
			// block kind.
			for (int i = posDepth; i < 5; i++)
			{
				if (i - 1 >= 0)
				{
					if (GameForm.allBlock_[x][y][i - 1] == null)
					{
						GameForm.allBlock_[x][y][i - 1] = new Block();
					}
					GameForm.allBlock_[x][y][i].Copy(GameForm.allBlock_[x][y][i - 1]);
				}
			}
			if (posDepth >= 0 && posDepth < 6)
			{
				GameForm.allBlock_[x][y][4] = new Block(GameForm.originalAllBlockKind_[x][y]);
			}
			GameForm.ResetOffscreenAll(10);
		}

		/// <summary>
		/// True if any of these holds: an area is being placed, no build mode is selected, the
		/// camera is in scroll-only mode, or road mode is active.
		/// </summary>
		public static bool DontShowBottomPopup()
		{
			bool result = false;
			if (GameForm.nowSetArea_ != -1)
			{
				result = true;
			}
			if (GameForm.buildSelect_ == -1)
			{
				result = true;
			}
			if (GameForm.IsCameraScrollOnly())
			{
				result = true;
			}
			if (GameForm.setRoadModeVal_ >= 0)
			{
				result = true;
			}
			return result;
		}
	}
}
