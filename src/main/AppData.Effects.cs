/*
 * Draws a list of queued game objects each frame and queues short-lived visual effects for the
 * renderer. DrawZSortObjects walks gameObjectPool_ from index 0 up to gameObjectPoolIndex_. Each
 * entry is an int array: slot 0 picks the kind, slot 2 is the depth given to the mesh manager, and
 * slots 5 and 6 are the screen position. The method either calls the entity's own Draw or draws
 * from a sprite sheet, and reads much of the selection state from static GameForm fields. Each
 * AddEffect method appends a float array to effect_, with an EFFECTTYPE constant first and the
 * position next; the remaining slots mean different things for each type. AddEffectLevelUp edits
 * entries already queued, and the serialize pair writes and reads the flying-object entries as
 * fixed-length float records.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity;
using form;
using data;
using game;
using java.util;
using java.io;

using Electric = data.Generator.Electric;

namespace main 
{
	//!
	//! @brief アプリケーションデータ
	//!
	public partial class AppData 
	{
		/// <summary>
		/// Entries are drawn in the order they sit in the pool, and the method does no sorting of
		/// its own, so the pool must already be ordered when this is called. The local chip
		/// variable keeps its value from one entry to the next, and GAMEOBJ_ROAD_SET_IMG depends on
		/// that.
		/// </summary>
		public void DrawZSortObjects(Graphics g, bool offscreen, int typeBits) 
		{
			Human human1 = null;
			Human human2 = null;
			Character chara = null;
			Block blockInfo = null;
			Item itemInfo = null;
			DangeonTool tool = null;
			Chip chip = null;
			Animal animal = null; 
			
			bool isHighScreenEfect = !(g.GetRenderModeOperator() == 0 && g.GetRenderModeSrcRatio() == 255);

			GameForm f = frmGame_;
			int gameWidth = f.GetGameWidth();
			MeshManager mgr = g.GetMeshManager();
			 for (int count = 0; count < gameObjectPoolIndex_; ++count) 
			{
				// Entry layout as read below: [0] kind, [1] index, id or value, [2] depth, [3] and
				// [4] extra values whose order depends on the kind, [5] and [6] screen x and y,
				// [8] a packed start-and-count pair for chip drawing.
				int[] objInfo = gameObjectPool_[count];
				
				bool	fadeIn = objInfo[7] == 1 ? true : false; 
				
				int type = objInfo[0];
				// The depth is set before each case draws, so every mesh the entry emits picks up
				// that entry's depth.
				mgr.SetDepth(objInfo[2], false);
				switch (type) 
				{
				case GAMEOBJ_TOOL:
					tool = GameForm.dangeonTools_.ElementAt(objInfo[1]);
					tool.Draw(g, objInfo[5], objInfo[6]);
					break;
				case GAMEOBJ_ITEM:
					itemInfo = GameForm.dangeonItems_.ElementAt(objInfo[1]);
					itemInfo.Draw(g, objInfo[5], objInfo[6]);
					break;
				case GAMEOBJ_HUMAN:
					human2 = GameForm.allHumans_.ElementAt(objInfo[1]);
					human2.Draw(g, objInfo[5], objInfo[6], objInfo[4], true);
					break;
				case GAMEOBJ_HUMAN_SHADOW:
					human2 = GameForm.allHumans_.ElementAt(objInfo[1]);
					if (IsScreenQualityHigh())
					{
						g.SetRenderMode(1, 75);
						human2.Draw(g, objInfo[5], objInfo[6], objInfo[4], true);
						g.SetRenderMode ();
					}
					break;
				case GAMEOBJ_BLOCK:
					int	bx = 0;
					int	by = 0;
					int	bz = 0;
					// objInfo[1] packs x + y*60 + z*3600. For example, 3725 gives bz = 1, by =
					// (3725-3600)/60 = 2 and bx = 125-120 = 5. Decoding only gives back the
					// original cell when x and y are below 60.
					bz = objInfo[1] / (60 * 60);
					by = (objInfo[1] - bz * 60 * 60) / 60;
					bx = objInfo[1] - bz * 60 * 60 - by * 60;
					blockInfo = GameForm.allBlock_[bx][by][bz];
					
					// An empty grid cell is skipped without drawing anything.
					if(blockInfo != null)
					{
						// The block at grid cell (14,45), on any layer, is drawn through the Draw
						// overload that takes an extra true argument.
						if ((bx == 14) && (by == 45))
						{
							blockInfo.Draw(g, objInfo[5], objInfo[6], true);
						}
						else
						{
							blockInfo.Draw(g, objInfo[5], objInfo[6]);
						}
					}
					break;
				case GAMEOBJ_ROAD_OUT_AREA:
					DrawOutsideRoad(g, objInfo[5], objInfo[6]);
					break;
				case GAMEOBJ_CURSOR:
					// The cursor shows in these cases: during road placement once a start point is
					// set; when an area product is chosen and menuMode_ is 0; on tab 6 with a
					// selection. Otherwise it shows when build mode is below 1 or something is
					// selected, unless build mode 2 is missing its chip (tabs 3 and below) or its
					// block (tab 4).
					bool showCursor = false;
					
					if( GameForm.nowSetRoadKind_ >= 0 )
					{
						if( GameForm.setRoadStartX_ != -1 && GameForm.setRoadStartY_ != -1 )
						{
							showCursor = true;
						}
					}
					else if ( (GameForm.areaProductId != -1 ) && ( GameForm.menuMode_ == 0 ) )
					{
						showCursor = true;
					}
					else if ( GameForm.tabChipSelect_ == 6 )
					{
						if( GameForm.select_ >= 0 )
						{
							showCursor = true;
						}
					}
					else if( 
								(GameForm.buildSelect_ < 1 || GameForm.select_ >= 0 )
							)
					{
						if( !GameForm.noHaveDontShowCursor_ )
						{
							if( ( GameForm.buildSelect_ != 2) || 
								( GameForm.tabChipSelect_ > 3) ||
								( GameForm.nowSetChip_ != null )
							)
							{
								if( ( GameForm.buildSelect_ != 2) || 
									( GameForm.tabChipSelect_ != 4) ||
									( GameForm.nowSetBlock_ != null )
								)
								{
									showCursor = true;
								}
							}
						}
					}
					
					if( showCursor )
					{
						// This gives a 4-frame loop that advances every 5 ticks. For example,
						// tempFrame_ 23 gives 4%4 = 0 and 27 gives 5%4 = 1.
						int frame = GameForm.tempFrame_ / 5 % 4;
						// Drawing has a side effect here: while time runs and a bomb is in the
						// area, cantSelectCursor_ is set to true. It is not cleared in this
						// method, so cursor entries drawn later in the same pass also use the
						// blocked frames.
						if( GameForm.timeControl_ != GameForm.TIME_CONTROL_STOP)
						{
							if( GameForm.bombInArea )
							{
								GameForm.cantSelectCursor_ = true;
							}
						}
						if(GameForm.cantSelectCursor_)
						{
							// The +5 shift moves to the blocked frame set, so frames 0 to 3 become
							// 5 to 8.
							frame += 5;
						}
						
						GetInstance().resGame_.DrawSeb( g, objInfo[5], objInfo[6], RESGAME_SEB_WALL_SELECT, frame );
					}
					break;
				
				case GAMEOBJ_CURSOR_SIDE:
					int sideFrame = GameForm.tempFrame_ / 5 % 4;
					if( GameForm.cantSelectCursor_ )
					{
						sideFrame += 5;
					}
					GetInstance().resGame_.DrawSeb( g, objInfo[5], objInfo[6], 103, sideFrame );
					break;
					
				case GAMEOBJ_CURSOR_FRONT:
					// This repeats the visibility test from GAMEOBJ_CURSOR but never sets
					// cantSelectCursor_. Any change to one test has to be copied into the other so
					// the cursor parts stay in step.
					bool showCursor2 = false;
					
					if( GameForm.nowSetRoadKind_ >= 0 )
					{
						if( GameForm.setRoadStartX_ != -1 && GameForm.setRoadStartY_ != -1 )
						{
							showCursor2 = true;
						}
					}
					else if ( (GameForm.areaProductId != -1 ) && ( GameForm.menuMode_ == 0 ) )
					{
						showCursor2 = true;
					}
					else if ( GameForm.tabChipSelect_ == 6 )
					{
						if( GameForm.select_ >= 0 )
						{
							showCursor2 = true;
						}
					}
					else if( 
								(GameForm.buildSelect_ < 1 || GameForm.select_ >= 0 )
							)
					{
						if( !GameForm.noHaveDontShowCursor_ )
						{
							if( ( GameForm.buildSelect_ != 2) || 
								( GameForm.tabChipSelect_ > 3) ||
								( GameForm.nowSetChip_ != null )
							)
							{
								if( ( GameForm.buildSelect_ != 2) || 
									( GameForm.tabChipSelect_ != 4) ||
									( GameForm.nowSetBlock_ != null )
								)
								{
									showCursor2 = true;
								}
							}
						}
					}
					
					if( showCursor2 )
					{
						int frame = GameForm.tempFrame_ / 5 % 4;
						if( GameForm.cantSelectCursor_)
						{
							frame += 5;
						}
						
						GetInstance().resGame_.DrawSeb( g, objInfo[5], objInfo[6], RESGAME_SEB_WALL_SELECT_FRONT, frame );
						
					}
					break;
					
				case GAMEOBJ_SET_CURSOR:
					// 建築確認用
					if( GameForm.nowSetRoadKind_ != -1 )
					{
						break;
					}
					else if(
								(GameForm.buildSelect_ >= 1 && GameForm.select_ < 0 )
							)
					{
						// 破棄
					}
					else
					{
						if( GameForm.noHaveDontShowCursor_ )
						{
							// 表示しない
						}
						else if( ( GameForm.buildSelect_ == 2) && 
							( GameForm.tabChipSelect_ <= 3) &&
							( GameForm.nowSetChip_ == null )
						)
						{
							// 表示しない
						}
						else if( ( GameForm.buildSelect_ == 2) && 
							( GameForm.tabChipSelect_ == 4) &&
							( GameForm.nowSetBlock_ == null )
						)
						{
							// 表示しない
						}
						else
						{
							int frame = GameForm.tempFrame_ / 5 % 4;
							GetInstance().resGame_.DrawSeb( g, objInfo[5], objInfo[6], 79, frame );
						}
					}
					break;
				case GAMEOBJ_SET_CURSOR_ROAD:
					// 建築確認用
					if(
								(GameForm.buildSelect_ >= 1 && GameForm.select_ < 0 )
							)
					{
						// 破棄
					}
					else
					{
						if( GameForm.noHaveDontShowCursor_ )
						{
							// 表示しない
						}
						else if( ( GameForm.buildSelect_ == 2) && 
							( GameForm.tabChipSelect_ <= 3) &&
							( GameForm.nowSetChip_ == null )
						)
						{
							// 表示しない
						}
						else if( ( GameForm.buildSelect_ == 2) && 
							( GameForm.tabChipSelect_ == 4) &&
							( GameForm.nowSetBlock_ == null )
						)
						{
							// 表示しない
						}
						else
						{
							int frame = GameForm.tempFrame_ / 5 % 4;
							GetInstance().resGame_.DrawSeb( g, objInfo[5], objInfo[6], RESGAME_SEB_ROAD_WALL_SELECT_FRONT_DRAG, frame );
						}
					}
					break;
				case GAMEOBJ_CHIP_SET_IMG:
					// The chip that is being placed is stored in the shared local chip, where a
					// later GAMEOBJ_ROAD_SET_IMG entry in the same pass will pick it up.
					chip = GameForm.nowSetChip_;
					// This evaluates to 0, so the render mode becomes (1, 255, 0).
					int	wallBottomBackAlpha = 90 - 90;
					g.SetRenderMode(1, 255-wallBottomBackAlpha, wallBottomBackAlpha);
					// Element 0 of the split value is the first index passed to Draw, and element
					// 1 is how many consecutive indices to draw. For example, a start of 3 with a
					// count of 2 draws indices 3 and 4.
					short[] setChipInfo = BitUtil.Split(objInfo[8]);
					for (int y = 0; y < setChipInfo[1]; y++)
					{
						chip.Draw(g, objInfo[ 5 ], objInfo[ 6 ], setChipInfo[ 0 ]+ y);
					}
					g.SetRenderMode ();
					break;

				case GAMEOBJ_ROAD_SET_IMG:
					wallBottomBackAlpha = 90 - 90;
					g.SetRenderMode(1, 255-wallBottomBackAlpha, wallBottomBackAlpha);
					setChipInfo = BitUtil.Split(objInfo[8]);
					// No chip is assigned in this case. It reuses whatever chip an earlier entry
					// in this call assigned, and the null guard makes it draw nothing if no such
					// entry came first.
					for (int y = 0; chip != null && y < setChipInfo[1]; y++)
					{
						chip.Draw(g, objInfo[ 5 ], objInfo[ 6 ], setChipInfo[ 0 ]+ y);
					}
					g.SetRenderMode ();
					break;
				case GAMEOBJ_BLOCK_SET_IMG:
					// There is no null check here, so nowSetBlock_ must be non-null whenever this
					// entry kind is queued.
					blockInfo = GameForm.nowSetBlock_;
					wallBottomBackAlpha = 50;
					g.SetRenderMode(1, 255-wallBottomBackAlpha, wallBottomBackAlpha);
					// The mode set on the line above is reset straight away, so the block is drawn
					// under the default render mode.
					g.SetRenderMode ();
					blockInfo.Draw(g, objInfo[5], objInfo[6]);
					g.SetRenderMode ();
					break;
				case GAMEOBJ_CHIP:
					chip = GameForm.allChips_.ElementAt(objInfo[1]);
					
					setChipInfo = BitUtil.Split(objInfo[8]);
					for (int y = 0; y < setChipInfo[1]; y++)
					{
						chip.Draw(g, objInfo[ 5 ], objInfo[ 6 ],  setChipInfo[ 0 ]+ y);
					}
					break;
				case GAMEOBJ_ADD_SE_ATACK:
					// While IsReplaceNow is true, the attack bonus is not drawn at all.
					if(!GameForm.IsReplaceNow())
					{
						int	d = objInfo[1];
						int ket = GameForm.GetKeta(d);
						int vx = objInfo[5];
						int vy = objInfo[6];
						int offX = 40;
						int offY = -15;
						// The cross icon moves 6 pixels left for each unit of GetKeta(d). For
						// example, a value of 3 puts it at vx - 18 + 40 = vx + 22.
						GetInstance().resCom_.DrawSeb(g, (vx - ket * 6) + offX, (vy + 5) + offY, RESCOM_SEB_MINI_KAKERU);
						GetInstance().DrawNumImage(g, RESCOM_SEB_NUM_BBS_WHITE, d, vx+  6 + offX, vy + 2 + offY, 4);
					}
					break;
				case GAMEOBJ_ADD_SE_DEFENSE:
					int	def = objInfo[1];
					int vx2 = objInfo[5];
					int vy2 = objInfo[6];
					int offX2 = 40;
					int offY2 = -15;
					// Only the icon is drawn, at an offset of (40, -10) from the entry position.
					GetInstance().resCom_.DrawSeb(g, vx2 + offX2, (vy2 + 5) + offY2, RESCOM_SEB_COMP_UP, 0);
					break;
				case GAMEOBJ_EFFECT_ERECT_FLAG:
					resGame_.DrawSeb( g, objInfo[5], objInfo[6], RESGAME_SEB_EFFECT_ERECT_FLAG );
					break;
				case GAMEOBJ_CHARACTER:
					animal = GameForm.allAnimal_.ElementAt(objInfo[1]);
					animal.Draw(g, objInfo[5], objInfo[6]);
					break;
				case GAMEOBJ_CHIP_ROAD:
					resChip_.DrawSeb(g, objInfo[5], objInfo[6], RESCHIP_SEB_STONE, objInfo[1]);
					break;
					
				case GAMEOBJ_POINT_HP:
					// オブジェクトの底辺位置から描画
					g.SetColor( 0, 0, 0 );
					g.FillRect( objInfo[5], objInfo[6], 1f, 1f );
					resGame_.DrawSeb( g, objInfo[5], objInfo[6], RESGAME_SEB_PLANT_SETTING_POINT );
					
					// 残りHP値と最大HP値を取得
					int currentHp = objInfo[3];
					int maxHp     = objInfo[4];
					
					// 最大HPが0より大きい場合のみ、HP値を描画
					if (maxHp > 0) 
					{
						// HP画像を描画
						resCom_.DrawSeb(g, objInfo[5]-2, objInfo[6]-27, RESCOM_SEB_THRASH);
						
						// 値を描画
						DrawNumImage(g, RESCOM_SEB_NUM_14, currentHp, objInfo[5]-2-11, objInfo[6]-28);
						DrawNumImage(g, RESCOM_SEB_NUM_14, maxHp, objInfo[5]-2+7, objInfo[6]-28);
					}
					break;
				
				case GAMEOBJ_SELECT_PLANT:
					int vx3 = objInfo[5];
					int vy3 = objInfo[6];
					int chipId = objInfo[1];
					int blockId = objInfo[4];
					
					// 元データからもとに計算
					if( chipId < RESGAME_AREA_BOUNDARY_BASE )
					{
						chipId += 300;
					}
					
					DrawSeb( g, vx3, vy3, resGame_.seb[RESGAME_SEB_SELECT_PLANT_BASE], resGame_.img[chipId], blockId );
					break;
				
				case GAMEOBJ_CURSOR_LAND:
					int curInfoX = objInfo[5];
					int curInfoY = objInfo[6];
					if (GameForm.cantSelectCursor_) 
					{
						// While selection is blocked, the stop overlay is drawn first and the
						// normal land cursor is then drawn on top of it.
						resGame_.DrawSeb(g, curInfoX, curInfoY, RESGAME_SEB_LAND_SELECT_STOP);
					}
					resGame_.DrawSeb(g, curInfoX, curInfoY, RESGAME_SEB_LAND_SELECT);
					break;
					
				case GAMEOBJ_CHIP_INFO:
					int infoX = objInfo[5];
					int infoY = objInfo[6];
					// Each step of touchCursorDrawFrame_ lowers this value by 12. It is clamped to
					// 0 to 255 because it becomes the render-mode pair (255-c, c). For example, a
					// raw -20 becomes 0 and a raw 300 becomes 255.
					int cursorBase = RESCOM_SEB_AREA_INFO_FRAME   - GameForm.touchCursorDrawFrame_ * 12 + 40;
					if( cursorBase < 0 ){ cursorBase = 0; }
					if( cursorBase > 255 ){ cursorBase = 255; }
					
					// Once a road start point exists, the value is forced to 0, which gives the
					// mode (1, 255, 0).
					if( GameForm.nowSetRoadKind_ != -1 && GameForm.setRoadStartX_ != -1 && GameForm.setRoadStartY_ != -1)
					{
						cursorBase = 0;
					}
					
					g.SetRenderMode(1, 255-cursorBase, cursorBase);
					
					int adjust = 10;
					
					bool areaInfoEnable = true;
					
					// 敷地の建物を建設モード時
					if( GameForm.nowSetRoadKind_ != -1)
					{
						int width = 98;
						int height = 17;
						
						int founX = infoX - width/2 + 14 ;
						int founY = infoY + 30 + 10 + 3;
						
						g.SetColor( 90, 131, 255 );
						
						g.FillRect( founX, founY, width, height );
						g.SetColor( 57, 105, 230 );
						g.FillRect( founX+1, founY+1, width-2, height-2 );
						
						// The label text is only drawn while the value is below 220.
						if( cursorBase < 220 )
						{
							String str = string.Empty;
							
							// The -1 checks come first and short-circuit, so canSetChip_ is never
							// indexed with -1. A start point that is missing, cannot take a chip,
							// or already holds an area product shows the touch prompt and turns
							// off the frame corners.
							if (GameForm.setRoadStartX_ == -1 || GameForm.setRoadStartY_ == -1 || !GameForm.canSetChip_[GameForm.setRoadStartX_][GameForm.setRoadStartY_])
							{
								str = "開始地点をタッチ";
								areaInfoEnable = false;
							}
							else if (GameForm.GetAreaProductId(GameForm.setRoadStartX_, GameForm.setRoadStartY_) != -1)
							{
								str = "開始地点をタッチ";
								areaInfoEnable = false;
							}
							else
							{
								str = "ここからドラッグ";
							}
							
							g.SetFont( GameForm.font10px_ );
							g.SetColor( 255, 255, 255 );
							g.DrawString( str, infoX +  14, founY + 3, 2 );
							// The font goes back to font12px_ afterwards, because later drawing
							// expects that font.
							g.SetFont( GameForm.font12px_ );
						}
					}
					
					if( areaInfoEnable )
					{
						// The four corner parts, sheet frames 0 to 3, are placed at ±10
						// horizontally and ±5 vertically around the position.
						resGame_.DrawSeb( g, infoX - adjust, infoY - adjust / 2, RESGAME_SEB_AREA_INFO_FRAME, 0);
						resGame_.DrawSeb( g, infoX - adjust, infoY + adjust / 2, RESGAME_SEB_AREA_INFO_FRAME, 1);
						resGame_.DrawSeb( g, infoX + adjust, infoY - adjust / 2, RESGAME_SEB_AREA_INFO_FRAME, 2);
						resGame_.DrawSeb( g, infoX + adjust, infoY + adjust / 2, RESGAME_SEB_AREA_INFO_FRAME, 3);
					}
					g.SetRenderMode ();
					break;
					
				case GAMEOBJ_HP_GAUGE:
					int hX = objInfo[5];
					int hY = objInfo[6];
					// This slot order is the opposite of GAMEOBJ_POINT_HP: here [4] is the current
					// value and [3] is the maximum.
					int hCurVal = objInfo[4];
					int hMaxVal = objInfo[3];
					DrawGauge(g, GAUGE_MAX_WIDTH, hX, hY, hCurVal, hMaxVal);
					break;
					
				case GAMEOBJ_BLOCK_TILE_FRONT:
					resGame_.DrawSeb(g, objInfo[5], objInfo[6], RESGAME_SEB_BLOCK_TILE_FRONT);
					break;
					
				default:
					break;
				}
			}
			// The render mode and depth are reset after the loop, so drawing that follows does not
			// inherit the last entry's mode or depth.
			g.SetRenderMode ();
			 mgr.SetDepthFront ();

		}
		
		//! 絶対値を取る
		public double Abs(double n)
		{
			if( n < 0 )
			{
				return -1 * n;
			}
			else
			{
				return n;
			}
		}
		
		//! 絶対値を取る
		public int Abs(int n)
		{
			if( n < 0 )
			{
				return -1 * n;
			}
			else
			{
				return n;
			}
		}
		
		
		//! ランダム表示
		public bool RandPer( int percent)
		{
			// With java.util-style NextInt(100) returning 0 to 99, v runs from 1 to 100, so this
			// returns true with probability percent/100. A percent of 0 or below is never true and
			// 100 or above is always true; for example, RandPer(30) succeeds when v is 1 to 30.
			// This draws from random, while AddEffectDamage draws from random_.
			int v = random.NextInt(100)+1;
			if( v <= percent)
			{
				return true;
			}
			return false;
		}
		//! ランダム表示1000分率
		public bool RandPer1000( int percent)
		{
			// This is the per-mille version: v runs from 1 to 1000, so, for example, 25 means a
			// 2.5% chance.
			int v = random.NextInt(1000)+1;
			if( v <= percent)
			{
				return true;
			}
			return false;
		}
		
		//! 爆発エフェクト
		public void AddEffectDamageHanabi(int x, int y)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_HANABI,
					x,
					y,
					0
				}
			);
		}
		
		//! お金を獲得する演出
		public void AddEffectGetMoney(int x, int y, int add, bool showBonus)
		{
			// A zero or negative amount queues nothing and adds no money; otherwise the effect is
			// queued and AddMoney is called with the same amount.
			if(add <= 0)
			{
				return;
			}
			// The bonus flag is stored as 1 or 0 because every slot in the record is a float.
			int showB = 0;
			if(showBonus)
			{
				showB = 1;
			}
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_GETMONEY,
					x,
					y,
					0,
					add,
					showB
				}
			);
			AddMoney(add);
		}
		//! チップの基本パラメータが上がる演出
		public void AddEffectChipAddBaseParam(int x, int y, int add, int kind)
		{
			// A zero or negative amount queues no effect.
			if(add <= 0)
			{
				return;
			}
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_ADD_CHIP_BASEPARAM,
					x,
					y,
					0,
					add,
					kind
				}
			);
		}
		//! スコア演出
		public void AddEffectScoreUp(int x, int y, int add)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_GETSCORE,
					x,
					y,
					0,
					add
				}
			);
		}
		//! スコア演出
		public void SubEffectScoreUp(int x, int y, int sub)
		{
			// This reuses the score effect with the amount negated, so, for example, a sub of 50
			// is stored as -50.
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_GETSCORE,
					x,
					y,
					0,
					-sub
				}
			);
		}
		//! 経験値演出
		public void AddEffectExpUp(int x, int y, int kind, int add, int productId, bool showBonus)
		{
			int showB = 0;
			if(showBonus)
			{
				showB = 1;
			}
			// AddEffectLevelUp finds queued entries of this type by reading EFFECT_EXTEND4 and
			// comparing it with productId, so where productId sits in this array has to stay
			// matched to that index.
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_ADD_CHIP_EXP,
					x,
					y,
					0,
					kind,
					add,
					productId,
					showB
				}
			);
		}

		//! ステータスが上がる演出
		public void AddEffectStatusUp(int x, int y, int kind, int add, int productId)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_ADDSTATUS,
					x,
					y,
					0,
					kind,
					add,
					productId
				}
			);
		}

		//! きらきらエフェクト
		public void AddEffectKirakira(int x, int y)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_KIRAKIRA,
					x,
					y,
					0
				}
			);
		}

		//! きらきらエフェクト
		public void AddEffectKirakira2(int x, int y)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_KIRAKIRA_NUM,
					x,
					y,
					0
				}
			);
		}
		
		//! 花火エフェクト
		public void AddEffectSummonHanabi(int x, int y)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_SUMMON_HANABI,
					x,
					y,
					0
				}
			);
		}
		
		//! 花火2エフェクト
		public void AddEffectSummonHanabi2(int x, int y)
		{

		}
		
		//! ハートエフェクト
		public void AddEffectHeart(int x, int y)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_HEART,
					x,
					y,
					0,
					0,
					-2
				}
			);
		}
		
		//! 音符エフェクト
		public void AddEffectOnpu(int x, int y)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_ONPU,
					x,
					y,
					0,
					0,
					-2
				}
			);
		}

		//! 木が生える演出
		public void AddEffectGeneratePlant(int x, int y)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_ADD_GENERATE_PLANT,
					x,
					y,
					0,
					0,
					-2
				}
			);
		}

		//! 攻撃が発生するスポットを出現
		public void AddEffectOccurSpot(int x, int y, Chip c )
		{
			// The effect is moved according to the chip's footprint. For example, W=3 and H=1 give
			// ax = (3-1)*8 = 16 and ay = -(3+1)*4 = -16.
			int ax = (c.GetSizeW() - c.GetSizeH())*8 ;
			int ay = -(c.GetSizeW()+ c.GetSizeH())*4;
			
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_OCCUR_SPOT,
					x + ax,
					y + ay,
					0,
					0,
					-2

				}
			);
		}
		
		//! 攻撃が発生するゾーンを出現
		public void AddEffectOccurZone( int x, int y )
		{
			int ax = 0;
			int ay = 0;
			
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_OCCUR_ZONE,
					x + ax,
					y + ay,
					0,
					0,
					-2
				}
			);
		}
		
		
		//! チップの吹き出しを表示
		public void AddEffectChipFukidashi(int x, int y, Chip c, int upkind, int wait)
		{
			int v = upkind;
			// This uses the same footprint offset as AddEffectOccurSpot, and wait is stored after
			// the fixed -2 slot.
			int ax = (c.GetSizeW() - c.GetSizeH())*8 ;
			int ay = -(c.GetSizeW()+ c.GetSizeH())*4;
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_CHIP_FUKIDASHI,
					x + ax,
					y + ay,
					0,
					v,
					-2,
					wait
				}
			);
		}

		//! チップ設置などに伴いチップのパラメータの変化を視覚的に確認できるように演出
		public void AddEffectUpChipParam(int x, int y, int kind, float amount, int count, int aroundChipProductId, int setChipProductId)
		{
			// Only x, y and amount affect the result: a positive amount queues one KIRAKIRA_NUM
			// effect at (x-10, y+3), and any other amount queues nothing.
			if( amount <= 0 )
			{
				return;
			}
			AddEffectKirakira2( x - 10, y + 3 );
			return;
		}

		//! レベルアップ演出
		public void AddEffectLevelUp(int x, int y, int kind, int frame, int productId)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_LEVELUP,
					x,
					y,
					0,
					0,
					-2,
					kind,
					0,
					productId
				}
			);
			
			// 取得演出は非表示に
			for( int i = 0 ; i < effect_.Size() ; i++ )
			{
				// This stops at the first experience entry whose productId matches: it sets that
				// entry's EFFECT_COUNT to 9999 and returns, so at most one entry is changed. The
				// level-up entry added above never matches because its type differs.
				float[] temp = (float[]) effect_.ElementAt(i);
				if( temp[EFFECT_TYPE] == EFFECTTYPE_ADD_CHIP_EXP )
				{
					int ep = (int)temp[EFFECT_EXTEND4];
					if( ep == productId  )
					{
						temp[EFFECT_COUNT] = 9999;
						return;
					}
				}
			}
		}
		
		//! アイテム取得表示
		public void AddEffectGetItem(int x, int y, int kind)
		{

			effect_.AddElement(
				new float[] {
					EFFECTTYPE_GETITEM, 
					x, 
					y,
					0,
					kind,//種類
					0,
					0,
					0,
					0
				}
			);
		
		}
		
		//! ダメージ表示
		public void AddEffectDamage(int x, int y, int damage, int hp, int maxHp, int seb)
		{
			float a = 3;
			// a comes out in the range 3.0 to 4.9 in steps of 0.1, and kx comes out in the range
			// -1.0 to 0.9 from (NextInt(20)-10)/10.
			a = a + random_.NextInt(20)/10.0f;
			float kx = 0;
			kx = kx + (random_.NextInt(20) - 10.0f)/10f;
			int line = 0;
			int sumLine = 3;
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_DAMAGE, 
					x, 
					y,
					damage,
					a,
					line,
					sumLine,
					18,
					hp,
					maxHp,
					0,
					kx,
					seb
				}
			);
		}
		
		//! 落石の影
		public void AddEffectRockFallSign(int x, int y, int val)
		{

			effect_.AddElement(
				new float[] {
					EFFECTTYPE_ROCKFALL_SIGN, 
					x, 
					y,
					val
				}
			);
		
		}

		public void AddEffectSubParamUp(int x, int y, int kind, int amount)
		{
			
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_SUBPARAM, 
					x, 
					y - 1,
					0,
					0,
					-2.5f,
					kind,
					amount,
					y
				}
			);

		}


		public void AddEffectMedalUp(int x, int y, int upVal)
		{
			
			int dv = upVal;
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_MEDAL_GET, 
					x, 
					y - 1,
					0,
					0,
					-2.5f,
					upVal,
					dv,
					y
				}
			);
		}
		
		public void AddEffectDigUp(int x, int y, int upVal)
		{
			
			int dv = upVal;
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_DIGUP, 
					x, 
					y - 1,
					0,
					0,
					-2.5f,
					upVal,
					dv,
					y
				}
			);

		}
		
		//! ブロック取得演出
		public void AddEffectGetBlock(int x, int y, int kind)
		{
			int   val = 1;
			// The record is offset by (-6, -4), and a hanabi effect is also queued at (x-1, y-8),
			// so one call adds two entries.
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_RECOVER_GET, 
					x - 6, 
					y - 4,
					0,
					0,
					-3.2f,
					kind,
					val
				}
			);
			AddEffectDamageHanabi(x - 1, y - 8);
		}

		public void AddEffectGetChip(int x, int y, int kind, int dir)
		{
			int   val = 1;
			// This works like AddEffectGetBlock, but with a chip record type and dir stored after
			// val; it likewise queues a second hanabi entry.
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_CHIP_GET, 
					x - 6, 
					y - 4,
					0,
					0,
					-3.2f,
					kind,
					val,
					dir
				}
			);
			AddEffectDamageHanabi(x - 1, y - 8);
		}
		
		//! ブロックの煙
		public void AddEffectBlockSmoke(int x, int y)
		{
			int   val = 1;
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_BLOCK_SMOKE, 
					x, 
					y,
					0,
					0,
					-3.2f,
					val
				}
			);

		}

		//! チップの煙
		public void AddEffectSetChip(int x, int y, Chip chip)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_SET_CHIP, 
					x, 
					y,
					0,
					0,
					-3.2f,
					chip.kind_,
					chip.dir_,
					chip.GetSizeW(),
					chip.GetSizeH()
				}
			);

		}

		//! チップの足場エフェクト
		public void AddEffectSetBlock(int x, int y)
		{
			// This overload reuses EFFECTTYPE_SET_CHIP with kind 0, dir 0 and a 1×1 size. The
			// overload that takes a Block uses EFFECTTYPE_SET_BLOCK instead.
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_SET_CHIP, 
					x, 
					y,
					0,
					0,
					-3.2f,
					0,
					0,
					1,
					1
				}
			);

		}

		//! チップの足場エフェクト
		public void AddEffectChipSpot(int x, int y, Chip chip)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_CHIP_SPOT, 
					x, 
					y,
					0,
					0,
					-3.2f,
					chip.kind_,
					chip.dir_,
					chip.GetSizeW(),
					chip.GetSizeH()
				}
			);

		}

		//! ブロックの足場エフェクト
		public void AddEffectSetBlock(int x, int y, Block block)
		{
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_SET_BLOCK, 
					x, 
					y,
					0,
					0,
					-3.2f,
					block.kind_,
					block.mitameRand_,
					1,
					1
				}
			);

		}
		
		//! 動物が木に向かって動物を投げる演出
		public void AddEffectFlyingObjectAnimal(int sX, int sY, int eX, int eY, int animalProductId, int humanId)
		{
			float flyL = 30;
			float a = 0.5f;
			
			float flyX = 0;
			float flyY = 0;
			
			// For example, sX=0, sY=100, eX=60, eY=100 with flyL 30 gives flyX = 2 and flyY = -(0
			// + 0.5*30*0.5) = -7.5. The value of a is used only in this calculation and is not
			// stored in the record.
			flyX = (eX - sX)/flyL;
			flyY = (sY - eY )/flyL + a * flyL * 0.5f;
			
			flyY = -flyY;
			
			
			// Slot 9 holds animalProductId, slot 10 is the marker 0 and slot 11 holds humanId. The
			// wood variant stores humanId in slot 9 and 1 in slot 10.
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_FLYING_OBJECT, 
					sX,
					sY,
					eX,
					eY,
					0,
					flyX,
					flyY,
					flyL,
					animalProductId,
					0,
					humanId
				}
			);
		}

		//! 木から飛ぶオブジェクトの演出
		public void AddEffectFlyingObjectFromWood(int sX, int sY, int eX, int eY, int humanId)
		{
			// With flyL 6, the added lift is 0.5*6*0.5 = 1.5, so a start and end at the same
			// height give flyY = -1.5.
			float flyL = 6;
			float a = 0.5f;
			float flyX = 0;
			float flyY = 0;
			
			flyX = (eX - sX)/flyL;
			flyY = (sY - eY )/flyL + a * flyL * 0.5f;
			
			flyY = -flyY;
			
			effect_.AddElement(
				new float[] {
					EFFECTTYPE_FLYING_OBJECT, 
					sX,
					sY,
					eX,
					eY,
					0,
					flyX,
					flyY,
					flyL,
					humanId,
					1
				}
			);
		}
		
		
		//! 飛ぶオブジェクトを保存する
		public void SerializeEffectAnimal(OutputStream stream)
		{
			int	num = 0;
			// The count is written before the records, so this pass uses exactly the same filter
			// as the writing loop below to keep the two in agreement.
			for( int i = 0 ; i < effect_.Size() ; i++ )
			{
				float[] temp = (float[]) effect_.ElementAt(i);
				if( temp[EFFECT_TYPE] == EFFECTTYPE_FLYING_OBJECT )
				{
					if(  temp[EFFECT_EXTEND2] == 0 || ( temp[EFFECT_EXTEND2] == 1) )
					{
						num++;
					}
				}
			}
			StreamUtil.WriteInt(stream, num);
			for( int i = 0 ; i < effect_.Size() ; i++ )
			{
				float[] temp = (float[]) effect_.ElementAt(i);
				if( temp[EFFECT_TYPE] == EFFECTTYPE_FLYING_OBJECT )
				{
					if(  temp[EFFECT_EXTEND2] == 0 || ( temp[EFFECT_EXTEND2] == 1) )
					{
						// Each record is written as exactly EFFECT_LENGTH floats. Shorter arrays
						// are padded with 0 and longer ones are cut off, which gives the reader a
						// fixed size.
						for( int j = 0 ; j < EFFECT_LENGTH ; j++ )
						{
							StreamUtil.WriteFloat(stream, j < temp.Length ? temp[j] : 0);
						}
					}
				}
			}
			
		}
		
		//! 飛ぶオブジェクトを復元する
		public void DeserializeEffectAnimal(InputStream stream)
		{
			// The fields must be read back in the order they were written: the count first, then
			// count×EFFECT_LENGTH floats.
			int num = StreamUtil.ReadInt(stream);
			
			for( int i = 0 ; i < num ; i++ )
			{
				
				float[] temp = new float[EFFECT_LENGTH];
				for( int j = 0 ; j < EFFECT_LENGTH ; j++ )
				{
					temp[j] = StreamUtil.ReadFloat(stream);
				}
				// Restored entries are added after whatever effect_ already holds, and nothing is
				// cleared first. Each restored entry is an array of length EFFECT_LENGTH.
				effect_.AddElement(temp);
				
			}
		}

	}
}
