/*
 * Static game-state helpers for the park form, all reading and writing shared static fields rather
 * than passing data through parameters. The entrance fee is kept as a raw running total and only
 * bent into the shown value on read, through tiers and an owned-item multiplier. Summon candidates
 * are built into the shared allAnimalSummonData_ table, which category counts later read, while
 * the random pick reads SubForm.animalSummonDataAll_. Per-cell grids (discoverUp_, qualityUp_,
 * tresureMap_, chipParkExistList_) must be rebuilt by their Culc/Make methods before their getters
 * or draw methods read them. The rest covers digging, ground refill, debug unlocks and on-screen
 * read-outs of costs and fees.
 */
using System;
using bririlin.common.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using surface;
using data;
using java.util;
using bririlin.common.util;
using bririlin.unity.graph;
using bririlin.unity.surface;
using Assets.Scripts.data;
using bririlin.unity.form;

namespace form {
	public partial class GameForm : MyFormBase {

		/// <summary>
		/// Adds to the raw fee total. The popup text is rebuilt only for a non-zero change, and it
		/// shows the curved value from GetEntranceFee(), not the raw total.
		/// </summary>
		public static void AddEntranceFee(int add) {
			GameForm.entranceFee_ += add;
			if (add !=0) GameForm.entranceFeeStr_ = StringUtil.Replace(LT("入場料が<co=2222FF><0>Ｇ</co>になりました"), ""+GetEntranceFee());
		}

		/// <summary>
		/// Mirror of AddEntranceFee: subtracts from the raw total and rebuilds the message only
		/// when sub is non-zero.
		/// </summary>
		public static void SubEntranceFee(int sub) {
			GameForm.entranceFee_ -= sub;
			if (sub != 0) GameForm.entranceFeeStr_ = StringUtil.Replace(LT("入場料が<co=2222FF><0>Ｇ</co>になりました"), ""+GetEntranceFee());
		}

		//入場料の再計算
		public static void CulcEntranceFee(bool showPopup) {
			entranceFee_ = 0;
			int fee1 = 0;
			int fee2 = 0;
			int fee3 = 0;
		}

		public static int GetEntranceFee() {
			return GetEntranceFee(0);
		}

		/// <summary>
		/// yosou is an extra raw amount added before the curve, so callers such as DrawEntranceFee
		/// can preview the fee a placement would give. Each tier keeps the value where the previous
		/// tier ended and adds a smaller share of the excess. With no comp item bonus, raw 350
		/// gives (350-200)*0.6+200 = 290, and raw 500 gives 380. Float products are cut to int at
		/// every step.
		/// </summary>
		public static int GetEntranceFee(int yosou) {

			int entranceFee = GameForm.entranceFee_ + yosou;

			if (entranceFee <= 200) {
				entranceFee = (int)((float)(entranceFee)				* 1f  );
			} else if (entranceFee <= 500) {
				entranceFee = (int)((float)(entranceFee	- 200)	* 0.6f) + 200;
			} else if (entranceFee <= NEED_FEE_3) {
				entranceFee = (int)((float)(entranceFee	- 500)	* 0.3f) + NEED_P_2;
			} else if (entranceFee <= NEED_FEE_4) {
				entranceFee = (int)((float)(entranceFee	- NEED_FEE_3) * 0.2428571428f) + NEED_P_3;
			} else {
				entranceFee = (int)((float)(entranceFee	- NEED_FEE_4) * 0.2428571428f) + NEED_P_4;
			}

			// Owned copies of comp item 29 raise the fee by effVal_ percent each. With effVal_ 5
			// and two owned, 290 becomes 110*290/100 = 319, using integer division.
			int act = 29;
			CompItem c = main.AppData.GetTargetCompItem(act);
			int have = GetHaveCompItem(act);
			entranceFee = (100 + c.effVal_ * have) * entranceFee / 100;

			return entranceFee;
		}

		/// <summary>
		/// Spawns one kind-10 dungeon tool per medal, all at the same point, with i telling them
		/// apart. The medal count is credited once, with the whole amount.
		/// </summary>
		public static void GenerateMedal(double x, double y, double z, int amount) {
			for(int i =0; i < amount; i++) {
				dangeonTools_.AddElement(new DangeonTool(10, x, y, z, i, null, false, amount));
			}
			AddMedal(amount);
		}

		/// <summary>
		/// Unlocks nearly all content for testing. It returns at once unless Config.DEBUG is set.
		/// </summary>
		public static void AllFlagOpen() {
			if(!bririlin.common.cfg.Config.DEBUG) return;

			for(int i = 0; i < 8; i++) SetMenuEnableFlag(i, true);
			for(int i = 0; i < enableRod_.Length; i++) enableRod_[i] = true;
			passBoost_ = 2000;
			for(int i = 0; i < charaComerFlag_.Length; i++) charaComerFlag_[i] = 100;
			for(int i = 0; i < SAVE_DATA_EX_GAMESPEED; i++) main.AppData.SetEnableEventList(i);

			for(int i = 0; i < Area.AREA_ALL; i++) {
				AddHaveArea(i, 2);
				discoverAreaList_[i] = true;
			}
			for(int i = 0; i < Chip.KIND_CHIP_ALL; i++) {
				// Chips with a negative rare_ are skipped, so they are neither given nor marked
				// discovered.
				if(main.AppData.chipData_[i].rare_ < 0) continue;
				AddHaveChip(i, 1);
				discoverChipList_[i] = true;
			}
			
			for(int i = 0; i < discoverJobList_.Length; i++) discoverVehicleList_[i] = true;
			for(int i = 0; i < Invest.INVEST_ALL; i++) SetInvestAvailable_(i);
			for(int i = 0; i < Research.RESEARCH_ALL; i++) SetResearchAvailable_(i);
			
			AddNewChallengeAll();
			
			for(int i = 0; i < discoverJobList_.Length; i++) discoverVehicleList_[i] = true;

			for(int i = 0; i < Animal.KIND_ALL; i++) {
				Animal a = main.AppData.GetTargetAnimal(i);
				if(a.summonOK_) SetSummonableAnimal(i);
			}
			
			for(int i = 0; i < allCouncourAmount_; i++) SetConcourOK(i);
			
			for(int i = 0; i < bandPermitFlag_.Length; i++) {
				Assets.Scripts.data.Band b = new Assets.Scripts.data.Band(i);
				SetBandPermit(i, true, b.comeHour_, 100);
			}
			
			EnableSyaberu(0);
			EnableSyaberu(1);
			EnableSyaberu(2);
			
			// The park bounds change here, so the fence, offscreen buffers, Dijkstra map and other
			// maps are rebuilt afterwards, in that order.
			RESTRICT_AREA_X = 60;
			RESTRICT_AREA_Y = 0;
			AdjustFence();
			ResetOffscreenAll(2);
			MakeDijkstraMap();
			MakeVariousMapAll();
		}

