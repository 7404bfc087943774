/*
 * Manages the objects dropped into the make area. Each object is a 54-slot float record in
 * makeUseObject_, and two history lists run parallel to it. UpdateMakeUseObject moves the records
 * under gravity, lands them and merges overlapping landed pairs, marking the loser through
 * SetEraseObject. GetEvoObject matches a record's five element values (slots 35–39) against
 * requirement rows that SetEvoNeedMapAll builds from AppData.blockData_; CheckEvolve uses the
 * match to change a record and CheckOnlyEvolve to preview one. A queue of random event codes, one
 * floating experience number and a level-up stat panel are updated and drawn alongside, and
 * InitMakeUseAll resets the lists and rebuilds the requirement table.
 */
using bririlin.unity.ui;
using form;
using data;
using java.util;
using System.Linq;


namespace form
{
	using main;
	using bririlin.unity.form;
	
	
	
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Fills every slot of the event queue with AppData.Random(4). ExeEvent acts on codes 0 to
		/// 3 and does nothing for any other value.
		/// </summary>
		public void  InitGouseiEvent()
		{
			for (int i = 0; i < gouseiAllEvent_.Length; i++)
			{
				gouseiAllEvent_[i] = AppData.Random(4);
			}
		}
		
		/// <summary>
		/// Draws the queue in one row starting at (90, 2), with icons 18 px apart. Slot 3, for
		/// example, lands at x = 90 + 18 * 3 = 144.
		/// </summary>
		public void  DrawGouseiEventAll(Graphics g)
		{
			int bx = 90;
			int by = 2;
			int STEP = 18;
			
			for (int i = 0; i < gouseiAllEvent_.Length; i++)
			{
				int x = bx + (STEP) * i;
				int y = by;
				DrawGouseiEvent(g, x, y, gouseiAllEvent_[i]);
			}
		}
		
		/// <summary>
		/// The event code is passed straight through as the frame index of the sprite.
		/// </summary>
		public void  DrawGouseiEvent(Graphics g, int x, int y, int kind)
		{
			apdat_.resGame_.DrawSeb(g, x, y, 46, kind);
		}
		
		/// <summary>
		/// Consumes the event at the front of the queue. Codes 0, 1, 2 and 3 call
		/// GenerateBonusObject with 1, 10, 20 and 30, and then the queue shifts left one place.
		/// </summary>
		public void  ExeEvent()
		{
			int resultEvent = gouseiAllEvent_[0];
			switch (resultEvent)
			{
				
				case 0: 
					
					GenerateBonusObject(1);
					break;
				
				case 1: 
					
					GenerateBonusObject(10);
					break;
				
				case 2: 
					
					GenerateBonusObject(20);
					break;
				
				case 3: 
					
					GenerateBonusObject(30);
					break;
				}
			// Nothing refills the last slot, so after the shift it still holds its old value, the
			// same as the slot before it.
			for (int i = 0; i < gouseiAllEvent_.Length - 1; i++)
			{
				gouseiAllEvent_[i] = gouseiAllEvent_[i + 1];
			}
		}
		
		/// <summary>
		/// Clears the three parallel lists together so their indices stay aligned, then rebuilds
		/// the material data and the evolution table.
		/// </summary>
		public void  InitMakeUseAll()
		{
			makeUseObject_.RemoveAllElements();
			makeUseHistoryKindList_.RemoveAllElements();
			makeUseHistoryTypeList_.RemoveAllElements();
			InitMateDataAll();
			SetEvoNeedMapAll();
		}
		
		/// <summary>
		/// Removes index id from all three parallel lists at once. Removing it from only one list
		/// would pair every later record with the wrong history.
		/// </summary>
		public void  InitMakeUse(int id)
		{
			makeUseObject_.RemoveElementAt(id);
			makeUseHistoryKindList_.RemoveElementAt(id);
			makeUseHistoryTypeList_.RemoveElementAt(id);
		}
		
