/*
 * Manages the objects in the making area, each stored as a float array in makeUseObject_, and
 * shares slot meanings across methods: 0 is the kind (0 block, 1 item, 2 chip), 1 the data index,
 * 12/13 the position, 14/15 the motion values (zeroed on touch, randomised on burst), 16/17 the
 * size, 20 the touch flag, 21 the erase flag, 34 the scale and 35-39 five parameters. Touch, drag,
 * merge, burst and collect steps all act on that list by index. makeUseHistoryKindList_ and
 * makeUseHistoryTypeList_ are removed from at the same index as makeUseObject_ so they stay
 * aligned. A separate 50-slot effect pool, makeUseEffect_, is filled by AddMakeEffect, aged by
 * UpDateMakeEffect and drawn by DrawMakeEffect. Static helpers rank values, list chip kinds whose
 * requirements a parameter sum meets, and build the composition estimate list.
 */
using System;
using System.Linq;
using main;
using data;

using java.util;
using bririlin.unity.ui;
using bririlin.unity.form;

namespace form
{
	public partial class SubForm : MyFormBase
	{
        public void MergeObject(float[] obj, float[] dst, float mag)
        {
			int _before_sport = (int)dst[35];
			int _before_nature = (int)dst[36];
			int _before_fun = (int)dst[37];
			int _before_comfort = (int)dst[38];
			int _before_efficient = (int)dst[39];

			int _after_sport = 0;
			int _after_nature = 0;
			int _after_fun = 0;
			int _after_comfort = 0;
			int _after_efficient = 0;

			// Slots 2-11 are added unscaled, while the five parameters below are scaled by mag.
			dst[2] += obj[2];
			dst[3] += obj[3];
			dst[4] += obj[4];
			dst[5] += obj[5];
			dst[7] += obj[7];
            dst[8] += obj[8];
			dst[9] += obj[9];
			dst[6] += obj[6];
			dst[10] += obj[10];
			dst[11] += obj[11];

			// Parameters stay fractional in dst; the truncated increments below are what feed the
			// pop-up counters at 42-46 drawn by DrawUpGouseiParam. Example: obj[35]=7.5, mag=1
			// adds 7.5 here and 7 to dst[42].
			dst[35] += (obj[35] * mag);
			dst[36] += (obj[36] * mag);
			dst[37] += (obj[37] * mag);
			dst[38] += (obj[38] * mag);
			dst[39] += (obj[39] * mag);		

			_after_sport = (int)dst[35];
			_after_nature = (int)dst[36];
			_after_fun = (int)dst[37];
			_after_comfort = (int)dst[38];
			_after_efficient = (int)dst[39];

			int _plus_sport = (int)(obj[35]*mag);
			int _plus_nature = (int)(obj[36]*mag);
			int _plus_fun = (int)(obj[37]*mag);
			int _plus_comfort = (int)(obj[38]*mag);
			int _plus_efficient = (int)(obj[39]*mag);
			dst[42] += _plus_sport;
            dst[43] += _plus_nature;
            dst[44] += _plus_fun;
            dst[45] += _plus_comfort;
            dst[46] += _plus_efficient;

            //経験値の追加
            if (dst[0] == 0 && dst[52] == 1)
            {
                int _add_exp = (int)obj[53];
                GameForm.blockExpAll_[(int)dst[1]] += _add_exp;

                //コンテストに経験値を登録
                AddMakeExp((int)CONTEST_END_FRAME, (int)(dst[13] + dst[17]) - 10, _add_exp);

                // The first threshold comes from GetNeedBlockExp with slot 40, but after each
                // level-up the next one is read from blockLvExpTable at the new level.
                int _need_exp = GameForm.GetNeedBlockExp(GameForm.blockLvAll_[(int)dst[1]], (int)dst[40]);
                Block _block = AppData.blockData_.ElementAt((int)dst[1]);
                int _before_gousei_sport = (int)_block.GetParamSport_();
                int _before_gousei_nature = (int)_block.GetParamNature_();
                int _before_gousei_fun = (int)_block.GetParamFun_();
                int _before_gousei_comfort = (int)_block.GetParamComfort_();

                // Several levels can be gained from one merge. Example: stored experience 30 with
                // a need of 25 leaves 5 and raises the level by one, then the loop tests 5 against
                // the next level's threshold.
                while (GameForm.blockExpAll_[(int)dst[1]] >= _need_exp)
                {
                    GameForm.blockExpAll_[(int)dst[1]] -= _need_exp;
                    GameForm.blockLvAll_[(int)dst[1]]++;

                    // The block is re-read after the level increment, and only the difference from
                    // the previous read is added to makeUpSport and the others, so each level's
                    // change is counted once.
                    _block = AppData.blockData_.ElementAt((int)dst[1]);
                    makeUpSport += ((int)_block.GetParamSport_() - _before_gousei_sport);
                    makeUpNature += ((int)_block.GetParamNature_() - _before_gousei_nature);
                    makeUpFun += ((int)_block.GetParamFun_() - _before_gousei_fun);
                    makeUpComfort += ((int)_block.GetParamComfort_() - _before_gousei_comfort);
                    _before_gousei_sport = (int)_block.GetParamSport_();
                    _before_gousei_nature = (int)_block.GetParamNature_();
                    _before_gousei_fun = (int)_block.GetParamFun_();
                    _before_gousei_comfort = (int)_block.GetParamComfort_();
                    

                    dst[32] = (int)TYPE_INVITE;
                    showLvupStatus_ = (int)SHOW_LVUP_STATUS_FRAME;

                    _need_exp = GameForm.blockLvExpTable[GameForm.blockLvAll_[(int)dst[1]]];
                }
            }
            else if (dst[0] == 2 && dst[52] == 1)
            {
                int _add_exp = (int)obj[53];
                Chip _chip = AppData.chipData_[(int)dst[1]];
                int _gousei_sport = _chip.GetParamSport_();
                int _gousei_nature = _chip.GetParamNature_();
                int _gousei_fun = _chip.GetParamFun_();
                int _gousei_comfort = _chip.GetParamComfort_();
                // AddExp returns whether a level was gained; the four parameters were read
                // beforehand so the difference can be added to the makeUp totals below.
                bool _lv_up=AppData.chipData_[(int)dst[1]].AddExp(_add_exp);
				//コンテストに経験値を登録
				AddMakeExp((int)CONTEST_END_FRAME, (int)(dst[13] + dst[17]) - 10, _add_exp);
				// Runs whether or not a level was gained.
				GameForm.ReservReCulcChip((int)dst[1]);

                if (_lv_up)
                {
                    _chip = AppData.chipData_[(int)dst[1]];
                    makeUpSport += _chip.GetParamSport_() - _gousei_sport;
                    makeUpNature += _chip.GetParamNature_() - _gousei_nature;
                    makeUpFun += _chip.GetParamFun_() - _gousei_fun;
                    makeUpComfort += _chip.GetParamComfort_() - _gousei_comfort;
                    dst[32] = (int)TYPE_INVITE;
                    showLvupStatus_ = (int)SHOW_LVUP_STATUS_FRAME;
                }
            }

			// Set on every merge, whether or not any experience branch ran.
			dst[33] = (int)TYPE_DIALOG_LOCK;
        }
		/// <summary>
		/// Stacks one row for each parameter whose pop-up value (42-46) and countdown (47-51) are
		/// both positive. Each drawn row sits 11 pixels above the previous one, and i runs from 4
		/// down to 0, so the last parameter is drawn lowest.
		/// </summary>
		public void DrawUpGouseiParam(Graphics g , int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			int tx = (int)temp[12];
			int ty = (int)temp[13];
			int tw = tx;
			int th = ty;

			int x2 = tx+16;
			int y2 = ty+3;
			int x3 = tx+22;
			int y3 = ty+2;
			int count = 0;

			for(int i = 4 ; i >= 0 ; i--)
			{
				int target=0;
				int effect=0;
				int type = i;
				int num=0;
				switch(i)
				{
					case 0:
						target = 42;
						effect = 47;
						num=(int)temp[42];
						break;
					case 1:
						target = 43;
						effect = 48;
						num=(int)temp[43];
						break;
					case 2:
						target = 44;
						effect = 49;
						num=(int)temp[44];
						break;
					case 3:
						target = 45;
						effect = 50;
						num=(int)temp[45];
						break;
					case 4:
						target = 46;
						effect = 51;
						num=(int)temp[46];
						break;
				}
				
				if((int)num>0 && temp[effect]>0)
				{
			
					int yyy= -count*11;
				
					// The countdown drops once per draw. Example: value 7 with countdown 3 is
					// drawn on three calls (3→2→1→0), and the row then stops because the countdown
					// is no longer positive.
					temp[effect] = temp[effect]-1;
					// An erased object (slot 21 set) loses its pop-up at once, and the row is
					// still drawn for this call.
					if(temp[effect]<0 || temp[21]>0)
					{
						temp[effect] = 0;
						temp[target] =  0;
					}

	
					apdat_.resCom_.DrawSeb(g,tx,ty+yyy,(int)SubForm.TYPE_DEVELOP_MENU,(int)type);
					apdat_.resCom_.DrawSeb(g,x2,y2+yyy,(int)SubForm.TYPE_ACT_MENU,0);
					apdat_.DrawNumImage(g,19,(int)num,x3,y3+yyy);
					count++;
				}
			}	
		}
		
