/*
 * Rebuilds the whole game state from one save slot, from the record store or from bytes supplied
 * by the caller. The save is loaded into a fresh Property whose binary sections each hold one
 * packed stream, and each section is read field by field into static GameForm state and AppData
 * fields. The read order and element widths must match the writer exactly, because nothing in the
 * streams marks field boundaries. The object lists are cleared first and then refilled by
 * appending. After everything is read, a fixed series of GameForm rebuild calls runs, and the raw
 * section bytes are then dropped.
 */
using System;
using data;
using form;
using game;
using java.io;
using bririlin.unity.io;
using bririlin.unity.util;

namespace main
{
	public partial class AppData
	{
		/// <summary>
		/// Record index is (auto ? 3 : 1) + slot, so slot 2 reads record 3 as a manual load and
		/// record 5 as an auto load. When data is non-null, the record store is never opened and
		/// the bytes are parsed as given.
		/// </summary>
		public void LoadGame(int slot, bool auto, byte[] data = null)
		{
			RecordStore mRS = null;
			ByteArrayInputStream dis = null;
			// The slot is stored and SaveSystem is called before the try, so the system save
			// already points at this slot even if parsing below throws.
			currentSaveSlot_ = slot;
			sysSave_.ints[10] = slot;
			SaveSystem();
			try
			{
				// mRS stays null on the caller-supplied path, which is why the finally block
				// checks it before closing.
				if (data == null)
				{
					mRS = RecordStore.OpenRecordStore(0);
					data = RecordStore.ReadRecord(0, (auto ? 3 : 1) + currentSaveSlot_);
				}
				// A new Property built from the default arrays replaces save_ instead of reusing
				// it, so nothing from a previously loaded slot survives into this load.
				save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
				save_.Load(data);
				if (Assets.Scripts.data.MonkeyForBanhao.USEBANHAO)
				{
					save_.strs[0] = Assets.Scripts.data.MonkeyGaojiChange.GetChangeToStr(save_.strs[0]);
				}

				// These lists must be empty before the loops further down, which append and then
				// fetch the new item with ElementAt(i); that index is right only if the list
				// started at zero.
				GameForm.dangeonItems_.RemoveAllElements();
				GameForm.allHumans_.RemoveAllElements();
				GameForm.allHumansBaseData_.RemoveAllElements();
				GameForm.dangeonTools_.RemoveAllElements();
				GameForm.allChips_.RemoveAllElements();
				GameForm.allAnimal_.RemoveAllElements();
				GameForm.allEventArea_.RemoveAllElements();
				GameForm.eventData_.RemoveAllElements();
				GameForm.nowAvailChallenge_.RemoveAllElements();

				// Section 0 is the main state stream, and its layout is positional. Adding,
				// removing or resizing any single read here shifts every value that follows it.
				dis = new ByteArrayInputStream(save_.bins[0]);
				// 所持金
				secureMoney_ = (SecureLong)StreamUtil.ReadLong(dis);

				// 訪問者数
				secureUserCount_ = (SecureLong)StreamUtil.ReadLong(dis);

				// 所持ブロック数
				for (int i = 0; i < Block.KIND_ALL; i++)
				{
					// Loop bounds come from compile-time constants, so changing Block.KIND_ALL or
					// Chip.KIND_CHIP_ALL changes the expected layout of older saves.
					GameForm.haveBlockAll_[i] = StreamUtil.ReadShort(dis);
				}

				// 所持チップ数
				for (int i = 0; i < Chip.KIND_CHIP_ALL; i++)
				{
					GameForm.haveChipAll_[i] = StreamUtil.ReadShort(dis);
				}

				// 所持ブロックレベル
				for (int i = 0; i < Block.KIND_ALL; i++)
				{
					GameForm.blockLvAll_[i] = StreamUtil.ReadShort(dis);
				}

				// 所持ブロック経験地
				for (int i = 0; i < Block.KIND_ALL; i++)
				{
					GameForm.blockExpAll_[i] = StreamUtil.ReadInt(dis);
				}

				// ワンパク勲章
				GameForm.wanpakuMedal_ = StreamUtil.ReadInt(dis);
                // 掘る力
                GameForm.digPoint_ = StreamUtil.ReadInt(dis);
				// 持っているチップの最高生産ＩＤ
				GameForm.totalChipProductId_ = StreamUtil.ReadInt(dis);

                // カルガモ入量
                GameForm.karugamoParentAmount_ = StreamUtil.ReadInt(dis);
                // 動物の最高生産ＩＤ
                GameForm.totalAnimalProductId_ = StreamUtil.ReadInt(dis);
                // ダンジョンツールの最高生産ＩＤ
                GameForm.totalDangeonToolProductId_ = StreamUtil.ReadInt(dis);
                // エリアの最高生産ＩＤ
                GameForm.totalEventAreaProductId_ = StreamUtil.ReadInt(dis);
                // でじ子の最高生産ＩＤ
                GameForm.totalHumanProductId_ = StreamUtil.ReadInt(dis);
                // Bbsの最高生産ＩＤ
                GameForm.totalBbsDataProductId_ = StreamUtil.ReadInt(dis);

				// チップデータ
				for (int i = 0; i < chipData_.Length; i++)
				{
					// chipData_ is a preallocated array filled in place, and its length, not a
					// count in the stream, decides how many records are consumed.
					chipData_[i].Deserialize(dis);
				}

				GameForm.allCloud_ = StreamUtil.ReadByte(dis);
				GameForm.allEgg_ = StreamUtil.ReadByte(dis);

				// The short read is narrowed to short explicitly. Other short fields without a
				// cast, such as haveBlockAll_, keep the type ReadShort returns.
				GameForm.haveWaterAmount_ = (short) StreamUtil.ReadShort(dis);

				// The grid is stored row-major as 60×60 one-byte booleans: all j for i=0, then all
				// j for i=1, and so on.
				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						GameForm.canSetChip_[i][j] = StreamUtil.ReadBoolean(dis);
					}
				}