		public static void MakeTalkForm2(int talkId) {
			Talk t = main.AppData.GetTargetTalk(talkId);
			// An unknown talk id is only logged, and no form is pushed.
			if(t == null) {
				bririlin.unity.util.Log.Print("◆◆◆ MakeTalkForm エラー talkId : " + talkId + " ◆◆◆");
				return;
			}
			main.AppData.GetInstance().Push(SubForm.MakeTalkForm(t));
		}

		public static void ToBuildMode() {
			// Enters build mode: clears every block, chip and touch selection and resets the build
			// list scroll.
			menuMode_ = 1;
			buildSelect_ = -1;
			select_ = -1;
			buildSelectFrame_ = 0;
			targetBlockTemp_ = null;
			targetBlock_ = null;
			targetChip_ = null;
			buildSelect_ = 2;
			preSelect_ = -1;
			readyValue_ = -1;
			targetChipTemp_ = null;
			touchChip_ = null;
			SubForm.ResetScrollPos();
			showBuildDetail_ = true;//詳細を必ず開く
			countExistChipFlag_ = true;
			sortBuildListFlag_ = true;
			culcSettablePosFlag_ = true;
		}
		
		public static int[][] GetSortSummonAnimalCategory(int nowSummonAreaProductId_) {
			// Compacts the ids of summonable animals to the front of the array. Unused slots keep
			// -1, and the loop below skips them.
			int[] sortAnimalIds = new int[summonOKAnimalList_.Length];	//並べたい動物のIdをまとめる配列
			for(int i = 0; i < sortAnimalIds.Length; i++) sortAnimalIds[i] = -1;	//全て-1にしておく
			
			int amount_ = 0;
			for(int i = 0; i < sortAnimalIds.Length; i++) {
				if(!summonOKAnimalList_[i]) continue;
				sortAnimalIds[amount_] = i;
				amount_++;
			}
			
			java.util.Vector<int[]> culcAProbList	= new java.util.Vector<int[]>();	//並べるのに必要な数値をいれる
			
			for(int j = 0; j < sortAnimalIds.Length; j++) {
				if(sortAnimalIds[j] == -1) continue;	//この配列の中に用のない動物idがある場合(余った場合)スキップします
				Animal temp = new Animal();
				main.AppData.GetTargetAnimal(sortAnimalIds[j]).Copy(temp);	//動物データを一つ作る
				// Each candidate gets its summon rate for the area kind of the given product,
				// stored as {id, rate, summonCost_}.
				int prob		= SubForm.GetCulcSummonAnimalProbFromArea(temp, GetAreaKindFromProductId(nowSummonAreaProductId_));	//召喚率
				culcAProbList.AddElement(new int[] {sortAnimalIds[j], prob, temp.summonCost_});
			}
			// The shared table is reset to -1 in every row, so rows not filled below read as empty
			// with category -1.
			for(int i = 0; i < main.AppData.animalData_.Length; i++) {
				for(int j = 0; j < 3; j++) allAnimalSummonData_[i][j] = -1;
			}
			int count = 0;
			for(int i = 0; i < main.AppData.animalData_.Length; i++) {
				if(i >= culcAProbList.Size()) break;
				int[] elem = culcAProbList.ElementAt(i);
				int animalId_ = elem[0];
				if(animalId_ == -1) break;
				Animal temp = new Animal();
				main.AppData.GetTargetAnimal(animalId_).Copy(temp);
				// Only animals with a positive rate are kept, packed into consecutive rows in id
				// order. For example, if ids 3 and 7 are summonable and id 3 rates 0 while id 7
				// rates 40, row 0 becomes {7, 40, category of 7}. The returned array is the shared
				// static field, so a later call overwrites what an earlier caller holds.
				if (elem[1]> 0) {
						allAnimalSummonData_[count][0] = elem[0];		//表示する動物のIdです
						allAnimalSummonData_[count][1] = elem[1];		//表示したいソートの設定値です
						allAnimalSummonData_[count][2] = temp.summonCategory_;
						count++;
				}
			}
			return allAnimalSummonData_;
		}