		/// <summary>
		/// Axis-aligned rectangle overlap on x/y at 12/13 and width/height at 16/17, using
		/// inclusive edges. Example: order at x 0 with width 10 and target at x 10 count as
		/// touching. A target whose kind slot is -1 never hits.
		/// </summary>
		public bool CheckAtari(float[] order , int orderId)
		{
			bool atari = false;
			int x1 = (int)order[12];
			int y1 = (int)order[13];
			int w1 = (int)order[16];
			int h1 = (int)order[17];
			float[] temp = makeUseObject_.ElementAt(orderId);

			if(temp[0]==-1)
			{
				return false;
			}

			int x2 = (int)temp[12];
			int y2 = (int)temp[13];
			int w2 = (int)temp[16];
			int h2 = (int)temp[17];

			if(x1<=x2+w2 && x2<=x1+w1 && y1<=y2+h2 && y2<=y1+h1)
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Marks the object as touched and zeroes both motion slots. Other objects' touch flags are
		/// left as they are, so callers clear them with InitTouchObject first.
		/// </summary>
		public void TouchMakeObject(int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			temp[20] = 1;
			temp[14]=0;
			temp[15]=0;
            temp[18] = 1;
		}
		
		/// <summary>
		/// Returns the first touched object in list order, or null when none is touched.
		/// MoveTouchObject and PreCheckEvolve rely on this same first-match rule.
		/// </summary>
		public float[] GetTouchMakeObject()
		{
			for(int i=0 ; i<makeUseObject_.Size() ; i++)
			{
				if(makeUseObject_.ElementAt(i)[20]==1)
				{
					return makeUseObject_.ElementAt(i);
				}
			}
			return null;
		}

		public void SetEraseObject(int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			temp[21]=1;
			temp[52]=0;
		}
		
		/// <summary>
		/// Recomputes the size in 16/17 from the image size of the object's kind. Blocks and items
		/// are multiplied by the scale in slot 34, chips take the raw image size, and any other
		/// kind keeps its old size. It also overwrites the resizeBlock_ or resizeChip_ field.
		/// </summary>
		public void Resize(int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			int index = (int)temp[1];

			float x = 0;
			float y = 0;
			float nowBaseValue = 0;

			x = temp[16];
			
			switch((int)temp[0])
			{
				case 0:
					resizeBlock_ = new Block(index);
					resizeBlock_.SetImageSize();
					temp[16]=resizeBlock_.image_w*temp[34];
					temp[17]=resizeBlock_.image_h*temp[34];
					break;
                case 1:
                    Item item = new Item(index, 0, 0, 0);
                    item.SetImageSize();
                    temp[16] = item.image_w * temp[34];
                    temp[17] = item.image_h * temp[34];
					break;
                case 2:
                    resizeChip_ = new Chip(index, 0, 0);
                    temp[16] = resizeChip_.image_w;
                    temp[17] = resizeChip_.image_h;                    
                    break;
			}
		}
		
		public void MoveTouchObject(float add_x , float add_y)
		{
			for(int i=0 ; i<makeUseObject_.Size() ; i++)
			{
				float[] temp = makeUseObject_.ElementAt(i);
				if(temp[20]==1)
				{
					temp[12]+=add_x;
					temp[13]+=add_y;
					break;
				}
			}
		}
		
		/// <summary>
		/// Items (kind 1) get fresh random motion values before BurstObject runs.
		/// </summary>
		public void BurstMakeUseObject(int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			if((int)temp[0]==1)
			{
				temp[14]=((AppData.Random(50) - 25) / (float)10);
				temp[15]=-((AppData.Random(40) + 30) / (float)10);
			}

			BurstObject(orderId);
			// The object and both history lists are removed at the same index so the three lists
			// stay aligned. The local array is still read afterwards for the effect position.
			makeUseObject_.RemoveElementAt(orderId);
			makeUseHistoryKindList_.RemoveElementAt(orderId);
			makeUseHistoryTypeList_.RemoveElementAt(orderId);
			// Places the effect horizontally centred on the object (offset 27 to the left) and 42
			// pixels above its bottom edge.
			int effx = (int)(temp[12]+temp[16]/2.0f)-27;
			int effy = (int)(temp[13]+temp[17]-42);
			AddMakeEffect((int)MakeEffectKind.ASE,effx,effy,0,0);			
		}
		
		public bool CheckTouchObject(int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			if(temp[20]==1)
			{
				return true;
			}
			return false;
		}
		public bool ExistTouchObject()
		{
			for(int i=0 ; i<makeUseObject_.Size() ; i++)
			{
				float[] temp = makeUseObject_.ElementAt(i);
				if(temp[20]==1)
				{
					return true;
				}
			}
			return false;

		}
		public void InitTouchObject()
		{
			for(int i=0 ; i<makeUseObject_.Size() ; i++)
			{
				float[] temp = makeUseObject_.ElementAt(i);
				temp[20]=0;
			}
		}
		
		/// <summary>
		/// Resets the origin to 0,0 so the fill covers the whole game area whatever origin is in
		/// use, then restores the saved origin. The two blend weights sum to 255, with
		/// TYPE_DIALOG_LOCK used as the opacity.
		/// </summary>
		public void DrawAllBackBlack(Graphics g)
		{
			int _origin_x = g.GetOriginX();
			int _origin_y = g.GetOriginY();
			g.SetOrigin(0,0);
			int _opa = (int)SubForm.TYPE_DIALOG_LOCK;
			g.SetRenderMode(1 , 255-_opa , _opa );
			g.SetColor(0 , 0 , 0);
			g.FillRect(0,0,view_.GetGameWidth(),view_.GetGameHeight());
			g.SetRenderMode();
			g.SetOrigin(_origin_x,_origin_y);
		}
		public void InitMateData(int orderId)
		{
			makeUseObject_.RemoveElementAt(orderId);
		}
		/// <summary>
		/// Iterates backwards so each removal does not shift the indices still to visit.
		/// </summary>
		public void InitMateDataAll()
		{
			for(int i=makeUseObject_.Size()-1 ; i>=0 ; i--  )
			{
				InitMateData(i);
			}
		}
		/// <summary>
		/// The count is the length of the kind history at that index.
		/// </summary>
		public int GetMateDataAmount(int orderId)
		{
			int amount = 0;
			amount=makeUseHistoryKindList_.ElementAt(orderId).Size();
			return amount;
		}
		/// <summary>
		/// Appends every kind and type history entry of orderId2 onto orderId's lists in the same
		/// order. The loop length comes from the kind list, so both lists for orderId2 are read
		/// with the same count.
		/// </summary>
		public void AddMateData(int orderId,int orderId2)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			Vector<int> makeUseHistoryType = (Vector<int>)makeUseHistoryTypeList_.ElementAt(orderId2);
			Vector<int> makeUseHistoryKind = (Vector<int>)makeUseHistoryKindList_.ElementAt(orderId2);			
			
			for(int i=0 ; i<makeUseHistoryKind.Size() ; i++)
			{				
				makeUseHistoryTypeList_.ElementAt(orderId).AddElement(makeUseHistoryType.ElementAt(i));
				makeUseHistoryKindList_.ElementAt(orderId).AddElement(makeUseHistoryKind.ElementAt(i));
			}			
		}
		
