using Assets.Scripts.data;
using data;
using game;
using java.lang;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.math;
using main;
using surface;
using System;
using System.IO;
using System.Linq;
using bririlin.unity.form;
using Language = bririlin.unity.util.Language;
using Object = System.Object;
using String = System.String;
using StringBuilder = System.Text.StringBuilder;
using StringReader = System.IO.StringReader;
namespace form
{
	public partial class GameForm:MyFormBase
	{
		/// <summary>
		/// Keeps the view centred: the camera moves back by half the change in game width and
		/// height. For example, if the width goes from 240 to 120, camX_ grows by 60. Out-of-range
		/// scales are clamped to GetScaleRange, and an unchanged scale leaves the camera as it is.
		/// </summary>
		private void  SetScale(int scale)
		{
			int[] scaleRange = GetScaleRange();
			scale = AppData.Clamp(scale, scaleRange[0], scaleRange[1]);
			if (scale == scale_)
			{
				return ;
			}
			int before = GetGameWidth();
			int beforec = GetGameHeight();
			scale_ = scale;
			SetCameraPosition(((int) camX_) - (GetGameWidth() - before) / 2, ((int) camY_) - (GetGameHeight() - beforec) / 2);
		}
		
		public int GetScale()
		{
			return scale_;
		}
		
		
		public void  DrawNowScale(Graphics g)
		{
			// Debug display only. It also returns when drawScaleInfo_ is off or the game pad is
			// hidden.
			if (!Config.DEBUG)
			{
				return ;
			}
			if (!drawScaleInfo_)
			{
				return ;
			}
			if (GamePad.GetInstance().hide_)
			{
				return ;
			}
			apdat_.DrawNumImage(g, 133, GetScale(), 1, 25);
		}
		
		
		internal Animal GetAnimal(int x, int y)
		{
			return GetAnimal(x, y, 0, 0);
		}
		
		/// <summary>
		/// Picks the living animal whose hit box holds the point and whose position is nearest by
		/// squared distance, or null if none. With px and py at zero, the box is 36 wide and 48
		/// high, starting at GetQuaX() - 6 and GetQuaY() - 29.
		/// </summary>
		internal Animal GetAnimal(int x, int y, int px, int py)
		{
			
			int tsizew = 20;
			int tsizeh = 20;
			int w = SAVE_DATA_EX_16 + px + tsizew;
			int h = 28 + py + tsizeh;
			
			Animal ret = null;
			
			int minvalue = int.MaxValue;
			for (int i = 0; i < allAnimal_.Size(); i++)
			{
				Animal animal = allAnimal_.ElementAt(i);
				if (!animal.exist_)
				{
					continue;
				}
				
				int chax = animal.GetQuaX() - (int) (w / 2) - 2 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;
				int chay = animal.GetQuaY() - px - SAVE_DATA_EX_15 - 7 + 3 - tsizeh / 2;
				
				// The test* fields keep the box of the last animal checked, not of the one
				// returned.
				testTouchX = x;
				testTouchY = y;
				testAnimalX = chax;
				testAnimalY = chay;
				testAnimalW = w;
				testAnimalH = h;
				
				if (BririlinMath.CheckHitPointRect(x, y, chax, chay, w, h))
				{
					int distw = animal.GetQuaX() - x;
					int disth = animal.GetQuaY() - y;
					int dist = (distw * distw + disth * disth);
					if (dist < minvalue)
					{
						ret = animal;
						minvalue = dist;
					}
				}
			}
			return ret;
		}
		
		internal Human GetHuman(int x, int y)
		{
			return GetHuman(x, y, 0, 0);
		}
		
		/// <summary>
		/// Same selection as GetAnimal, over allHumans_.
		/// </summary>
		internal Human GetHuman(int x, int y, int px, int py)
		{
			int tsizew = 20;
			int tsizeh = 20;
			int w = SAVE_DATA_EX_16 + px + tsizew;
			int h = 28 + py + tsizeh;
			
			Human ret = null;
			
			int minvalue = int.MaxValue;
			for (int i = 0; i < allHumans_.Size(); i++)
			{
				Human human = allHumans_.ElementAt(i);
				if (!human.exist_)
				{
					continue;
				}
				
				int chax = human.GetQuaX() - (int) (w / 2) - 2 + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;
				int chay = human.GetQuaY() - px - SAVE_DATA_EX_15 - 7 + 3 - tsizeh / 2;
				
				testTouchX = x;
				testTouchY = y;
				testHumanX = chax;
				testHumanY = chay;
				testHumanW = w;
				testHumanH = h;
				
				if (BririlinMath.CheckHitPointRect(x, y, chax, chay, w, h))
				{
					int distw = human.GetQuaX() - x;
					int disth = human.GetQuaY() - y;
					int dist = (distw * distw + disth * disth);
					if (dist < minvalue)
					{
						ret = human;
						minvalue = dist;
					}
				}
			}
			return ret;
		}
		