		//召喚する動物リストID :　[animalAmount_];//召喚確率　：　[animalAmount_];//呼ばれる確率のIndex
		public static Animal GetSummonAnimalKind(int animalCategory, int[][] summonAnimalDataList) {
			// Picks one animal of the given category from SubForm.animalSummonDataAll_. Rows whose
			// third column matches are copied to the front of a scratch table.
			Animal ret = null;
			int culcAProbListSumProb		= 0;	//召喚率の合計値も出しておきます
			int[][] summonAnimalDataList2		= JTool.MakeArray<int[][]>(new int[] {main.AppData.animalData_.Length, 3});	//今は選べない動物を取り除いた動物のリスト
			
			int count = 0;
			for(int i = 0; i < main.AppData.animalData_.Length; i++) {
				int[] animal = SubForm.animalSummonDataAll_[i];	//動物数分、2次元配列が
				if(animal[2] == animalCategory) {
					summonAnimalDataList2[count][0] = animal[0];
					summonAnimalDataList2[count][1] = animal[1];
					summonAnimalDataList2[count][2] = animal[2];
					count++;
				}
			}
			for(int i = count; i < main.AppData.animalData_.Length; i++) {
				int[] animal = SubForm.animalSummonDataAll_[i];	
				if(animal[2] == animalCategory) {
					summonAnimalDataList2[count][0] = -1;
					summonAnimalDataList2[count][1] = -1;
					summonAnimalDataList2[count][2] = -1;
				}
			}

			// Bubble sort over all rows by rate (column 1), highest first.
			for (int i = 0; i < summonAnimalDataList2.Length; i++) {
				for(int j = summonAnimalDataList2.Length-1; j > i; j--) {
					int prob1 = summonAnimalDataList2[j-1][1];
					int prob2 = summonAnimalDataList2[j][1];
					if(prob2 > prob1) {
						int[] temp = new int[3];
						for(int v = 0; v < 3; v++) temp[v] =				summonAnimalDataList2[j-1][v];
						for(int v = 0; v < 3; v++) summonAnimalDataList2[j-1][v] = summonAnimalDataList2[j][v];
						for(int v = 0; v < 3; v++) summonAnimalDataList2[j][v] = 				temp[v];
					}
				}
			}
			
			tempAnimalVec_.RemoveAllElements();
			for(int i = 0; i < summonAnimalDataList2.Length; i++) {
				int[]	elem = summonAnimalDataList2[i];
				if(elem[1] > 0) tempAnimalVec_.AddElement(elem);
			}
			// Every candidate gets the same chance, per = 100 / count, tried in order from highest
			// rate down, and the first success wins. With three candidates each try is 33, so the
			// rate sets only the order, not the odds.
			int per = (100 / tempAnimalVec_.Size());
			for(int i = 0; i < tempAnimalVec_.Size(); i++) {
				int[]	elem = tempAnimalVec_.ElementAt(i);
				if(main.AppData.GetInstance().RandPer(per)) {
					ret = main.AppData.GetTargetAnimal(elem[0]);
					break;
				}
			}
			// If no try succeeds, the last candidate, the one with the lowest positive rate, is
			// chosen.
			if(ret == null) {	//ここにきたらもう一番召喚率が低い動物を選択とします
				int id = tempAnimalVec_.LastElement()[0];
				ret = main.AppData.GetTargetAnimal(id);
			}
	        // A pending rabbit visit overrides the draw with animal 31. Setting rabbitCome_ to 2
	        // makes this happen only once.
	        if (rabbitCome_ == 1) {
	            ret = main.AppData.GetTargetAnimal(31);
	            rabbitCome_ = 2;
				return ret;
	        }
			if(ret == null) {
				ret = main.AppData.GetTargetAnimal(31);//ウサべーす
			}
			return ret;
		}

		/// <summary>
		/// Counts rows of the table last built by GetSortSummonAnimalCategory whose category
		/// matches. Because empty rows hold -1, asking for category -1 counts the empty rows.
		/// </summary>
		public static int GetSummonAnimalKindAmount(int category) {
			int v = 0;
			for(int i = 0; i < main.AppData.animalData_.Length; i++) {
				int probForAStart	= allAnimalSummonData_[i][1];
				int sortC			= allAnimalSummonData_[i][2];
				if(category == sortC) v++;
			}
			return v;
		}
		
		//四角を表示する
		public void DrawMainMenu(bririlin.unity.ui.Graphics g) {
			// The menu is hidden while the title is shown, the menu is off, another form is on
			// top, build mode is active, or a road, seedling or egg is being placed.
			if(showSouhyou_) return;
			if(!menuOnOff_) return;
			if(!apdat_.IsTopForm(this)) return;
			if(menuMode_ == 1) return;
			if(nowSetRoadKind_ != -1) return;
			if(nowSetChallengeNaegi_) return;
			if(nowSetChallengeEgg_) return;
			//四角を表示する
			for(int i = 0; i < 5; i++) {
				int x = -7;
				// Five buttons stacked 40 pixels apart. The sprite frame is the button index plus
				// a fixed offset.
				int y = CANT_PASS_WATER_AMOUNT + i * 40;
				DrawSebScaled(g, apdat_.resCom_, x, y + 4, 54, i + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT, 0.33f);
				bool haveNew = false;
				if(i == 0 && CheckNewBuildExist()) haveNew = true;//建築可能品あり
				if(i == 1	&& (	CheckNewQuestExist() || CheckNewResearchExist() || CheckNewInvestExist())) haveNew = true;//新しいチャレンジ研究投資あり
				if(i == 2	&&		CheckNewActExist()			) haveNew = true;//熟練度アップあり
				// The "new" badge blinks by toggling frame 0 and 1 every 8 frames.
				if(haveNew) apdat_.resCom_.DrawSeb(g, 5, y + 3, 167, frame_ / 8 % 2);
				int atariSizeX = 40;
				int atariSizeY = 41;
				// No touch areas are registered during a drag. The button index is ORed into the
				// touch id so one handler can tell the buttons apart.
				if(!nowDrag_) surface.GameView.AddTouch(
					g, 
					4,//メニュー操作
					x - 3,
					y - 3,
					atariSizeX ,
					atariSizeY ,
					1703936 | i,
					bririlin.unity.surface.TouchOption.Create(8)
				);
			}
		}
		