		/// <summary>
		/// A slot counts as free when element 1 is -1. Clearing all 54 elements to -1 releases the
		/// slot.
		/// </summary>
		public void InitMakeEffect(int orderId)
		{
			for(int i=0 ; i<54 ; i++)
			{
				makeUseEffect_[orderId][i]=-1;
			}
		}
		public void InitMakeEffectAll()
		{
			for(int i=0 ; i<50 ; i++)
			{
				InitMakeEffect((int)i);
			}
		}
		/// <summary>
		/// Takes the first free slot of the 50. When all are in use the effect is dropped without
		/// notice. Element 21 is the age and starts at 1, while 22 and 23 hold type and kind.
		/// </summary>
		public void AddMakeEffect(int effKind,float x,float y , int type , int kind,float vx , float vy)
		{
			for(int i=0 ; i<50 ; i++)
			{
				if(makeUseEffect_[i][1]==-1)
				{
					makeUseEffect_[i][1]=effKind;
					makeUseEffect_[i][12]=x;
					makeUseEffect_[i][13]=y;
					makeUseEffect_[i][14]=vx;
					makeUseEffect_[i][15]=vy;
					makeUseEffect_[i][21]=1;
					makeUseEffect_[i][22]=type;
					makeUseEffect_[i][23]=kind;
					break;
				}
			}
		} 
		/// <summary>
		/// The default motion is a slow upward drift of 0.2 per update.
		/// </summary>
		public void AddMakeEffect(int effKind,float x,float y , int type , int kind)
		{
			AddMakeEffect(effKind,x,y,type,kind,0,-0.2f);
		}
		