		public void  DrawHumanDragArrow(Graphics g)
		{
			// int.MaxValue in either start coordinate means no human is being dragged.
			if (touchStartX_ == int.MaxValue || touchStartY_ == int.MaxValue)
			{
				return ;
			}
			
			g.SetColor(0, 100, CONTEST_NEW_ALL);
			g.DrawLine(touchStartX_, touchStartY_, touchEndX_, touchEndY_, 1);
		}
		
		public void  AdjustTouchHumanPos()
		{
			if (touchHuman_ != null)
			{
				// Screen coordinates are the human's world position minus the camera.
				touchStartX_ = touchHuman_.GetQuaX() - (int) camX_;
				touchStartY_ = touchHuman_.GetQuaY() - (int) camY_;
			}
			else 
			{
				touchStartX_ = int.MaxValue;
				touchStartY_ = int.MaxValue;
			}
		}
		
		
		public static bool IsHumanEndBlock(int x, int y)
		{
			bool ret = false;
			// No bounds check, so x and y must be within 0..59.
			if (humanEndBlock[x][y])
			{
				ret = true;
			}
			return ret;
		}
		
		
		/*
		 * 各エリアに、必要な水中数以下なら、1匹追加する
		 */
		public void  MakeFishToAllArea()
		{
			// Each area is listed once, with the kind taken from the first of its cells found.
			// Cells with no area (-1) are skipped.
			Vector<int[]> areaList = new Vector<int[]>();
			for (int x = 0; x < RESTRICT_AREA_X; x++)
			{
				for (int y = RESTRICT_AREA_Y; y < 60; y++)
				{
					int pId = GetAreaProductId(x, y);
					int kabeKind = GetAreaKind(x, y);
					if (pId == - 1)
					{
						continue;
					}
					
					
					//登録済みになければ登録
					bool find = true;
					for (int i = 0; i < areaList.Size(); i++)
					{
						if (((int[]) areaList.ElementAt(i))[0] == pId)
						{
							find = false;
							break;
						}
					}
					if (find)
					{
						areaList.AddElement(new int[]{pId, kabeKind});
					}
				}
			}
			
			
			//魚じゃないのをはじく
			for (int i = areaList.Size() - 1; i >= 0; i--)
			{
				int[] target = areaList.ElementAt(i);
				Area area = AppData.GetTargetArea(target[1]);
				// Walking backwards lets RemoveElementAt run without skipping the next entry.
				if (!area.fish_)
				{
					areaList.RemoveElementAt(i);
				}
			}
			
			for (int i = 0; i < areaList.Size(); i++)
			{
				//maxと現在数やら
				int[] target = areaList.ElementAt(i);
				Area area = AppData.GetTargetArea(target[1]);
				int productId = target[0];
				
				int magnification = 0;
				if (nowChallenge_ != null && nowChallenge_.kind_ == 1)
				{
					//記録挑戦モードだったら魚を予め多く
					magnification = 20;
				}
				
				// This adds at most one fish per area per call. Under a challenge of kind 1 the
				// cap becomes fishMax_ + 20.
				if (GetAreaFishCount(productId) < area.fishMax_ + magnification)
				{
					MakeFishToArea(productId);
					AddAreaFishCount(productId);
				}
			}
		}
		
		public static int GetAreaFishCount(int pId)
		{
			// Returns 0 for an id with no entry.
			int total = 0;
			for (int i = 0; i < areaFishCount_.Size(); i++)
			{
				int[] target = (int[]) areaFishCount_.ElementAt(i);
				if (target[0] == pId)
				{
					total = areaFishCount_.ElementAt(i)[1];
					break;
				}
			}
			return total;
		}
		
		public static void  AddAreaFishCount(int pId)
		{
			AddAreaFishCount(pId, 1);
		}
		