				for (int i = 0; i < Item.ITEM_ALL; i++)
				{
					GameForm.haveItemAll_[i] = (short) StreamUtil.ReadShort(dis);
				}

				for (int i = 0; i < Assets.Scripts.data.CompItem.COMPITEM_ALL; i++)
				{
					GameForm.haveCompItemAll_[i] = (short) StreamUtil.ReadShort(dis);
				}

				for (int i = 0; i < Assets.Scripts.data.Area.AREA_ALL; i++)
				{
					GameForm.haveAreaAll_[i] = StreamUtil.ReadByte(dis);
				}

				GameForm.generateEggPoint_ = (short) StreamUtil.ReadShort(dis);
				// The synthesis level and experience are kept on AppData itself rather than on
				// GameForm.
				gouseiLv_ = (short) StreamUtil.ReadShort(dis);
				gouseiExp_ = (short) StreamUtil.ReadShort(dis);

				GameForm.nowSouhyouType_ = StreamUtil.ReadByte(dis);

				// Three challenge levels, followed by a 3×4 table of remaining experience, both
				// with fixed sizes.
				for (int i = 0; i < 3; i++)
				{
					GameForm.challengeLevel_[i] = (short) StreamUtil.ReadShort(dis);
				}

				for (int i = 0; i < 3; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						GameForm.chNeedExpRest_[i][j] = StreamUtil.ReadInt(dis);
					}
				}

				GameForm.nowAddSportAll_ = StreamUtil.ReadInt(dis);
				GameForm.nowAddNatureAll_ = StreamUtil.ReadInt(dis);
				GameForm.nowAddFunAll_ = StreamUtil.ReadInt(dis);
				GameForm.nowAddComfortAll_ = StreamUtil.ReadInt(dis);
				GameForm.nowAddSportAllPerFrame_ = StreamUtil.ReadInt(dis);
				GameForm.nowAddNatureAllPerFrame_ = StreamUtil.ReadInt(dis);
				GameForm.nowAddFunAllPerFrame_ = StreamUtil.ReadInt(dis);
				GameForm.nowAddComfortAllPerFrame_ = StreamUtil.ReadInt(dis);
				GameForm.sportAll = StreamUtil.ReadInt(dis);
				GameForm.natureAll = StreamUtil.ReadInt(dis);
				GameForm.funAll = StreamUtil.ReadInt(dis);
				GameForm.comfortAll = StreamUtil.ReadInt(dis);
				GameForm.drawSouhyouFrame_ = StreamUtil.ReadInt(dis);
				GameForm.souhyouLvUp_ = StreamUtil.ReadBoolean(dis);

				for (int i = 0; i < Assets.Scripts.data.Invest.INVEST_ALL; i++)
				{
					GameForm.investAvailable_[i] = (short) StreamUtil.ReadShort(dis);
				}