		public void DrawMakeEffect(Graphics g)
		{
			for(int i=0 ; i<50 ; i++)
			{
				if(makeUseEffect_[i][1]!=-1)
				{
					int x = (int)makeUseEffect_[i][12];
					int y = (int)makeUseEffect_[i][13];
					int effectKind = (int)makeUseEffect_[i][1];
					int kind = (int)makeUseEffect_[i][23];
					int type = (int)makeUseEffect_[i][22];
					
					if(effectKind==0)
					{
						int opa=0;

						// Kind 0 stays invisible for 20 frames and then fades in by 16 per frame.
						// Example: age 25 gives opacity 80, and age 32, its last, gives 192.
						if(makeUseEffect_[i][21]<20)
						{
							opa=0;
						}
						else
						{
							opa=((int)makeUseEffect_[i][21]-20)*16;
						}

						if(opa>255)
						{
							opa=255;
						}
						g.SetRenderMode(1 , 255-opa , opa );
						apdat_.resGame_.DrawSeb(g,x,y,40);
						g.SetRenderMode();
					}
					else if(effectKind==1)
					{
						int opa=0;
						// Example for kind 1: age 30 gives 300, which is capped at 255. The scale
						// is 2 plus age/25, so age 50 draws at scale 4.
						opa=(int)(makeUseEffect_[i][21]*10);
						if(opa>255)
						{
							opa=255;
						}
						float nnn=makeUseEffect_[i][21];
						float ttt = (nnn/100.0f)*4.0f;
						g.SetRenderMode(1 , 255-opa , opa );
						float scale = 2.0f+ttt;
						int xxx=(int)(16.0f*ttt/2.0f);
						int yyy=(int)(13.0f*ttt/2.0f);
						// The centring offsets are zeroed, so the scaled image is drawn from the
						// stored position.
						xxx=0;
						yyy=0;
						
						switch(type)
						{
							case 0:
								// Block images are shifted down 34 pixels. Types other than 0 and
								// 2 draw nothing.
								DrawScaledTransImage(g,apdat_.resBlock_ , AppData.blockData_[(int)kind].GetSebId(),0,x-xxx,y-yyy+34,scale, opa);
								break;
                            case 2:
                                DrawScaledTransImage(g, apdat_.resChipOrg_, AppData.chipData_[(int)kind].GetSebId(), 0, x - xxx, y - yyy, scale, opa);
                                break;
							
						}
						g.SetRenderMode();
					}

                    //キの字が消えていく画像
                    else if (effectKind == (int)MakeEffectKind.FADE_30 ||
                        effectKind == (int)MakeEffectKind.FADE_60 ||
                        effectKind == (int)MakeEffectKind.FADE_90 ||
                        effectKind == (int)MakeEffectKind.FADE_120 ||
                        effectKind == (int)MakeEffectKind.FADE_150
                        )
                    {
                        // Each fade kind maps to one of five slices, 0 to 4, of the same menu
                        // image. The number drawn beside it is read from the slot index given by
                        // MakeEffectPos.TYPE.
                        int _slice = 0;
                        switch (effectKind)
                        {
                            case (int)MakeEffectKind.FADE_30:
                                _slice = 0;
                                break;
                            case (int)MakeEffectKind.FADE_60:
                                _slice = 1;
                                break;
                            case (int)MakeEffectKind.FADE_90:
                                _slice = 2;
                                break;
                            case (int)MakeEffectKind.FADE_120:
                                _slice = 3;
                                break;
                            case (int)MakeEffectKind.FADE_150:
                                _slice = 4;
                                break;
                        }

					    apdat_.resCom_.DrawSeb(g,x,y,(int)SubForm.TYPE_DEVELOP_MENU,_slice);

                        int _rate = (int)makeUseEffect_[i][(int)MakeEffectPos.TYPE];
  					    apdat_.DrawNumImage(g,19,(int)_rate,x+20,y+2);

                    }

                    //汗画像
                    else if(effectKind == (int)MakeEffectKind.ASE)
                    {
						int opa=0;
						opa=(int)(makeUseEffect_[i][21]*10);
						if(opa>255)
						{
							opa=255;
						}
						g.SetRenderMode(1 , 255-opa , opa );
                        int _slice = 0;
                        // Frame slice advances every three frames: ages 1-3 give slice 0 and ages
                        // 10-12 give slice 3. UpDateMakeEffect clears the slot once age passes 12.
                        _slice = ((int)makeUseEffect_[i][21] - 1)/3;
												
						apdat_.resEffect_.DrawSeb(g,x,y,11,_slice);
						g.SetRenderMode();
                    }
				}
			}
		}		
		/// <summary>
		/// Advances every live effect by one frame and frees it after a lifetime set by its kind:
		/// 32 frames for kind 0 and the fade kinds, 60 for kind 1 and 12 for ASE. Only kind 0 and
		/// ASE move.
		/// </summary>
		public void UpDateMakeEffect()
		{
			for(int i=0 ; i<50 ; i++)
			{
				if(makeUseEffect_[i][1]!=-1)
				{
					makeUseEffect_[i][21]++;
					int effectKind = (int)makeUseEffect_[i][1];

					if(effectKind==0)
					{
						makeUseEffect_[i][12]+=makeUseEffect_[i][14];
						makeUseEffect_[i][13]+=makeUseEffect_[i][15];
						if(makeUseEffect_[i][21]>32)
						{
							InitMakeEffect(i);
						}
					}
					else if(effectKind==1)
					{
						if(makeUseEffect_[i][21]>60)
						{
							InitMakeEffect(i);
						}
					}
					if(effectKind==(int)MakeEffectKind.FADE_150
					|| effectKind==(int)MakeEffectKind.FADE_120
					|| effectKind==(int)MakeEffectKind.FADE_90
					|| effectKind==(int)MakeEffectKind.FADE_60
					|| effectKind==(int)MakeEffectKind.FADE_30)
					{
						if(makeUseEffect_[i][21]>32)
						{
							InitMakeEffect(i);
						}						
					}
					if(effectKind==(int)MakeEffectKind.ASE)
					{
                        // ASE's vertical motion is re-rolled every frame, so it rises by a random
                        // amount of at least 2.
                        makeUseEffect_[i][15] = -(2 + AppData.Random(2));
						makeUseEffect_[i][12]+=makeUseEffect_[i][14];
						makeUseEffect_[i][13]+=makeUseEffect_[i][15];

						if(makeUseEffect_[i][21]>12)
						{
							InitMakeEffect(i);
						}
					}
				}
			}
		}
		/// <summary>
		/// Draws a panel 78 pixels above the object with the five parameters from 35-39 truncated
		/// to integers, one per 13-pixel row. Each row has an icon from TYPE_ITEM_LIST slices 0-4.
		/// </summary>
		public void DrawGouseiParam(Graphics g , int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			int x = (int)temp[12];
			int y = (int)temp[13];
			int yyy = y - 78;

			apdat_.resGame_.DrawSeb(g,x-8,yyy,45,4);
			int p1=(int)temp[35];
			int p2=(int)temp[36];
			int p3=(int)temp[37];
			int p4=(int)temp[38];
			int p5=(int)temp[39];
			int space = 13;
			
			apdat_.DrawNumImage(g,19,p1,x+39,yyy+7+space*0,4  );
			apdat_.DrawNumImage(g,19,p2,x+39,yyy+7+space*1,4  );
			apdat_.DrawNumImage(g,19,p3,x+39,yyy+7+space*2,4  );
			apdat_.DrawNumImage(g,19,p4,x+39,yyy+7+space*3,4  );
			apdat_.DrawNumImage(g,19,p5,x+39,yyy+7+space*4,4  );
			
			for(int i=0 ; i<5 ; i++)
			{
				int yyy2 = yyy + 4 + space*i;
				apdat_.resCom_.DrawSeb(g,x-6,yyy2,(int)SubForm.TYPE_ITEM_LIST, (int)(i));
			}
		}