		public static void  AddAreaFishCount(int pId, int add)
		{
			// The first addition for an id creates its entry with the given amount.
			bool newFlag = true;
			for (int i = 0; i < areaFishCount_.Size(); i++)
			{
				int[] target = (int[]) areaFishCount_.ElementAt(i);
				if (target[0] == pId)
				{
					areaFishCount_.ElementAt(i)[1] += add;
					newFlag = false;
					break;
				}
			}
			if (newFlag)
			{
				areaFishCount_.AddElement(new int[]{pId, add});
			}
		}
		
		public static void  SubAreaFishCount(int pId)
		{
			SubAreaFishCount(pId, 1);
		}
		
		public static void  SubAreaFishCount(int pId, int sub)
		{
			// An unknown id is ignored. Counts are not clamped, so they can go below zero.
			for (int i = 0; i < areaFishCount_.Size(); i++)
			{
				int[] target = (int[]) areaFishCount_.ElementAt(i);
				if (target[0] == pId)
				{
					areaFishCount_.ElementAt(i)[1] -= sub;
					break;
				}
			}
		}
		
		public static void  MakeFishToWater(int n)
		{
			for (int h = 0; h < n; h++)
			{
				//1匹水中に放つ
				int x = AppData.random_.NextInt(RESTRICT_AREA_X);
				int y = AppData.random_.NextInt(60 - RESTRICT_AREA_Y) + RESTRICT_AREA_Y;
				for (int xx = 0; xx < RESTRICT_AREA_X; xx++)
				{
					for (int yy = RESTRICT_AREA_Y; yy < 60; yy++)
					{
						int cx = (x + xx) % 60;
						int cy = (y + yy) % 60;
						int depth = depthMap_[cx][cy];
						Block bb = allBlock_[cx][cy][depth];
						if (bb == null)
						{
							continue;
						}
						if (cx > RESTRICT_AREA_X)
						{
							continue;
						}
						if (cy < RESTRICT_AREA_Y)
						{
							continue;
						}
						if (GetPointWaterAmount(cx, cy) >= 60)
						{
							int waterQua = CulcWaterQua();
							int fish = GetCulcFishKind(waterQua);
							if (fish != - 1)
							{
								allAnimal_.AddElement(new Animal(fish, bb.arrayX_, bb.arrayY_, depthMap_[bb.arrayX_][bb.arrayY_], null));
							}
							// Setting xx to RESTRICT_AREA_X and breaking ends both loops. So the
							// first cell with water of 60 or more ends the pass, even when no
							// species was chosen.
							xx = RESTRICT_AREA_X;
							break;
						}
					}
				}
			}
		}
		
		
		/*
		 * 水槽アイテムを使った時に、他の魚を放いた時と
		 * 同じように魚がくるかいな、ウェイトとかもあるから
		 */
		public static void  MakeFishToWaterPos(int x, int y)
		{
			// x and y must be inside the 60x60 map. Unlike MakeFishToWater, this reads the block's
			// own waterAmount_.
			int cx = x;
			int cy = y;
			int depth = depthMap_[cx][cy];
			Block bb = allBlock_[cx][cy][depth];
			if (bb != null)
			{
				if (bb.waterAmount_ >= 60)
				{
					int waterQua = CulcWaterQua();
					int fish = GetCulcFishKind(waterQua);
					if (fish != - 1)
					{
						allAnimal_.AddElement(new Animal(fish, bb.arrayX_, bb.arrayY_, depthMap_[bb.arrayX_][bb.arrayY_], null));
					}
					return ;
				}
			}
		}
		
		
		public static int GetCulcFishKind(int waterQua)
		{
			// Candidates fill the front slots of list, with -1 marking unused ones, and one is
			// then picked at random. Species with a negative needWaterQua_ never qualify. Each
			// species rolls its own bonus on top of waterQua, so one needing more than waterQua
			// may still appear. Returns -1 when none qualifies.
			int ret = - 1;
			
			int[] list = new int[AppData.animalData_.Length];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = - 1;
			}
			
			for (int i = 0; i < AppData.animalData_.Length; i++)
			{
				Animal fish = AppData.animalData_.ElementAt(i);
				if (fish.needWaterQua_ < 0)
				{
					continue;
				}
				if (waterQua + AppData.Random(CANT_PASS_WATER_AMOUNT) >= fish.needWaterQua_)
				{
					for (int ii = 0; ii < list.Length; ii++)
					{
						if (list[ii] == - 1)
						{
							list[ii] = i;
							break;
						}
					}
				}
			}
			