		/// <summary>
		/// Finds the best evolution target for a record whose slots 35–39 hold element values. A
		/// row qualifies when each of its nonzero requirements in 35–39 is no greater than the
		/// record's value. Qualifying rows go into addMap with their rank (row slot 40) in
		/// compareMap, and both arrays are sorted by descending rank. The top row's slots 0 and 1
		/// are returned, or {-1, -1} when no row qualifies.
		/// </summary>
		public int[] GetEvoObject(float[] tMake)
		{
			
			int[] destBlock = new int[2];
			int[] addMap = new int[evoMapAll_.Size()];
			int[] compareMap = new int[evoMapAll_.Size()];
			
			destBlock[0] = - 1;
			destBlock[1] = - 1;
			for (int i = 0; i < addMap.Length; i++)
			{
				addMap[i] = - 1;
				compareMap[i] = - 1;
			}
			for (int i = 0; i < evoMapAll_.Size(); i++)
			{
				int rankVal = evoMapAll_.ElementAt(i)[40];
				bool cancel = false;
				// Rows built by SetEvoNeedMapAll all hold 0 in slot 0, so a record of type 2 skips
				// every one of them.
				if (tMake[0] == 2 && evoMapAll_.ElementAt(i)[0] == 0)
				{
					continue;
				}
				// Example: the record holds 3 in slot 36 and the row requires 5 there, so 3 < 5
				// and 5 > 0 cancel the row. A requirement of 0 never cancels a row.
				if (tMake[35] < evoMapAll_.ElementAt(i)[35] && evoMapAll_.ElementAt(i)[35] > 0)
				{
					cancel = true;
				}
				if (tMake[36] < evoMapAll_.ElementAt(i)[36] && evoMapAll_.ElementAt(i)[36] > 0)
				{
					cancel = true;
				}
				if (tMake[37] < evoMapAll_.ElementAt(i)[37] && evoMapAll_.ElementAt(i)[37] > 0)
				{
					cancel = true;
				}
				if (tMake[38] < evoMapAll_.ElementAt(i)[38] && evoMapAll_.ElementAt(i)[38] > 0)
				{
					cancel = true;
				}
				if (tMake[39] < evoMapAll_.ElementAt(i)[39] && evoMapAll_.ElementAt(i)[39] > 0)
				{
					cancel = true;
				}
				if (cancel)
				{
					continue;
				}
				// Appends into the first free slot. Both arrays are as long as evoMapAll_, so
				// there is always room.
				for (int j = 0; j < addMap.Length; j++)
				{
					if (addMap[j] == - 1)
					{
						addMap[j] = i;
						compareMap[j] = rankVal;
						break;
					}
				}
			}
			
			// Bubble sort, descending by rank, with addMap swapped alongside. The strict > keeps
			// ties in table order, and the -1 padding stays behind any rank above -1. Example:
			// ranks [2, 5, 5, -1] become [5, 5, 2, -1], and the first 5 (row 1) wins.
			for (int i = 0; i < compareMap.Length; i++)
			{
				for (int j = compareMap.Length - 1; j > i; j--)
				{
					if (compareMap[j] > compareMap[j - 1])
					{
						
						int t_ = compareMap[j];
						compareMap[j] = compareMap[j - 1];
						compareMap[j - 1] = t_;
						t_ = addMap[j];
						addMap[j] = addMap[j - 1];
						addMap[j - 1] = t_;
					}
				}
			}
			
			if (addMap[0] != - 1)
			{
				destBlock[0] = evoMapAll_.ElementAt(addMap[0])[0];
				destBlock[1] = evoMapAll_.ElementAt(addMap[0])[1];
			}
			return destBlock;
		}
		