		public void AppearBonusItem()
		{
			int[] bonus = new int[54];
		}

		/// <summary>
		/// Four fixed labels in red, 60 pixels apart on the row at y 240.
		/// </summary>
		public void DrawBottomCommand(Graphics g)
		{
			g.SetColor(255, 0, 0);
			int space = 60;
			g.DrawString("施設ポン", 10 + space * 0, 240);
			g.DrawString("分解爆弾", 10 + space * 1, 240);
			g.DrawString("--------", 10 + space * 2, 240);
			g.DrawString("全部GET ", 10 + space * 3, 240);
		}
		
		/// <summary>
		/// Iterates backwards because non-item objects are removed as it goes. Items stay in the
		/// list and only get new random motion values. Only the history lists are not touched here.
		/// </summary>
		public void BreakAllObject()
		{
            for (int i = makeUseObject_.Size() - 1; i >= 0; i--) {
				float[] temp = makeUseObject_.ElementAt(i);
				
                if (temp[0]==1) {
						temp[14]=((AppData.Random(50) - 25) / (float)10);
						temp[15]=-((AppData.Random(40) + 30) / (float)10);
					}
				else
				{
					BurstObject(i);
					makeUseObject_.RemoveElementAt(i);
				}
            }

			// Only the object now at index 0 is resized.
			if (makeUseObject_.Size() > 0)
			{
				Resize(0);
			}
		}
		
