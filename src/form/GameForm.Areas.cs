/*
 * Handles area placement and road placement on the game form's 60×60 tile map. It previews where
 * an area would go, builds edge and road maps, checks whether a dragged road segment may be laid,
 * sums area parameters per product id, and spawns animals into animal areas. Most state is static
 * grids indexed [x][y] (allBlock_ adds six z layers) that these methods share; init methods reset
 * a grid to its empty value (-1 or 0) before the make/update methods rebuild it. IsSetOkRoad reads
 * the preview afterSetMap_, so MakeAfterSetMap must run first for the same drag. The drawing
 * methods only queue sprites through apdat_.InsertGameObject, at screen positions offset by the
 * camera.
 */
using System;

using main;

using data;
using Assets.Scripts.data;

using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.form;
using JTool = java.util.JTool;

namespace form
{

public partial class GameForm : MyFormBase {
  
   /// <summary>
   /// エリアを描画する
   /// </summary>
   public void DrawSetArea( Graphics g ,int camX ,int camY )
   {
       // Highlights are cleared whenever an area is being set or moved, before the early returns
       // below, so the previous frame's footprint is dropped even when the method returns early.
       if( nowSetArea_ >= 0 || CheckNowReplaceArea() ) //既存のエリアを更新する場合 もしくは置き換えをしようとしている場合
       {
           for( int x=0; x<60; x++ ) //マップのサイズ
           {
               for( int y=0; y<60; y++ )
               {
                   targetBlockRectTemp_[x][y] = false;
               }
           }
       }
	   
	   // A negative nowSetArea_ means no area is being placed; nothing else is computed then.
	   if( nowSetArea_ < 0 )           return;
       if( placeBlock_ == null )        return;
	   
	   setAreaNG_ = false;
	   
	   Area nowArea = AppData.GetTargetArea( nowSetArea_ );
	   
       // The cursor block's position, cast to whole cells, is the anchor of the footprint.
       int pX = (int)placeBlock_.x_;
       int pY = (int)placeBlock_.y_;
	   
	   // While an area is being moved, the footprint size comes from the area kind stored in
	   // oldAreaKind_ rather than from nowSetArea_.
	   if( CheckNowReplaceArea() ) //施設を配置変え  仮置きのため  旧エリア情報動作させるため
	   {
		   nowArea = AppData.GetTargetArea( oldAreaKind_ );
	   }
	   
	   
       int width  = nowArea.sizeW_;
       int height = nowArea.sizeH_;
	   
       // areaReflect_ turns the footprint a quarter turn: a 3×2 area is treated as 2×3.
       if( areaReflect_ )
       {
           width  = nowArea.sizeH_;
           height = nowArea.sizeW_;
       }
      
       //ブロックの位置高さを様子見
       //設置できなかったらスクロールもtargetカーソルも表示させない
       int arrayZ = 0;
       // okFlag becomes false when a column has no block at the computed surface index; then no
       // placement prompt is shown and the cursor is disabled.
       bool okFlag = true;
	   for( int x=pX; x<(pX + width); x++ )
       {
           if( setAreaNG_ ) break;
           // The footprint runs right in x from pX and up in y from pY: pX=10, pY=20 with size 3×2
           // covers x 10..12 and y 20 and 19.
           for( int y=pY; y>(pY - height); y-- ) //区画の上が起点なので
           {   
               if( setAreaNG_ ) break;
               // Off-map cells are skipped, not rejected, so a footprint partly off the 60×60 map
               // still passes this loop.
               if( x < 0 || y >= 60 || y < 0 || x >= 60 ) continue;
               
               int  setArrayZ = 0;
               int  buildHeight = 0;
               // Counts the occupied layers 0..5 of the column; 6 minus that count is the layer
               // read as the surface block. With layers 4 and 5 filled, buildHeight is 2 and layer
               // 4 is used.
               for( int tempZ=0; tempZ<6; tempZ++ )
               {
                   if( allBlock_[x][y][tempZ] != null )
                   {
                       buildHeight++;
                   }
               }
               setArrayZ = 6 - buildHeight;
               arrayZ = setArrayZ;
               Block b = allBlock_[x][y][arrayZ];
               if( b == null )
               { 
                   okFlag = false;
                   // This break leaves only the y loop; the x loop goes on with the next column.
                   break;
               }
               // Adding 11 to the block's depth queues the marker just above the tile it marks.
               int depth = b.CulcDepth() + AdditionalDepth( b.arrayZ_ );
               if( CheckInnerRestrictArea( x,y ) )
               {
                    apdat_.InsertGameObject( 11
                            ,0
                            ,(depth + 10  +1),0,0,b.GetQuaX()-camX ,b.GetQuaY()-camY
                       );
                    // targetBlockRectTemp_ records which cells of the footprint received a marker.
                    targetBlockRectTemp_[x][y] = true;
               }
               else
               {
                   // A single cell outside the restricted area sets setAreaNG_. The checks at the
                   // top of both loops then stop them, and every mark is cleared further down.
                   setAreaNG_ = true;
               }
           }
       }
       
       // Only modes 2 and up get a cantSetArea_ code from CulcCantSetArea. Modes 0 and 1 use -1,
       // which matches none of the message cases below.
       cantSetArea_ = nowSetArea_ >= 2 ? CulcCantSetArea( pX ,pY ,width ,height ) : -1;
       if( setAreaNG_ )
       {
           for( int x=0; x<60; x++ ) //マップのサイズ
           {
               for( int y=0; y<60; y++ )
               {
                   targetBlockRectTemp_[x][y] = false;
               }
           }
       }
       
       //区画撤去の場合はピンポイントで選択できる用にする
       if( nowSetArea_ == 0 || nowSetArea_ == 1 )
       {
           // Modes 0 and 1 (removing or moving an area, per their prompts) mark only the single
           // cell under the cursor. They use the same surface-layer lookup as the loop above.
           int x = pX;
           int y = pY;
           if( x < 0 || y >= 60 || y < 0 || x >= 60 )
           {
           }
           else
           {
               int setArrayZ = 0;
               int buildHeight = 0;
               for( int tempZ=0; tempZ<6; tempZ++ )
               {
                   if( allBlock_[x][y][tempZ] != null )
                   {
                       buildHeight++;
                   }
               }
               setArrayZ = 6 - buildHeight;
               arrayZ = setArrayZ;
               Block b = allBlock_[x][y][arrayZ];
               if( b != null )
               {
                   int depth = b.CulcDepth() + AdditionalDepth( b.arrayZ_ );
                   if( CheckInnerRestrictArea( x,y ) )
                   {
                       apdat_.InsertGameObject( 11
                           ,0
                           ,(depth + 10  +1),0,0,b.GetQuaX()-camX ,b.GetQuaY()-camY
                           );
                       targetBlockRectTemp_[x][y] = true;
                   }
               }
           }
       }
	   
       // Each cantSetArea_ code from 0 to 8 replaces the confirm prompt with its reason and
       // disables the cursor. setAreaNG_ shares the out-of-region message with code 3.
       if( okFlag ) //範囲内にセットできるとき
	   {
	       SetReformString( "ここに設置しますか？" ,0 ,CONTEST_NEW_ALL ,0 );
           cantSelectCursor_ = false;
           if( cantSetArea_ == 0 )
           {
               SetReformString( "エリア同士が重なっています" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 1 )
           {
               SetReformString( "水がある所にエリアは設定できません" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 2 )
           {
               SetReformString( "未開拓の土地がある所にエリアは設定できません"  ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 3 || setAreaNG_ )
           {
               SetReformString( "領域外にエリアは設定できません" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 4 )
           {
               SetReformString( "施設がある所にエリアは設定できません" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 5 )
           {
               SetReformString( "段差がある所にエリアは設定できません" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 6 )
           {
               SetReformString( "エリア同士は隣接して置けません" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 7 )
           {
               SetReformString( "地盤の上には置けません" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
           if( cantSetArea_ == 8 )
           {
               SetReformString( "エリアが置けない高さです" ,CONTEST_NEW_ALL ,0 ,0 );
               cantSelectCursor_ = true;
           }
	   }
	   else
	   {
	       cantSelectCursor_ = true;
	   }
       // A second pass over the footprint of nowSetArea_ itself (size from GetSize, swapped when
       // reflected) rejects any cell that CheckInnerRestrictArea refuses. The break leaves only
       // the y loop, so the same message may be set again for later columns.
       if( nowSetArea_ != -1 && okFlag && !cantSelectCursor_ )//未開拓の土地・水面チェック(okFlagは、範囲内にセットできるかどうか
       {
           Area area = AppData.GetTargetArea( nowSetArea_ );
           int posX = (int)placeBlock_.x_;
           int posY = (int)placeBlock_.y_;
           int areaWidth = area.GetSize()[0];
           int areaHeight = area.GetSize()[1];

           if( areaReflect_ )
           {
               areaWidth = area.GetSize()[1];
               areaHeight = area.GetSize()[0];
           }
           for( int x=posX; x<(posX + areaWidth); x++ )
           {
               for( int y=posY; y>(posY - areaHeight); y-- )
               {
                   if( !CheckInnerRestrictArea( x ,y ) )
                   {
                       SetReformString( "未開拓の土地がある所にエリアは設定できません" ,CONTEST_NEW_ALL ,0 ,0 );
                       cantSelectCursor_ = true;
                       break;
                   }
               }
           }
       }
	   
	   // These mode prompts run last and so replace any message set above. Mode 0 always disables
	   // the cursor; mode 1 leaves cantSelectCursor_ as computed.
	   if( nowSetArea_ == 0 )
	   {
	       SetReformString( "撤去するエリアを選んでください。エリア上の施設も撤去されます。" ,CONTEST_NEW_ALL ,0 ,0 );
           cantSelectCursor_ = true;
	   }
       else if( nowSetArea_ == 1 )
       {
           SetReformString("配置換えする施設を選んでください。" ,0 ,CONTEST_NEW_ALL ,55);
       }
	   
	   
   }
   
   
   //----------------------------------------------------------------
   //----------------------------------------------------------------
   //エリア周りの床の表示を適合させるのに使う
   public static void InitAreaHutiMap()
   {
       // Resets the edge mask to 0 and the depth to -1 for every cell. It also snapshots each
       // cell's area kind, its block's hutiKind_ and its depth into the tempAreaTop arrays that
       // UpdateAreaHutiMap reads.
       for( int x=0; x<60; x++ ) //横
        {
            for( int y=0; y<60; y++ ) //縦
            {
                areaHutiMap_[x][y] = 0;//全部の地盤を0にする
                areaHutiMapDepth_[x][y] = -1;  //深さを表示させない
                Block waterB = GetBlockPos( x ,y );  //マップから区画の情報をとる
                tempAreaTopKind_[x][y]  = GetAreaKind( x ,y );
                tempAreaTopHuti_[x][y]  = waterB.hutiKind_;
                tempAreaTopDepth_[x][y] = GetPosDepth( x ,y );
            }
        }
   }

   /// <summary>
   /// Builds a 4-bit edge mask per cell in areaHutiMap_ (top 8, right 4, down 2, left 1) and stores
   /// the snapshot depth alongside it.
   /// </summary>
   public static void UpdateAreaHutiMap()
   {
        // Must run first: it refreshes the tempAreaTop snapshot that targetKind and targetDepth
        // come from.
        InitAreaHutiMap();  //初期化! (↑ の関数)
         
        //詳しく
        for( int x=0; x<60; x++ ) //横
        {
            for( int y=0; y<60; y++ ) //縦
            {   
                int value = 0;
                int targetKind = tempAreaTopKind_[x][y];
                int targetDepth = tempAreaTopDepth_[x][y];
                
                bool topFlag   = false;
                bool rightFlag = false;
                bool downFlag  = false;
                bool leftFlag  = false;
                
                // A cell inside an area starts with all four sides set, and any cell also sets a
                // side whose neighbour has a different area kind. Neighbours off the map are never
                // tested, so only the first rule can set those sides.
                if( GetAreaKind( x ,y ) >= 0 )  //もし区画があったら
                {
                    topFlag   = true;
                    rightFlag = true;
                    downFlag  = true;
                    leftFlag  = true;
                }
                
                if( ( y-1 ) >= 0 )  //区画上の判定
                {
                    if( (GetAreaKind( x ,y-1 )) != targetKind ) topFlag = true;
                }
                if( ( x+1 ) < 60 ) //区画右の判定
                {
                    if( (GetAreaKind( x+1 ,y )) != targetKind ) rightFlag = true;
                }
                if( ( y+1 ) < 60 ) //区画下の判定
                {
                    if( (GetAreaKind( x ,y+1 )) != targetKind ) downFlag = true;
                }
                if( ( x-1 ) >= 0 ) //区画左の判定
                {
                    if( (GetAreaKind( x-1 ,y )) != targetKind ) leftFlag = true;
                }
                
                // x-1　の横がRoadだったら、leftFlagはいらねーぜ
                if( (x-1) >= 0 )
                {
                    // Sides facing a road cell (roadMap_ value 0 or more) are then cleared again.
                    int roadKind =  roadMap_[ x-1 ][ y ];
                    if( roadKind >= 0 ) leftFlag = false;
                }
                // y+1 の下がRoadだったら、downFlagはいらねーぜ
                 if( (y+1) < 60 )
                {
                    int roadKind =  roadMap_[ x ][ y+1 ];
                    if( roadKind >= 0 ) downFlag = false;
                }

                // x+1　の右がRoadだったら、rightFlagはいらねーぜ
                if( (x+1) < 60 )
                {
                    int roadKind =  roadMap_[ x+1 ][y];
                    if( roadKind >= 0 ) rightFlag = false;
                }
                
                // y-1 の上がRoadだったら、topFlagはいらねーぜ
                if( (y-1) >= 0 )
                {
                    int roadKind =  roadMap_[ x ][ y-1 ];
                    if( roadKind >= 0 ) topFlag = false;
                }
                
                //xのマイナスのエリアが別のエリアだったらひだりのblockは要らねえ
                if( ( x-1 ) >= 0 ) //区画左の判定
                {
                    // Sides facing any area cell are cleared too, so a side survives only toward a
                    // neighbour that is neither road nor area. A cell outside areas next to an
                    // area gets that side set by the kind difference and cleared here.
                    if( (GetAreaKind( x-1 ,y )) >= 0 ) leftFlag = false;
                }
                //yのプラスのエリアが別のエリアだったら下のblockは要らねえ
                if( ( y+1 ) < 60 ) //区画下の判定
                {
                    if( (GetAreaKind( x ,y+1 )) >= 0 ) downFlag = false;
                }
                //xのプラスのエリアが別のエリアだったら右のblockは要らねえ
                if( ( x+1 ) < 60 ) //区画右の判定
                {
                    if( (GetAreaKind( x+1 ,y )) >= 0 ) rightFlag = false;
                }
                //yのマイナスのエリアが別のエリアならば上のblockは要らねえ
                if( ( y-1 ) >= 0 )  //区画上の判定
                {
                    if( (GetAreaKind( x ,y-1 )) >= 0 ) topFlag = false;
                }
                
                
                // Example: an area cell with a road on its left, another area on its right, and
                // plain ground above and below ends with only top and down set, giving 8 + 2 = 10.
                if( topFlag )   value += 8;
                if( rightFlag ) value += 4;
                if( downFlag )  value += 2;
                if( leftFlag )  value += 1;
                
                
                areaHutiMap_[x][y] = value; //先ほど定義したmapにそのマップの値を入れる
                areaHutiMapDepth_[x][y] = targetDepth;
            }
        }
   }
   
   //---- 床の低いもの用に下に床
   static public void UpdateLowerBlock()
   {
		// For every column not topped by a kind-46 block at layer 5, adds a new MAP_DEPTH_ALL
		// block at layer 4 when layers 3 and 4 are both empty. ResetStaticId is then called for
		// layer 4.
		for( int x=0; x<60; x++ ) //横
		{
			for( int y=0; y<60; y++ ) //縦
			{   
			    int z = 5;
			    if( allBlock_[x][y][z] != null && allBlock_[x][y][z].kind_ == 46 ) continue;
				if( allBlock_[x][y][z-2] == null && allBlock_[x][y][z-1] == null )
				{
				   Block nb = new Block(MAP_DEPTH_ALL);
				   allBlock_[x][y][z-1] = nb;
				    
				   ResetStaticId( z-1 );
				}
			}
		}
	}
	
   
   //---------------------------------------------------
   // 通路を設定する
   
   public static void InitRoadMap()
   {
       // -1 marks a cell with no road; values of 0 or more are a road kind elsewhere in this file.
       for( int x=0; x<60; x++ )
       {
           for( int y=0; y<60; y++ )
           {
               roadMap_[x][y] = -1;
           }
       }
   }
   
   //道路設定をセットする
   public static void SetRoadMap( int x ,int y ,int kind ) 
   {
       // There is no bounds check here: x and y must already lie in 0..59.
       roadMap_[x][y] = kind;
   }

   //道路設定を取得する
   public static int GetRoadMap( int x ,int y )
   {
       // Off-map coordinates return -9999 instead of indexing the array.
       if( x < 0 || y >= 60 || y < 0 || x >= 60 )
       {
           return -9999;
       }
       return roadMap_[x][y];
   }
   
   
   //-----------------------------------------------------------
   // 道路設定前の test　マップ 
   
   public static void InitAfterSetMap()
   {
       // afterSetMap_ is the preview of the road map as it would look once the dragged segment is
       // laid.
       for( int x=0; x<60; x++ ) //マップのサイズ
       {
           for( int y=0; y<60; y++ )
           {
               afterSetMap_[x][y] = -1;
           }
       }
   }
   //生成する
   public static void MakeAfterSetMap()
   {
       // The current roads are copied first, so the preview still holds them when the segment is
       // invalid and the method returns early.
       for( int x=0; x<60; x++ ) //マップのサイズ
       {
           for( int y=0; y<60; y++ )
           {
               afterSetMap_[x][y] = GetRoadMap( x ,y );
           }
       }
       
       int startX  = setRoadStartX_;
       int startY = setRoadStartY_;
       int endX   = setRoadEndX_;
       int endY   = setRoadEndY_;
       
       int startX_temp = setRoadStartX_;
       int startY_temp = setRoadStartY_;
       
       // Coordinates are sorted so that start ≤ end on each axis. The -1 test comes after the
       // swap, so an unset end of -1 ends up in start and is caught there.
       if( endX < startX )
       {
           int memoryInt = startX;
           startX = endX;
           endX   = memoryInt;
       }
       if( endY < startY )
       {
           int memoryInt = startY;
           startY = endY;
           endY   = memoryInt;
       }
       
       if( startX == -1 || startY == -1 || endX == -1 || endY == -1 ) return;//エラー
       
       int widthInt = endX-startX;
       int heightInt = endY-startY;
       if( widthInt < 0 )
       { 
           widthInt *= -1;
       }
       if( heightInt < 0 )
       { 
           heightInt *= -1;
       }
       
       //最長の長さが多い方に横陽に伸ばせる 右から左に
       if( widthInt >= heightInt )
       {
           // Only a straight segment is laid, along the longer axis, with ties going horizontal,
           // pinned to the row or column of the original start. Start (5,8) and end (9,10) give
           // width 4 and height 2, so the segment is x 5..9 on row 8.
           endY = startY_temp;
           startY = startY_temp;
       }
       //縦に伸ばせる 左から右に
       else if( heightInt >= widthInt )
       {
           endX = startX_temp;
           startX = startX_temp;
       }
       
       // Both bounds are inclusive, hence endX + 1 and endY + 1.
       for( int xPos=startX; xPos<(endX + 1); xPos++ )
       {
           for( int yPos=startY; yPos<(endY + 1); yPos++ )
           {
               afterSetMap_[xPos][yPos] = nowSetRoadKind_;
           }
       }
   }
   
   public static void SetAfterSetMap(int x ,int y ,int kind)
   {
       // Writes outside the map are ignored.
       if( !CheckInnerMap( x ,y ) ) return;
       afterSetMap_[x][y] = kind;
   }
   
    public static int GetAfterSetMap( int x ,int y )
	{
	    // Reads outside the map give -1, the same as an empty cell, so CheckIsSetOkRoad counts
	    // cells past the edge as free.
	    if( !CheckInnerMap( x ,y ) ) return -1;
        return afterSetMap_[x][y];
    }

   
   
   // --------------------------------------------------------------
   // ----  エリアと道路の設置判定
   // --------------------------------------------------------------
   
   //設置できるかどうかのチェック
   public static bool IsOnAreaRoad()
   {
       // Derives the same straight segment as MakeAfterSetMap: sort, pick the longer axis, pin to
       // the start's row or column. Each of the four Is...Road checks repeats this, and they must
       // stay in step with it.
       int startX  = setRoadStartX_;
		int startY  = setRoadStartY_;
		int endX    = setRoadEndX_;
		int endY    = setRoadEndY_;
		// サイズ
		// 区域とオブジェの 足に被ってたらダメー
		int objX = setRoadStartX_;
		int objY = setRoadStartY_;
		{
		    {
		        int memory = startX;
		        if( endX < startX )
		        {
		            startX = endX;
		            endX   = memory;
		        }
		    }
		    
		    {
		        int memory = startY;
		        if( endY < startY )
		        {
		            startY = endY;
		            endY   = memory;
		        }
		    }
		}

		int width  = endX - startX;
		int height = endY - startY;
		
		if( width < 0 )
		{ 
		    width *= -1;
		}
		if( height < 0 )
		{ 
		    height *= -1;
		}
		//最長の長さが多い方に横陽に伸ばせる
		if( width >= height )
		{
		    endY = objY;
		    startY = objY;
		}
		//縦に伸ばせる
		else if( height >= width )
		{
		    endX = objX;
		    startX = objX;
		}
		
		// If any coordinate is negative, such as an unset -1, no cell is tested and the method
		// returns false.
		if( startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0 )
		{
       
            for( int x=startX; x<(endX+1); x++ )
            {
                for( int y=startY; y<(endY + 1); y++ )
                {
                    // Any segment cell whose area kind is not -1 makes this return true.
                    if( GetAreaKind( x ,y ) != -1 )
                    return true;
                }
            }
            
        }
        
        return false;
   }
   
   //未開拓の土地
   public static bool IsUnExplorerRoad()
   {
       // Returns true when any cell of the segment is reported as not open by GetOpenMap.
       int startX  = setRoadStartX_;
		int startY  = setRoadStartY_;
		int endX    = setRoadEndX_;
		int endY    = setRoadEndY_;
		// サイズ
		// 区域とオブジェの 足に被ってたらダメー
		int objX = setRoadStartX_;
		int objY = setRoadStartY_;
		{
		    {
		        int memory = startX;
		        if( endX < startX )
		        {
		            startX = endX;
		            endX   = memory;
		        }
		    }
		    
		    {
		        int memory = startY;
		        if( endY < startY )
		        {
		            startY = endY;
		            endY   = memory;
		        }
		    }
		}

		int width  = endX - startX;
		int height = endY - startY;
		
		if( width < 0 )
		{ 
		    width *= -1;
		}
		if( height < 0 )
		{ 
		    height *= -1;
		}
		//最長の長さが多い方に横陽に伸ばせる
		if( width >= height )
		{
		    endY = objY;
		    startY = objY;
		}
		//縦に伸ばせる
		else if( height >= width )
		{
		    endX = objX;
		    startX = objX;
		}
		
		if( startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0 )
		{
            for( int x=startX; x<(endX+1); x++ )
            {
                for( int y=startY; y<(endY + 1); y++ )
                {
                    if( !GetOpenMap( x ,y ) )
                    return true;
                }
            }
		}
		return false;
   }
   
   //水溜まり上
   public static bool IsWaterRoad()
   {
       // Returns true when any segment cell holds water, that is, GetPointWaterAmount above 0.
       int startX  = setRoadStartX_;
		int startY  = setRoadStartY_;
		int endX    = setRoadEndX_;
		int endY    = setRoadEndY_;
		// サイズ
		// 区域とオブジェの 足に被ってたらダメー
		int objX = setRoadStartX_;
		int objY = setRoadStartY_;
		{
		    {
		        int memory = startX;
		        if( endX < startX )
		        {
		            startX = endX;
		            endX   = memory;
		        }
		    }
		    
		    {
		        int memory = startY;
		        if( endY < startY )
		        {
		            startY = endY;
		            endY   = memory;
		        }
		    }
		}

		int width  = endX - startX;
		int height = endY - startY;
		
		if( width < 0 )
		{ 
		    width *= -1;
		}
		if( height < 0 )
		{ 
		    height *= -1;
		}
		//最長の長さが多い方に横陽に伸ばせる
		if( width >= height )
		{
		    endY = objY;
		    startY = objY;
		}
		//縦に伸ばせる
		else if( height >= width )
		{
		    endX = objX;
		    startX = objX;
		}
		
		if( startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0 )
		{
            for( int x=startX; x<(endX+1); x++ )
            {
                for( int y=startY; y<(endY + 1); y++ )
                {
                    if( GetPointWaterAmount( x ,y ) > 0 ) return true;
                }
            }
		}
		return false;
   }
   
   //正しくつなげられるか？
   public static bool IsSetOkRoad()
   {
       // Reads afterSetMap_, so MakeAfterSetMap must already have run for the same drag.
       int startX  = setRoadStartX_;
		int startY  = setRoadStartY_;
		int endX    = setRoadEndX_;
		int endY    = setRoadEndY_;
		// サイズ
		// 区域とオブジェの 足に被ってたらダメー
		int objX = setRoadStartX_;
		int objY = setRoadStartY_;
		{
		    {
		        int memory = startX;
		        if( endX < startX )
		        {
		            startX = endX;
		            endX   = memory;
		        }
		    }
		    
		    {
		        int memory = startY;
		        if( endY < startY )
		        {
		            startY = endY;
		            endY   = memory;
		        }
		    }
		}

		int width  = endX - startX;
		int height = endY - startY;
		
		if( width < 0 )
		{ 
		    width *= -1;
		}
		if( height < 0 )
		{ 
		    height *= -1;
		}
		//最長の長さが多い方に横陽に伸ばせる
		if( width >= height )
		{
		    endY = objY;
		    startY = objY;
		}
		//縦に伸ばせる
		else if( height >= width )
		{
		    endX = objX;
		    startX = objX;
		}
		
		if( startX >= 0 && startY >= 0 && endX >= 0 && endY >= 0 )
		{
            for( int x=startX; x<(endX+1); x++ )
            {
                for( int y=startY; y<(endY + 1); y++ )
                {
                    // Each segment cell lies in four 2×2 windows, whose top-left corners are
                    // passed in the four calls below. The road is refused if any of those windows
                    // would become fully road.
                    int nowRoadKind = GetAfterSetMap( x ,y );  //置いた後の地面を入手
                    
                    // PC  P は　道設置場所
                    //-- PC    C  は調べてるマス 
                    // 下から見ていく
                    if( !CheckIsSetOkRoad( x-1 ,y-1 ,nowRoadKind ) ) return false;
                    if( !CheckIsSetOkRoad( x   ,y-1 ,nowRoadKind ) ) return false;
                    // PP
                    // -P
                    
                    // -P
                    // PC
                    if( !CheckIsSetOkRoad( x-1 ,y ,nowRoadKind ) ) return false;
                    if( !CheckIsSetOkRoad( x   ,y ,nowRoadKind ) ) return false;
                    // PP
                    // PC
                    
                }
             }
		}
        
        // Also reached with nothing tested when a coordinate is negative, so the answer is then
        // true.
        return true;
   }
   
   /// <summary>
   /// Counts road cells in the 2×2 preview window from (x,y) to (x+1,y+1) and returns false only
   /// when all four are filled. With kind -1 nothing is counted and the result is true. Example: a
   /// window at (4,6) with roads at (4,6), (5,6) and (4,7) counts 3, so the result is true.
   /// </summary>
   public static bool CheckIsSetOkRoad( int x ,int y ,int kind )
   {
        int result = -1;  //受け取り用
        int targetX = -1;  //ターゲットＸ
        int targetY = -1;  //ターゲットＹ
        int posCount = 0;  //地面が置かれてる数
   
        targetX = x;
        targetY = y;
        
        posCount = 0;
        if( kind != -1 )
        {
            //4箇所を見て確認
            for( int tx=targetX; tx<(targetX+2); tx++ )
            {
                for( int ty=targetY; ty<(targetY+2); ty++ )
                {
                    result = GetAfterSetMap( tx ,ty );
                    if( result != -1 )
                    {
                        posCount ++;
                    }
                }
            }
        }
        
        // 全部行き止まりだったらもうそれはダメ
        if( posCount >= 4 )
        {
            return false;
        }
        return true;
   }
   
   //-----------------------------------------------------
   //------- 区画単位　　配置合計！
   
    public static void InitAreaPop()
    {
        // areaPopMap_ holds four counters per cell, all reset to 0.
        for( int x=0; x<60; x++ )
        {
            for( int y=0; y<60; y++ )
            {
                for( int i=0; i<4; i++ ) //ミニ 電波　人工　em
                {
                    areaPopMap_[x][y][i] = 0;
                }
            }
        }
    }

    public static void SetAreaPop( int x ,int y ,int kind ,int val ) //値を代入する 
    {
        // Neither accessor checks bounds: x and y must be 0..59 and kind 0..3.
        areaPopMap_[ x ][ y ][ kind ] = val;
    }

    public static int GetAreaPop( int x ,int y ,int kind ) //値を入手する
    {
        return areaPopMap_[ x ][ y ][ kind ];
    }
    
    /// <summary>
    /// True when every cell under the chip's footprint belongs to an area; the footprint runs from
    /// (x_, y_) growing in +x and +y. A chip of zero width or height returns true.
    /// </summary>
    public static bool IsAreaPoint( Chip c )
    {
        for( int cPosX=(int)c.x_; cPosX<((int)c.x_ + c.GetSizeW()); cPosX++ )
        {
            for( int cPosY=(int)c.y_; cPosY<((int)c.y_ + c.GetSizeH()); cPosY++ )
            {
                if( GetAreaKind( cPosX  ,cPosY ) == -1 )
                {
                    return false;
                }
            }
        }
        return true;
    }
    
    ///////
    
    //エリア生産物IDを代入しておくマップをクリアする
    //エリア生産物マップの初期化
	public static void InitAreaProductIdMap()
	{
	    // Sets every cell's product id to -1, meaning no area product.
	    for( int x=0; x<60; x++ )
	    {
	        for( int y=0; y<60; y++ )
	        {
	            InitAreaProductId( x ,y );
	        }
	    }
	}
     
    //エリア生産物IDを取得する
    public static int  GetAreaProductId( int x ,int y )
    {
        // Returns -2 off the map, -1 for a cell with no area product, and otherwise the id.
        if( x < 0 || y < 0 || x >= 60 || y >= 60 ) 
        {
            return -2;
        }
        int productId = areaProductIdMap_[ x ][ y ];
        return productId;
    }
    
    //エリア生産物IDマップを初期化する
    public static void InitAreaProductId( int x ,int y )
    {
        areaProductIdMap_[ x ][ y ] = -1;
    }
    
    //------ セットしたエリアを光らせる
    public void FlashNowSelectArea( Graphics g ,int camX ,int camY )
    {
        // Nothing is drawn while an area is being moved.
        if( CheckNowReplaceArea() ) return;
        
        // areaProductId is reset before the null check, so it reads -1 whenever there is no cursor
        // block.
        areaProductId = -1;
	    if( placeBlock_ == null ) return;
		
		int pX = (int)placeBlock_.x_;
		int pY = (int)placeBlock_.y_;
		
		areaProductId =  GetAreaProductId( pX ,pY );
		
		// もし、エリアの生産物がなかったら描画しない
		if( areaProductId == -1 ) return;
		
	   //ブロックの位置高さを様子見
       int arrayZ = 0;
       bool okFlag = true;
       // Scans the whole map and queues sprite 29 at the surface block of every cell sharing the
       // cursor cell's product id. The whole area lights up, not only the cell under the cursor.
       for( int x=0; x<60; x++ )
       {
           for( int y=0; y<60; y++ )
           {
               if( areaProductIdMap_[ x ][ y ] == areaProductId )
               {
                   int tempArrayZ = 0;
                   int buildHeight = 0;
                   for( int tempZ=0; tempZ<6; tempZ++ )
                   {
                       if( allBlock_[x][y][tempZ] != null )
                       {
                           buildHeight++;
                       }
                   }
                   tempArrayZ = 6 - buildHeight;
                   arrayZ = tempArrayZ;
                   Block b = allBlock_[x][y][arrayZ];
                   if( b == null )
                   { 
                       okFlag = false;
                       // This break leaves only the y loop; later columns are still drawn.
                       break;
                   }
                   int depth = b.CulcDepth() + AdditionalDepth( b.arrayZ_ );
                   if( CheckInnerRestrictArea( x,y ) )
                   {
                        apdat_.InsertGameObject( 29
                                ,0
                                ,(depth + 10 + 1),0,0,b.GetQuaX()-camX ,b.GetQuaY()-camY
                           );
                   }
               }
           }
       }
    }
    
    //エリアの事前変更
    public void FlashNowSelectReplaceArea( Graphics g ,int camX ,int camY )
    {
        // エリア事前変更が何もされていないとき
        if( oldAreaPosStart_[0] == 9999 && oldAreaPosStart_[1] == -9999 ) return;
        
        
	   //ブロックの位置高さを様子見
       int arrayZ = 0;
       bool okFlag = true;
       // Queues sprite 33 at the surface of each cell marked in oldAreaExist_. The method returns
       // before this while oldAreaPosStart_ holds the pair 9999, -9999.
       for( int x=0; x<60; x++ )
       {
           for( int y=0; y<60; y++ )
           {
               if( oldAreaExist_[ x ][ y ] ) // 事前変更される区間の箇所
               {
                   int tempArrayZ = 0;
                   int buildHeight = 0;
                   for( int tempZ=0; tempZ<6; tempZ++ )
                   {
                       if( allBlock_[x][y][tempZ] != null )
                       {
                           buildHeight++;
                       }
                   }
                   tempArrayZ = 6 - buildHeight;
                   arrayZ = tempArrayZ;
                   Block b = allBlock_[x][y][arrayZ];
                   if( b == null )
                   { 
                       okFlag = false;
                       break;
                   }
                   int depth = b.CulcDepth() + AdditionalDepth( b.arrayZ_ );
                   if( CheckInnerRestrictArea( x,y ) )
                   {
                        apdat_.InsertGameObject( 33
                                ,0
                                ,(depth + 10 + 1),0,0,b.GetQuaX()-camX ,b.GetQuaY()-camY
                           );
                   }
               }
           }
       }
    }
    
    //-------------------------------------------------
    public static void InitAllAreaParam()
    {
        // Empties the per-area totals list; CulcAllAreaParam fills it again.
        allAreaParam_.RemoveAllElements();
    }
    
    public static void CulcAllAreaParam()
    {
        // Rebuilds one int[11] totals entry per product id from all cells. The first cell of an id
        // adds its own parameter array with [0] set to the id; later cells add into slots 1..8 and
        // 10 of that entry. Slot 9 is not summed and starts at 0 in each new array, which discards
        // the counts from AllAreaTimeEla.
        allAreaParam_.RemoveAllElements();
        for( int x=0; x<60; x++ )
        {
            for( int y=0; y<60; y++ )
            {
                int areaProductId = GetAreaProductId( x ,y );
                if( areaProductId >= 0 )
                {
                    bool canPlusFlag = true;
                    // A linear search of the list for the id, repeated for each of the 3600 cells.
                    for( int i=0; i<allAreaParam_.Size(); i++ )
                    {
                        int[] allParam = allAreaParam_.ElementAt( i );
                        if( allParam[0] == areaProductId )
                        {
                            int[] tempParam = GetCheckPointParam( x ,y );
                            
                            allAreaParam_.ElementAt( i )[10] += tempParam[10];
                            allAreaParam_.ElementAt( i )[1] += tempParam[1];
                            allAreaParam_.ElementAt( i )[2] += tempParam[2];
                            allAreaParam_.ElementAt( i )[3] += tempParam[3];
                            allAreaParam_.ElementAt( i )[4] += tempParam[4];
                            allAreaParam_.ElementAt( i )[5] += tempParam[5];
                            allAreaParam_.ElementAt( i )[6] += tempParam[6];
                            allAreaParam_.ElementAt( i )[7] += tempParam[7];
                            allAreaParam_.ElementAt( i )[8] += tempParam[8];
                            canPlusFlag = false;
                            break;
                        }
                    }
                    
                    if( canPlusFlag )
                    {
                        int[] tempParam = GetCheckPointParam( x ,y );
                        tempParam[0] = areaProductId;
                        allAreaParam_.AddElement( tempParam );
                    }
                }
            }
        }
    }

    public static int[] GetCheckPointParam( int x ,int y )
    {
        // Slots 4..6 hold nature, fun and comfort and slot 10 holds scene. Slots 7 and 8 are set
        // to 0 and slot 9 stays 0; without a chip, every slot except [0] is 0.
        int[] areaParam = new int[11]; //[0]:areaProductId [1]:quality [2]:pop [3]:sport
        for( int i=0; i<11; i++ )
        {
            areaParam[i] = 0;
        }
        // [0] stays -9999 unless the cell has a product id of 0 or more.
        areaParam[0] = -9999;  //生産物ID
        
        //エリアの生産物IDを取得する-----------------
        int tempAreaProductId = GetAreaProductId( x ,y );
        if( tempAreaProductId >= 0 )
        {
           areaParam[0] = tempAreaProductId;
        }
        //-------------------------------
        //チップ
        Chip c = GetPosChip( x ,y );
        if( c != null )
        {
            areaParam[10] = c.GetParamScene();
            
            areaParam[1] = c.GetQuality();
            areaParam[2] = c.GetPop();
            areaParam[3] = c.GetParamSport_();
            areaParam[4] = c.GetParamNature_();
            areaParam[5] = c.GetParamFun_();
            areaParam[6] = c.GetParamComfort_();
            areaParam[8] = 0;
            areaParam[7] = 0;
        }
        
        return areaParam;
    }
    
    /// <summary>
    /// Sums parameters for one area product id into the static tempAreaParam_ and returns it. It
    /// adds the area definition's nature, comfort, fun and sport once, each chip on the area's
    /// cells, and chips on neighbouring cells. The returned array is whatever tempAreaParam_ holds,
    /// and the next call zeroes it first, so keep a copy if it must outlive that call.
    /// </summary>
    public static int[] GetTargetProductIdAreaParam( int productId )
    {
        //エリアの基準値をとる
        //[0]:areaProductId [1]:quality [2]:pop [3]:sport
        for( int i=0; i<11; i++ )
        {
            tempAreaParam_[i] = 0;
        }
        tempAreaParam_[0] = -9999;  //生産物ID
        
        // The base values come only from the area kind of the first matching cell found.
        bool areaCount = false;  //区画による基準値の足しは一回きり
        for( int x=0; x<60; x++ )  //地面すべてを見る
        {
		    for( int y=0; y<60; y++ )
    	    {
    	        //地面が生産物エリアだったとき ==============
    	        int tempAreaProductId = GetAreaProductId( x ,y );
    	        if( tempAreaProductId == productId ) 
    	        {
    	            if( !areaCount ) //区画の足す用はは一回きりだから
    	            {
    	                int tempAreaKind = GetAreaKind( x ,y );
                        Area tempArea = AppData.GetTargetArea( tempAreaKind );
                        tempAreaParam_[4] += tempArea.paramNature_;
                        tempAreaParam_[6] += tempArea.paramComfort_;
                        tempAreaParam_[5] += tempArea.paramFun_;
                        tempAreaParam_[3] += tempArea.paramSport_;
                        areaCount = true;
                    }
                    //チップ
                    Chip c = GetPosChip( x ,y );
                    if( c != null )
                    {
                        // CulcGetAddAreaParam returns a new array that replaces tempAreaParam_;
                        // its [0] is -9999 and its [9] is 0.
                        tempAreaParam_ = CulcGetAddAreaParam( tempAreaParam_ ,c );
                    }
    	        }
    	        else //外側だったら
    	        {
    	            //------------------ 山とか周りにある施設-----------
    	            int tempX = 0;
                    int tempY = 0;
                    int aId = 0;
                    
                    // A cell outside the area adds its GetPosChip2 chip once for each side that
                    // touches the area, so a cell with the area above and to its left adds the
                    // chip twice. A null chip skips the cell's remaining sides through continue.
                    tempX = x;
                    tempY = y-1;
                    if( CheckInnerRestrictArea(tempX ,tempY) ) //上
                    {
                        aId = GetAreaProductId( tempX ,tempY );
                        if( aId == productId )
                        {
                            Chip c = GetPosChip2( x ,y );
                            if( c == null ) continue;
                            tempAreaParam_ = CulcGetAddAreaParam( tempAreaParam_ ,c );
                        }
                    }
                    tempX = x;
                    tempY = y+1;
                    if( CheckInnerRestrictArea(tempX ,tempY) ) //下
                    {
                        aId = GetAreaProductId( tempX ,tempY );
                        if( aId == productId )
                        {
                            Chip c = GetPosChip2( x ,y );
                            if( c == null ) continue;
                            tempAreaParam_ = CulcGetAddAreaParam( tempAreaParam_ ,c );
                        }
                    }
                    tempX = x-1;
                    tempY = y;
                    if( CheckInnerRestrictArea(tempX ,tempY) ) //左
                    {
                        aId = GetAreaProductId( tempX ,tempY );
                        if( aId == productId )
                        {
                            Chip c = GetPosChip2( x ,y );
                            if( c == null ) continue;
                            tempAreaParam_ = CulcGetAddAreaParam( tempAreaParam_ ,c );
                        }
                    }
                    tempX = x+1;
                    tempY = y;
                    if( CheckInnerRestrictArea(tempX ,tempY) ) //右
                    {
                        aId = GetAreaProductId( tempX ,tempY );
                        if( aId == productId )
                        {
                            Chip c = GetPosChip2( x ,y );
                            if( c == null ) continue;
                            tempAreaParam_ = CulcGetAddAreaParam( tempAreaParam_ ,c );
                        }
                    }
    	        }
    	        
    	    }
    	}
    
        return tempAreaParam_;
    }
    
    /// <summary>
    /// Builds a fresh array: slots 1..6 and 10 are the current tempAreaParam_ values plus the
    /// chip's, and slots 7 and 8 are carried over. Slot 9 is 0 and slot 0 is -9999.
    /// </summary>
    public static int[] CulcGetAddAreaParam( int[] areaParam ,Chip c )
    {
        int[] result = new int[11];
        
        //チップ
        result[10] = tempAreaParam_[10] + c.GetParamScene();
        result[1] = tempAreaParam_[1] + c.GetQuality();
        result[2] = tempAreaParam_[2] + c.GetPop();
        result[3] = tempAreaParam_[3] + c.GetParamSport_();
        result[4] = tempAreaParam_[4] + c.GetParamNature_();
        result[5] = tempAreaParam_[5] + c.GetParamFun_();
        result[6] = tempAreaParam_[6] + c.GetParamComfort_();
        result[8] = tempAreaParam_[8];
        result[7] = tempAreaParam_[7];
        
        // 生産物ID
        result[0] = -9999;
        
        return result;
    }
    
    
    /// <summary>
    /// Adds one to slot 9 of every area totals entry; CulcAllAreaParam restarts these counts at 0.
    /// </summary>
    public void AllAreaTimeEla() 
    {
        for( int i=0; i<allAreaParam_.Size(); i++ )
        {
            allAreaParam_.ElementAt( i )[9] ++;
        }
    }
    //--------------------------------
    public static void RemoveAnimalOnArea( int areaProductId ) //区間上の動物の削除
    {
        // Walks backwards so that removing an element does not shift the ones still to be checked.
        for( int i=(allAnimal_.Size() - 1); i>=0; i-- )
        {
            Animal tempAnimal = allAnimal_.ElementAt( i );
            
            if( tempAnimal.areaProductId_ == areaProductId ) //もし生産物IDが区間生産物IDで置かれた区画と同じだったら
            {
                allAnimal_.RemoveElementAt( i ); //削除する
            }
        }
    }
    
    public static void RemoveAnimal( int animalProductId )
    {
 
        // Removes only the first animal with this id, then returns.
        for( int i=0; i<allAnimal_.Size(); i++ )
        {
            Animal tempAnimal = allAnimal_.ElementAt( i );
            
            if( tempAnimal.productId_ == animalProductId ) //削除したい動物だったら
            {
                allAnimal_.RemoveElementAt( i ); //削除する
                return;
            }
        }
    }
    
    
    //動物を召喚する
    public static void MakeAnimalToArea(int productId ,int tKind )//(動物召喚区域IDの値,動物の種類)
    {
        //値を初期化しておく
        int[][] posList = JTool.MakeArray<int[][]>( new int[]{500 ,2} );
        for( int i=0; i<500; i++ )
        {
            for( int j=0; j<2; j++ )
            {
                posList[i][j] = -1;
            }
        }
        
        
        //カウント初期化
        int  count = 0;  //addList用
        bool isWide = false; //高さがあるChip
        int  wideInt = -1; //一応の判定用
        
        // 生産物IDとマップの生産物エリアをからして、同じだったら、動物の生産場が
        //　エリア全体にできるようにする。
        for( int x=0; x<60; x++ )
        {
            for( int y=0; y<60; y++ )
            {
                // A candidate is a cell of this product id whose area kind allows animals, with a
                // water amount of exactly 0 and canSetChip_ true. isWide is set if any animal-area
                // cell of this id has hutiForce_, whether or not it holds water.
                if( GetAreaProductId( x ,y ) == productId )
                {
                    Block nowB  = GetBlockPos( x , y );
                    Area nowA   = AppData.GetTargetArea( areaKind_[x][y] );
                    if( !nowA.IsAnimal() ) continue;
                    
                    if( nowB.hutiForce_ )
                    {
                        isWide = true;
                    }
                    //水mapの結果が0なら　もしとれなかったら=-1　なにかエラーしたら
                    if( GetPointWaterAmount( x ,y ) == 0 ) // 水がなかったら
                    {
                        if( !canSetChip_[x][y] ) continue;
                        posList[count][0] = x;
                        posList[count][1] = y;
                        count++;
                        
                        bool flag = true;
                        //施設置いてあるかどうかチェック canSetChip_
                        if( !canSetChip_[x][y] ) flag = false;
                        
                        if( wideInt == -1 && flag )
                        {
                            // wideInt is the area kind of the first candidate; its GetAnimalMax is
                            // the cap used below.
                            wideInt = GetAreaKind( x ,y );
                        }
                    }
                }
            }
        }
        
        
        
        // 上でAreaがあるところを解析する
        // 一個上で高さがワイドのものだったら、その次は細かくして
        
        if( isWide ) //高さのあるエリアがあるか
        {
            // When isWide is set, candidates without hutiForce_ are dropped and the rest are
            // packed to the front of posList, so spawning happens only on those cells.
            for( int i=0; i<count; i++ )
            {
                int tempX = posList[i][0];
                int tempY = posList[i][1];
                
                if( tempX != -1 && tempY != -1 )
                {
                    Block nowB  = GetBlockPos( tempX , tempY );
                    if( !nowB.hutiForce_ )// 土台の強さが弱かったら
                    {
                        posList[i][0] = -1;
                        posList[i][1] = -1;
                    }
                }
                
            }
            
            //Positionを作る
            int[][] posList2 = JTool.MakeArray<int[][]>( new int[]{500 ,2} );
            for( int i=0; i<500; i++ )
            {
                for( int j=0; j<2; j++ )
                {
                    posList2[i][j] = -1;
                }
            }
            int  tempC = 0;  //tempList用
            
            for( int i=0; i<500; i++ )
            {
                int tempX = posList[i][0];
                int tempY = posList[i][1];
                
                if( tempX != -1 && tempY != -1 )
                {
                   if( !canSetChip_[tempX][tempY] ) continue;
                   Block nowB  = GetBlockPos( tempX , tempY );
                   if( nowB.hutiForce_ ) // 土台の強さがあれば
                   {
                        posList2[tempC][0] = tempX;
                        posList2[tempC][1] = tempY;
                        tempC++;
                   }
               }
            }
            
            count = tempC;
            for( int i=0; i<500; i++ )
            {
                 for( int j=0; j<2; j++ )
                 {
                     posList[i][j] = posList2[i][j];
                 }
            }
         }
        
        
        //動物召喚！
        if( tKind != -1 && count == 0 ) //動物召喚を入力し、配置できる場所がなかったら
        {
            // With an animal requested and no candidate cell, a talk form is shown and the
            // summon's entrance fee is subtracted, and no animal spawns.
            MakeTalkForm2( 10500 );  // マジックで解決 （ここでの置くところがない的なこと
            
            SubEntranceFee( SubForm.nowSummonAnimal_.entranceFee_ ); //入場料をとる
        }
        else if( tKind != -1 && count > 0 ) //召喚入力 かつ 配置できる場所があったら
        {
            // Picks one candidate at random, used as an index into the first count rows.
            int posInt = AppData.Random( count ); //場所を乱数したやつ
            int[] useIntList = posList[posInt];
            
            //Point散布の場所を修正する
            bool canAnimal = false;
            bool animalCountCheck = true;
            
            //この区画に今現在何頭いるか判定 登録されていなかったら滅びていったとしておく
            for( int i=0; i<areaAnimalAmount_.Size(); i++ )
            {
                // areaAnimalAmount_ holds [productId, animal count] per area. An entry at or over
                // the cap blocks the spawn. Otherwise its count goes up by one in place: the array
                // is inserted again at i and the old slot, now at i+1, is removed.
                int[] targetAnimal = areaAnimalAmount_.ElementAt( i );
                if( targetAnimal[0] ==  productId )
                {
                    Area targetArea = AppData.GetTargetArea( wideInt );
                    if( targetAnimal[1] >= targetArea.GetAnimalMax() ) //上限以上だったら 動物召喚させない
                    {
                        animalCountCheck = false;
                        break;
                    }
                }
                
                if( targetAnimal[0] ==  productId )
                {
                    int[] tempAnimal = areaAnimalAmount_.ElementAt( i );
                    ++tempAnimal[1];
                    areaAnimalAmount_.Add( i,tempAnimal );
                    areaAnimalAmount_.RemoveElementAt( i+1 ); //区画で飼える動物の数に追加する
                    animalCountCheck = false;  //同じ場所を引いた時
                    canAnimal = true;
                    break;
                }
            }
            
            //一回も飼っていない区画だったら
            if( animalCountCheck ) // add判定がまだだったら
            {
                // 動物の区画ID productId　と　数
                int[] initIntList = new int[2];
                // An area with no entry yet gets [productId, 1].
                initIntList[0] = productId;
                initIntList[1] = 1;
                
                areaAnimalAmount_.AddElement( initIntList ); //区画で飼える動物の数に追加する
                canAnimal = true;
            }
            
            //区画単位で動物の数を調べる場合は　「ここに見学」を動物がいないそれか消滅させればいい
            if( canAnimal )
            {
                //スカウトアイコンの処理ぎめり
                //オブジェ数取って、現在数とAnimalMax数が同じだったら、そのProductIdを記憶しておく
                
                //動物召喚
                MakeAnimal( tKind ,useIntList[0] ,useIntList[1] ,true  ,productId ); // スポーン位置を決める
                
                animalAmountSum_ ++;
                // tKind indexes allAnimalAmountList_, so it must be a valid animal kind for that
                // list.
                allAnimalAmountList_[tKind] ++;
                      
                int tempAnimalCount = 0; // オブジェの動物数
                int areaAnimalCount = 0;  //エリアの動物数
                
                //オブジェ数取って、現在数とAnimalMax数が同じだったら、そのProductIdを記憶しておく
                Area areaAnimalMax  = AppData.GetTargetArea( wideInt );
                // Once the area's count reaches its GetAnimalMax, DeleteAnimalOKIcon is called for
                // it. Example: with a cap of 3 and a count of 2 before the call, the count becomes
                // 3, the animal spawns, and the icon is removed.
                areaAnimalCount = areaAnimalMax.GetAnimalMax();
                
                int tProductId = productId;
                for( int i=0; i<areaAnimalAmount_.Size(); i++ )
                {
                    int[] targetAnimal = areaAnimalAmount_.ElementAt( i );
                    if( tProductId ==  targetAnimal[0] )
                    {
                        tempAnimalCount = targetAnimal[1];
                        break;
                    }
                }
                
                //ここでスカウトアイコンの処理ぎめり
                if( tempAnimalCount > 0 && areaAnimalCount > 0 && tempAnimalCount >= areaAnimalCount )
                {
                    DeleteAnimalOKIcon( productId );
                }
                //ここまで
            }
        }
        
        // Logged on every path, including when no animal was requested (tKind -1) or the cap
        // blocked the spawn.
        Log.Print( "動物召喚 productId : " + productId + " tKind : " + tKind );
        
    }
   
}

}