		/// <summary>
		/// Tries to evolve record orderId_1 in place from its own element values; record orderId_2
		/// is read only for its old kind. When a target exists, slots 0 and 1 are overwritten
		/// before any comparison. The method returns true, after two AddMakeEffect calls at the
		/// record's position, only when the new kind differs from both old kinds. If the new kind
		/// equals orderId_2's kind, the record is still changed and resized, but the method returns
		/// false.
		/// </summary>
		public bool  CheckEvolve(int orderId_1, int orderId_2)
		{
			float[] obj_1 = makeUseObject_.ElementAt(orderId_1);
			float[] obj_2 = makeUseObject_.ElementAt(orderId_2);
			
			int[] destBlock = GetEvoObject(obj_1);
			
			if (destBlock[0] != - 1)
			{
				int oldId = (int) obj_1[1];
				int oldId2 = (int) obj_2[1];
				obj_1[0] = destBlock[0];
				obj_1[1] = destBlock[1];
				int newId = (int) obj_1[1];
				
				if (newId == oldId)
				{
					return false;
				}
				
				Resize(orderId_1);
				
				if (newId != oldId && newId != oldId2)
				{
					AddMakeEffect(0, obj_1[12], obj_1[13] - 20, 0, 0);
					AddMakeEffect(1, obj_1[12], obj_1[13], (int) obj_1[0], (int) obj_1[1]);
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Previews an evolution without touching the stored record. It sums the record's and
		/// addObject's element values into the shared scratch array tMake2 and passes that to
		/// GetEvoObject. Example: slot 35 values of 4 and 3 give 7, which meets any requirement up
		/// to 7. Returns true only when the target kind differs from the record's current kind.
		/// </summary>
		public bool  CheckOnlyEvolve(int orderId, float[] addObject)
		{
			float[] obj = makeUseObject_.ElementAt(orderId);
			
			// tMake2[0] is not copied from obj, so the type test in GetEvoObject reads whatever
			// tMake2[0] holds from an earlier call; a match below overwrites it.
			tMake2[39] = obj[39];
			tMake2[38] = obj[38];
			tMake2[35] = obj[35];
			tMake2[37] = obj[37];
			tMake2[36] = obj[36];
			tMake2[1] = obj[1];
			
			tMake2[39] += addObject[39];
			tMake2[38] += addObject[38];
			tMake2[35] += addObject[35];
			tMake2[37] += addObject[37];
			tMake2[36] += addObject[36];
			
			
			int[] destBlock = GetEvoObject(tMake2);
			
			if (destBlock[0] != - 1)
			{
				int oldId = (int) tMake2[1];
				tMake2[0] = destBlock[0];
				tMake2[1] = destBlock[1];
				int newId = (int) tMake2[1];
				
				if (newId == oldId)
				{
					return false;
				}
				
				if (newId != oldId)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Appends one requirement row. Slots 0 and 1 hold the target type and kind, slot 40 holds
		/// the rank used by GetEvoObject's sort, and slots 35–39 hold the five required element
		/// values. Every other slot stays 0.
		/// </summary>
		public void  SeE(int make_a, int make_b, int rare, int a, int b, int c, int d, int e)
		{
			int[] mapData = new int[54];
			mapData[0] = make_a;
			mapData[1] = make_b;
			mapData[40] = rare;
			mapData[35] = a;
			mapData[36] = b;
			mapData[37] = c;
			mapData[38] = d;
			mapData[39] = e;
			evoMapAll_.AddElement(mapData);
		}
		
		/// <summary>
		/// Rebuilds the table from scratch with one row per AppData.blockData_ entry, each with
		/// target type 0, in block order. That order is also the tie order in GetEvoObject.
		/// </summary>
		public void  SetEvoNeedMapAll()
		{
			evoMapAll_.RemoveAllElements();
			
			for (int i = 0; i < AppData.blockData_.Length; i++)
			{
				Block obj = AppData.blockData_[i];
				SeE(0, obj.kind_, obj.rare_, obj.GetP_nature_(), obj.GetP_water_(), obj.GetP_stone_(), obj.GetP_metal_(), obj.GetP_fire_());
			}
		}
		
		/// <summary>
		/// Integer division truncates toward zero: 10 gives 2 and 3 gives 0. Only a negative
		/// quotient, which needs mateAmount of -4 or less, is replaced by 1.
		/// </summary>
		public int CulcBurstAmount(int mateAmount)
		{
			int burstAmount = 0;
			
			burstAmount = mateAmount / 4;
			if (burstAmount < 0)
			{
				burstAmount = 1;
			}
			
			return burstAmount;
		}
		
		/// <summary>
		/// Keeps at most one floating experience number. Adding folds the values of any existing
		/// entries into the new one and replaces them, so the number shows at the newest position
		/// with its age restarted. Example: an entry showing 30 plus a new 20 leaves one entry of
		/// 50. Record slots are 0 and 1 for position, 2 for age in frames and 3 for the value.
		/// </summary>
		public void  AddMakeExp(int x, int y, int val)
		{
			int[] mkObj = new int[4];
			mkObj[0] = x;
			mkObj[1] = y;
			mkObj[2] = 0;
			mkObj[3] = val;
			
			if (makeExpAll_.Size() > 0)
			{
				for (int i = 0; i < makeExpAll_.Size(); i++)
				{
					mkObj[3] += makeExpAll_.ElementAt(i)[3];
				}
				makeExpAll_.RemoveAllElements();
			}
			
			makeExpAll_.AddElement(mkObj);
		}
		
		/// <summary>
		/// Walks backwards so RemoveElementAt does not skip the next entry. Age grows by one each
		/// call, and while it is under 40 the number rises by expMoveValList_[age], so that list
		/// needs at least 40 entries. After that the number stays still until its age reaches
		/// 99999999.
		/// </summary>
		public void  UpdateMakeExp()
		{
			for (int i = makeExpAll_.Size() - 1; i >= 0; i--)
			{
				int[] mkObj = makeExpAll_.ElementAt(i);
				mkObj[2]++;
				if (mkObj[2] >= 99999999)
				{
					makeExpAll_.RemoveElementAt(i);
				}
				else if (mkObj[2] < 40)
				{
					mkObj[1] -= expMoveValList_[mkObj[2]];
				}
			}
		}
		
		/// <summary>
		/// The x position moves left by 3 px per unit of GetKeta's result, shifting both the digits
		/// and the sprite beside them as the value grows.
		/// </summary>
		public void  DrawMakeExp(Graphics g)
		{
			for (int i = makeExpAll_.Size() - 1; i >= 0; i--)
			{
				int[] mkObj = makeExpAll_.ElementAt(i);
				
				int keta = GameForm.GetKeta(mkObj[3]);
				int step = 3;
				
				apdat_.DrawNumImage(g, 37, mkObj[3], mkObj[0] + 2 + 20 - keta * step, mkObj[1] + 2 - 4 - 4 - 10);
				apdat_.resGame_.DrawSeb(g, mkObj[0] - 20 + 20 - keta * step, mkObj[1] + 3 - 5 - 4 - 10, 75);
			}
		}
		
		/// <summary>
		/// Shows a stat panel for the record flagged in slot 52, a flag AddMakeUseObject sets only
		/// on a record added to an empty list. Nothing is drawn while showMakeFirstInfo_ is 1 or
		/// less, or when no record carries the flag.
		/// </summary>
		public void  DrawMakeLvupWindow(Graphics g)
		{
			
			if (showMakeFirstInfo_ <= 1)
			{
				return ;
			}
			float[] obj = null;
			
			for (int i = 0; i < makeUseObject_.Size(); i++)
			{
				if (makeUseObject_.ElementAt(i)[52] == 1)
				{
					obj = makeUseObject_.ElementAt(i);
					break;
				}
			}
			
			if (obj == null)
			{
				return ;
			}
			
			int bx = 67;
			int by = 11;
			apdat_.resCom_.DrawSeb(g, bx, by, 173);
			int sport = 0, fun = 0, nature = 0, comfort = 0, lv = 0;
			
			// Stats come from the block or chip table, looked up by kind. A type 1 record matches
			// neither branch, so its stats and level stay 0 and no name is drawn.
			if (obj[0] == 0)
			{
				int id = (int) obj[1];
				Block obj2 = main.AppData.blockData_.ElementAt(id);
				sport = (int) obj2.GetParamSport_();
				fun = (int) obj2.GetParamFun_();
				nature = (int) obj2.GetParamNature_();
				comfort = (int) obj2.GetParamComfort_();
				lv = obj2.GetLv();
				g.SetColor(22, 22, 22);
				g.DrawString(obj2.GetName(), bx + 4, by + 2);
			}
			if (obj[0] == 2)
			{
				int id = (int) obj[1];
				Chip obj2 = main.AppData.chipData_.ElementAt(id);
				sport = obj2.GetParamSport_();
				fun = obj2.GetParamFun_();
				nature = obj2.GetParamNature_();
				comfort = obj2.GetParamComfort_();
				lv = obj2.GetLv();
				g.SetColor(22, 22, 22);
				g.DrawString(obj2.GetName(), bx + 4, by + 2);
			}
			
			// Four stat columns sit 42 px apart: sport, fun, nature and comfort. A column whose
			// stat is zero gets an extra marker sprite.
			int off = 42;
			
			if (sport == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, bx + (off) * 0 + 1, by + 15, 145);
			}
			if (fun == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, bx + (off) * 1 + 1, by + 15, 145);
			}
			if (nature == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, bx + (off) * 2 + 1, by + 15, 145);
			}
			if (comfort == 0)
			{
				main.AppData.GetInstance().resCom_.DrawSeb(g, bx + (off) * 3 + 1, by + 15, 145);
			}
			
			apdat_.DrawNumImage(g, 29, sport, bx + 33 + 8, by + 15 + 5, 4);
			apdat_.DrawNumImage(g, 29, fun, bx + 33 + 8 + 42, by + 15 + 5, 4);
			apdat_.DrawNumImage(g, 29, nature, bx + 33 + 8 + 84, by + 15 + 5, 4);
			apdat_.DrawNumImage(g, 29, comfort, bx + 33 + 8 + 126, by + 15 + 5, 4);
			
			// jx alternates between 0 and 1 every 14 frames, making the bonus numbers bob by one
			// pixel. For example, frame_ 20 gives 20 / 14 = 1, then 1 % 2 = 1.
			int jx = (frame_ / 14) % 2;
			int pkSep = 8;
			int keta = 0;
			
			// Each positive bonus is aligned to its column, with the prefix sprite placed keta * 8
			// + 9 px left of the digits.
			if (makeUpSport > 0)
			{
				int pkx = bx + 33 + 8;
				int pky = by + 2 + 27 + jx;
				keta = GameForm.GetKeta(makeUpSport);
				apdat_.resCom_.DrawSeb(g, pkx - keta * pkSep - 9, pky, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpSport, pkx, pky, 4);
			}
			if (makeUpFun > 0)
			{
				int pkx = bx + 33 + 8 + 42;
				int pky = by + 2 + 27 + jx;
				keta = GameForm.GetKeta(makeUpFun);
				apdat_.resCom_.DrawSeb(g, pkx - keta * pkSep - 9, pky, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpFun, pkx, pky, 4);
			}
			if (makeUpNature > 0)
			{
				int pkx = bx + 33 + 8 + 84;
				int pky = by + 2 + 27 + jx;
				keta = GameForm.GetKeta(makeUpNature);
				apdat_.resCom_.DrawSeb(g, pkx - keta * pkSep - 9, pky, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpNature, pkx, pky, 4);
			}
			if (makeUpComfort > 0)
			{
				int pkx = bx + 33 + 8 + 126;
				int pky = by + 2 + 27 + jx;
				keta = GameForm.GetKeta(makeUpComfort);
				apdat_.resCom_.DrawSeb(g, pkx - keta * pkSep - 9, pky, 171, 10);
				apdat_.DrawNumImage(g, 171, makeUpComfort, pkx, pky, 4);
			}
			
			main.AppData.GetInstance().resCom_.DrawSeb(g, bx + 91, by + 1 + 5, 90);
			apdat_.DrawNumImage(g, 29, lv, bx + 104, by + 3 + 1);
		}
		
		/// <summary>
		/// Called on the record that loses a merge; it spawns bonus items. A type 0 record gets
		/// CulcBurstAmount of its material amount, halved and kept within 1 to 5: material 30 gives
		/// 7 then 3, and 50 gives 12, then 6, clamped to 5. A type 2 record always makes 5 attempts
		/// and a type 1 record makes none. Each attempt may add one breakable item at the record's
		/// top centre.
		/// </summary>
		public void  BurstObject(int id)
		{
			
			float[] obj = makeUseObject_.ElementAt(id);
			int burstX = (int) obj[12] + (int) obj[16] / 2;
			int burstY = (int) obj[13];
			
			if (obj[0] == 0)
			{
				int burstAmount = CulcBurstAmount(GetMateDataAmount(id));
				burstAmount /= 2;
				if (burstAmount == 0)
				{
					burstAmount = 1;
				}
				if (burstAmount > 5)
				{
					burstAmount = 5;
				}
				for (int i = 0; i < burstAmount; i++)
				{
					// Example: Random(30) returning 15 gives vx 0, and Random(60) returning 30
					// gives vy -2.2, an upward launch that the 0.2 gravity in UpdateMakeUseObject
					// then slows.
					float vx = (AppData.Random(30) - 15) / 100f * 8;
					float vy = (- 220f + (AppData.Random(60) - 30)) / 100f;
					int addii = - 1;
					
					
					// The rank in slot 40 sets the chance and the item kind. Ranks 1 and 2 give
					// kind 42 when Random(100) is below 10 or 30; ranks 3 and 4 give kind 43 below
					// 3 or 8; rank 5 gives kind 44 below 3. Any other rank gives nothing.
					switch ((int) obj[40])
					{
						case 1: 
							if (AppData.Random(100) < 10)
							{
								addii = 42;
							}
							break;

						case 2: 
							if (AppData.Random(100) < 30)
							{
								addii = 42;
							}
							break;

						case 3: 
							if (AppData.Random(100) < 3)
							{
								addii = 43;
							}
							break;

						case 4: 
							if (AppData.Random(100) < 8)
							{
								addii = 43;
							}
							break;

						case 5: 
							if (AppData.Random(100) < 3)
							{
								addii = 44;
							}
							break;
						}
					
					
					if (addii != - 1)
					{
						Item obj2 = new Item(addii, 0, 0, 0);
						// AddMakeUseObject ignores the call while pushInvalidTime_ is positive, so
						// a spawned item can be dropped.
						AddMakeUseObject(obj2, 1, burstX, burstY, vx, vy);
					}
				}
				return ;
			}
			else if (obj[0] == 1)
			{
			}
			else if (obj[0] == 2)
			{
				for (int i = 0; i < 5; i++)
				{
					float vx = (AppData.Random(30) - 15) / 100f * 8;
					float vy = (- 220f + (AppData.Random(60) - 30)) / 100f;
					int addii = - 1;
					
					
					switch ((int) obj[40])
					{
						case 1: 
							if (AppData.Random(100) < 10)
							{
								addii = 42;
							}
							break;

						case 2: 
							if (AppData.Random(100) < 30)
							{
								addii = 42;
							}
							break;

						case 3: 
							if (AppData.Random(100) < 3)
							{
								addii = 43;
							}
							break;

						case 4: 
							if (AppData.Random(100) < 8)
							{
								addii = 43;
							}
							break;

						case 5: 
							if (AppData.Random(100) < 3)
							{
								addii = 44;
							}
							break;
						}
					
					
					if (addii != - 1)
					{
						Item obj2 = new Item(addii, 0, 0, 0);
						AddMakeUseObject(obj2, 1, burstX, burstY, vx, vy);
					}
				}
				return ;
			}
		}
		
		/// <summary>
		/// Builds and appends a 54-slot record. Slot 0 holds the type, 1 the kind, 2–11 the
		/// parameters t1–t10, and 19 t11, which every overload fills with the breakable flag. Slots
		/// 12–13 hold position, 14–15 velocity and 16–17 size. Slot 18 is the landed flag, 35–39
		/// the element values, 40 the rank, 41 a frame counter, 52 the first-object flag and 53
		/// experience. Slots 22–31 start at -1 and the rest at 0, and nothing is added while
		/// pushInvalidTime_ is positive.
		/// </summary>
		public void  AddMakeUseObject(int type, int kind, int t1, int t2, int t3, int t4, int t5, int t6, int t7, int t8, int t9, int t10, int t11, int tx, int ty, float vx, float vy, int image_w, int image_h, int t_p1, int t_p2, int t_p3, int t_p4, int t_p5, int rare, int exp)
		{
			if (pushInvalidTime_ > 0)
			{
				return ;
			}
			float[] mkObj = new float[54];
			mkObj[0] = type;
			mkObj[1] = kind;
			mkObj[2] = t1;
			mkObj[3] = t2;
			mkObj[4] = t3;
			mkObj[5] = t4;
			mkObj[6] = t5;
			mkObj[7] = t6;
			mkObj[8] = t7;
			mkObj[9] = t8;
			mkObj[10] = t9;
			mkObj[11] = t10;
			mkObj[19] = t11;
			
			mkObj[35] = t_p1;
			mkObj[36] = t_p2;
			mkObj[37] = t_p3;
			mkObj[38] = t_p4;
			mkObj[39] = t_p5;
			
			mkObj[18] = 0;
			mkObj[12] = tx;
			mkObj[13] = ty;
			mkObj[14] = vx;
			mkObj[15] = vy;
			mkObj[16] = image_w;
			mkObj[17] = image_h;
			mkObj[23] = - 1;
			mkObj[22] = - 1;
			mkObj[25] = - 1;
			mkObj[24] = - 1;
			mkObj[27] = - 1;
			mkObj[26] = - 1;
			mkObj[29] = - 1;
			mkObj[28] = - 1;
			mkObj[31] = - 1;
			mkObj[30] = - 1;
			mkObj[41] = 0;
			mkObj[40] = rare;
			mkObj[53] = exp;
			
			// Only a record added to an empty list gets this flag; CheckFormerPriority and
			// DrawMakeLvupWindow both read it.
			if (makeUseObject_.Size() == 0)
			{
				mkObj[52] = 1;
			}
			else
			{
				mkObj[52] = 0;
			}
			
			// The two history lists grow in step with makeUseObject_, each new entry starting with
			// this record's own type and kind.
			makeUseObject_.AddElement(mkObj);
			makeUseHistoryTypeList_.AddElement(new Vector<int>());
			makeUseHistoryKindList_.AddElement(new Vector<int>());
			makeUseHistoryTypeList_.LastElement().AddElement(type);
			makeUseHistoryKindList_.LastElement().AddElement(kind);
			pushInvalidTime_ = 0;
			// The first object sets the window offset to 23 with a wait of 60; any later object
			// sets offset 0 with a wait of 100.
			if (makeUseObject_.Size() == 1)
			{
				window2_offY_wait_count = 60;
				window2_offY_ = 23;
			}
			else
			{
				window2_offY_ = 0;
				window2_offY_wait_count = 100;
			}
		}
		
		/// <summary>
		/// Type code 0. The Block and Item overloads store double the image size, while the Chip
		/// overload stores it unchanged. Each overload passes 100 into slot 11.
		/// </summary>
		public void  AddMakeUseObject(Block obj, int breakable, int x, int y, float vx, float vy)
		{
			AddMakeUseObject(0, obj.kind_, obj.par_scene_, obj.par_charm_, obj.par_atmos_, obj.bright_, obj.nature_, obj.clean_, obj.comfort_, obj.fun_, obj.sport_, 100, breakable, x, y, vx, vy, obj.image_w * 2, obj.image_h * 2, obj.GetP_nature_(), obj.GetP_water_(), obj.GetP_stone_(), obj.GetP_metal_(), obj.GetP_fire_(), obj.rare_, obj.haveExp_);
		}
		
		public void  AddMakeUseObject(Item obj, int breakable, int x, int y, float vx, float vy)
		{
			AddMakeUseObject(1, obj.kind_, obj.par_scene_, obj.par_charm_, obj.par_atmos_, obj.bright_, obj.nature_, obj.clean_, obj.comfort_, obj.fun_, obj.sport_, 100, breakable, x, y, vx, vy, obj.image_w * 2, obj.image_h * 2, obj.GetP_nature_(), obj.GetP_water_(), obj.GetP_stone_(), obj.GetP_metal_(), obj.GetP_fire_(), obj.rare_, obj.haveExp_);
		}
		
		public void  AddMakeUseObject(Chip obj, int breakable, int x, int y, float vx, float vy)
		{
			AddMakeUseObject(2, obj.kind_, obj.GetParamScene(), obj.GetParamCharm(), obj.GetParamAtmos(), obj.GetParamBright_(), obj.GetParamNature_(), obj.GetParamClean_(), obj.GetParamComfort_(), obj.GetParamFun_(), obj.GetParamSport_(), 100, breakable, x, y, vx, vy, obj.image_w, obj.image_h, obj.GetP_nature_(), obj.GetP_water_(), obj.GetP_stone_(), obj.GetP_metal_(), obj.GetP_fire_(), obj.rare_, obj.haveExp_);
		}
		
		/// <summary>
		/// These overloads start the object at the shooting point. CulcShootY sets shoot_y from the
		/// image height, and the launch velocity comes from mu_vx and mu_vy.
		/// </summary>
		public void  AddMakeUseObject(Block obj, int breakable)
		{
			CulcShootY(obj.image_h);
			AddMakeUseObject(obj, breakable, shoot_x, shoot_y, mu_vx, mu_vy);
		}
		
		public void  AddMakeUseObject(Item obj, int breakable)
		{
			CulcShootY(obj.image_h);
			AddMakeUseObject(obj, breakable, shoot_x, shoot_y, mu_vx, mu_vy);
		}
		
		public void  AddMakeUseObject(Chip obj, int breakable)
		{
			CulcShootY(obj.image_h);
			AddMakeUseObject(obj, breakable, shoot_x, shoot_y, mu_vx, mu_vy);
		}
		
		/// <summary>
		/// Uses breakable flag 0.
		/// </summary>
		public void  AddMakeUseObject(Block obj)
		{
			AddMakeUseObject(obj, 0);
		}
		
		public void  AddMakeUseObject(Item obj)
		{
			AddMakeUseObject(obj, 0);
		}
		
		public void  AddMakeUseObject(Chip obj)
		{
			AddMakeUseObject(obj, 0);
		}
		
		/// <summary>
		/// Puts the object's bottom edge at y 49 whatever its height. A height of 20, for example,
		/// gives 17 + 32 - 20 = 29.
		/// </summary>
		public void  CulcShootY(int objHeight)
		{
			shoot_y = 17 + 0 - objHeight + 32;
		}
		
		public void  UpdateShootX()
		{
			shoot_x = 45 - 0;
		}
		
		public void  SetShootX(int x)
		{
			shoot_x = x;
		}
		
		public void  DrawShootX(Graphics g)
		{
		}
		
		/// <summary>
		/// Draws every record relative to an origin shifted by typeMakeOffY_, keeps that offset in
		/// nowOffY_, and restores the caller's origin at the end. Records with slot 21 positive get
		/// an effect frame and a fading redraw. The others are drawn by type with clipping, a touch
		/// highlight, an evolution mark, a gauge and a level-up trigger. Slots 33 and 32 count down
		/// here, so their lifetime depends on how often this method is called.
		/// </summary>
		public void  DrawMakeUseObject(Graphics g)
		{
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			
			g.SetOrigin(0, GameForm.height_ - 126 - 163 - 35 + 6 + 18 + typeMakeOffY_);
			nowOffY_ = GameForm.height_ - 126 - 163 - 35 + 6 + 18 + typeMakeOffY_;
			
			// makeId stays 0 when select_ is out of range, so obj_final is null only when the
			// selected entry is negative.
			int makeId = 0;
			if (select_ >= 0 && select_ < nowCanMakeChip.Length)
			{
				makeId = nowCanMakeChip[select_];
			}
			Chip obj_final = null;
			if (makeId >= 0)
			{
				obj_final = new Chip(makeId, 0, 0);
			}
			
			for (int i = 0; i < makeUseObject_.Size(); i++)
			{
				float[] mkObj = makeUseObject_.ElementAt(i);
				int idd = (int) mkObj[1];
				int t1 = (int) mkObj[12];
				int t2 = (int) mkObj[13];
				
				
				if (mkObj[21] > 0)
				{
					// The effect frame advances every 3 steps and cycles through 4 frames: slot 21
					// = 7 gives (7 - 1) / 3 % 4 = 2. Alpha rises by 40 per step, so step 7 gives
					// 280, which is clamped to 255.
					int wp = ((int) mkObj[21] - 1) / 3 % 4;
					int drawX = t1;
					int drawY = t2 + (int) mkObj[17];
					drawX -= (26 - (int) mkObj[16]) / 2;
					drawY -= 58;
					
					g.SetClip(63, 13, 177, 160);
					apdat_.resEffect_.DrawSeb(g, drawX, drawY, 10, wp);
					int alpha = (int) mkObj[21] * 40;
					if (alpha > 255)
					{
						alpha = 255;
					}
					if (mkObj[0] == 0)
					{
						float scale = 1.2f;
						scale = 1.2f;
						Block.DrawBlockScaled(g, idd, t1, t2, scale, alpha);
					}
					else if (mkObj[0] == 1)
					{
						Item.DrawDirectScaledTransImage(g, t1, t2, idd, 2.0f, alpha);
					}
					else if (mkObj[0] == 2)
					{
						Chip.DrawChipScaled(g, idd, t1, t2, 1.5f, alpha);
					}
					g.ClearClip();
				}
				else
				{
					if (obj_final != null)
					{
						if (selMenu_ == 3)
						{
							g.SetColor(255, 0, 0);
							g.DrawString("●印の素材を使用して合成", 120, 20, 2);
						}
					}
					if (mkObj[0] == 0)
					{
						if (mkObj[0] == 0)
						{
							mkObj[34] = 1.2f;
							if (CheckTouchObject(i))
							{
								g.SetRenderMode(1, 190, 65);
							}
							g.SetClip(63, 13, 177, 149);
							Block.DrawBlockOnlyScaled(g, idd, t1, t2, mkObj[34]);
							g.ClearClip();
							g.SetRenderMode();
							if (CheckTouchObject(i))
							{
								g.SetRenderMode(1, 190, 65);
								DrawGouseiParam(g, i);
							}
							if (ExistTouchObject())
							{
								// The mark blinks, toggling every 15 frames of the slot 41 counter
								// that UpdateMakeUseObject advances.
								bool canEvolve = PreCheckEvolve(i, mkObj[12], mkObj[13]);
								if (canEvolve)
								{
									int blink = (int) mkObj[41] / 15 % 2;
									int markOffX = - 4;
									int markOffY = - 2;
									apdat_.resGame_.DrawSeb(g, t1 + markOffX, t2 + markOffY, 43, 4 + blink);
								}
							}
							DrawGouseiState(g, i, t1, t2);
						}
					}
					else if (mkObj[0] == 1)
					{
						mkObj[34] = 2;
						g.SetClip(63, 13, 177, 149);
						Item.DrawDirectScaledTransImage(g, t1, t2, idd, 2.0f, 0);
						g.ClearClip();
					}
					else if (mkObj[0] == 2)
					{
						mkObj[34] = 1.5f;
						g.SetClip(63, 13, 177, 149);
						data.Chip chipObj_ = AppData.GetTargetChip(idd);
						if (chipObj_.IsWood())
						{
							// Wood chips draw their raw sprite at a fixed offset instead of the
							// scaled chip image.
							AppData.GetInstance().DrawSeb(g, t1 + 6, t2 + 46, AppData.GetInstance().resChip_.seb[chipObj_.GetSebId()], AppData.GetInstance().resChip_.img[chipObj_.GetImgId()], 0);
						}
						else
						{
							Chip.DrawChipOnlyScaled(g, idd, t1, t2, 1.5f);
						}
						g.ClearClip();
						g.SetRenderMode();
					}
					
					if (mkObj[0] == 0 || mkObj[0] == 2)
					{
						int py = (int) (mkObj[13] + mkObj[17]) - 30;
						// Gauge alpha is 0 when under 20 frames remain, and otherwise (slot 33 -
						// 20) * 16, so 30 gives 160 and 36 or more reaches 255. Chips show their
						// experience toward the next level; other types draw a gauge of 100 with
						// 0.
						if (mkObj[33] > 0)
						{
							mkObj[33]--;
							int alpha = 0;
							if (mkObj[33] < 20)
							{
								alpha = 0;
							}
							else
							{
								alpha = (int) (mkObj[33] - 20) * 16;
							}
							if (alpha > 255)
							{
								alpha = 255;
							}
							g.SetRenderMode(1, alpha, 255 - alpha);
							int sa = 0;
							int ndexp = 100;
							if (mkObj[0] == 2)
							{
								Chip obj_ = AppData.chipData_.ElementAt((int) mkObj[1]);
								ndexp = obj_.GetNeedExp(obj_.GetLv());
								sa = ndexp - obj_.nextLvExp_;
							}
							apdat_.DrawGauge(g, 41, 138, py + 21 + 6 + 0, ndexp, sa);
							g.SetRenderMode();
						}
						// While slot 32 is positive, each draw re-arms the level-up sprite, which
						// DrawMakeLevelUp then shows for one call.
						if (mkObj[32] > 0)
						{
							mkObj[32]--;
							SetDrawLevelUp(137, py - 10 - 12);
						}
					}
				}
				// Runs for every record, whether or not it is erasing.
				DrawUpGouseiParam(g, i);
			}
			
			g.SetOrigin(originX, originY);
		}
		
		/// <summary>
		/// Arms a one-shot sprite: DrawMakeLevelUp shows it once and drops the counter back to 0.
		/// </summary>
		public void  SetDrawLevelUp(int x, int y)
		{
			drawMakeLvUp_x = x;
			drawMakeLvUp_y = y;
			drawMakeLvUp = 1;
		}
		
		public void  DrawMakeLevelUp(Graphics g)
		{
			
			if (drawMakeLvUp <= 0)
			{
				return ;
			}
			
			drawMakeLvUp--;
			apdat_.resGame_.DrawSeb(g, drawMakeLvUp_x, drawMakeLvUp_y, 34, 6);
		}
		
		/// <summary>
		/// Runs one physics step for every record. Records with slot 21 positive advance that
		/// counter and are removed once it passes 12. Others move by their velocity, gain 0.2
		/// downward speed, bounce with 0.9 damping between x 64 and 240 unless they are chips, and
		/// land on makeGround_. Each record is then tested against the others, with at most one
		/// merge per record per step because the loop breaks after it.
		/// </summary>
		public void  UpdateMakeUseObject()
		{
			
			UpdateShootX();
			
			for (int i = 0; i < makeUseObject_.Size(); i++)
			{
				float[] mkObj = makeUseObject_.ElementAt(i);
				
				if (mkObj[21] > 0)
				{
					mkObj[21]++;
					if (mkObj[21] > 12)
					{
						InitMakeUse(i);
					}
				}
				else
				{
					mkObj[41] = (mkObj[41] + 1) % (1 << 31);
					// Slot 20 set to 1 freezes movement, but the record can still merge.
					if (mkObj[20] != 1)
					{
						
						mkObj[12] += mkObj[14];
						mkObj[13] += mkObj[15];
						mkObj[15] += 0.2f;
						if (mkObj[0] != 2)
						{
							if (mkObj[12] + mkObj[16] > 240)
							{
								mkObj[12] = 240 - mkObj[16];
								mkObj[14] *= - 0.9f;
							}
							
							if (mkObj[12] <= 64)
							{
								mkObj[12] = 64;
								mkObj[14] *= - 0.9f;
							}
						}
						
						// Landing snaps the bottom edge onto makeGround_ and sets slot 18, which
						// the merge tests below require of both records.
						if (mkObj[13] + mkObj[17] > makeGround_)
						{
							mkObj[13] = makeGround_ - mkObj[17];
							mkObj[18] = 1;
							
							if (mkObj[15] == 0)
							{
								mkObj[14] *= 0.8f;
							}
						}
					}
					
					for (int j = 0; j < makeUseObject_.Size(); j++)
					{
						if (i == j)
						{
							continue;
						}
						float[] mkObj2 = makeUseObject_.ElementAt(j);
						
						// A pair is skipped when neither record has landed or when either has slot
						// 21 positive.
						if (mkObj2[18] == 0 && mkObj[18] == 0)
						{
							continue;
						}
						
						if (mkObj2[21] > 0 || mkObj[21] > 0)
						{
							continue;
						}
						
						// A breakable record (slot 19 = 1) touching a non-breakable one, with both
						// landed, is passed first to MergeObject. The non-breakable record is
						// passed as dst, keeps its index and is resized; the breakable one goes to
						// SetEraseObject without a burst.
						if (mkObj2[19] == 1 && mkObj[19] == 0 && CheckAtari(mkObj, j) && mkObj2[18] == 1 && mkObj[18] == 1)
						{
							MergeObject(mkObj2, mkObj, CulcGouseiMag(i, j));
							Resize(i);
							SetEraseObject(j);
							break;
						}
						
						// Any other pair that has a breakable member never merges.
						if (mkObj2[19] == 1 || mkObj[19] == 1)
						{
							continue;
						}
						
						
						// For two landed non-breakable records, CheckFormerPriority picks the
						// survivor. The survivor is passed to MergeObject as dst with a factor
						// from CulcGouseiMag, is resized, and hops with vertical speed -0.5. The
						// other record bursts and goes to SetEraseObject.
						if (CheckAtari(mkObj, j) && mkObj2[18] == 1 && mkObj[18] == 1)
						{
							
							bool result = CheckFormerPriority(mkObj, mkObj2);
							if (result)
							{
								MergeObject(mkObj2, mkObj, CulcGouseiMag(i, j));
								
								BurstObject(j);
								SetEraseObject(j);
								
								Resize(i);
								mkObj[18] = 1;
								mkObj[15] = - 50 / 100.0f;
							}
							else
							{
								MergeObject(mkObj, mkObj2, CulcGouseiMag(j, i));
								
								BurstObject(i);
								SetEraseObject(i);
								
								Resize(j);
								mkObj2[18] = 1;
								mkObj2[15] = - 50 / 100.0f;
							}
							break;
						}
					}
					Resize(i);
				}
			}
		}
		
		/// <summary>
		/// Returns true, keeping former, unless later carries the slot 52 flag. If both carry it,
		/// later still wins; if neither does, former wins.
		/// </summary>
		public bool  CheckFormerPriority(float[] former, float[] later)
		{
			bool result = true;
			
			if (former[52] == 1)
			{
				result = true;
			}
			if (later[52] == 1)
			{
				result = false;
			}
			
			return result;
		}
		
		/// <summary>
		/// Sums the nine parameter slots 2–10 and truncates to int, leaving out slot 11, which
		/// AddMakeUseObject fills with 100. Example: nine values of 1.5 give 13.5, returned as 13.
		/// </summary>
		public int GetSumMakePoint(int orderId)
		{
			float pointVal = 0;
			float[] obj = makeUseObject_.ElementAt(orderId);
			
			pointVal += obj[2];
			pointVal += obj[3];
			pointVal += obj[4];
			pointVal += obj[5];
			
			pointVal += obj[7];
			pointVal += obj[8];
			pointVal += obj[9];
			
			pointVal += obj[6];
			pointVal += obj[10];
			
			return (int) pointVal;
		}
		
		/// <summary>
		/// Passes a factor of 1 to the three-argument overload.
		/// </summary>
		public void  MergeObject(float[] obj, float[] dst)
		{
			MergeObject(obj, dst, 1);
		}
	}
}