		/// <summary>
		/// Does nothing while the waitKaisyuu_ countdown is positive. The wait is started only if
		/// at least one object was collected.
		/// </summary>
		public void GetAllObject()
		{
			if(waitKaisyuu_ >0)
			{
				return;
			}
			
			// Each object is added to the owned blocks, chips or items by kind and then flagged as
			// erased. None is removed from the list here.
			for(int i=makeUseObject_.Size()-1 ; i>=0 ; i--)
			{
				CollectObject(i);
				SetEraseObject(i);
				waitKaisyuu_ = 20;
			}
		}
		public void CollectObject(int orderId)
		{
			float[] temp = makeUseObject_.ElementAt(orderId);
			if(temp[0]==0)
			{
				GameForm.AddHaveBlock((int)temp[1]);
			}
			else if(temp[0]==2)
			{
				GameForm.AddHaveChip((int)temp[1]);
			}
			else if(temp[0]==1)
			{
				GameForm.AddHaveItem((int)temp[1]);
			}
		}
		/// <summary>
		/// Creates block kind 9 (type 0) or item kind 0 (type 1). Position 0 starts at x 250 with
		/// leftward motion, and position 1 starts at x -10 with rightward motion.
		/// </summary>
		public void GenerateBonusObjectSingle(int type , int pos)
		{
			object obj=null;
			
			if(type==0)
			{
                int index =9 ;
    
				Block block = new Block(index);
				block.SetImageSize();
                obj = block;
            }
            else if(type==1)
			{
				int kind = 0;
    
				Item item = new Item(kind , 0 , 0 , 0);
				item.SetImageSize();
                obj = item;
            }
			
			float x = 0;
			float y = 0;
			int x2 = -10;
			int y2 = 0;
			shoot_y = 0;
			
			if(pos==0)
			{
				x2 = 400-150;
				x = -((AppData.Random(20)+40)/10.0f);
				y = (AppData.Random(8)/10.0f);
			}
			else if(pos==1)
			{
				x2 = -10;
				x = ((AppData.Random(20)+40)/10.0f);
				y = (AppData.Random(8)/10.0f);
			}
			
			if(type==0)
			{			
				AddMakeUseObject((Block)obj,0,x2,y2,x,y);
			}
			else if(type==1)
			{
				AddMakeUseObject((Item)obj,1,x2,y2,x,y);
			}
			// The last element of the list is taken as the new object. Its scale is set to 2
			// before Resize, so the size in 16/17 is twice the image size.
			int id = makeUseObject_.Size() -1;
			makeUseObject_.ElementAt(id)[34]=2;
			Resize(id);
		}
		public void GenerateBonusObject(int type , int amount)
		{
			// Each pass spawns one object from each side. Example: amount 3 gives six objects.
			for(int i=0 ; i<(int)amount ; i++)
			{
				GenerateBonusObjectSingle(type,1);
                GenerateBonusObjectSingle(type, 0);
            }
		}
		public void GenerateBonusObject(int amount)
		{
			GenerateBonusObject(0,amount);
		}
		/// <summary>
		/// While the counter is positive it rises by one per call and resets after passing 30. The
		/// banner is still drawn on the call that resets it. Example: starting at 1 gives 30 draws.
		/// A negative counter never advances, so the banner is drawn on every call.
		/// </summary>
		public void DrawGouseiLvUpFont(Graphics g)
		{
			if(AppData.gouseiLvUpFrame_==0)
				return;

			if(AppData.gouseiLvUpFrame_>0)
			{
				AppData.gouseiLvUpFrame_ ++;
			}
			if(AppData.gouseiLvUpFrame_>(30))
			{
				AppData.gouseiLvUpFrame_ =0;
			}
			AppData.GetInstance().resCom_.DrawSeb(g , 0f , 20f , (int)SubForm.TYPE_INVITE );
		}
		public void DrawGouseiState(Graphics g , int orderId , int x , int y)
		{
		}
		
		/// <summary>
		/// All three branches return 1.0, so the history count does not change the result.
		/// </summary>
		public float GetGouseiStateMag(int orderId)
		{
			int _a = GetMateDataAmount(orderId);
			float mag = 0;

			if (_a < 5)
			{
				mag = (1.0f);
			}
			else if (_a < 10)
			{
				mag = (1.0f);
			}
			else
			{
				mag = (1.0f);
			}
			
			return mag;
		}
		/// <summary>
		/// Returns the smaller of the two magnitudes and plays one of two sounds, chosen by
		/// AppData.Random(2).
		/// </summary>
		public float CulcGouseiMag(int orderId_1 , int orderId_2)
		{
			float mag1 = GetGouseiStateMag(orderId_1);
			float mag2 = GetGouseiStateMag(orderId_2);
			float bigger = mag1;
			if(mag2<bigger)
			{
				bigger = mag2;
			}

			if (AppData.Random(2) == 1)
			{
				apdat_.PlaySe((int)AppData.SE.GLASS_1);
			}
			else
			{
				apdat_.PlaySe((int)AppData.SE.GLASS_2);
			}
			
			return bigger;
		}