		/// <summary>
		/// Draws every layer of one frame at the same x,y. Only the destination size is scaled,
		/// while the source rectangle stays at full size.
		/// </summary>
		public static void DrawSebScaled(bririlin.unity.ui.Graphics g, bririlin.unity.ui.ResourceManager res, int x, int y, int sebId, int frame, float scale) {
			int updirheight = surface.GameView.GetInstance().GetGameHeight();
			bririlin.unity.ui.Seb seb = res.seb[sebId];
			int maxFrame = seb.GetMaxFrame();
			int numLayers = seb.GetLayersNum();
			int frm = frame;
			for (int i = 0; i < numLayers; i++) {
				int[] dat = seb.GetSprite(frm, i);
				int imgId = dat[1];
				int dx = x;
				int dy = y;
				int w = dat[4];
				int h = dat[5];
				int ix = dat[2];
				int iy = dat[3];
				g.DrawScaledImage(res.img[imgId], dx, dy, w * scale, h * scale, ix, iy, w, h);
			}
		}
		
		//発見値の計算
		public static void CulcDiscoverUp() {
			// Clears the 60x60 grid, then each chip with a positive aroundEffMass_ adds its rare_
			// to every cell of the square of that radius around it. A chip at (10,20) with radius
			// 1 and rare_ 3 adds 3 to cells 9..11 by 19..21, and overlapping chips add up.
			for(int i = 0; i < 60; i++) {
				for(int j = 0; j < 60; j++) discoverUp_[i][j] = 0;
			}
			for(int i = 0; i < allChips_.Size(); i++) {
				Chip c = allChips_.ElementAt(i);
				int x = (int)c.x_;
				int y = (int)c.y_;
				int aroundMass = c.aroundEffMass_;
				if(aroundMass <= 0) continue;
				int effVal = c.rare_;
				for(int j = x - aroundMass; j <= x + aroundMass; j++) {
					for(int k = y - aroundMass; k <= y + aroundMass; k++) {
						if(CheckInnerRestrictArea(j, k)) discoverUp_[j][k] += effVal;
					}
				}
			}
		}
		
		/// <summary>
		/// Does no bounds check and returns zeros or stale values unless CulcDiscoverUp has run
		/// since the chips changed.
		/// </summary>
		public static int GetDiscoverUp(int x, int y) {
			return discoverUp_[x][y];
		}
		
		public static int GetDiscoverUp(Chip c) {
			// Chip coordinates are cut to int, so a chip reads the cell its position falls in.
			return GetDiscoverUp((int)c.x_, (int)c.y_);
		}
		
		
		//品質値の計算
		public static void CulcQualityUp() {
			// Uses the same square rule and the same source field, rare_, as CulcDiscoverUp,
			// writing into qualityUp_.
			for(int i = 0; i < 60; i++) {
				for(int j = 0; j < 60; j++) qualityUp_[i][j] = 0;
			}
			for(int i = 0; i < allChips_.Size(); i++) {
				Chip c = allChips_.ElementAt(i);
				int x = (int)c.x_;
				int y = (int)c.y_;
				int aroundMass = c.aroundEffMass_;
				if(aroundMass <= 0) continue;
				int effVal = c.rare_;
				for(int j = x - aroundMass; j <= x + aroundMass; j++) {
					for(int k = y - aroundMass; k <= y + aroundMass; k++) {
						if(CheckInnerRestrictArea(j, k)) qualityUp_[j][k] += effVal;
					}
				}
			}
		}

		/// <summary>
		/// Valid only for 0..59 and after CulcQualityUp.
		/// </summary>
		public static int GetQualityUp(int x, int y) {
			return qualityUp_[x][y];
		}
		
		public static int GetQualityUp(Chip c) {
			return GetQualityUp((int)c.x_, (int)c.y_);
		}

		
		//発生イベントデモをチェックします
		public static void CheckEventFlag() {

			// Each event fires once: ExEventFlag_ is indexed by event id minus 10000, and that
			// slot is set right after the event runs.
			if (GetDiscoverChip( 69) || GetDiscoverChip( 134) || GetDiscoverChip( 70) || GetDiscoverChip( 133)) {
				int eventId = 10019;
				if(!ExEventFlag_[eventId - 10000]) {
					FixEvent e = main.AppData.GetTargetEvent(eventId);
					e.ExeEvent();
					SetExEventFlagTrue(eventId);
				}
			}

			if(auraShowUp_) {
				int eventId = 10020;
				if(!ExEventFlag_[eventId - 10000]) {
					FixEvent e = main.AppData.GetTargetEvent(eventId);
					e.ExeEvent();
					SetExEventFlagTrue(eventId);
				}
			}

			// firstExplore_ counts down once per call, and event 10021 fires on the call where it
			// reaches 0. A value of 0 or less never triggers it.
			if(firstExplore_ > 0) {
				firstExplore_--;
				if(firstExplore_ == 0) {
					int eventId = 10021;
					if(!ExEventFlag_[eventId - 10000]) {
						FixEvent e = main.AppData.GetTargetEvent(eventId);
						e.ExeEvent();
						SetExEventFlagTrue(eventId);
					}
				}
			}
		}
		
		public void DigAction() {
			DigAction(false);
		}