				for (int i = 0; i < Assets.Scripts.data.Research.RESEARCH_ALL; i++)
				{
					GameForm.researchAvailable_[i] = (short) StreamUtil.ReadShort(dis);
				}

				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						GameForm.map_[i][j] = StreamUtil.ReadInt(dis);
					}
				}

				for (int i = 0; i < Assets.Scripts.data.Invest.INVEST_ALL; i++)
				{
					GameForm.newFlagInvest_[i] = StreamUtil.ReadBoolean(dis);
				}

				for (int i = 0; i < Assets.Scripts.data.Research.RESEARCH_ALL; i++)
				{
					GameForm.newFlagResearch_[i] = StreamUtil.ReadBoolean(dis);
				}

				for (int i = 0; i < GameForm.spotZukan_.Length; i++)
				{
					GameForm.spotZukan_[i] = StreamUtil.ReadBoolean(dis);
				}

				// The four encyclopedia flags are interleaved per index (plant, animal, item,
				// play) rather than stored as four blocks of 300, so the stream holds 1200
				// booleans in that order.
				for (int i = 0; i < 300; i++)
				{
					GameForm.zukanPlant_[i] = StreamUtil.ReadBoolean(dis);
					GameForm.zukanAnimal_[i] = StreamUtil.ReadBoolean(dis);
					GameForm.zukanItem_[i] = StreamUtil.ReadBoolean(dis);
					GameForm.zukanPlay_[i] = StreamUtil.ReadBoolean(dis);
				}

				// These AppData counters are separate from GameForm.challengeClearCount_, which is
				// read later as a short from section 13.
				challengeClearCount_ = StreamUtil.ReadInt(dis);
				questClearCount_ = StreamUtil.ReadInt(dis);
				laboClearCount_ = StreamUtil.ReadInt(dis);
				investClearCount_ = StreamUtil.ReadInt(dis);

				for (int i = 0; i < GameForm.charaComerFlag_.Length; i++)
				{
					GameForm.charaComerFlag_[i] = StreamUtil.ReadByte(dis);
				}

				for (int i = 0; i < GameForm.allConcourLv_.Length; i++)
				{
					GameForm.allConcourLv_[i] = StreamUtil.ReadByte(dis);
				}

				for (int i = 0; i < 3; i++)
				{
					flagList_[i] = StreamUtil.ReadBoolean(dis);
				}

				for (int i = 0; i < 13; i++)
				{
					enableEventList_[i] = StreamUtil.ReadBoolean(dis);
				}

				// 設計図
				int num = 0;
				for (int i = 0; i < GameForm.blueprintFlag_.Length; i++)
				{
					GameForm.blueprintFlag_[i] = StreamUtil.ReadBoolean(dis);
				}

				GameForm.comeBandReserv_.RemoveAllElements();
				// Count-prefixed list: a short count n, then n records of exactly four ints each.
				// A count of zero leaves comeBandReserv_ empty.
				num = StreamUtil.ReadShort(dis);
				for (int i = 0; i < num; i++)
				{
					int[] tmpParam = new int[4];
					for (int j = 0; j < 4; j++)
					{
						tmpParam[j] = StreamUtil.ReadInt(dis);
					}
					GameForm.comeBandReserv_.AddElement(tmpParam);
				}

				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						for (int k = 0; k < 11; k++)
						{
							// 60×60×11 shorts, k varying fastest, which is 39,600 values in this
							// one block.
							GameForm.mapBaseEff_[i][j][k] = (short) StreamUtil.ReadShort(dis);
						}
					}
				}

				for (int i = 0; i < GameForm.discoverBlockList_.Length; i++)
				{
					GameForm.discoverBlockList_[i] = StreamUtil.ReadBoolean(dis);
				}
				for (int i = 0; i < GameForm.discoverChipList_.Length; i++)
				{
					GameForm.discoverChipList_[i] = StreamUtil.ReadBoolean(dis);
				}
				for (int i = 0; i < GameForm.lockChipList_.Length; i++)
				{
					GameForm.lockChipList_[i] = StreamUtil.ReadBoolean(dis);
				}

				for (int i = 0; i < GameForm.discoverAreaList_.Length; i++)
				{
					GameForm.discoverAreaList_[i] = StreamUtil.ReadBoolean(dis);
				}
				for (int i = 0; i < GameForm.lockAreaList_.Length; i++)
				{
					GameForm.lockAreaList_[i] = StreamUtil.ReadBoolean(dis);
				}
				for (int i = 0; i < GameForm.nowHumanExist_.Length; i++)
				{
					GameForm.nowHumanExist_[i] = StreamUtil.ReadBoolean(dis);
				}
				for (int i = 0; i < GameForm.discoverJobList_.Length; i++)
				{
					GameForm.discoverJobList_[i] = StreamUtil.ReadBoolean(dis);
				}
				for (int i = 0; i < GameForm.summonOKAnimalList_.Length; i++)
				{
					GameForm.summonOKAnimalList_[i] = StreamUtil.ReadBoolean(dis);
				}

				// 発見を進めた乗り物
				for (int i = 0; i < GameForm.discoverVehicleList_.Length; i++)
				{
					GameForm.discoverVehicleList_[i] = StreamUtil.ReadBoolean(dis);
				}

				GameForm.expandAmount_ = StreamUtil.ReadByte(dis);

				for (int i = 0; i < GameForm.jobVehicleExp_.Length; i++)
				{
					GameForm.jobVehicleExp_[i] = (short) StreamUtil.ReadShort(dis);
				}

					// The indentation changes here but the stream continues in the same order;
					// these reads belong to the same sequence as those above.
					for (int i = 0; i < GameForm.enableSyaberu_.Length; i++)
					{
						GameForm.enableSyaberu_[i] = StreamUtil.ReadBoolean(dis);
					}

					for (int i = 0; i < GameForm.enableRod_.Length; i++)
					{
						GameForm.enableRod_[i] = StreamUtil.ReadBoolean(dis);
					}
					GameForm.enableGather_        = StreamUtil.ReadBoolean(dis);

					// 判定用
					GameForm.monthSatisfy_ = StreamUtil.ReadInt(dis);
				GameForm.monthHeal_ = StreamUtil.ReadInt(dis);
				GameForm.monthIncome_ = StreamUtil.ReadInt(dis);

				for (int i = 0; i < GameForm.menuEnableFlag_.Length; i++)
				{
					GameForm.menuEnableFlag_[i] = StreamUtil.ReadBoolean(dis);
				}

				for (int i = 0; i < GameForm.ExEventFlag_.Length; i++)
				{
					GameForm.ExEventFlag_[i] = StreamUtil.ReadBoolean(dis);
				}

				GameForm.camX_ = StreamUtil.ReadInt(dis);
				GameForm.camY_ = StreamUtil.ReadInt(dis);
				GameForm.scale_ = StreamUtil.ReadInt(dis);
				// The pinch value is derived, not stored: a saved scale of 70 gives
				// pinchScaleValue_ = 100.
				GameForm.pinchScaleValue_ = GameForm.scale_ + 30;

				for (int i = 0; i < GameForm.haveRoad_.Length; i++)
				{
					GameForm.haveRoad_[i] = StreamUtil.ReadBoolean(dis);
				}

				GameForm.passBoost_ = StreamUtil.ReadInt(dis);

                GameForm.RESTRICT_AREA_X = StreamUtil.ReadInt(dis);
                GameForm.RESTRICT_AREA_Y = StreamUtil.ReadInt(dis);

				SubForm.tConcSelectVec_.RemoveAllElements();
				// Each entry carries its own short length, so entries can differ in size. For
				// example, the bytes for n=2 followed by lengths 3 and 1 consume 3 ints, then 1
				// int.
				for (int i = 0, n = StreamUtil.ReadShort(dis), param_length; i < n; i++)
				{
					param_length = StreamUtil.ReadShort(dis);
					int[] param = new int[param_length];
					for (int j = 0; j < param.Length; j++)
					{
						param[j] = StreamUtil.ReadInt(dis);
					}
					SubForm.tConcSelectVec_.AddElement(param);
				}

				// 表彰所
				dis = new ByteArrayInputStream(save_.bins[13]);

				GameForm.souhyouRankHighScore_ = StreamUtil.ReadInt(dis);
				GameForm.souhyouHighScoreSatisfy_ = StreamUtil.ReadInt(dis);
				GameForm.souhyouHighScoreHeal_ = StreamUtil.ReadInt(dis);
				GameForm.souhyouHighScoreIncome_ = StreamUtil.ReadInt(dis);

				// チップが実際に存在する個数
				for (int i = 0; i < Chip.KIND_CHIP_ALL; i++)
				{
					GameForm.existChipAmount_[i] = StreamUtil.ReadInt(dis);
				}

				// 帰りフラグ
				GameForm.enableComerFlag_ = StreamUtil.ReadBoolean(dis);

                // Each cell's fields are stored together, in this order: bool, bool, byte, byte, 4
                // shorts, int, bool, 2 shorts. The order inside the j loop must stay exactly as
                // written.
                for(int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
                        // エリア追加設置済みマップ
                        GameForm.gatherMap_[i][j] = StreamUtil.ReadBoolean(dis);

                        GameForm.openMap_[i][j] = StreamUtil.ReadBoolean(dis);
						GameForm.areaKind_[i][j] = StreamUtil.ReadByte(dis);
                        GameForm.roadMap_[i][j] = StreamUtil.ReadByte(dis);
                        for (int k = 0; k < 4; k++)
						{
							GameForm.areaPopMap_[i][j][k] = StreamUtil.ReadShort(dis);
						}

						GameForm.areaProductIdMap_[i][j] = StreamUtil.ReadInt(dis);
						GameForm.keepOutArea_[i][j] = StreamUtil.ReadBoolean(dis);

						for (int k = 0; k < 2; k++)
						{
							GameForm.woodMap_[i][j][k] = StreamUtil.ReadShort(dis);
						}
					}
				}

				GameForm.areaFishCount_.RemoveAllElements();
				// Unlike the earlier lists, these counts are ints. Each fish entry is a pair of
				// shorts, widened into an int[2].
				for (int i = 0, n = StreamUtil.ReadInt(dis); i < n; i++)
				{
					int[] pParam = new int[2];
					for (int j = 0; j < pParam.Length; j++)
					{
						pParam[j] = StreamUtil.ReadShort(dis);
					}
					GameForm.areaFishCount_.AddElement(pParam);
				}

				GameForm.areaProductId_ = StreamUtil.ReadInt(dis);

				GameForm.allAreaParam_.RemoveAllElements();
				for (int i = 0, n = StreamUtil.ReadInt(dis); i < n; i++)
				{
					// Every area parameter record is exactly 11 ints. No per-record length is
					// stored.
					int[] param = new int[11];
					for (int j = 0; j < param.Length; j++)
					{
						param[j] = StreamUtil.ReadInt(dis);
					}
					GameForm.allAreaParam_.AddElement(param);
				}

				// エリア入量
				GameForm.areaAnimalAmount_.RemoveAllElements();
				for (int i = 0, n = StreamUtil.ReadInt(dis); i < n; i++)
				{
					int[] pParam = new int[2];
					for (int j = 0; j < pParam.Length; j++)
					{
						pParam[j] = StreamUtil.ReadInt(dis);
					}
					GameForm.areaAnimalAmount_.AddElement(pParam);
				}

				// エリアスタート
				GameForm.areaStartPos_.RemoveAllElements();
				for (int i = 0, n = StreamUtil.ReadInt(dis); i < n; i++)
				{
					int[] posParam = new int[3];
					for (int j = 0; j < posParam.Length; j++)
					{
						posParam[j] = StreamUtil.ReadInt(dis);
					}
					GameForm.areaStartPos_.AddElement(posParam);
				}

				GameForm.areaAmountSum_   = (short) StreamUtil.ReadShort(dis);
				GameForm.animalAmountSum_ = (short) StreamUtil.ReadShort(dis);

				for (int i = 0; i < GameForm.allAnimalAmountList_.Length; i++)
				{
					GameForm.allAnimalAmountList_[i] = StreamUtil.ReadByte(dis);
				}

				for (int i = 0; i < GameForm.allAreaAmountList_.Length; i++)
				{
					GameForm.allAreaAmountList_[i] = StreamUtil.ReadByte(dis);
				}

				// The contest and challenge new-flags are interleaved per index,
				// RESCOM_SEB_AREA_INFO_FRAME pairs in total.
				for (int i = 0; i < RESCOM_SEB_AREA_INFO_FRAME; i++)
				{
					GameForm.contestNew_[i] = StreamUtil.ReadBoolean(dis);
					GameForm.challengeNew_[i] = StreamUtil.ReadBoolean(dis);
				}

				// Each preallocated challenge record is read with the flag false. The current
				// challenge from section 10 uses true.
				for (int i = 0; i < challengeData_.Length; i++)
				{
					challengeData_[i].Deserialize(dis, false);
				}

				for (int i = 0; i < GameForm.areaNew_.Length; i++)
				{
					GameForm.areaNew_[i] = StreamUtil.ReadByte(dis);
				}

				for (int i = 0; i < GameForm.buildCategoryNew_.Length; i++)
				{
					GameForm.buildCategoryNew_[i] = StreamUtil.ReadShort(dis);
				}

				// Each chip index stores a boolean and then a short, read together for the same i.
				for (int i = 0; i < GameForm.chipNewFlag_.Length; i++)
				{
					GameForm.chipNewFlag_[i] = StreamUtil.ReadBoolean(dis);
					GameForm.chipUnlockCount_[i] = (short) StreamUtil.ReadShort(dis);
				}

				GameForm.nowExistAreaProductId_.RemoveAllElements();
				for (int i = 0, n = StreamUtil.ReadInt(dis); i < n; i++)
				{
					int pPara = StreamUtil.ReadInt(dis);
					GameForm.nowExistAreaProductId_.AddElement(pPara);
				}

				GameForm.entranceFee_ = StreamUtil.ReadInt(dis);

				GameForm.rabbitCome_ = StreamUtil.ReadByte(dis);
				GameForm.exeAura_ = StreamUtil.ReadByte(dis);

				GameForm.kaerenai_ = StreamUtil.ReadBoolean(dis);

				GameForm.digFlowerCount_ = StreamUtil.ReadInt(dis);

				GameForm.animalOkMass_.RemoveAllElements();
				for (int i = 0, n = StreamUtil.ReadInt(dis); i < n; i++)
				{
					int[] para = new int[GameForm.ANIMAL_OK_ALL];
					for (int j = 0; j < para.Length; j++)
					{
						para[j] = StreamUtil.ReadInt(dis);
					}
					GameForm.animalOkMass_.AddElement(para);
				}

				// The inner bound uses row 0's length, so every row is read as if it had that
				// width.
				for (int i = 0; i < GameForm.digBlockDontGetItem_.Length; i++)
				{
					for (int j = 0; j < GameForm.digBlockDontGetItem_[0].Length; j++)
					{
						GameForm.digBlockDontGetItem_[i][j] = StreamUtil.ReadByte(dis);
					}
				}

				for (int i = 0; i < GameForm.bandPermitFlag_.Length; i++)
				{
					for (int j = 0; j < GameForm.bandPermitFlag_[0].Length; j++)
					{
						GameForm.bandPermitFlag_[i][j] = StreamUtil.ReadShort(dis);
					}
				}

				GameForm.coucourWinCount_ = (short) StreamUtil.ReadShort(dis);
				// This is GameForm's own clear counter, distinct from the AppData field read from
				// section 0.
				GameForm.challengeClearCount_ = (short) StreamUtil.ReadShort(dis);
				GameForm.yearIncome_ = StreamUtil.ReadInt(dis);
				GameForm.yearUpkeep_ = StreamUtil.ReadInt(dis);
				GameForm.nowConcourLv_ = StreamUtil.ReadByte(dis);

				for (int i = 0; i < 5; i++)
				{
					GameForm.enableDigTool_[i] = StreamUtil.ReadBoolean(dis);
				}

				GameForm.nowSelectDigTool_ = StreamUtil.ReadInt(dis);
				GameForm.feverPoint_ = StreamUtil.ReadInt(dis);
				GameForm.feverCount_ = StreamUtil.ReadInt(dis);
				GameForm.feverTime_ = StreamUtil.ReadInt(dis);
				GameForm.nowFever_ = StreamUtil.ReadBoolean(dis);

				GameForm.dontChallenge_ = StreamUtil.ReadBoolean(dis);
				GameForm.dontConcour_ = StreamUtil.ReadBoolean(dis);

				GameForm.dontChallengeCount_ = (short) StreamUtil.ReadShort(dis);
				GameForm.dontConcourCount_ = (short) StreamUtil.ReadShort(dis);

				GameForm.contestClearCount_ = StreamUtil.ReadShort(dis);

				GameForm.digBlockCount_ = StreamUtil.ReadInt(dis);

				for (int i = 0; i < GameForm.endEvent_.Length; i++)
				{
					GameForm.endEvent_[i] = StreamUtil.ReadBoolean(dis);
				}

				for (int i = 0; i < GameForm.saveDataEx_.Length; i++)
				{
					GameForm.saveDataEx_[i] = StreamUtil.ReadInt(dis);
				}

				// The first ten extra-data slots are copied into the award results. Index 10 is
				// not used here, and indices 11 and 12 supply the monthly visitor count and the
				// play round, so saveDataEx_ needs at least 13 entries.
				GameForm.allAwardResult_[0] = GameForm.saveDataEx_[0];
				GameForm.allAwardResult_[1] = GameForm.saveDataEx_[1];
				GameForm.allAwardResult_[2] = GameForm.saveDataEx_[2];
				GameForm.allAwardResult_[3] = GameForm.saveDataEx_[3];
				GameForm.allAwardResult_[4] = GameForm.saveDataEx_[4];
				GameForm.allAwardResult_[5] = GameForm.saveDataEx_[5];
				GameForm.allAwardResult_[6] = GameForm.saveDataEx_[6];
				GameForm.allAwardResult_[7] = GameForm.saveDataEx_[7];
				GameForm.allAwardResult_[8] = GameForm.saveDataEx_[8];
                GameForm.allAwardResult_[9] = GameForm.saveDataEx_[9];

                GameForm.monthVisitor_ = GameForm.saveDataEx_[11];
                GameForm.nowPlayRound_ = GameForm.saveDataEx_[12];

                // 掘り効果動物
                DeserializeEffectAnimal(dis);

                // ブロック
                dis = new ByteArrayInputStream(save_.bins[1]);
				// Section 1 holds the 60×60×6 block grid. Each cell starts with a marker byte, and
				// 100 means the cell is empty, with no further bytes. Any other value is followed
				// by a full block record.
				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						for (int k = 0; k < 6; k++)
						{
							if (StreamUtil.ReadByte(dis) == 100)
							{
								GameForm.allBlock_[i][j][k] = null;
							}
							else
							{
								// An existing Block object is reused and overwritten; one is only
								// allocated when the cell is null. The array coordinates are then
								// set from the loop indices, because they are not taken from the
								// stream.
								if (GameForm.allBlock_[i][j][k] == null)
								{
									GameForm.allBlock_[i][j][k] = new Block();
								}
								GameForm.allBlock_[i][j][k].Deserialize(dis);
								Block tmp = GameForm.allBlock_[i][j][k];
								tmp.arrayX_ = i;
								tmp.arrayY_ = j;
								tmp.arrayZ_ = k;
							}
						}
					}
				}

				// デフォルトブロック
				dis = new ByteArrayInputStream(save_.bins[12]);
				// Section 12 uses the same marker scheme for the default block grid, but each
				// present cell holds the shorter record read by DeserializeBrief.
				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						for (int k = 0; k < 6; k++)
						{
							if (StreamUtil.ReadByte(dis) == 100)
							{
								GameForm.defAllBlock_[i][j][k] = null;
							}
							else
							{
								if (GameForm.defAllBlock_[i][j][k] == null)
								{
									GameForm.defAllBlock_[i][j][k] = new Block();
								}
								GameForm.defAllBlock_[i][j][k].DeserializeBrief(dis);
								Block tmp = GameForm.defAllBlock_[i][j][k];
								tmp.arrayX_ = i;
								tmp.arrayY_ = j;
								tmp.arrayZ_ = k;
							}
						}
					}
				}
				// The season from the integer save fields is applied at this point, after both
				// block grids are in place.
				int wk_season = save_.ints[1];
				GameForm.SeasonChange(wk_season);
				// イベントエリア
				dis = new ByteArrayInputStream(GetInstance().save_.bins[7]);
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					EventArea pEventArea = new EventArea();
					pEventArea.Deserialize(dis);
					// Inserting at i into the cleared list is the same as appending, so saved
					// order is preserved.
					GameForm.allEventArea_.InsertElementAt(pEventArea, i);
				}

				// The event definitions are not part of the save. They come from record 14 of
				// record store 1, a compressed archive whose event.txt gives one FixEvent per
				// string.
				RecordStore mEvDataRS     = RecordStore.OpenRecordStore(1);
				JarInflater mInflater     = null;
				byte[]      mRetData      = mEvDataRS.ReadRecord(14);
				string[]    mEventDatas;

				mEvDataRS.CloseRecordStore();

				// Any exception while unpacking or parsing the definitions is caught and
				// discarded. eventData_ can then be empty or partly filled, which the section 9
				// loop below depends on.
				try
				{
					mInflater                       = new JarInflater(mRetData);
		            mEventDatas = StringUtil.LoadStringArray(mInflater, "event.txt");
					GameForm.eventData_.RemoveAllElements();

					for (int i = 0; i < mEventDatas.Length; i++)
					{
						FixEvent pFixEvent = new FixEvent();
						pFixEvent.DataLoad(mEventDatas[i]);
						GameForm.eventData_.AddElement(pFixEvent);
					}
				}
                catch (Exception)
                {
                }

                // 保有イベントデータ
				dis = new ByteArrayInputStream(GetInstance().save_.bins[9]);
				// The i-th saved event record is paired with the i-th definition through
				// LoadAfterCopy. The FixEvent built here is not added to any list itself, and
				// eventData_ must hold at least num entries.
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					FixEvent pHaveEventData = new FixEvent();
					pHaveEventData.Deserialize(dis);
					pHaveEventData.LoadAfterCopy((FixEvent)GameForm.eventData_.ElementAt(i));
				}

				// ダンジョンツール
				dis = new ByteArrayInputStream(GetInstance().save_.bins[6]);
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					// The ElementAt(i) right after AddElement targets the new tool only because
					// dangeonTools_ was cleared at the top.
					GameForm.dangeonTools_.AddElement(new DangeonTool());
					((DangeonTool)GameForm.dangeonTools_.ElementAt(i)).Deserialize(dis);
				}

				// チップ
				dis = new ByteArrayInputStream(GetInstance().save_.bins[2]);
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					GameForm.allChips_.AddElement(new Chip());
					((Chip)GameForm.allChips_.ElementAt(i)).Deserialize(dis);
				}
				// チャレンジ
				dis = new ByteArrayInputStream(GetInstance().save_.bins[10]);

				// 経験値調整対応
				for (int i = 0; i < 1; i++)
				{
					GameForm.nowChallenge_.Deserialize(dis, true);
				}

				// 経験地調整対応
				for (int i = 0, n = StreamUtil.ReadInt(dis); i < n; i++)
				{
					Assets.Scripts.data.Challenge pChallenge = new Assets.Scripts.data.Challenge();
					pChallenge.Deserialize(dis, false);
					GameForm.nowAvailChallenge_.AddElement(pChallenge);
				}

				// 登録でじ子
				dis = new ByteArrayInputStream(GetInstance().save_.bins[4]);
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					// Registered base human data is read with the flag true. The placed humans in
					// section 3 use false.
					GameForm.allHumansBaseData_.AddElement(new Human());

					// 経験地調整対応
					((Human)(GameForm.allHumansBaseData_.ElementAt(i))).Deserialize(dis, true);
				}

				// でじ子
				dis = new ByteArrayInputStream(GetInstance().save_.bins[3]);
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					GameForm.allHumans_.AddElement(new Human());

					// 経験地調整対応
					((Human)(GameForm.allHumans_.ElementAt(i))).Deserialize(dis, false);
				}
				dis = new ByteArrayInputStream(GetInstance().save_.bins[11]);
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					// The count comes from the stream but indexes the preallocated jobData_ array,
					// so it must not exceed jobData_.Length.
					jobData_[i].Deserialize(dis);
				}

				// 動物
				dis = new ByteArrayInputStream(GetInstance().save_.bins[5]);
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					GameForm.allAnimal_.AddElement(new Animal());
					((Animal)GameForm.allAnimal_.ElementAt(i)).Deserialize(dis);
				}

				// 掲示板
				dis = new ByteArrayInputStream(GetInstance().save_.bins[8]);
				// The bulletin board list is cleared here instead of with the other lists at the
				// top, but it is likewise empty before the append-then-ElementAt loop.
				GameForm.bbsData_.RemoveAllElements();
				num = StreamUtil.ReadInt(dis);
				for (int i = 0; i < num; i++)
				{
					GameForm.bbsData_.AddElement(new Assets.Scripts.data.BBSData());
					((Assets.Scripts.data.BBSData)GameForm.bbsData_.ElementAt(i)).Deserialize(dis);
				}

				// These rebuild calls run only after every section has been read, so each one
				// works on the fully restored grids and lists.
				GameForm.ResetOffscreenAll();
				dis.Close();
				GameForm.CulcDepthTopKindMap();
				GameForm.MakeVariousMapAll();
				GameForm.UpdateHutiMap();
				GameForm.AllBlockBuryItem();
				GameForm.MakeTresureMap();
				GameForm.MakeExistChipList();
				GameForm.AdjustAllCompItemAmount();
				GameForm.InitUseFishPoint();
				GameForm.MakeDijkstraMap();
				GameForm.CheckAllHumanNotGetReward();
			}
			finally
			{
				// Only the stream held in dis at this point is closed. The finally also closes the
				// record store when it was opened, whether the load succeeded or threw.
				if (dis != null)
				{
					dis.Close();
				}
				dis = null;
				if (mRS != null)
				{
					mRS.CloseRecordStore();
				}
				mRS = null;
			}
			// Every binary section is replaced with an empty array once parsing is done, so save_
			// keeps the decoded non-binary fields but not the raw bytes. This runs only when no
			// exception escapes the try.
			for (int i = 0; i < save_.bins.Length; i++)
			{
				save_.bins[i] = new byte[0];
			}
		}
	}
}