        /// <summary>
        /// False when nothing is touched or when the touched object is exactly at (x, y). Otherwise
        /// the result comes from CheckOnlyEvolve for orderId against the touched object.
        /// </summary>
        public bool PreCheckEvolve(int orderId,float x,float y)
        {
            float[] _temp = GetTouchMakeObject();
            if (_temp == null)
            {
                return false;
            }
            if (_temp[12] == x && _temp[13] == y)
            {
                return false;
            }

            if (CheckOnlyEvolve(orderId, GetTouchMakeObject()) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Blocked while waitKaisyuu_ is positive. The selected tab chooses blocks (4), items (6)
        /// or chips (3 and below), and an object is added only if the matching SubHave call returns
        /// true.
        /// </summary>
        public void DropObject()
        {
            if (waitKaisyuu_ > 0)
            {
                return;
            }

            // Objects are centred on x 151. Example: a block 40 pixels wide is placed at x 131.
            // Items use twice their image width for this centring.
            int stand_x = 151;
            if (GameForm.tabChipSelect_ == 4)
            {                
                if(GameForm.SubHaveBlock(select_)==true)
                {
					Block _block = new Block();
					_block.SetKind(select_);
					_block.SetImageSize();
					int plus_x = _block.image_w;					
					_block.x_ = stand_x - plus_x / 2; 
					shoot_x = (int)(_block.x_);
		      		AddMakeUseObject(_block);
                }
            }
            else if (GameForm.tabChipSelect_ == 6)
            {   
                if (GameForm.SubHaveItem(select_) == true)
                {
                    Item item = new Item(select_, 0, 0, 0);
                    item.SetImageSize();
                    int plus_x = item.image_w * 2;
                    item.x_ = stand_x - plus_x/2;
					shoot_x = (int)(item.x_);
					AddMakeUseObject(item , 1);
                }
            }
            else if (GameForm.tabChipSelect_ <= 3)
            {
                if (GameForm.SubHaveChip(select_) == true)
                {
                    Chip _chip = new Chip(select_, 0, 0);
                    int _chip_width = Chip.GetChipImgWidth(_chip.kind_);
                    _chip.x_ = stand_x - _chip_width / 2;
                    shoot_x = (int)(_chip.x_);
                    AddMakeUseObject(_chip);
                }
            }
            // Counted on every call that passes the wait check, even if nothing was dropped.
            showMakeFirstInfo_++;

        }

		/// <summary>
		/// Sorts data in place in descending order and moves each id with its value, so the
		/// caller's arrays are changed. Equal values keep their order because the swap needs a
		/// strictly greater value. Example: data {3,9,5} with ids {0,1,2} returns rows {9,5,3} and
		/// {1,2,0}.
		/// </summary>
		public static int[][] GetBubbleSort(int[] data,int[] id)
		{
			int[][] ret=JTool.MakeArray<int[][]>(new int[]{2,data.Length});
			
			for(int i=0 ; i<data.Length ; i++)
			{
				for(int e=data.Length-1 ; e>i ; e--)
				{
					if(data[e]>data[e-1])
					{
						int temp = data[e];
						data[e] = data[e-1];
						data[e-1]=temp;
						
						temp=id[e];
						id[e]=id[e-1];
						id[e-1]=temp;
					}
				}
			}
			
			for(int i=0 ; i<data.Length ; i++)
			{
				ret[0][i]=data[i];
				ret[1][i]=id[i];
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Returns every chip kind whose five required values are all at or below paramSum and
		/// whose rare_ is not negative. Matches are packed from the front in ascending kind order,
		/// and the rest of the array is -1. Example: if only kinds 2 and 7 qualify, the result
		/// starts {2,7,-1,...}.
		/// </summary>
		public int[] GetCulcCanMakeChip(int[] paramSum)
		{
			int[] result= new int[Chip.KIND_CHIP_ALL];
			for(int i=0 ; i<result.Length ; i++)
			{
				result[i] = -1;
			}

			for(int kind=0 ; kind<Chip.KIND_CHIP_ALL ; kind++)
			{
                Chip _chip = AppData.chipData_[kind];
				int[] p2 = _chip.GetGouseiParam();
			
				bool ok = true;

				if(paramSum[0] < p2[0])
				{
					ok = false;
				}

				if(paramSum[1] < p2[1])
				{
					ok = false;
				}
				
				if(paramSum[2] < p2[2])
				{
					ok = false;
				}
				
				if(paramSum[3] < p2[3])
				{
					ok = false;
				}

				if(paramSum[4] < p2[4])
				{
					ok = false;
				}

                if (_chip.rare_ < 0)
                {
                    ok = false;
                }

                if (ok == true)
				{
					for (int o = 0; o < result.Length; o++ )
					{
						if (result[o] == -1)
						{
							result[o] = kind;
							break;
						}                        
					}

				}
			}
			return result;
		}
		
		/// <summary>
		/// Sums slots 35-39 over the listed objects, skipping -1 entries and erased objects. Each
		/// value is truncated before adding, so two values of 2.7 add up to 4, not 5.
		/// </summary>
		public int[] GetCulcGouseiParam(int[] paramOrderId)
		{
			int[] param = new int[5];
            for (int i = 0; i < paramOrderId.Length; i++ )
            {
				int id = paramOrderId[i];
				if(id==-1)
				{
					continue;
				}
                float[] temp = makeUseObject_.ElementAt(id);
				if(temp[21]>0)
				{
					continue;
				}
                param[0] += (int)temp[35];
                param[1] += (int)temp[36];
                param[2] += (int)temp[37];
                param[3] += (int)temp[38];
                param[4] += (int)temp[39];
            }

			return param;
		}
		public int[] GetNeedChipGouseiParam()
		{
			int[] param = new int[5];
			param[0] = 100;
			param[1] = 100;
			param[2] = 100;
			param[3] = 100;
			param[4] = 100;

			return param;
		}
		/// <summary>
		/// Returns the index of the object with the largest truncated parameter sum outside
		/// omitList, or -1 if none qualifies. Ties keep the earlier index, and because the starting
		/// best is -1, only sums above -1 can be chosen.
		/// </summary>
		public int GetHighestParamSumOrderId(int[] omitList)
		{
			int ret = -1;
			int highest = -1;
			bool omitFlag = false ;
			for(int i=0 ; i<makeUseObject_.Size() ; i++)
			{
				for(int o=0 ; o<omitList.Length ; o++)
				{
					if(omitList[o] == i)
					{
						omitFlag = true;
						break;
					}
				}

				if(omitFlag)
				{
					omitFlag = false;
					continue;
				}

				float[] temp = makeUseObject_.ElementAt(i);
			
				int calc = 0;
				calc+=(int)temp[35];
				calc+=(int)temp[36];
				calc+=(int)temp[37];
				calc+=(int)temp[38];
				calc+=(int)temp[39];
				if(calc>highest)
				{
					highest = calc;
					ret = i;
				}
			}
			return ret;
		}
		/// <summary>
		/// Returns the identity order 0..n-1 over the current objects.
		/// </summary>
		public int[] CulcNowUseGouseiOrder()
		{
			int[] ret = new int[makeUseObject_.Size()];
			for(int i=0 ; i<ret.Length ; i++)
			{
				ret[i]=i;
			}

			return ret;
		}
		public override int GetHashCode()
		{
            return base.GetHashCode();
		}

		/// <summary>
		/// Collects the positive values in order with their parameter index, then draws at most the
		/// first two. One value is drawn as a single row; two are drawn about 6 pixels above and
		/// below it. Example: {0,5,0,3,8} draws kind 1 with 5 and kind 3 with 3, and the 8 is not
		/// shown.
		/// </summary>
		public static void DrawSelectGouseiParam(Graphics g , int[] gouseiParam , int tx , int ty)
		{
			
			int _a = gouseiParam[0];
			int _b = gouseiParam[1];
			int _c = gouseiParam[2];
			int _d = gouseiParam[3];
			int _e = gouseiParam[4];
			
			int use_a = 0;
			int[] drawpa = new int[5];
			int[] drawpa_kind = new int[5];

			if(_a > 0 )
			{
				drawpa[use_a] = _a;
				drawpa_kind[use_a] = 0;
				use_a++;
			}
			
			if(_b > 0 )
			{
				drawpa[use_a] = _b;
				drawpa_kind[use_a] = 1;
				use_a++;
			}

			if(_c > 0 )
			{
				drawpa[use_a] = _c;
				drawpa_kind[use_a] = 2;
				use_a++;
			}

			if(_d > 0 )
			{
				drawpa[use_a] = _d;
				drawpa_kind[use_a] = 3;
				use_a++;
			}

			if(_e > 0 )
			{
				drawpa[use_a] = _e;
				drawpa_kind[use_a] = 4;
				use_a++;
			}

			int use_c = 0;

			if(drawpa[0]>0)
			{
				use_c++;
			}
			
			if(drawpa[1]>0)
			{
				use_c++;
			}
			
			if(use_c==1)
			{		
				int kind = drawpa_kind[0];
				
				AppData.GetInstance().resCom_.DrawSeb(g,tx+6,ty+40+1 , (int)SubForm.TYPE_ITEM_LIST , kind);
				AppData.GetInstance().DrawNumImage(g,19,(int)drawpa[0],tx+35,ty+42+1);
			}

			if(use_c==2)
			{		
				int kind = drawpa_kind[0];
				int posy = ty+42-5-1;
				
				AppData.GetInstance().resCom_.DrawSeb(g,tx+6,posy-1 , (int)SubForm.TYPE_ITEM_LIST , kind);
				AppData.GetInstance().DrawNumImage(g,19,(int)drawpa[0],tx+35,posy+2);

				kind = drawpa_kind[1];
				posy = ty+42+5+1;
				
				AppData.GetInstance().resCom_.DrawSeb(g,tx+6,posy-1 , (int)SubForm.TYPE_ITEM_LIST , kind);
				AppData.GetInstance().DrawNumImage(g,19,(int)drawpa[1],tx+35,posy+2);
			}
		}

        /// <summary>
        /// Counts the entries of estList that are not -1.
        /// </summary>
        public static int GetCompositionEstimateListAmount()
        {
            int _amount = 0;
            for (int i = 0; i < estList.Length; i++)
            {
                if (estList[i] != -1)
                {
                    _amount++;
                }
            }
            return _amount;
        }

       
        /// <summary>
        /// Rebuilds estList from scratch. Composition ids 0-2 are added in order, packed from the
        /// front, when any non-negative even-position entry of their composition names an item with
        /// a positive count in haveItemAll_.
        /// </summary>
        public static void CulcCompositionEstimateList()
        {
            for (int i = 0; i < estList.Length; i++)
            {
                estList[i] = -1;
            }
            int _pos=0;
            for (int i = 0; i < 3; i++)
            {
                int[] _composition = GetComposition(i);
                bool _flag = false;
                // Only even positions are checked as item indices; odd positions are skipped.
                for (int j = 0; j < _composition.Length; j = j + 2)
                {
                    if (_composition[j] >= 0)
                    {
                        if(GameForm.haveItemAll_[_composition[j]]>0)
                        {
                            _flag = true;
                        }
                    }
                }
                if (_flag == true)
                {
                    //同じ要素が無いことを確認
                    bool _kisonFlag = false;
                    for (int j = 0; j < estList.Length; j++)
                    {
                        if (estList[j] == i)
                        {
                            _kisonFlag = true;
                            break;
                        }
                    }
                    if(_kisonFlag==false)
                    {
                        estList[_pos] = i;
                        _pos++;
                    }
                }
                


            }
        }
        /// <summary>
        /// The result is the shared static array filled by SetR, so each call overwrites what an
        /// earlier call returned. An id outside 0-2 returns whatever retC last held.
        /// </summary>
        public static int[] GetComposition(int id)
        {
            switch (id)
            {
                case 0:
                    retC = SetR(5, 99, -1, 0, -1, 0);
                    break;
                case 1:
                    retC = SetR(0, 0, -1, 0, -1, 0);
                    break;
                case 2:
                    retC = SetR(2, 10, -1, 5, -1, 0);
                    break;
            }
            return retC;
        }
        /// <summary>
        /// Writes the six values into the static tR array and returns that same array rather than a
        /// new one.
        /// </summary>
        public static int[] SetR(int a, int b, int c, int d, int e, int f)
        {
            tR[0] = a; 
            tR[1] = b;
            tR[2] = c;
            tR[3] = d;
            tR[4] = e;
            tR[5] = f;
            return tR;
        }
        public void DrawShop(Graphics g)
        {
        }

    }

}
