/*
 * Serializes the whole game state into one save object and writes it to a record store slot, after
 * first copying that slot's previous record to a backup record. SaveGame reads most values from
 * static fields of GameForm and SubForm and from this object's own fields. It writes them with
 * StreamUtil into a series of in-memory streams and stores each finished stream in a numbered
 * entry of save_.bins. save_ is then turned into one byte array and written to two records. After
 * that, the slot's summary in sysSave_ is updated and SaveSystem is called, with auto and
 * currentSaveSlot_ choosing every record and summary index used.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.io;
using bririlin.unity.util;
using Random = bririlin.common.util.Random;
using Debug = UnityEngine.Debug;
using java.lang;
using bririlin.common.util;
using bririlin.unity.ui;
using Assets.Scripts.data;
using JavaObject = System.Object;
using String = System.String;
using Macro = Assets.Scripts.data.Macro;
using StringUtil = bririlin.common.StringUtil;
namespace main
{
        public partial class AppData 
        {
                /// <summary>
                /// Saves the current game into slot currentSaveSlot_, with auto choosing the
                /// autosave record range instead of the manual one. Manual saves use base 1 for the
                /// main record, 6 for the backup and 11 for the second copy; autosaves use 3, 8 and
                /// 13, each plus the slot number. For manual slot 1 this reads record 2, copies it
                /// to record 7, then writes the new data to records 2 and 12. Errors in the backup
                /// step are swallowed; errors while building or writing the new save reach the
                /// caller once streams and store are closed.
                /// </summary>
                public void SaveGame(bool auto)
                {
		// Shared by both phases; the first finally nulls it so that the second finally only closes
		// a store opened for the final writes.
		bririlin.unity.io.RecordStore rs2 = null;
            	try {
			rs2 = bririlin.unity.io.RecordStore.OpenRecordStore(0);
			// Index of the record about to be overwritten: 1 or 3 plus the slot, e.g. 4 for an
			// autosave in slot 1.
			int index2 = ((!auto) ? 1 : 3) + this.currentSaveSlot_;
			byte[] raw2 = rs2.ReadRecord(index2);
			// The old bytes are loaded into a Property before the copy, so a record that throws
			// while loading, or a read that throws, skips the backup write and is silently ignored
			// by the catch below.
			bririlin.unity.util.Property p = new bririlin.unity.util.Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			p.Load(raw2);
			// Backup index is 6 or 8 plus the slot, so each main record has its own backup record
			// five indexes above it.
			int index3 = ((!auto) ? 6 : 8) + this.currentSaveSlot_;
			rs2.WriteRecord(index3, raw2);
		} catch (System.Exception ignored) {
		} finally {
			// Closed here so the store is not held open while the new save is being built.
			if (rs2 != null) {
				rs2.CloseRecordStore();
				rs2 = null;
			}
		}
		// One stream per section; it is replaced after each section is stored, and the finally
		// block closes whichever one is current if an exception interrupts the build.
		java.io.ByteArrayOutputStream baos = null;
		int i;
		int j;
		int j2;
		try {
			// save_.ints[4] and saveLine_ are cleared before building; saveLine_ becomes 31 only
			// after both records are written, so an exception part-way through leaves it at 0.
			this.save_.ints[4] = 0;
			this.saveLine_ = 0;
			baos = new java.io.ByteArrayOutputStream();
			// Section bins[0] starts here. Fields carry no tags or names, so anything reading this
			// data must consume them in exactly this order and with the same widths (long, int,
			// short, byte, boolean).
			bririlin.unity.util.StreamUtil.WriteLong(baos, this.secureMoney_.Get());
			bririlin.unity.util.StreamUtil.WriteLong(baos, this.secureUserCount_.Get());
			for (i = 0; i < (int) data.Block.KIND_ALL; i++) {
				// Casting to short keeps only the low 16 bits, so a count of 40000 would be stored
				// as -25536.
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.haveBlockAll_[i]);
			}
			for (i = 0; i < (int) data.Chip.KIND_CHIP_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.haveChipAll_[i]);
			}
			for (i = 0; i < (int) data.Block.KIND_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.blockLvAll_[i]);
			}
			for (i = 0; i < (int) data.Block.KIND_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.blockExpAll_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.wanpakuMedal_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.digPoint_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.totalChipProductId_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.karugamoParentAmount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.totalAnimalProductId_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.totalDangeonToolProductId_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.totalEventAreaProductId_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.totalHumanProductId_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.totalBbsDataProductId_);
			// Each chip record writes its own fields; no record count is written, so a reader
			// relies on chipData_ having the same length.
			for (i = 0; i < chipData_.Length; i++) {
				chipData_[i].Serialize(baos);
			}
			// Casting to byte keeps only the low 8 bits, so a value of 300 would be stored as 44.
			bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.allCloud_);
			bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.allEgg_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.haveWaterAmount_);
			// Grid loops use a fixed 60 by 60 size, written row by row with i outer and j2 inner,
			// so the grid arrays need at least that many entries in each dimension.
			for (i = 0; i < 60; i++) {
				for (j2 = 0; j2 < 60; j2++) {
					bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.canSetChip_[i][j2]);
				}
			}
			for (i = 0; i < (int) data.Item.ITEM_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.haveItemAll_[i]);
			}
			for (i = 0; i < (int) Assets.Scripts.data.CompItem.COMPITEM_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.haveCompItemAll_[i]);
			}
			for (i = 0; i < (int) Assets.Scripts.data.Area.AREA_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.haveAreaAll_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.generateEggPoint_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) this.gouseiLv_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) this.gouseiExp_);
			bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.nowSouhyouType_);
			for (i = 0; i < 3; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.challengeLevel_[i]);
			}
			for (i = 0; i < 3; i++) {
				for (j2 = 0; j2 < 4; j2++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.chNeedExpRest_[i][j2]);
				}
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddSportAll_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddNatureAll_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddFunAll_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddComfortAll_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddSportAllPerFrame_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddNatureAllPerFrame_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddFunAllPerFrame_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAddComfortAllPerFrame_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.sportAll);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.natureAll);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.funAll);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.comfortAll);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.drawSouhyouFrame_);
			bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.souhyouLvUp_);
			for (i = 0; i < (int) Assets.Scripts.data.Invest.INVEST_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.investAvailable_[i]);
			}
			for (i = 0; i < (int) Assets.Scripts.data.Research.RESEARCH_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.researchAvailable_[i]);
			}
			for (i = 0; i < 60; i++) {
				for (j2 = 0; j2 < 60; j2++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.map_[i][j2]);
				}
			}
			for (i = 0; i < (int) Assets.Scripts.data.Invest.INVEST_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.newFlagInvest_[i]);
			}
			for (i = 0; i < (int) Assets.Scripts.data.Research.RESEARCH_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.newFlagResearch_[i]);
			}
			// Arrays bounded by their own Length get no length prefix, so a change in any such
			// array's size shifts every field written after it.
			for (i = 0; i < global::form.GameForm.spotZukan_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.spotZukan_[i]);
			}
			// The four 300-entry lists are interleaved per index, one boolean from each, rather
			// than written list by list.
			for (i = 0; i < 300; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.zukanPlant_[i]);
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.zukanAnimal_[i]);
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.zukanItem_[i]);
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.zukanPlay_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, this.challengeClearCount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, this.questClearCount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, this.laboClearCount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, this.investClearCount_);
			for (i = 0; i < global::form.GameForm.charaComerFlag_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.charaComerFlag_[i]);
			}
			for (i = 0; i < global::form.GameForm.allConcourLv_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.allConcourLv_[i]);
			}
			for (i = 0; i < 3; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, this.flagList_[i]);
			}
			for (i = 0; i < 13; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, this.enableEventList_[i]);
			}
			for (i = 0; i < global::form.GameForm.blueprintFlag_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.blueprintFlag_[i]);
			}
			// Variable-size collection: a short entry count first, then exactly four ints per
			// entry, so each entry must hold at least four ints.
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.comeBandReserv_.Size());
			for (j = 0; j < global::form.GameForm.comeBandReserv_.Size(); j++) {
				int[] data5 = global::form.GameForm.comeBandReserv_.ElementAt(j);
				for (j2 = 0; j2 < 4; j2++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, data5[j2]);
				}
			}
			// 60 by 60 cells with 11 shorts each gives 39,600 values, written in this nested
			// order.
			for (i = 0; i < 60; i++) {
				for (j = 0; j < 60; j++) {
					for (j2 = 0; j2 < 11; j2++) {
						bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.mapBaseEff_[i][j][j2]);
					}
				}
			}
			for (i = 0; i < global::form.GameForm.discoverBlockList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.discoverBlockList_[i]);
			}
			for (i = 0; i < global::form.GameForm.discoverChipList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.discoverChipList_[i]);
			}
			for (i = 0; i < global::form.GameForm.lockChipList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.lockChipList_[i]);
			}
			for (i = 0; i < global::form.GameForm.discoverAreaList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.discoverAreaList_[i]);
			}
			for (i = 0; i < global::form.GameForm.lockAreaList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.lockAreaList_[i]);
			}
			for (i = 0; i < global::form.GameForm.nowHumanExist_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.nowHumanExist_[i]);
			}
			for (i = 0; i < global::form.GameForm.discoverJobList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.discoverJobList_[i]);
			}
			for (i = 0; i < global::form.GameForm.summonOKAnimalList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.summonOKAnimalList_[i]);
			}
			for (i = 0; i < global::form.GameForm.discoverVehicleList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.discoverVehicleList_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.expandAmount_);
			for (i = 0; i < global::form.GameForm.jobVehicleExp_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.jobVehicleExp_[i]);
			}
			for (i = 0; i < global::form.GameForm.enableSyaberu_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.enableSyaberu_[i]);
			}
			for (i = 0; i < global::form.GameForm.enableRod_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.enableRod_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.enableGather_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.monthSatisfy_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.monthHeal_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.monthIncome_);
			for (i = 0; i < global::form.GameForm.menuEnableFlag_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.menuEnableFlag_[i]);
			}
			for (i = 0; i < global::form.GameForm.ExEventFlag_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.ExEventFlag_[i]);
			}
			// Camera position is cast to int before writing, so only its integral form is stored.
			bririlin.unity.util.StreamUtil.WriteInt(baos, (int) global::form.GameForm.camX_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, (int) global::form.GameForm.camY_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.scale_);
			for (i = 0; i < global::form.GameForm.haveRoad_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.haveRoad_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.passBoost_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.RESTRICT_AREA_X);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.RESTRICT_AREA_Y);
			// Entries of tConcSelectVec_ can differ in length, so after a short entry count each
			// entry carries its own short length before its ints.
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.SubForm.tConcSelectVec_.Size());
			for (i = 0; i < global::form.SubForm.tConcSelectVec_.Size(); i++) {
				int[] tData = global::form.SubForm.tConcSelectVec_.ElementAt(i);
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) tData.Length);
				for (j2 = 0; j2 < tData.Length; j2++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, tData[j2]);
				}
			}
			// Closes section bins[0]; ToByteArray takes the bytes written so far before the stream
			// is replaced by a fresh one.
			this.save_.bins[0] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			// Section bins[13] begins here with the high scores, then per-cell map data and area
			// lists.
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.souhyouRankHighScore_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.souhyouHighScoreSatisfy_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.souhyouHighScoreHeal_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.souhyouHighScoreIncome_);
			for (i = 0; i < (int) data.Chip.KIND_CHIP_ALL; i++) {
				bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.existChipAmount_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.enableComerFlag_);
			// For each cell, all its map layers are grouped together: gather and open flags, area
			// kind, road, four population shorts, area product id, keep-out flag and two wood
			// shorts.
			for (i = 0; i < 60; i++) {
				for (j = 0; j < 60; j++) {
					bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.gatherMap_[i][j]);
					bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.openMap_[i][j]);
					bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.areaKind_[i][j]);
					bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.roadMap_[i][j]);
					for (int k = 0; k < 4; k++) {
						bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.areaPopMap_[i][j][k]);
					}
					bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.areaProductIdMap_[i][j]);
					bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.keepOutArea_[i][j]);
					for (int k = 0; k < 2; k++) {
						bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.woodMap_[i][j][k]);
					}
				}
			}
			// These vector sections use an int count, unlike the short counts in bins[0], and a
			// fixed number of values per entry: 2 here, 11 for allAreaParam_, 2 for
			// areaAnimalAmount_ and 3 for areaStartPos_.
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.areaFishCount_.Size());
			for (i = 0; i < global::form.GameForm.areaFishCount_.Size(); i++) {
				for (j = 0; j < 2; j++) {
					bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.areaFishCount_.ElementAt(i)[j]);
				}
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.areaProductId_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.allAreaParam_.Size());
			for (i = 0; i < global::form.GameForm.allAreaParam_.Size(); i++) {
				for (j = 0; j < 11; j++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.allAreaParam_.ElementAt(i)[j]);
				}
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.areaAnimalAmount_.Size());
			for (i = 0; i < global::form.GameForm.areaAnimalAmount_.Size(); i++) {
				for (j = 0; j < 2; j++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.areaAnimalAmount_.ElementAt(i)[j]);
				}
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.areaStartPos_.Size());
			for (i = 0; i < global::form.GameForm.areaStartPos_.Size(); i++) {
				for (j = 0; j < 3; j++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.areaStartPos_.ElementAt(i)[j]);
				}
			}
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.areaAmountSum_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.animalAmountSum_);
			for (i = 0; i < global::form.GameForm.allAnimalAmountList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.allAnimalAmountList_[i]);
			}
			for (i = 0; i < global::form.GameForm.allAreaAmountList_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.allAreaAmountList_[i]);
			}
			// RESCOM_SEB_AREA_INFO_FRAME bounds both contestNew_ and challengeNew_, which are
			// written interleaved per index.
			for (i = 0; i < RESCOM_SEB_AREA_INFO_FRAME; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.contestNew_[i]);
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.challengeNew_[i]);
			}
			for (i = 0; i < challengeData_.Length; i++) {
				challengeData_[i].Serialize(baos);
			}
			for (i = 0; i < global::form.GameForm.areaNew_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.areaNew_[i]);
			}
			for (i = 0; i < global::form.GameForm.buildCategoryNew_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.buildCategoryNew_[i]);
			}
			// chipUnlockCount_ is indexed with chipNewFlag_'s length, so it needs at least as many
			// entries.
			for (i = 0; i < global::form.GameForm.chipNewFlag_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.chipNewFlag_[i]);
				bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.chipUnlockCount_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowExistAreaProductId_.Size());
			for (i = 0; i < global::form.GameForm.nowExistAreaProductId_.Size(); i++) {
				bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowExistAreaProductId_.ElementAt(i));
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.entranceFee_);
			bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.rabbitCome_);
			bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.exeAura_);
			bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.kaerenai_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.digFlowerCount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.animalOkMass_.Size());
			for (i = 0; i < global::form.GameForm.animalOkMass_.Size(); i++) {
				// Each entry of animalOkMass_ contributes GameForm.ANIMAL_OK_ALL ints after the
				// int count.
				for (j = 0; j < global::form.GameForm.ANIMAL_OK_ALL; j++) {
					bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.animalOkMass_.ElementAt(i)[j]);
				}
			}
			// The inner bound comes from row 0, so every row is written with the length of the
			// first row.
			for (i = 0; i < global::form.GameForm.digBlockDontGetItem_.Length; i++) {
				for (j = 0; j < global::form.GameForm.digBlockDontGetItem_[0].Length; j++) {
					bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.digBlockDontGetItem_[i][j]);
				}
			}
			for (i = 0; i < global::form.GameForm.bandPermitFlag_.Length; i++) {
				for (j = 0; j < global::form.GameForm.bandPermitFlag_[0].Length; j++) {
					bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.bandPermitFlag_[i][j]);
				}
			}
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.coucourWinCount_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.challengeClearCount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.yearIncome_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.yearUpkeep_);
			bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) global::form.GameForm.nowConcourLv_);
			for (i = 0; i < 5; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.enableDigTool_[i]);
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowSelectDigTool_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.feverPoint_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.feverCount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.feverTime_);
			bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.nowFever_);
			bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.dontChallenge_);
			bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.dontConcour_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.dontChallengeCount_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.dontConcourCount_);
			bririlin.unity.util.StreamUtil.WriteShort(baos, (short) global::form.GameForm.contestClearCount_);
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.digBlockCount_);
			for (i = 0; i < global::form.GameForm.endEvent_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteBoolean(baos, global::form.GameForm.endEvent_[i]);
			}
			// saveDataEx_ is refreshed before being written: entries 0 to 9 take allAwardResult_,
			// 11 takes monthVisitor_ and 12 takes nowPlayRound_, while entry 10 and any later
			// entries keep whatever they already hold.
			global::form.GameForm.saveDataEx_[0] = global::form.GameForm.allAwardResult_[0];
			global::form.GameForm.saveDataEx_[1] = global::form.GameForm.allAwardResult_[1];
			global::form.GameForm.saveDataEx_[2] = global::form.GameForm.allAwardResult_[2];
			global::form.GameForm.saveDataEx_[3] = global::form.GameForm.allAwardResult_[3];
			global::form.GameForm.saveDataEx_[4] = global::form.GameForm.allAwardResult_[4];
			global::form.GameForm.saveDataEx_[5] = global::form.GameForm.allAwardResult_[5];
			global::form.GameForm.saveDataEx_[6] = global::form.GameForm.allAwardResult_[6];
			global::form.GameForm.saveDataEx_[7] = global::form.GameForm.allAwardResult_[7];
			global::form.GameForm.saveDataEx_[8] = global::form.GameForm.allAwardResult_[8];
			global::form.GameForm.saveDataEx_[9] = global::form.GameForm.allAwardResult_[9];
			global::form.GameForm.saveDataEx_[11] = global::form.GameForm.monthVisitor_;
			global::form.GameForm.saveDataEx_[12] = global::form.GameForm.nowPlayRound_;
			// The whole array is written, not just the refreshed entries.
			for (i = 0; i < global::form.GameForm.saveDataEx_.Length; i++) {
				bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.saveDataEx_[i]);
			}
			// SerializeEffectAnimal appends to the same stream, so its output ends section
			// bins[13].
			SerializeEffectAnimal(baos);
			this.save_.bins[13] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			// Section bins[1]: each of the 60 by 60 by 6 block slots gets a one-byte marker, 100
			// for an empty slot or RESCOM_SEB_ICON_TOROFI followed by that block's own data, so
			// 21,600 markers are written in all.
			for (i = 0; i < 60; i++) {
				for (j = 0; j < 60; j++) {
					for (j2 = 0; j2 < 6; j2++) {
						if (global::form.GameForm.allBlock_[i][j][j2] == null) {
							bririlin.unity.util.StreamUtil.WriteByte(baos, (sbyte) 100);
						} else {
							bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) RESCOM_SEB_ICON_TOROFI);
							global::form.GameForm.allBlock_[i][j][j2].Serialize(baos);
						}
					}
				}
			}
			this.save_.bins[1] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			// Section bins[12] uses the same marker layout for defAllBlock_ but writes each block
			// with SerializeBrief instead of Serialize.
			for (i = 0; i < 60; i++) {
				for (j = 0; j < 60; j++) {
					for (j2 = 0; j2 < 6; j2++) {
						if (global::form.GameForm.defAllBlock_[i][j][j2] == null) {
							bririlin.unity.util.StreamUtil.WriteByte(baos, (sbyte) 100);
						} else {
							bririlin.unity.util.StreamUtil.WriteByte(baos, (byte) RESCOM_SEB_ICON_TOROFI);
							global::form.GameForm.defAllBlock_[i][j][j2].SerializeBrief(baos);
						}
					}
				}
			}
			this.save_.bins[12] = baos.ToByteArray();
			baos.Close();
			// Object-list sections follow one pattern: an int count, then each element serializes
			// itself. The bins index is fixed per list and is not filled in numeric order.
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.allEventArea_.Size());
			for (i = 0; i < global::form.GameForm.allEventArea_.Size(); i++) {
				global::form.GameForm.allEventArea_.ElementAt(i).Serialize(baos);
			}
			this.save_.bins[7] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.eventData_.Size());
			for (i = 0; i < global::form.GameForm.eventData_.Size(); i++) {
				global::form.GameForm.eventData_.ElementAt(i).Serialize(baos);
			}
			this.save_.bins[9] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.dangeonTools_.Size());
			for (i = 0; i < global::form.GameForm.dangeonTools_.Size(); i++) {
				global::form.GameForm.dangeonTools_.ElementAt(i).Serialize(baos);
			}
			this.save_.bins[6] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.allChips_.Size());
			for (i = 0; i < global::form.GameForm.allChips_.Size(); i++) {
				global::form.GameForm.allChips_.ElementAt(i).Serialize(baos);
			}
			this.save_.bins[2] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			// Exactly one nowChallenge_ is written with no count, followed by an int-counted list
			// of available challenges in the same section.
			for (i = 0; i < 1; i++) {
				global::form.GameForm.nowChallenge_.Serialize(baos);
			}
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.nowAvailChallenge_.Size());
			for (i = 0; i < global::form.GameForm.nowAvailChallenge_.Size(); i++) {
				global::form.GameForm.nowAvailChallenge_.ElementAt(i).Serialize(baos);
			}
			this.save_.bins[10] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.allHumansBaseData_.Size());
			for (i = 0; i < global::form.GameForm.allHumansBaseData_.Size(); i++) {
				// Base data and live humans use the same Serialize method with a different boolean
				// argument, true here and false for allHumans_ below.
				global::form.GameForm.allHumansBaseData_.ElementAt(i).Serialize(baos, true);
			}
			this.save_.bins[4] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.allHumans_.Size());
			for (i = 0; i < global::form.GameForm.allHumans_.Size(); i++) {
				global::form.GameForm.allHumans_.ElementAt(i).Serialize(baos, false);
			}
			this.save_.bins[3] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			// jobData_ gets an int length prefix here, unlike chipData_ and challengeData_
			// earlier.
			bririlin.unity.util.StreamUtil.WriteInt(baos, jobData_.Length);
			for (i = 0; i < jobData_.Length; i++) {
				jobData_[i].Serialize(baos);
			}
			this.save_.bins[11] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.allAnimal_.Size());
			for (i = 0; i < global::form.GameForm.allAnimal_.Size(); i++) {
				global::form.GameForm.allAnimal_.ElementAt(i).Serialize(baos);
			}
			this.save_.bins[5] = baos.ToByteArray();
			baos.Close();
			baos = new java.io.ByteArrayOutputStream();
			bririlin.unity.util.StreamUtil.WriteInt(baos, global::form.GameForm.bbsData_.Size());
			for (i = 0; i < global::form.GameForm.bbsData_.Size(); i++) {
				global::form.GameForm.bbsData_.ElementAt(i).Serialize(baos);
			}
			this.save_.bins[8] = baos.ToByteArray();
			baos.Close();
			// All sections are combined into one byte array, which is written both to the main
			// record and to a second copy.
			byte[] saveObj = this.save_.ToByteArray();
			rs2 = bririlin.unity.io.RecordStore.OpenRecordStore(0);
			// Main record is 1 or 3 plus the slot, the same index the backup step read from.
			rs2.WriteRecord(((!auto) ? 1 : 3) + this.currentSaveSlot_, saveObj);
			// Second copy is 11 or 13 plus the slot; for an autosave in slot 2 that is record 15,
			// with the main record at 5.
			int index = ((!auto) ? 11 : 13) + this.currentSaveSlot_;
			rs2.WriteRecord(index, saveObj);
			this.saveLine_ = 31;
			// Packs three counters into one int, two decimal digits each for the last two: 3, 25
			// and 7 become 32507.
			int playTime = this.save_.ints[0] * 100 * 100 + this.save_.ints[1] * 100 + this.save_.ints[2];
			// The money total as a string, stored as the slot's score in the summary.
			string score = java.lang.JString.ValueOf(this.secureMoney_.Get());
			string teamName = this.save_.strs[0];
			// Slot summary entries in sysSave_ use their own bases: play time at ints 6 or 8,
			// score at strs 2 or 6 and team name at strs 4 or 8, each plus the slot.
			this.sysSave_.ints[((!auto) ? 6 : 8) + this.currentSaveSlot_] = playTime;
			this.sysSave_.strs[((!auto) ? 2 : 6) + this.currentSaveSlot_] = score;
			this.sysSave_.strs[((!auto) ? 4 : 8) + this.currentSaveSlot_] = teamName;
			// SaveSystem persists the updated summary; it runs only after both game records have
			// been written.
			this.SaveSystem();
			// When GameDefines.ISSaveOut is set, the serialized save is also passed to MonkeyData
			// for an external copy.
			if (GameDefines.ISSaveOut) {
				Assets.Scripts.data.MonkeyData.SaveDataToAndroidExternDir(this.save_.ToByteArray());
			}
			if (bririlin.common.cfg.Config.PRINT) {
				// Size is shown as whole kilobytes plus hundredths: 5000 bytes gives 4 and 904
				// remaining, 904 * 100 / 1024 = 88, printed as 4.88kb.
				int saveObjSize = this.save_.ToByteArray().Length;
				if (bririlin.common.cfg.Config.PRINT) {
					bririlin.unity.util.Log.Info(" save:" + saveObjSize + "byte (" + saveObjSize / 1024 + "." + saveObjSize % 1024 * 100 / 1024 + "kb)");
				}
			}
		} finally {
			// Runs on success and failure alike; closes the last stream and any store opened for
			// the final writes.
			if (baos != null) {
				baos.Close();
			}
			baos = null;
			if (rs2 != null) {
				rs2.CloseRecordStore();
			}
			rs2 = null;
		}
                }
        }
}