		public void DigAction(bool inArea) {
			// digFrame_ is a countdown, and the dig lands on the call where it reaches 0.
			if(digFrame_ > 0) {
				// The first time this runs outside a break, the dig is cancelled and a talk is
				// shown. Flag 10023 maps to index 23, so this happens only once.
				if(!SubForm.nowBreak_ && !ExEventFlag_[23]) {
					digFrame_ = 0;
					SetExEventFlagTrue(10023);
					Push(SubForm.MakeTalkForm(main.AppData.GetTargetTalk(MAP_DEPTH_ALL)));
				} else {
					digFrame_--;
					if(digFrame_ == 0) {
						if(targetBlock_ != null) {
							DigTargetBlock(targetBlock_, false);
							placeBlock_ = null;
						} else if(touchChip_ != null) {
							// A chip costs its own digCost_ to dig. If its cell is not open yet,
							// it costs the cost of the block covering it plus that block's
							// distance adjustment instead.
							int bomb = 0;
							bomb = main.AppData.chipData_[touchChip_.kind_].digCost_;
							if(!GetOpenMap((int)touchChip_.x_, (int)touchChip_.y_)) {
								Block b = GetBlockPos((int)touchChip_.x_, (int)touchChip_.y_);
								bomb = main.AppData.blockData_[b.kind_].digCost_;
								bomb += b.GetDigNeedAdjust();
							}
							// When the cursor cannot select and the dig did not come from inside
							// an area, nothing is dug or paid.
							if(cantSelectCursor_ && !inArea) {
							} else {
							// The chip is removed only when SubDigPoint reports the cost was paid.
							// The Dijkstra update is queued before removal, while the chip is
							// still in the lists.
							if(SubDigPoint(bomb)) {
								AddUpdateDijkstraMapList(touchChip_);
								RemoveChip(touchChip_);
								touchChip_ = null;
								targetBlock_ = null;
								targetBlockTemp_ = null;
								touchBlockList_ = null;
								AddFever(10);
							}
							}
						}
					}
				}
			}
		}		
		
		
		//プレイヤー操作以外での、地面ブロックの生成処理
		public void CheckRechargeGroundBlock(int amount) {
			// Starts the 40-call countdown that UpdateRechargeGround uses to refresh the offscreen
			// buffers once after the blocks fall.
			resetStaticFrame_ = 40;
			int bornNum = 0;
			int startX = main.AppData.Random(60);
			int startY = main.AppData.Random(60);
			int tempX = 0;
			int tempY = 0;
			// The scan starts at a random cell and wraps with % 60, so each cell is tried once per
			// call, in an order that changes between calls.
			for(int x = startX; x < startX + 60; x++) {
				for(int y = startY; y < startY + 60; y++) {
					tempX = (x % 60);
					tempY = (y % 60);
					// Skips cells outside the park bounds, rows 55 and below, cells with water,
					// and cells with a depth under 5.
					if(tempX > RESTRICT_AREA_X) continue;
					if(tempY < RESTRICT_AREA_Y) continue;
					if(tempY >= 55) continue;
					if(GetPointWaterAmount(tempX, tempY) > 0) continue;
					if(GetPosDepth(tempX, tempY) < 5) continue;
					int force = defAllBlock_[tempX][tempY][4].kind_;
					if(GetAreaKind(tempX, tempY) == SAVE_DATA_EX_SUMMON_ANIMAL_SELECT) force = 59;
					// The count is checked after the drop, so an amount of 0 or less still drops
					// one block if any cell qualifies.
					FallBlock(tempX, tempY, force); bornNum++; if(bornNum >= amount) return;
				}
			}
		}
		
		public void UpdateRechargeGround() {
			// Runs the full offscreen reset once, on the call where the countdown reaches 0.
			if(resetStaticFrame_ > 0) {
				resetStaticFrame_--;
				if(resetStaticFrame_ == 0) {
					ResetOffscreenAll(1);
				}
			}
		}
		