			int all = 0;
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] != - 1)
				{
					all++;
				}
			}
			
			if (all == 0)
			{
				return ret;
			}
			
			ret = list[AppData.Random(all)];
			return ret;
		}
		
		
		
		
		public void  ProgressTime(int add, int frameCount)
		{
			if (nowSetChallengeEgg_ || nowSetChallengeNaegi_)
			{
				//卵チャレンジ、苗チャレンジ中は経過しない
				return ;
			}

			// While setRoadModeVal_ is 0 or more, the clock stands still.
			if (setRoadModeVal_ >= 0)
			{
                return;
			}
			
			
			if (timeControl_ == 1)
			{
				return ;
			}
			
			// Hours 0..6 reach the else branch but then take the early-morning rate. So only hours
			// 22 and 23 use CLOSE_FRAME_TIME, and those add nothing while CheckHumanExist() is
			// true.
			int v = apdat_.GetTime();
			int hour = v / 3600;
			errCode_ = 2010;
			if (hour >= 7 && hour < 9)
			{
				add = AppData.EARLY_MORNING_FRAME_TIME;
			}
			else if (hour >= 9 && hour < 12)
			{
				add = AppData.MORNING_FRAME_TIME;
			}
			else if (hour >= 12 && hour < 15)
			{
				add = AppData.AFTERNOON_FRAME_TIME;
			}
			else if (hour >= 15 && hour < 16)
			{
				add = AppData.OKASHI_FRAME_TIME;
			}
			else if (hour >= 16 && hour < 20)
			{
				add = AppData.EVENING_FRAME_TIME;
			}
			else if (hour >= 20 && hour < 21)
			{
				add = AppData.NIGHT_FRAME_TIME;
			}
			else if (hour == 21)
			{
				add = AppData.NIGHT_FRAME_TIME;
			}
			else 
			{
				//お休みの日
				add = AppData.CLOSE_FRAME_TIME;
				
				if (CheckHumanExist())
				{
					add = 0;
				}
				if (hour <= 7)
				{
					add = AppData.EARLY_MORNING_FRAME_TIME;
				}
			}
			errCode_ = 2011;
			// Any passing time clears nowSetRoadKind_.
			if (add > 0)
			{
				nowSetRoadKind_ = - 1;
			}
			
			if (changeDebugChipMap_)
			{
				add = 0;
			}
			
			// ints[3] is seconds into the day. Each 86400 rolls one day into ints[2], four of
			// those make a month in ints[1], and twelve months make a year in ints[0]. A large add
			// carries over several days in the loop.
			apdat_.save_.ints[3] += add;
			while (apdat_.save_.ints[3] >= 86400)
			{
				apdat_.save_.ints[2]++;
				apdat_.save_.ints[3] -= 86400;
				//日
				if (apdat_.save_.ints[2] >= 4)
				{
					//月
					apdat_.save_.ints[2] = 0;
					apdat_.save_.ints[1]++;
					if (apdat_.save_.ints[1] >= 12)
					{
						apdat_.save_.ints[1] = 0;
						//年
						apdat_.save_.ints[0]++;
						// Holds the year at int.MaxValue - 1, so the next increment cannot
						// overflow.
						if (apdat_.save_.ints[0] >= int.MaxValue)
						{
							apdat_.save_.ints[0] = int.MaxValue - 1;
						}
					}
				}
			}
			errCode_ = 2012;
			// One chance in 20 per call while birds remain. The count drops even when the chosen
			// cell has water or lies off the map.
			if (suzumeShowAmount_ > 0 && AppData.Random(20) == 1)
			{
				int cx = AppData.Random(RESTRICT_AREA_X - 6) + 6;
				int cy = (AppData.Random(60 - RESTRICT_AREA_Y) + RESTRICT_AREA_Y) - 6;
				if (cx >= 0 && cx < 60 && cy >= 0 && cy < 60)
				{
					if (GetPointWaterAmount(cx, cy) == 0)
					{
						allAnimal_.AddElement(new Animal(0, cx, cy, depthMap_[cx][cy], null));
					}
				}
				suzumeShowAmount_--;
			}
			
			
			int sec = apdat_.save_.ints[3];
			int year = apdat_.save_.ints[0];
			int month = apdat_.save_.ints[1];
			int week = apdat_.save_.ints[2];
			int workHour = apdat_.GetTime();
			// prevHour is the hour before this call's time was added, and the hourly block below
			// runs only when it differs.
			int prevHour = hour;
			hour = workHour / 3600;
			int minu = (sec / 60 % 60) / 10 * 10;
			
			int prev = 0;
			{
				bool endOfTime = false;
				
				
				
				// cx and cy are the 1-based year and month. sysSave_.ints[11] becomes 1 from year
				// 17, from month 5 of year 16, or from hour 8 of month 4 in year 16. It is not
				// cleared here.
				int cx = year + 1;
				int cy = month + 1;
				
				if (cx >= 17)
				{
					endOfTime = true;
				}
				else if (cx >= 16 && cy == 4 && hour >= 8)
				{
					endOfTime = true;
				}
				else if (cx >= 16 && cy >= 5)
				{
					endOfTime = true;
				}
				
				if (endOfTime)
				{
					apdat_.sysSave_.ints[11] = 1;
				}
				
				
				//挑戦中なら経過
				if (nowChallenge_ != null && hour >= 8 && hour <= CHALLENGE_STOP_HOUR)
				{
					nowChallenge_.AddTime(add);
				}
				
				prev = GetPasserMax(hour);
				
				
				// Fever replaces the passer cap with ADD_FEVER_WIN_CONCOUR. It also summons an
				// extra band each time its own wait runs out, waiting
				// Random(CANT_PASS_WATER_AMOUNT) + 15 calls.
				if (hour >= 8 && hour <= 20)
				{
					if (nowFever_)
					{
						prev = ADD_FEVER_WIN_CONCOUR;
					}
					
					if (nowFever_)
					{
						summonCustomerFeverWait_--;
						if (summonCustomerFeverWait_ < 0)
						{
							MakeSingleBand(hour);
							
							summonCustomerFeverWait_ = AppData.Random(CANT_PASS_WATER_AMOUNT) + 15;
						}
					}
				}
				
				// New passers are considered only up to hour 17. NextInt() % 100 lies in -99..99,
				// and Abs makes it 0..99 before the PASSER_RATIO test.
				if (hour <= 17)
				{
					if (summonCustomerWait_ > 0)
					{
						summonCustomerWait_--;
						if (nowFever_)
						{
							//熱気モード時にはインターバル速くする
							summonCustomerWait_ -= 6;
						}
					}
					else if (enableComerFlag_ && GetExistPasser() < prev)
					{
						int dist = System.Math.Abs((int) random_.NextInt() % 100);
						int mw = GetComePasserId(hour);
						if (dist >= AppData.PASSER_RATIO)
						{
							ComePark(mw, true);
						}
					}
				}
				if (hour >= 18 && hour < 20)
				{
					// From 18:00 to 19:59, save_.ints[6] falls from 255 at minute 0 to 129 at
					// minute 119.
					sec = apdat_.GetTime();
					minu = (sec / 60 % 120);
					apdat_.save_.ints[6] = CONTEST_NEW_ALL - (int) (minu * (256f / 240));
				}
				if (hour == 6)
				{
					// After minute 30 of hour 6, save_.ints[6] climbs from 132 at minute 31 to 251
					// at minute 59. Any value above 250 is then set to 255.
					sec = apdat_.GetTime();
					minu = ((sec / 60 % 60));
					if (minu > 30)
					{
						apdat_.save_.ints[6] = (128 + (int) ((minu - 30) * (256f / 60))) % 256;
					}
					if (apdat_.save_.ints[6] > 250)
					{
						apdat_.save_.ints[6] = CONTEST_NEW_ALL;
					}
				}
				if (hour >= 16 && hour <= 24)
				{
					// minu counts 240-second steps from 16:00, since 57600 is a multiple of 28800.
					// So m is 50 at 16:00 and caps at 128 from about 21:12, taking save_.ints[7]
					// from 202 down to 119.
					sec = apdat_.GetTime();
					minu = (sec / 240 % (240 / 2));
					int m = minu + 50;
					if (m > 128)
					{
						m = 128;
					}
					apdat_.save_.ints[7] = CONTEST_NEW_ALL - (int) (m * (256f / 240));
				}
				errCode_ = 2015;
				
				DoEventAll();
				
				if (hour >= 21)
				{
					AllHumanGoHomeCheck2();
					
				}
				
				// Only the hour reached at the end of this call runs its hooks. Hours passed over
				// by one large add are not run.
				if (hour != prevHour)
				{
					AllAreaTimeEla();
					DoEventElaTimeAll();
					
					//誘導棒ステッカーとかが取れてない時の対策
					if (hour == 13)
					{
						CheckDontCount();
					}
					
					if (hour == 12)
					{
						HoldRanking(month);
					}
					
					if (hour == 9)
					{
						HoldChallenge(year, month);
					}
					if (hour == 0 && month == 3)
					{
						InitAllChipBenefit();
					}
					
					CheckBandPermit(hour);
					CheckAddVehicleResearch();
					if (hour == 14)
					{
						CheckAndGotoConcour();
					}
					if (hour == 7)
					{
						SubAllMaintCost();
					}
					if (hour == 10)
					{
						autoSave_ = true;
					}
					
					// The bird count is replaced, not added to, on every hour from 6 to 10.
					if (hour >= 6 && hour <= 10)
					{
						int excompId = 30;
						CompItem ci = AppData.GetTargetCompItem(excompId);
						int haveAmount = GetHaveCompItem(excompId);
						int totalAmount = ci.effVal_ * haveAmount;
						suzumeShowAmount_ = 6 + totalAmount;
					}
					
					MakeFishToAllArea();
					if (hour == 2)
					{
						CheckRechargeGroundBlock(500);
					}
					if (hour == 6)
					{
						SeasonChange(month);
						initHumanPermitMap();
						for (int i = 0; i < allChips_.Size(); i++)
						{
							allChips_.ElementAt(i).useHumanAmount_ = 0;
							allChips_.ElementAt(i).reachedPeak_ = false;
						}
					}
					if (hour == 16)
					{
						if (GetAnimalTonboAmount() < ANIMAL_TONBO_MAX)
						{
							allAnimal_.AddElement(new Animal(5, 14, 41, depthMap_[14][41], null));
							allAnimal_.AddElement(new Animal(5, 9, 48, depthMap_[9][48], null));
							allAnimal_.AddElement(new Animal(5, 18, 42, depthMap_[18][42], null));
						}
					}
					if (hour == 19)
					{
						// Removes every tonbo, walking backwards so no entry is skipped.
						for (int i = allAnimal_.Size() - 1; i >= 0; i--)
						{
							if (allAnimal_.ElementAt(i).IsTonbo())
							{
								allAnimal_.RemoveElementAt(i);
							}
						}
					}
					
					
					if (hour >= 10 && hour <= 21)
					{
						DoInvestDevelop();
					}
					
					if (hour == 0)
					{
						if (nowSouhyouType_ != - 1)
						{
							drawSouhyouFrame_ = 0;
							souhyouEndFrame_ = 0;
							souhyouLvUp_ = false;
							SetSouhyouFirst();
						}
						apdat_.save_.ints[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] = - 1;
					}
					if (hour >= 21)
					{
						AllHumanGoToHomeForce();
					}
					
					// At hour 7, the reputation result is shown and OpenInit runs before the month
					// data is reset. In month index 3 the year data is reset afterwards.
					if (hour == 7)
					{
						ShowResultSouhyou();
						
						//開園日設定初期化
						OpenInit();
					}
					if (hour == 7)
					{
						InitMonthDataAll();
					}
					if (hour == 7 && month == 3)
					{
						InitYearData();
					}
					
					if (hour == 9)
					{
						
						nowSouhyouType_ = - 1;
					}
				}
			}
			
			
			UpdateNowChallenge();
			
			errCode_ = 2017;
		}
		
		private int GetPasserMax(int hour)
		{
			int prev;
			
			// Example with passBoost_ 6: add is 8, so the early-morning cap gains 2, morning and
			// afternoon 8, evening 4 and night 2. Outside hours 7..20 the boost does not apply.
			// The afternoon band here runs to hour 16, while ProgressTime splits it at 15.
			int add = 2 + passBoost_;
			if (hour >= 7 && hour < 9)
			{
				prev = AppData.EARLY_MORNING_PASSER_COUNT + (add / 4);
			}
			else if (hour >= 9 && hour < 12)
			{
				prev = AppData.MORNING_PASSER_COUNT + add;
			}
			else if (hour >= 12 && hour < 16)
			{
				prev = AppData.AFTERNOON_PASSER_COUNT + add;
			}
			else if (hour >= 16 && hour < 20)
			{
				prev = AppData.EVENING_PASSER_COUNT + (add / 2);
			}
			else if (hour >= 20 && hour < 21)
			{
				prev = AppData.NIGHT_PASSER_COUNT + (add / 3);
			}
			else 
			{
				prev = AppData.CLOSE_PASSER_COUNT;
			}
			return prev;
		}
		
		
		public void  UpdateOffscreenTopBar(Graphics g)
		{
			int hour;
			int min;
			hour = apdat_.GetTime();
			hour /= 3600;
				
			// Redraws when the sysSave_ year or month, or the clock hour, differs from the off*
			// values. This method does not store them, so they keep whatever other code or
			// ResetTopBar sets.
			int[] home = apdat_.sysSave_.ints;
			long[] homeln = apdat_.sysSave_.lngs;
			
			//月が変わったら描画と時計
			bool draw = (offYear_ != home[0]) 
				|| (offMonth_ != home[1]) 
				|| (offHour_ != hour);
			if (!draw)
			{
				return ;
			}
			
			apdat_.resCom_.DrawSeb(g, 0, 0, 35);
			if (showMoney_)
			{
				apdat_.DrawMoney(g);
			}
			apdat_.DrawSeason(g);
			
			hour = apdat_.GetTime();
			hour /= 3600;
			min = apdat_.GetTime() / 60 % 60;
			// Minutes are shown rounded down to tens, so 47 shows as 40. Zero is drawn as two
			// separate 0 digits.
			min = (min / 10) * 10;
			
			int posx = 3;
			
			int add = 23;
			//時
			AppData.GetInstance().DrawNumImage(g, 83, hour, ((87 + add) - 1) + 2, posx, 4);
			apdat_.resCom_.DrawSeb(g, (84 + add) + 5, posx, 83, 10);
			
			//分
			if (min == 0)
			{
				apdat_.DrawNumImage(g, 83, 0, 102 + add, posx, 4);
				apdat_.DrawNumImage(g, 83, 0, 111 + add, posx, 4);
			}
			else 
			{
				apdat_.DrawNumImage(g, 83, min, 111 + add, posx, 4);
			}
			
			AppData.GetInstance().DrawNumImage(g, 82, apdat_.save_.ints[0] + 1, 43, 6, 4);
			apdat_.resCom_.DrawSeb(g, 45, 6, 82, 10);
			
			AppData.GetInstance().DrawNumImage(g, 82, apdat_.save_.ints[1] + 1, 74, 6, 4);
			apdat_.resCom_.DrawSeb(g, 76, 6, 82, 11);
			
			DrawFeverGauge(g);
		}
		
		public void  ResetTopBar()
		{
			updateTopBar_ = true;
			
			offYear_ = - 1;
			offMonth_ = - 1;
			offHour_ = - 1;
			offMinute_ = - 1;
			offMoney_ = - 1;
			offSeason_ = - 1;
		}
		
		public static void  LoadFukidashi(System.String src)
		{
			// Each line is number, Japanese text and English text, separated by tabs.
			// FUKIDASHI_DATA[number] must already hold two slots, and a line with fewer than three
			// fields throws.
			int xx = 0;
			System.String[] spl = StringUtil.Split(src, "\t");
			int num = JInteger.ParseInt(spl[xx++]);
			System.String japanese = spl[xx++];
			System.String english = spl[xx++];
			FUKIDASHI_DATA[num][0] = japanese;
			FUKIDASHI_DATA[num][1] = english;
		}
		
		
		public void  DrawAllFukidashi(Graphics g)
		{
			int cx = - (int) camX_;
			int cy = - (int) camY_;
			for (int i = 0; i < allHumans_.Size(); i++)
			{
				Human human = (Human) allHumans_.ElementAt(i);
				if (!human.exist_)
				{
					continue;
				}
				int offx = human.fukidashiOffX_;
				int offy = human.fukidashiOffY_;
				int x = human.GetQuaX() + cx + 15 + offx;
				int y = human.GetQuaY() + cy - 17 + offy;
				// A text balloon takes priority over a kind number. The literal "null" and the
				// empty string count as no text, and a positive fukidashiWait_ hides both.
				if (human.fukidashiStr_ != "null" && human.fukidashiStr_ != System.String.Empty && human.fukidashiWait_ <= 0)
				{
					DrawFukidashi(g, x, y, human.fukidashiStr_);
				}
				else if (human.fukidashi_ != - 1 && human.fukidashiWait_ <= 0)
				{
					DrawFukidashi(g, x, y, human.fukidashi_);
				}
			}
		}
		public static void  DrawFukidashi(Graphics g, int x, int y, int kind)
		{
			
			
			System.String str1 = (Language.LT(AppData.GetFukidashiStr(kind), System.String.Empty)).Trim();
			
			
			System.String str2 = System.String.Empty;
			
			
			
			Balloon b = new Balloon(str1, -15972869);
			if (str2 == "赤")
			{
				b.TextColor = -51144;
			}
			b.Draw(g, x, y);
		}
		
		public static void  DrawFukidashi(Graphics g, int x, int y, System.String str2)
		{
			
			
			System.String str1 = (Language.LT(str2, System.String.Empty)).Trim();
			
			Balloon b = new Balloon(str1, -15972869);
			b.Draw(g, x, y);
		}



        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
		
		
		// 静的描画
		
		public bool  StaticRender(Graphics g, Offscreen offscreen)
		{
			// Calls every id from 0 to MAP_DEPTH_ALL - 1. Ids other than 0..5 and 8 only switch
			// the mesh manager and clear and draw the z-sort list.
			for (int depth = 0; depth < MAP_DEPTH_ALL; depth++)
			{
				MultiStaticRender(g, offscreen, depth);
			}
			return true;
		}
		public bool  MultiStaticRender(Graphics g, Offscreen offscreen, int id)
		{
			apdat_.ClearZSortObjects();
			g.SetCurrentMeshManager(id);
			if (id < 6)
			{
				if (updateHutiFlag_)
				{
					// The huti maps are rebuilt lazily, once, by the first block-layer pass after
					// their flag is set.
					UpdateHutiMap();
					updateHutiFlag_ = false;
				}
				if (updateAreaHutiFlag_)
				{
					UpdateAreaHutiMap();
					updateAreaHutiFlag_ = false;
				}
				
				// Id n draws the blocks at depth 6 - n, walking cells from 59 down to 0 and
				// skipping cells outside the park.
				int yobi2 = 6 - id;
				
				g.BeginGLRender(true);
				
				for (int i = 59; i >= 0; i--)
				{
					for (int j = 59; j >= 0; j--)
					{
						for (int depth = 5; depth >= 0; depth--)
						{
							if (j < RESTRICT_AREA_Y || i > RESTRICT_AREA_X)
							{
								continue;
							}
							if (depth != yobi2)
							{
								continue;
							}
							
							Block me = allBlock_[i][j][depth];
							
							if (me == null)
							{
								continue;
							}
							
							int x = me.GetQuaX();
							int y = me.GetQuaY();
							// dd is unique per cell and depth: for (3, 45) at depth 2 it is 3 +
							// 2700 + 7200 = 9903.
							int dd = i + j * 60 + 60 * 60 * depth;
							
							int workDepth = me.CulcDepth() + AdditionalDepth(depth);
							
							workDepth -= 2;
							
							apdat_.InsertGameObject(5, dd, workDepth, 0, me.frame_, x, y);
						}
					}
				}
				g.EndGLRender(false);
			}
			else if (id == 8)
			{
				g.BeginGLRender(true);
				
				for (int i = 0; i < allChips_.Size(); i++)
				{
					Chip chip = (Chip) allChips_.ElementAt(i);
					int depth = (int) chip.CulcDepth();
					depth += AdditionalDepth((int) chip.z_ - 1);
					
					// Chips outside the park, or on cells not yet opened, are not drawn.
					if (chip.y_ < RESTRICT_AREA_Y || chip.x_ > RESTRICT_AREA_X)
					{
						continue;
					}
					
					if (!GetOpenMap((int) chip.x_, (int) chip.y_))
					{
						continue;
					}
					
					int drawFrame = chip.GetDrawFrameFromDir();
					Seb seb = apdat_.resChip_.seb[Chip.GetSebFromKind(chip.kind_)];
					DepthInfo[] di = seb.GetDepthInfo(drawFrame, 1, 0);
					try 
					{
						// Each depth segment of the chip's sprite is queued as its own object,
						// with start and length packed by BitUtil.Join.
						for (int s = 0; s < di.Length; s++)
						{
							apdat_.InsertGameObject(12, i, (int)depth + di[s].depth, 0, chip.frame_, chip.GetQuaX(), chip.GetQuaY(),
								false, BitUtil.Join((short) di[s].start, (short) di[s].length));
						}
					}
					catch (System.Exception e)
					{
						// A failing chip is logged and skipped. Segments queued before the failure
						// stay queued.
						Log.Print("chip.kind_ : " + chip.kind_ + "   drawFrame : " + drawFrame);
						Log.Print(e.StackTrace);
						continue;
					}

				}
				
				g.EndGLRender(false);
			}
			apdat_.DrawZSortObjects(g, true);
			return true;
		}
		
		public static void  ReDrawWater(int x, int y, int areaSize)
		{
			int cmin = (60 - x);
			int cminy = y;
			int xx = cmin;
			int cminx = ((cminy) / 10 * (60 / 10) + (xx) / 10);
		}
	}
}