		public static void DrawWorldUseChip(bririlin.unity.ui.Graphics g) {
			// Debug-only label showing the chip id being previewed.
			if(!changeDebugChipMap_) return;
			g.SetColor(CONTEST_NEW_ALL, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
			g.DrawString("施設ﾁｪｯｸID : " + changeDebugChipMapVal_, 4, 40);
		}
		
		public void UpdateWorldUseChip() {
			// Outside debug preview the forced camera point is cleared to -1.
			if(!bririlin.common.cfg.Config.DEBUG || !changeDebugChipMap_) {
				forceX_ = -1;
				forceY_ = -1;
				return;
			}
			bool changed = false;
			// Key pulses step the preview chip id by 1 or by 10. The id is not range-checked.
			if(canvas_.CheckKeyPulse(262144				)) {changeDebugChipMapVal_++;	changed = true;}
			if(canvas_.CheckKeyPulse(65536					)) {changeDebugChipMapVal_--;	changed = true;}
			if(canvas_.CheckKeyPulse(131072				)) {changeDebugChipMapVal_+=10;	changed = true;}
			if(canvas_.CheckKeyPulse(524288				)) {changeDebugChipMapVal_-=10;	changed = true;}
			
			// A changed id wipes all chips and humans and rebuilds the maps before the new chip is
			// placed. An id with no chip leaves the world empty.
			if(changed) {
				InitHutiMap();
				InitAreaHutiMap();
				allChips_.RemoveAllElements();
				allHumans_.RemoveAllElements();
				ResetOffscreenAll(SAVE_DATA_EX_SUMMON_ANIMAL_SELECT);
				MakeVariousMapAll();
				SetWorldUseChip(changeDebugChipMapVal_);
				forceX_ = 0;
				forceY_ = 59;
			}
		}
		
		/// <summary>
		/// Shrinks the park to the chip's footprint plus one cell, in the bottom-left corner. A 3x2
		/// chip gives RESTRICT_AREA_X 4 and RESTRICT_AREA_Y 57.
		/// </summary>
		public void SetWorldUseChip(int chipId) {
			Chip chip = main.AppData.GetTargetChip(chipId); if(chip == null) return;
			int SetSizeW = chip.GetSizeW();
			int SetSizeH = chip.GetSizeH();
			RESTRICT_AREA_X = SetSizeW + 1;
			RESTRICT_AREA_Y = 60 - SetSizeH - 1;
			for(int i = 0; i < RESTRICT_AREA_X; i++) {
				for(int j = RESTRICT_AREA_Y; j < 60; j++) {
					for(int v = 5; v < 6; v++) {
						allBlock_[i][j][v] = new Block();
						Block temp = new Block();
						temp.kind_ = 42;
						temp.id_ 	 = 42;
						temp.moveSpeed_ = 90;
						temp.SetPos(i, j, v);
						temp.SetArrayPos(i, j, v, true);
						allBlock_[i][j][v] = temp;
						// map_ is indexed [y][x], the reverse of allBlock_.
						map_[j][i] = 1;
					}
				}
			}
			// The chip is anchored at x 1 and on the bottom row of its footprint. For a 3x2 chip
			// that is 57 + 2 - 1 = 58.
			nowSetChip_ = new Chip(chipId, 1, RESTRICT_AREA_Y + SetSizeH - 1);
			SetChipAction();
		}
		
		//宝物の出てくる場所を格納します
		public static void MakeTresureMap() {
			// Two passes: first count the chips that qualify, then allocate the table at exactly
			// that size and fill it.
			bool[]	useFlag = new bool[allChips_.Size()];
			for(int i = 0; i < useFlag.Length; i++) useFlag[i] = false;
			int chipAmount = allChips_.Size();
			int tresureMapAmount = 0;
			for(int i = 0; i < chipAmount; i++) {
				if(allChips_.ElementAt(i).IsHaveBurstItem() && allChips_.ElementAt(i).crashRare_) {
					int x = (int)allChips_.ElementAt(i).x_;
					int y = (int)allChips_.ElementAt(i).y_;
					// The x bound here includes RESTRICT_AREA_X, and rows 54 and below are left
					// out.
					if(x >= 0 && x <= RESTRICT_AREA_X && y >= RESTRICT_AREA_Y && y < 54) {
						tresureMapAmount++;
						useFlag[i] = true;
					}
				}
			}
			tresureMap_ = JTool.MakeArray<int[][]>(new int[] {tresureMapAmount, 3});
			int j =  0;
			for(int i = 0; i < tresureMapAmount; i++) {
				// j carries over between rows, and the break skips the loop's own increment, so
				// the manual j + 1 moves past the chip just used. Each flagged chip fills one row,
				// in list order.
				for(; j < useFlag.Length; j++) {
					if(useFlag[j]) {
						Chip chip = allChips_.ElementAt(j);
						tresureMap_[i][0] = chip.GetQuaX() + 6;			//x
						tresureMap_[i][1] = chip.GetQuaY() - 30;			//y
						tresureMap_[i][2] = (int)chip.z_;												//z
						useFlag[j] = false;
						j = j + 1;
						break;
					}
				}
			}
		}
		
		//宝物の出る場所を表示します
		public void DrawAllTresureEffect(bririlin.unity.ui.Graphics g, int camX, int camY) {
			// Sparkles are drawn only while buildSelect_ is -2 and the menu is on. They read
			// tresureMap_, so MakeTresureMap must have run first.
			if(buildSelect_ != -2) return;
			if(!menuOnOff_) return;
			g.BeginGLRender(true);
			for(int i = 0; i < tresureMap_.Length; i++) {

				int aX = tresureMap_[i][0] - camX + 7;
				int aY = tresureMap_[i][1] - camY + 4 + 27;
				// scale_ is a percentage: a camera-relative 200 at scale_ 150 becomes 300.
				aX = (aX * scale_) / 100;
				aY = (aY * scale_) / 100;
				float drawScale = scale_;
				// Cycles through frames 0..4, advancing every 3 frames.
				int frame = (frame_ / 3) % 5;
				apdat_.DrawSebScale(g, aX, aY, apdat_.resEffect_.seb[20], frame, drawScale);
			}
			g.EndGLRender(false);
		}
		
		//壊すのに必要なポイント数を表示します
		public void DrawSelectNeedDigPoint(bririlin.unity.ui.Graphics g, int camX, int camY) {
			// The cost badge appears only for a targeted block or touched chip in normal mode,
			// with no menu open and no road, egg or seedling being placed.
			if(targetBlock_ == null && touchChip_ == null) return;
			if(nowSetChallengeEgg_ || nowSetChallengeNaegi_) return;
			if(setRoadModeVal_ >= 0) return;
			if(select_ >= 0) return;	//メニューを開いていたら表示しない
			if(menuMode_ != 0) return;	//エディットモードでは出さない
			
			int picX = -1;
			int picY = -1;
			int soujiP = 0;	//掘るのに必要なポイント数。
			if(targetBlock_ != null) {
				picX = targetBlock_.GetQuaX();
				picY = targetBlock_.GetQuaY();
				soujiP = targetBlock_.digCost_;
				soujiP += targetBlock_.GetDigNeedAdjust();
				int aX = (int)targetBlock_.x_;
				int aY = (int)targetBlock_.y_;
				if(aX > RESTRICT_AREA_X || aY < RESTRICT_AREA_Y) return;	//エディットモードでなければ範囲外も見えません
			} else if(touchChip_ != null) {
				picX = touchChip_.GetQuaX();
				picY = touchChip_.GetQuaY();
				// Works out the cost with the same rule DigAction uses when it charges for a chip.
				soujiP = touchChip_.digCost_;
				if(!GetOpenMap((int)touchChip_.x_, (int)touchChip_.y_)) {
					Block b = GetBlockPos((int)touchChip_.x_, (int)touchChip_.y_);
					soujiP = main.AppData.blockData_[b.kind_].digCost_;
					soujiP += b.GetDigNeedAdjust();
				}
				int aX = (int)touchChip_.x_;
				int aY = (int)touchChip_.y_;
				if(aX > RESTRICT_AREA_X || aY < RESTRICT_AREA_Y) return;	//エディットモードでなければ範囲外も見えません
			}
			
			// Targeting a block clears cantSelectCursor_, which DigAction checks. A block inside
			// an area is marked -9999 so no number is drawn.
			if(targetBlock_ != null) {
				cantSelectCursor_ = false;
				if(areaKind_[(int)targetBlock_.x_][(int)targetBlock_.y_] != -1) {
					soujiP = -9999;
					SetReformString("エリア内のブロックは壊せません", CONTEST_NEW_ALL, 0, 0);
				}
			}
			
			int drawX = picX - camX + 7 - 3;
			int drawY = picY - camY + 4 - DIG_DRAW_Y;
			drawX = (drawX * scale_) / 100;
			drawY = (drawY * scale_) / 100;
			float drawScale = scale_;
			if(soujiP < 0) {
				int x						= picX - camX + 7 - 3 + 10;
				int y						= picY - camY + 4 - DIG_DRAW_Y + CHALLENGE_STOP_HOUR;
				x = (x * scale_) / 100;
				y = (y * scale_) / 100;
			} else {
				apdat_.DrawSebScale(g, drawX, drawY, apdat_.resCom_.seb[262], 0, drawScale);
				// Splits the cost into digits, so 37 gives a tens digit of 3 and a units digit of
				// 7.
				int 高い位				= (soujiP / 10);
				int 低い位				= (soujiP - 高い位 * 10);
//2ケタ表示
				int seb = 29;
				// The digits switch to a second sprite set when the player's dig power is below
				// the cost.
				if(GetDigPower() < soujiP) seb = 84;
				
				// Two digits sit at offsets +2 and +10, while a single digit is centred at +6.
				if(高い位 > 0 ) {
					int x						= picX - camX + 7 - 3 + 10;
					int y						= picY - camY + 4 - DIG_DRAW_Y + SAVE_DATA_EX_18 + 2;
					x = (x * scale_) / 100;
					y = (y * scale_) / 100;
					apdat_.DrawSebScale(g, x, y,     apdat_.resCom_.seb[seb], 低い位, drawScale);
					int x2						= picX - camX + 7 - 3 + 2;
					int y2						= picY - camY + 4 - DIG_DRAW_Y + SAVE_DATA_EX_18 + 2;
					x2 = (x2 * scale_) / 100;
					y2 = (y2 * scale_) / 100;
					apdat_.DrawSebScale(g, x2, y2,   apdat_.resCom_.seb[seb], 高い位, drawScale);
				} else {
					int x						= picX - camX + 7 - 3 + 6;
					int y						= picY - camY + 4 - DIG_DRAW_Y + SAVE_DATA_EX_18 + 2;
					x = (x * scale_) / 100;
					y = (y * scale_) / 100;
					apdat_.DrawSebScale(g, x, y,     apdat_.resCom_.seb[seb], 低い位, drawScale);
				}
			}
		}
		
		public static void SetUseDigPoint(int val) {
			// Starts a 30-frame popup showing the spent points.
			useDigPoint_ = val;
			showUseDigPointFrame_ = 30;
		}
		
		//「－」を表示します
		public static void DrawUseDigPoint(bririlin.unity.ui.Graphics g) {
			if(showUseDigPointFrame_ == 0) return;
			// The frame is counted down before drawing, so v runs from 1 to 30 and the number
			// rises by an eased offset.
			if(showUseDigPointFrame_ > 0) showUseDigPointFrame_--;
			int v =  30 - showUseDigPointFrame_;
			int usex = 198 + 33;
			int usey = 64 - Graph.Easing(0, 10, 20, v, 90);
			int keta = GetKeta(useDigPoint_);
			main.AppData.GetInstance().DrawNumImage(g, 162, useDigPoint_, usex, usey, 4);
			// The minus sign sits left of the number by 8 pixels per digit plus 8. For a two-digit
			// value that is 24 pixels left of usex.
			main.AppData.GetInstance().resCom_.DrawSeb(g, usex - keta * 8 - 8, usey, 162, 11);
		}
		
		//カメラ自動スクロールのオンオフ
		public static void SetCameraAutoScroll(bool set) {
			SetCameraAutoScroll(set, -1);	
		}
		
		/// <summary>
		/// Only the on/off flag is stored.
		/// </summary>
		public static void SetCameraAutoScroll(bool set, int logNo) {
			cameraAutoScrollOn_ = set;
		}

		//存在するチップのリストを初期化
		public static void InitExistChipList() {
			for(int i = 0; i < chipParkExistList_.Length; i++) chipParkExistList_[i] = false;
		}

		//存在するチップのリストを作る
		public static void MakeExistChipList() {
			// Marks which chip ids stand on open cells inside the park. Here the x bound excludes
			// RESTRICT_AREA_X.
			InitExistChipList();
			for(int i = 0; i < allChips_.Size(); i++) {
				Chip c = allChips_.ElementAt(i);
				int x = (int)c.x_;
				int y = (int)c.y_;
				if(!GetOpenMap(x, y))continue;
				if(x >= 0 && x < RESTRICT_AREA_X && y >= RESTRICT_AREA_Y && y < 60) chipParkExistList_[c.id_] = true;
			}
		}
		
		//存在するチップのリストを参照するメソッド
		public static bool GetExistChip(int id) {
			// The result is stale unless MakeExistChipList has run since the chips changed.
			return chipParkExistList_[id];
		}

		//座標とオーダーから掘るコスト減少を返す
		public static int GetDigCompAdjust(int x, int y, int order) {
			int ret  = 0;
			
			// Distance from the corner cell (0,60). For (30,20) it is sqrt(900+1600) = 50, so
			// order 1 gives -10 and order 3 gives 6. Any other order returns 0.
			int x2 = x * x;
			int y2 = ((y - 60) * (y - 60));
			int length = (int)System.Math.Sqrt(x2 + y2);
			switch(order) {
				case 1:				ret = -length / 5;		break;
				case 2:	 			ret = length / SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;			break;
				case 3: 			ret = length / 8;			break;
			}
			return ret;
		}
		
		//座標から掘るコスト増加を返す
		public static int GetDigNeedAdjust(int x, int y) {
			int ret  = 0;
			
			int x2 = x * x;
			int y2 = ((y - 60) * (y - 60));
			// Uses the same distance from (0,60), divided by a constant, so cells farther from
			// that corner cost more to dig.
			int length = (int)System.Math.Sqrt(x2 + y2);
			ret = length / SAVE_DATA_EX_16;
			return ret;
		}
		
		//存在するチップの種類ごとの数を格納します
		public static void CulcExistChipKindAmount() {
			// Caches the count of each chip kind into existChipKindAmount_.
			for(int i = 0; i < Chip.KIND_CHIP_ALL; i++) {
				existChipKindAmount_[i] = GetChipKindAmount(i);
			}
		}
		
		//全ブロックのオフスクリーンをリセットする
		public static void ResetAllBlockOffScreen() {
			// Marks every position settable, then resets the offscreen buffers for ids 0..5.
			SetAllSettablePos(true);
			for(int i = 0; i < 6; i++) ResetOffscreenId(i, 2);
		}
		
		//入場料の詳細を表示します
		public void DrawEntranceFee(bririlin.unity.ui.Graphics g) {
			if(nowSetChip_ == null) return;
			if(showSpotInfoTime_ > 0) return;
			if(IsReplaceNow()) return;
			// The change is the curved fee with the held chip's fee added, minus the current
			// curved fee. Because of the tiers, the same chip adds less as the total grows.
			int huyasuN				= (GetEntranceFee(nowSetChip_.GetEntranceFee()) - GetEntranceFee());
			bool upper = false;
			if(huyasuN >= 0) {
				upper = true;
			}
			if(huyasuN < 0) {
				upper = false;
			}
			int x = 28;
			int y = 43;
			apdat_.resCom_.DrawSeb(g, x, y, 267);
			g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
			string addtext = "入場料";
			g.DrawString(addtext, x + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT, y + 9);
			
			int addEntBz = 0;
			// Adds a raw 10 when the held chip shows a block bonus and the targeted block
			// qualifies for it.
			if(targetBlock_ != null && nowSetChip_.blockCompShow_ && nowSetChip_.CheckBlockCompUp(targetBlock_)) addEntBz = 10;
			//入場料上昇ブロック
			
			g.SetColor(CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
			string langu				= Language.GetLanguageCode();
			// The Chinese locale uses a different currency suffix. An increase is drawn in the
			// blue colour tag, and a decrease in the red.
			if ("zh-CN".Equals(langu)) {
				if(upper) addtext = ""+ GetEntranceFee() + "币 → <co=2222FF>" + (GetEntranceFee(nowSetChip_.GetEntranceFee(targetBlock_)  + addEntBz)) + "</co>币 ";
				else if(!upper) addtext = ""+ GetEntranceFee() + "币 → <co=FF2222>" + (GetEntranceFee() + huyasuN) + "</co>币 ";	
			} else {
				if(upper) addtext = ""+ GetEntranceFee() + "Ｇ → <co=2222FF>" + (GetEntranceFee(nowSetChip_.GetEntranceFee(targetBlock_)  + addEntBz)) + "</co>Ｇ ";
				else if(!upper) addtext = ""+ GetEntranceFee() + "Ｇ → <co=FF2222>" + (GetEntranceFee() + huyasuN) + "</co>Ｇ ";	
			}
			g.DrawString2(addtext, 124 + 24, y + 9, 2);
		}
		
		public static int GetDigAndGetMedal(int x, int y) {
			int ret = 0;
			// Passes a value derived from the cell's coordinates, x*10 + y*FEVER_TIME_MAX, as both
			// arguments of the random call. The cell yields one medal when the draw is 1 modulo 6,
			// and none otherwise.
			int ran       = main.AppData.Random(x * 10 + y * FEVER_TIME_MAX, true, x * 10 + y * FEVER_TIME_MAX);
			if(ran % 6 == 1) ret = 1;
			return ret;
		}

		//発見した地域の数を返します
		public static int GetDiscoverAreaAmount() {
			int ret = 0;
			for(int i = 0; i < discoverAreaList_.Length; i++) {
				if(discoverAreaList_[i]) ret++;
			} ret -= 2;
			return ret;
		}
		
		//発見した動物の数を返します
		public static int GetDiscoverAnimalAmount() {
			// Reports the number of currently available animals.
			return GetNowAvailAnimalAmount();
		}

		//発見した施設数を返します
		public static int GetDiscoverChipAmount() {
			// Counts each true entry in discoverChipList_.
			int ret = 0;
			for(int i = 0; i < discoverChipList_.Length; i++) {
				if(discoverChipList_[i]) ret++;
			}
			return ret;
		}
		
	}
}
