/*
 * Advances a character's queue of scripted commands by one frame. script_ holds int arrays and
 * scriptLength_ counts them. Script reads the front entry, whose element 0 selects the command. A
 * command that finishes at once removes itself and lets the loop go on to the next entry in the
 * same call. A command that spans frames breaks out and stays at the front, keeping its progress
 * in shared counters such as frame_, useChipFrame_, interactFrame_, digTime_, or in its own array.
 * Commands chain by queueing others: route search (3) expands into single-tile walk steps (1),
 * chest opening (16) and chip use (5) queue item pickup (2), and event start (9) is replaced by
 * event continuation (10).
 */
using UnityEngine;
using System;
using bririlin.unity.util;
using form;
using data;
using main;
using Assets.Scripts.data;

namespace game{
	//人・・・ゲーム内のキャラクター 
	public partial class Human{
	/// <summary>
	/// Runs once per frame. Each pass inspects script_[0]. Removing an entry without a break
	/// (opcodes 0, 1, 14, 15, 16) starts the next command in the same call. The loop ends when the
	/// queue is empty or a command breaks. Commands reach each other only through the queue and the
	/// shared fields, so the order in which entries are queued is the order in which they run.
	/// </summary>
	public void Script(){
		while(scriptLength_ > 0){
			// work aliases the queued array itself, so writes to it (opcodes 0, 12, 17, 23)
			// persist across frames as the command's own counter.
			int[] work = script_[0];
			// Opcode 0 is a timed wait with work[1] frames. For example, {0,3,0} breaks on its
			// first two calls (counts 2 and 1); on the third call the count reaches 0, the entry
			// is removed, and the next command runs at once.
			if(work[0] == 0){
				// With work[2] == 1, frame_ is reset on every waiting frame, so any animation
				// driven by frame_ restarts each tick.
				if(work[2] == 1){//repeat
					frame_ = 0;
				}
				work[1]--;
				if(work[1] <= 0){
					RemoveScript(0);
					continue;
				}
				else{
					break;
				}
			}
			// Opcode 1 is a single walk step to tile (work[1], work[2]) with base speed work[3].
			// If the character does not arrive this frame, the entry stays queued and Move is
			// called again next frame.
			if(work[0] == 1){//target移動命令
				// Starting a walk clears the last-used-chip origin, so a later opcode 3 search
				// runs Dijkstra from the character's own tile rather than from a chip exit point.
				beforeUseChipX_ = -1;
	            beforeUseChipY_ = -1;
	            beforeUseChip_ = false;		
				state_ = 1;			
				int tempX = work[1];
				int tempY = work[2];
				int speed = work[3];
				// The block's speed rate is a percentage, with a floor of 40. For example, base
				// speed 10 on a block rated 30 is clamped to 40 and gives 10*40/100 = 4.
				int speedRate = GameForm.GetBlockMoveSpeed(tempX,tempY);
				if(speedRate < 40){speedRate = 40;}
				speed = speed * speedRate / 100;
				// While mounting (rideOnFrame_ > 0, set by opcode 13), the vehicle speed and the
				// slowdown are skipped entirely.
				if(rideOnFrame_ <= 0){
					if(rideVehicle_ != null){
						// A vehicle's own speed replaces the block-scaled value rather than being
						// combined with it.
						speed = rideVehicle_.GetSpeed();
					}
					// Slowdown stages are counted by rideStopFrame_, which opcode 14 starts at 1:
					// frames 1–3 divide by 1.3, 4–5 by 2.1, and later frames by 3.1. With speed
					// 10, these stages give 7, 4 and 3.
					if(rideStopFrame_ > 0 && rideStopFrame_ <= 3){
						speed = (int)(speed / 1.3);
					}
					else if(rideStopFrame_ > 3 && rideStopFrame_ <= 5){
						speed = (int)(speed / 2.1);
					}
					else if(rideStopFrame_ > 5){
						speed = (int)(speed / 3.1);						
					}
					// While slowing, speed is kept at least 1, and the stage counter advances once
					// per frame. The modulo keeps the increment from overflowing.
					if(rideStopFrame_ > 0){
						if(speed <= 0){speed = 1;}
						rideStopFrame_ = (rideStopFrame_ + 1) % int.MaxValue;
					}
				}
				speed += GetAuraSpeed();
				// A walker with no vehicle never goes slower than its own speed_, even when the
				// block rate and the aura bonus give less.
				if(rideVehicle_ == null && speed < speed_){
					speed = (int)speed_;
				}					
				// Arrival removes the step without a break, so the next queued step can begin in
				// the same frame.
				if(Move(x_,y_,tempX,tempY,speed) == true){//移動したらtrue
					CheckAroundChip();
					CheckAroundChallengeObject();					
					RemoveScript(0);
				}
				else{
					break;
				}
			}
			// Opcode 14 only arms the slowdown for later walk steps. It is removed without a
			// break, so the following command also runs this frame.
			if(work[0] == 14){//減速開始命令
				rideStopFrame_ = 1;
				RemoveScript(0);
			}
			else if(work[0] == 15){//アイテム取得命令
				Item getItem = new Item(getItemKind_,0,0,0);
				GameForm.AddItemInfoList(getItem);
				targetChip_.AddBaseItem(getItem);
				//パサロン強化装置エフェクト用
				int tempBaseKind = 0;
				int tempBaseAmount = 0;
				int baseNature = getItem.GetP_nature_();
				int baseWater = getItem.GetP_water_();
				int baseStone = getItem.GetP_stone_();
				int baseMetal = getItem.GetP_metal_();
				// Only the first positive base parameter is shown, checked in the order nature,
				// water, stone, metal, as effect kinds 0–3. An item with none of them shows kind 0
				// with amount 0.
				if(baseNature > 0){
					tempBaseKind = 0;
					tempBaseAmount = baseNature;
				}
				else if(baseWater > 0){
					tempBaseKind = 1;
					tempBaseAmount = baseWater;
				}
				else if(baseStone > 0){
					tempBaseKind = 2;
					tempBaseAmount = baseStone;
				}
				else if(baseMetal > 0){
					tempBaseKind = 3;
					tempBaseAmount = baseMetal;
				}
				// The effect is drawn 40 pixels above the chip's screen position.
				apdat_.AddEffectChipAddBaseParam(targetChip_.GetQuaX(),targetChip_.GetQuaY()-40,tempBaseAmount,tempBaseKind);
				
				// The pending item kind is consumed here. The -1 marks "nothing pending" for
				// opcodes 11 and 16 and for the end of chip use.
				getItemKind_ = -1;
				SubInterest(30,true);
				RemoveScript(0);
			}
			else if(work[0] == 16){//宝箱開ける命令
				state_ = 19;
				if(frame_ > 40){
					RemoveScript(0);
					Block targetBlock = GameForm.GetBlockPos((int)x_,(int)y_);
					Item sampleItem = targetBlock.GatherItem();
					Log.Print("■getItemKind_ : " + getItemKind_);
					if(sampleItem != null){
						getItemKind_ = targetBlock.GatherItem().kind_;
					}
					// A non-negative kind queues opcode 2, the pickup timer. frame_ is reset so
					// opcode 2's effect at frame_ == 1 and its 30-frame wait are timed from here.
					if(getItemKind_ >= 0){
						frame_ = 0;
						AddScript(2);//アイテム取得
					}
					Log.Print("■■getItemKind_ : " + getItemKind_);
					// The chest entry is already removed, so continuing starts the next command in
					// the same frame.
					continue;
				}
				else{
					break;
				}
			}
			else if(work[0] == 18){//目覚まし命令（シーン：自宅内）
				// Opcode 18 is sleeping at home. It holds state 22 and counts sleepTime_ every
				// frame.
				state_ = 22;
	            sleepTime_++;
	            int tempH = apdat_.GetHour();
	            // Waking needs both more than 80 sleep frames and an hour from 6 up to but not
	            // including 20. For example, falling asleep at hour 23 keeps the character asleep
	            // until hour 6, however high the count climbs.
	            if(sleepTime_>80 && (tempH>=6 && tempH<20)){//スタミナ回復
	                sleepTime_ = 0;
	                RemoveScript(0);
	                // Waking refills interest_ to the full stamina maximum, ends the return-home
	                // mode and resets the record of which chips were used.
	                interest_ = GetStaminaMax();
	                SetReturnHome(false);
	                InitUseChipAll();
	            }
	            break;
			}
			else if(work[0] == 20){//館に入る場合
				// Opcode 20 performs DoEnter once and ends the frame.
				DoEnter();
				RemoveScript(0);
				break;
			}
			else if(work[0] == 21){//見る
				lookFrame_++;
				state_ = 13;
				// Neighbours are tested in the order left, right, up, down, with direction codes
				// 3, 1, 0, 2. The character faces the first neighbour for which GameForm.IsKeepOut
				// returns true; if none does, direction_ stays as it was.
				for(int i=0; i<4; i++){
					int tempX = 0;
					int tempY = 0;
					int tempDir = -1;
					switch(i){
						case 0:{
							tempX = (int)x_ - 1;
							tempY = (int)y_;
							tempDir = 3;
							break;
						}
						case 1:{
							tempX = (int)x_ + 1;
							tempY = (int)y_;
							tempDir = 1;
							break;
						}
						case 2:{
							tempX = (int)x_;
							tempY = (int)y_ - 1;
							tempDir = 0;
							break;
						}
						case 3:{
							tempX = (int)x_;
							tempY = (int)y_ + 1;
							tempDir = 2;
							break;
						}
					}
					if(GameForm.IsKeepOut(tempX,tempY)){
						direction_ = tempDir;
						break;
					}
				}
				// Random(20) == 1 is tried once per looking frame, so over 80 frames the character
				// gets many chances to take a liking to the animal with likeAnimalProductId_.
				if(AppData.Random(20) == 1){
					MakeLikeToAnimal(likeAnimalProductId_);
				}
				// Finishing releases the animal's reservation, so other characters can reserve it
				// again.
				if(lookFrame_ > 80){//見終わった
					if(likeAnimal_ != null){
						likeAnimal_.reserved_ = false;//予約解除
					}
					RemoveScript(0);
					lookFrame_ = 0;
				}
				break;
			}
			else if(work[0] == 3){//target移動命令(About移動)
				// Opcode 3 is route planning. It expands one far target into a chain of opcode 1
				// steps using the Dijkstra node map routeMap_.
				CheckResetPermitMap();
				state_ = 1;			
				int tempX = work[1];
				int tempY = work[2];
				int speed = work[3];
				// A SPEED chip effect adds effVal_ to the command's base speed.
				if(effKind_ == ((int)ChipData.eEffect.SPEED)){
					speed += effVal_;
				}
				speed = speed * 100 / 100;
				// Int32.MaxValue in either coordinate marks "no target". The whole queue is
				// cleared and the frame ends.
				if(tempX==Int32.MaxValue || tempY==Int32.MaxValue){
					ClearScript(1);
					Log.Print("dddd");
					break;
				}
				// The route map covers a 60 by 60 grid. A target outside it returns without
				// removing the entry, so the same command is tried again next frame.
				if(tempX < 0 || tempX >= 60 || 
					tempY < 0 || tempY >= 60){
					Log.Print("temp_x : " + tempX + "  temp_y : " + tempY);
					return;
				}
				// After a chip has been used, the search starts from that chip's recorded exit
				// point (beforeUseChipX_/Y_, set at the end of opcode 5). Otherwise it starts from
				// the current tile.
				if(routeSearch_){
					if(beforeUseChip_){
						UpdateDijkstra(beforeUseChipX_,beforeUseChipY_);
					}else{
		                UpdateDijkstra((int)x_,(int)y_);//ダイクストラ更新
					}
				}
				// routeMap_ is indexed row first, [y][x]. Each node links back toward the search
				// origin through from_.
				Node pr = routeMap_[tempY][tempX];
				RemoveScript(0);
				int i = 0;
				//scriptLength_がこれより大きくならないように
				//開発時、routeMap_[][]がなかなか設定されず、
				//6万スクリプトも登録するバグがでていたため。
				if(scriptLength_ >= script_.Length){
					ClearScript(2);
					break;
				}
				if(pr == null){
				}
				else if(pr.cost_ > DONT_MOVE_COST){//行き方のわからない場所
					if(targetChip_ != null){
						targetChip_.AddSeekHumanAmount(-1);
						if(targetChip_.seekHumanAmount_ < 0){
							Log.Print("■■■■");
						}
						useChipOrder_ = 0;
						targetChip_ = null;
					}
					ClearScript(3);
					GoToHome();//帰宅
				}
				else{
					// Walks from the destination back through from_ until the origin node's null
					// link. Each node becomes an opcode 1 step with the character's own speed_; in
					// a band outside a building, speed 8 is used instead.
					while(pr != null){
						int tempSpeed = (int)speed_;
						if(band_ && !entered_){
							tempSpeed = 8;
						}
						InsertScript(1,(int)pr.x_,(int)pr.y_,tempSpeed, 0);
						pr = pr.from_;
						// Expansion stops once the queue holds 545 entries. A fresh opcode 3
						// toward goalX_/goalY_ is appended, so the rest of the route is planned
						// after these steps run out.
						if(scriptLength_ >= 545){
							AddScript(3,goalX_,goalY_,tempSpeed);
							break;
						}
						i++;
						// This is a second bound of about 1000 nodes on the from_ chain.
						if(i>1000){
							break;
						}
					}
					// Inside (entered_), a character heading home drops any vehicle. Otherwise,
					// with a 95% roll, bicycles enabled, a job vehicle id of 0 or more and that
					// vehicle discovered, a new Vehicle of that id is created.
					if(entered_){
						if(returnHome_){//帰宅中は自転車に乗らない
							rideVehicle_ = null;
						}
						else if(apdat_.RandPer(95) && GetBicycleEnable()){
							int jobVehicleId = GetJob().GetVehicleId();
							if(jobVehicleId >= 0 && 
                               GameForm.discoverVehicleList_[jobVehicleId]){
								rideVehicle_ = new Vehicle(GetJob().GetVehicleId());
							}
						}
						if(rideVehicle_ != null){
						}
					}
					else{
						// Outside, an existing vehicle is set to its maximum speed.
						if(rideVehicle_ != null){
							rideVehicle_.DoMaxSpeed();
						}
					}
				}
				break;
			}
			else if(work[0] == 2){//取得時間命令
				// Opcode 2 is the item pickup timer. It holds state 2 facing direction 3, shows
				// the pickup effect at frame_ 1, and finishes after frame 30.
				state_ = 2;
				direction_ = 3;
				if(frame_==1){
					apdat_.AddEffectGetItem(GetQuaX()+9,GetQuaY()+2,getItemKind_);
				}
				if(frame_ > 30){
					haveItemAmount_ = 1;
					// Fire bonuses add up. For example, a computed amount of 2 with both yellow
					// and red fire gives 2 + 3 + 5 = 10.
					haveItemAmount_ = CulcGetItemAmount();
					if(fireNowYellow_){
						haveItemAmount_ += 3;
					}
					if(fireNowRed_){
						haveItemAmount_ += 5;
					}
					if(fireNowRainbow_){
						haveItemAmount_ += 10;
					}
					EraseAura2();
					// The break after removal means the next command waits until the following
					// frame.
					RemoveScript(0);
				}
				break;
			}
			else if(work[0] == 4){//去る命令
				// Opcode 4 makes the character leave. Carried building blocks are given back to
				// the target chip's reservation for that block kind before targetChip_ is dropped.
				if(haveBlockAmount_ > 0){
	                targetChip_.needBuildBlockReserv_[haveBlockKind_] += haveBlockAmount_;
	                haveBlockAmount_ = 0;
	            }
				likeAnimal_ = GameForm.GetAnimalFromProductId(likeAnimalProductId_);
				if(likeAnimal_ != null){
					likeAnimal_.reserved_ = false;
				}
				if(targetChip_ != null){
						targetChip_.AddSeekHumanAmount(-1);
						if(targetChip_.seekHumanAmount_ < 0){
						}
				}
	            // Clearing the presence slot and setting deleteFlag_ hand the character's removal
	            // to other code.
	            GameForm.nowHumanExist_[id_] = false;
	            entered_ = false;
	            deleteFlag_ = true;
	            RemoveScript(0);
				break;
			}
			else if(work[0] == 19){//自宅の前で待機
				// Opcode 19 waits in front of a home chip. The chip is looked up again by
				// productId in allChips_ to confirm it still exists.
				if(targetChip_ == null){
					Log.Print("targetChip_ = null の人がいます");
					break;
				}
				Chip tempChip = null;
				for(int i=0; i<GameForm.allChips_.Size(); i++){
					if(GameForm.allChips_.ElementAt(i).productId_ == targetChip_.productId_){
						tempChip = GameForm.allChips_.ElementAt(i);
						break;
					}
				}
				// The home chip no longer exists, so the queue is abandoned and the character
				// heads home.
				if(tempChip == null){
					ClearScript();
					GoToHome();
					break;
				}
				state_ = 23;
				++stayHome_;
				// After more than 100 waiting frames, the chip's productId becomes the character's
				// home and live_ is set.
				if(stayHome_ > 100){
					InitUseChipAll();
					live_ = true;
					myHomeProductId_ = targetChip_.productId_;
					RemoveScript(0);
				}
				break;
			}
			else if(work[0] == 5){//チップ使用命令
				if(targetChip_ == null){
					Log.Print("targetChip_ = null の人がいます");
					break;
				}
				Chip tempChip = null;
				for(int i=0; i<GameForm.allChips_.Size(); i++){
					if(GameForm.allChips_.ElementAt(i).productId_ == targetChip_.productId_){
						tempChip = GameForm.allChips_.ElementAt(i);
						break;
					}
				}
				if(tempChip == null){
					ClearScript();
					GoToHome();
					break;
				}
				// Facing is forced for chips with dir_ 3 or 2 before the position math, because
				// GetUseChipPos works from direction_ for these chips, as the comment on the next
				// line says.
				if(tempChip.dir_ == 3){//イートイン向きならば
					//ここで向きを設定しないとイートインのチップは正しく移動できない。
					direction_ = 3;
				}
				else if(tempChip.dir_ == 2){//寝室向きならば
					direction_ = 2;
				}
				// Admission is checked only on the first frame of a visit, while useChipFrame_ is
				// still 0. A full chip makes the character drop its whole queue.
				if(useChipFrame_ == 0 && tempChip != null){//使用する設定になったら
					if(tempChip.GetUseHumanAmount() >= tempChip.maxUseAmount_){//満員ならば
						ClearScript();
						break;
					}
					//同時使用制限付きの施設ならば
					if(tempChip.waitAllCharaCome_){
						//ひとりも使用しない状態になったら明示的にピーク状態を解除
						if(tempChip.reachedPeak_ && (tempChip.GetUseHumanAmount() == 0)){
							tempChip.reachedPeak_ = false;
						}
						//ピーク状態なら施設に入らないで扱いに
						if(tempChip.reachedPeak_){
							ClearScript();
							GoToHome();
							break;
						}
				        tempChip.AddUseHumanAmount(1);
				        useChipOrder_ = tempChip.GetUseHumanAmount();
				        if(tempChip.GetUseHumanAmount() >= tempChip.maxUseAmount_){
				            tempChip.reachedPeak_ = true;
				        }
					}
					//同時使用制限なしの場合
					else{
        			    useChipOrder_ = 1;
					}
				}
				else{
				}
				// At hour 22 a group chip's visitor backs out and undoes its user and seeker
				// counts before going home.
				if(apdat_.GetHour() == 22 && tempChip != null && tempChip.waitAllCharaCome_){
					//夜はしぶしぶ帰る
					tempChip.SubUseHumanAmount(1);
					tempChip.AddSeekHumanAmount(-1);
					useChipFrame_ = 0;
					useChipOrder_ = 0;
					ClearScript();
					GoToHome();
					break;
				}
				// The modulo keeps the frame counter from overflowing. The phase lengths below are
				// recomputed every frame from the current distances.
				useChipFrame_ = (useChipFrame_ + 1) % int.MaxValue;
				//使用中
				int tempSebMax = targetChip_.GetUseSebMaxFrame();
				int tempDis = targetChip_.GetUseChipPosDis((int)x_,(int)y_);//分
            	// The approach length comes from the tile-space distance, and the exit length from
            	// the screen-space distance. Chip kinds 77 and 39 lengthen the exit move by
            	// STATE_SHABON and 5 frames.
            	int tempAccessFrame = tempDis / 2 + 3; //分
            	int tempDis2 = targetChip_.GetUseChipPosDis2(GetQuaX(),GetQuaY());//画
            	int tempEndMoveFrame = 0;
            	if(tempDis2 > 0){
            		tempEndMoveFrame = tempDis2 / 2;
            		if(targetChip_.kind_ == 77){
                		tempEndMoveFrame += STATE_SHABON;
                	}
                	if(targetChip_.kind_ == 39){
                		tempEndMoveFrame += 5;
                	}
            	}
				int tempTotalFrame = tempAccessFrame + tempSebMax;//利用中のみ
				int tempTotalFrame2 = tempAccessFrame + tempSebMax + tempEndMoveFrame;//終端移動込み
				// useChipOK_ and useChipOKProductId_ are set only during the use phase. They tell
				// other code which chip this character is cleared to start.
				useChipOK_ = false;
				useChipOKProductId_ = -1;
				//アクセス中。移動しながら近づいてくる。
				float[] tempPos = targetChip_.GetUseChipPos(useChipOrder_,tempAccessFrame,(int)x_,(int)y_);
				float tempMoveX = tempPos[0];	
				float tempMoveY = tempPos[1];		
				if(useChipFrame_ < tempAccessFrame){
					state_ = 1;
					x_ += tempMoveX;
					y_ += tempMoveY;
					direction_ = (int)tempPos[2];
					useChipOK_ = false;
					useChipOKProductId_ = -1;
				}
				//使用中。チップの待機点で動作する。開始してよいchipProductIDを知らせる。
				else if(useChipFrame_ < tempTotalFrame){
					//使用中
					if(fireNowYellow_){
						fireNowYellowInvisible_ = true;
					}
					if(fireNowRed_){
						fireNowRedInvisible_ = true;
					}
					if(fireNowRainbow_){
						fireNowRainbowInvisible_ = true;
					}
					EraseAura2();
					// The speech balloon is timed relative to the start of use. The literal "null"
					// returned by GetUseTalk means no text, and int.MaxValue as the x position
					// means the default placement.
					if(useChipFrame_ == targetChip_.GetFukidashiTiming() + tempAccessFrame){
						string tempTalk = tempChip.GetUseTalk();
						if(tempTalk != "null"){
							int[] tempFukidashiPos = targetChip_.GetFukidashiPos();
							if(tempFukidashiPos[0] == int.MaxValue){
								SetFukidashi(tempTalk,40,0);
							}else{
								SetFukidashi(tempTalk,40,0,
									tempFukidashiPos[0],tempFukidashiPos[1]);
							}
						}
					}
					// An order of 0 means this character holds no slot on the chip, so the visit
					// is abandoned.
					if(useChipOrder_ == 0){
						ClearScript();
						break;
					}
					useChipOK_ = true;
					useChipOKProductId_ = targetChip_.productId_;					
					// When the chip refuses to start, the counter is set back one frame before use
					// starts. The next frame's increment returns it to the same point, so the
					// character waits in state 0 facing its waiting direction.
					if(!targetChip_.UseStartOk(useChipOKProductId_)){
						useChipFrame_ = tempAccessFrame-1;
						direction_ = targetChip_.GetUseWaitDir(useChipOrder_);
						state_ = 0;
						break;
					}
					// frame_ is reset at the first use frame so the chip's use animation begins
					// from its start.
					if(useChipFrame_ == tempAccessFrame){//チップの使用開始時
						frame_ = 0;
					}
					state_ = targetChip_.GetUseState();
					direction_ = targetChip_.GetUseDirection();
					//料金徴収
					if(useChipFrame_ == targetChip_.GetMoneyTiming() + tempAccessFrame){
						int[] moneyPos = targetChip_.GetMoneyPos();
						int fee = targetChip_.GetFee(GetIncome());
						if(fee > 0){
							if(moneyPos[0] == int.MaxValue){
								bool flag = false;
								apdat_.AddEffectGetMoney(GetQuaX()+11,GetQuaY()-22,fee,flag);
								targetChip_.AddBenefit(fee);
							}
							else{
								bool flag = false;
								apdat_.AddEffectGetMoney(GetQuaX()+11 + moneyPos[0],
									GetQuaY()-22 + (22 + moneyPos[1]),fee,flag);
								targetChip_.AddBenefit(fee);
							}
						}
					}
				}
				//終端アクセス移動
				else if(useChipFrame_ < tempTotalFrame2){
					//はみ出しているかもしれない。
					//移動しながら近づいてくる。
					if(end_move_[0] == int.MaxValue){
						end_move_ = targetChip_.GetUseChipPos2(tempEndMoveFrame,GetQuaX(),GetQuaY());
						//タイミングがいまいち。
						frame_ = 0;
					}
					float tempX = end_move_[0];
					float tempY = end_move_[1];

					// Chip kind 39 replaces the computed exit step with a fixed diagonal step.
					if(targetChip_.kind_ == 39){
						tempX = -0.05f;
						tempY = 0.05f;
					}
					state_ = 1;
					x_ += tempX;
					y_ += tempY;
					direction_ = (int)end_move_[2];
					useChipOK_ = false;
					useChipOKProductId_ = -1;
				}
				//チップ使用終了動作
				else{
	                // Flag 1, when AppData.CheckFlagAndExe(1) allows it, pushes talk 2 as a
	                // dialog.
	                if(AppData.CheckFlagAndExe(1)){
	                    Talk talk = AppData.GetTargetTalk(2);
	                    if(talk == null){
	                        Log.Print("◆◆◆ MakeTalkForm エラー talkKind : " + 
	                                    2 + " ◆◆◆");
	                    }
	                    else{
	                        apdat_.Push(SubForm.MakeTalkForm(-1,talk));
	                    }
	                }

					//チップ終了動作
					InitUseChipEndMove();

					//採取する
					Item tempGatherItem = targetChip_.GetGatherItem();
					if(tempGatherItem != null){
						GameForm.dangeonItems_.AddElement(new Item(tempGatherItem.kind_,
							                                    (double)x_,(double)y_,
							                                    (double)z_-2d,true));
						tempGatherItem = null;
					}

					//採取マップに対応するチップかの判定
					if(!GameForm.CheckGatherMap(targetChip_)){
						tempGatherItem = null;
					}
					if(tempGatherItem == null){
						// Experience is skipped when CheckProgressStatus returns true; the inline
						// comment ties this to a sleeping chip. The fire multipliers stack with
						// truncation: base 10 with yellow and red gives 12, then 18. Each
						// invisible flag is cleared only when it is applied.
						bool neruFlag = CheckProgressStatus(targetChip_);
						if(!neruFlag){//寝るチップを使用した時に経験値を与えない
							int exp = 0;
							exp = targetChip_.GetAcquireExp();
							if(fireNowYellowInvisible_){
								fireNowYellowInvisible_ = false;
								exp = (int)(exp * 1.2);
							}
							if(fireNowRedInvisible_){
								fireNowRedInvisible_ = false;
								exp = (int)(exp * 1.5);
							}
							if(fireNowRainbowInvisible_){
								fireNowRainbowInvisible_ = false;
								exp = (int)(exp * 2.0);
							}
							AddExpTimeLag(0, exp, SHOW_EXP_LAG_TIME);
						}
					}
					// Finishing a visit records the chip kind as used, spends the chip's interest
					// cost and adds to its use count.
					useChip_[targetChip_.kind_] = true;
					SubInterest(targetChip_.useInterest_,true);
					targetChip_.AddUseCount(1);
					//キャラクター投票データに
					int tempExp = 1;
					tempExp += GetLv() / 2;
					AppData.chipData_[tempChip.kind_].AddExp(tempExp,true);
					//全施設での使用
					if(tempChip.waitAllCharaCome_){
						tempChip.SubUseHumanAmount(1);
						tempChip.useChipOKAmount_--;
						tempChip.emitOptItem_ = false;
					}
					tempChip.AddSeekHumanAmount(-1);
					if(tempChip.seekHumanAmount_ < 0){
						Log.Print("不具合：施設の探索人数がマイナス");
					}
					// Eating chips go on to CulcSetFire.
					if(tempChip.eatFlag_){
						CulcSetFire();
					}
					//施設の使用状態の初期化
					useChipFrame_ = 0;
					useChipOrder_ = 0;
					//位置を調整。
					x_ += targetChip_.UseEndMoveX();
					y_ += targetChip_.UseEndMoveY();
					InitPermitMap();
                	MakePermitMap();
                	resetPermitMapCount_ = 200;
                	onceCostInvalid_ = true;//コストがペナルティを取り除いて表示されてしまうのを防ぐ。
	            	state_ = 13;
					ClearScript();
					//取得するアイテムがあれば設定
					if(tempGatherItem != null && tempGatherItem.id_>=0){
						getItemKind_ = tempGatherItem.id_;
						frame_ = 0;	
						haveItemAmount_ = 1;
						AddScript(2);//取得時間命令
					}
	                // The chip position plus its end offset is saved as the next route-search
	                // origin for opcode 3.
	                beforeUseChipX_ = (int)tempChip.x_;
	                beforeUseChipY_ = (int)tempChip.y_;
	                beforeUseChipX_ += tempChip.UseEndMoveX();
	                beforeUseChipY_ += tempChip.UseEndMoveY();	                
					tempChip = null;
					targetChip_ = null;

					if(haveItemAmount_ == 0){
						getItemKind_ = -1;
					}
					// With both forced coordinates set, exist_ is cleared after the visit.
					if(GameForm.forceX_ != -1 && GameForm.forceY_ != -1){
						exist_ = false;
					}
				}
				break;
			}
			else if(work[0] == 6){//ダンジョン掘る
				break;
			}
			else if(work[0] == 7){//animalと触れ合う
				interactFrame_ = (interactFrame_ + 1) % int.MaxValue;
				likeAnimal_ = GameForm.GetAnimalFromProductId(likeAnimalProductId_);
				
				//忙しくしていて（いなくなって）いたらスクリプトはクリア
				if(likeAnimal_ == null){
					InitLikeAnimal();
					ClearScript();
					break;
				}

				if(likeAnimal_ != null){
				likeAnimal_.state_ = 5;
				}
				
				// For frames 1–9, the animal and the character step apart, each in a walking
				// state.
				if(interactFrame_ < 10){
					if(likeAnimal_ != null){
						likeAnimal_.x_ += 0.02f;
						likeAnimal_.y_ += 0.01f;
						likeAnimal_.dir_ = 1;
						likeAnimal_.state_ = 3;
					}
					
					x_ -= 0.020f;
					direction_ = 3;
					state_ = 1;	
				}
				if(interactFrame_ == 10){
					direction_ = 1;
					state_ = 4;
				}
	            int heart = 1;//ハートの発生量
	            // Hearts per beat are 1 + floor(sqrt(staSense_)) / (level/3 + 1) with integer
	            // division. For example, staSense_ 49 and animal level 4 give 7/2 = 3, so 4
	            // hearts.
	            heart += (int)Math.Sqrt(GameForm.GetHumanBaseData(id_).staSense_) 
	                                    / (likeAnimal_.GetLv() / 3 + 1);
				// The constants STATE_NAWATOBI and EFFECT_SATISFACTION_FRAME are used here as
				// frame numbers on the timeline.
				if(interactFrame_ == STATE_NAWATOBI){
	                SetFukidashi(7,30,0);
		            apdat_.AddEffectHeart(GetQuaX()+8,GetQuaY()-18);
	                likeAnimal_.AddLove(heart);
            	}
				if(interactFrame_ == EFFECT_SATISFACTION_FRAME){
		            apdat_.AddEffectHeart(GetQuaX()+8,GetQuaY()-18);
	                likeAnimal_.AddLove(heart);
				}
				// At frame 75 the heal amount is applied as negative interest and mirrored as
				// experience. A favourite animal kind multiplies it by 1.5, truncated, and adds
				// extra random love.
				if(interactFrame_ == 75){
		            apdat_.AddEffectHeart(GetQuaX()+8,GetQuaY()-18);
	                likeAnimal_.AddLove(heart);
	                likeAnimal_.AddLove(AppData.Random(heart));
	                int interest = -GetCulcAnimalHeal(likeAnimal_);
	                if(likeAnimal_.kind_ == likeAnimalKind_){
	                    interest = (int)(interest * 1.5);
	                    likeAnimal_.AddLove(AppData.Random(heart * 3));
	                }
	                int exp = -interest;
	                AddExpTimeLag(0, exp, SHOW_EXP_LAG_TIME);
					SubInterest(interest);
				}
				// Frames 85–93 step the pair back together.
				if(interactFrame_>=85 && interactFrame_<94){
					likeAnimal_.x_ -= 0.02f;
					likeAnimal_.y_ -= 0.01f;
					likeAnimal_.dir_ = 3;
					likeAnimal_.state_ = 3;
						
					x_ += 0.020f;
					direction_ = 1;
					state_ = 1;
				}
				// From frame 94 the reservation is released and the queue is cleared. The one-time
				// event flag is indexed by productId - 10000, so 10028 uses slot 28.
				if(interactFrame_ >= 94){
					if(interactFrame_ == 94){
					}
					likeAnimal_.reserved_ = false;//予約解除
					InitLikeAnimal();
					ClearScript();
					
	                int eventProductId = 10028;
	                if(!GameForm.ExEventFlag_[eventProductId - 10000]){
	                    Talk talk = AppData.GetTargetTalk(54);
	                    apdat_.Push(SubForm.MakeTalkForm(id_, talk.text_));
	                    GameForm.SetExEventFlagTrue(eventProductId);
	                }
					
				}
				break;
			}
			else if(work[0] == 8){//animalさぐる
				interactFrame_ = (interactFrame_ + 1) % int.MaxValue;
                likeAnimal_ = GameForm.GetAnimalFromProductId(likeAnimalProductId_);

                //忙しくしていて（いなくなって）いたらスクリプトはクリア
				if(likeAnimal_ == null && state_ != 6){
					ClearScript();
					break;
				}
				if(interactFrame_ == 1){
	                state_ = 6;
	                frame_ = 0;
				}
				// Frames 90–108 jiggle the fish. The offsets cancel out: y moves -0.1, -0.1, +0.1,
				// +0.1; x moves three -0.1 and three +0.1; then +0.3, -0.3, +0.3, -0.3 on x and
				// +0.3, -0.3 on y. Each frame touches only the animal whose productId matches.
				if(interactFrame_ == 90){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.y_ -= 0.1;
							targetAnimal.dir_ = 0;
							break;
						}
					}
				}
				if(interactFrame_ == 91){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.y_ -= 0.1;
							targetAnimal.dir_ = 0;
							break;
						}
					}
				}
				if(interactFrame_ == 92){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.y_ += 0.1;
							targetAnimal.dir_ = 2;
							break;
						}
					}
				}
				if(interactFrame_ == 93){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.y_ += 0.1;
							targetAnimal.dir_ = 2;
							break;
						}
					}
				}
				if(interactFrame_ == 94){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ -= 0.1;
							targetAnimal.dir_ = 3;
							break;
						}
					}
				}
				if(interactFrame_ == 95){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ -= 0.1;
							targetAnimal.dir_ = 3;
							break;
						}
					}
				}
				if(interactFrame_ == 96){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ -= 0.1;
							targetAnimal.dir_ = 3;
							break;
						}
					}
				}
				if(interactFrame_ == 97){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ += 0.1;
							targetAnimal.dir_ = 1;
							break;
						}
					}
				}
				if(interactFrame_ == 98){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ += 0.1;
							targetAnimal.dir_ = 1;
							break;
						}
					}
				}
				if(interactFrame_ == 99){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ += 0.1;
							targetAnimal.dir_ = 1;
							break;
						}
					}
				}
				if(interactFrame_ == 100){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ += 0.3;
							targetAnimal.dir_ = 1;
							break;
						}
					}
				}
				if(interactFrame_ == 102){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ -= 0.3;
							targetAnimal.dir_ = 3;
							break;
						}
					}
				}
				if(interactFrame_ == 104){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ += 0.3;
							targetAnimal.dir_ = 1;
							break;
						}
					}
				}
				if(interactFrame_ == 106){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.x_ -= 0.3;
							targetAnimal.dir_ = 3;
							break;
						}
					}
				}
				if(interactFrame_ == 107){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.y_ += 0.3;
							targetAnimal.dir_ = 2;
							break;
						}
					}
				}
				if(interactFrame_ == 108){
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							targetAnimal.y_ -= 0.3;
							targetAnimal.dir_ = 0;
							break;
						}
					}
				}
				// At frame 109 the catch is resolved. On success, the fish's item drops at its
				// position with a firework effect, its experience is held in fishExp_ for later,
				// and one-time event 10034 is set. On failure a balloon is shown.
				if(interactFrame_ == 109){
					int rankNum = 0;
					for(int i=0;i<GameForm.allAnimal_.Size();i++){
						Animal targetAnimal = GameForm.allAnimal_.ElementAt(i);
						if(targetAnimal == null || likeAnimal_ == null){
							continue;
						}
						if(targetAnimal.productId_ == likeAnimal_.productId_){
							if(CheckFishSuccess(targetAnimal)){
								rankNum = targetAnimal.rare_;
								int fishItemProductId = targetAnimal.fishGetItem_;
								Item fishItem = AppData.GetTargetItem(fishItemProductId);
								GameForm.dangeonItems_.AddElement(new Item(fishItem.kind_,
								                                       (int)GameForm.allAnimal_.ElementAt(i).x_,
								                                       (int)GameForm.allAnimal_.ElementAt(i).y_,
								                                       (int)GameForm.allAnimal_.ElementAt(i).z_,
								                                       true));
								apdat_.AddEffectSummonHanabi(
									GameForm.allAnimal_.ElementAt(i).GetQuaX()+4,
									GameForm.allAnimal_.ElementAt(i).GetQuaY());
								
								fishExp_ = targetAnimal.GetFishExp();
				                int eventProductId = 10034;
				                if(!GameForm.ExEventFlag_[eventProductId - 10000]){
				                    GameForm.SetExEventFlagTrue(eventProductId);
				                }
				                nowFishingSuccess_ = true;
								
							}
							else{						
								SetFukidashi(10,40,0);//しっぱい
								nowFishingSuccess_ = false;
							}
							// Whether or not the catch succeeds, the area's fish count is
							// decremented and the animal is removed from allAnimal_.
							int areaProductId = GameForm.GetAreaProductId((int)targetAnimal.x_,(int)targetAnimal.y_);
							GameForm.SubAreaFishCount(areaProductId);
							GameForm.allAnimal_.RemoveElementAt(i);
							break;
						}
					}
	                // In challenge kind 1, opt1_ adds the fish's rarity (0 on failure) and opt2_
	                // counts attempts.
	                if(GameForm.nowChallenge_.kind_ == 1){
						GameForm.nowChallenge_.opt1_ += rankNum;
	                    GameForm.nowChallenge_.opt2_++;
	                }					
				}
				// The held fishing experience is granted at frame 123 and then zeroed.
				if(interactFrame_ == 123){
					if(nowFishingSuccess_){ 
						AddExpTimeLag(0, fishExp_, SHOW_EXP_LAG_TIME);
						fishExp_ = 0;
					}
				}
				// At frame 148 the fishing spot is freed and the queue is cleared.
				if(interactFrame_ >= 148){
					interactFrame_ = 0;
					int x = (int)x_;
					int y = (int)y_;
					GameForm.SetUseFishPoint(x,y,false);
					InitLikeAnimal();
					ClearScript();
				}
				break;
			}
			else if(work[0] == 9){//人固有のイベントの開始
				if(apdat_.GetHour() >= 22){
					ClearScript();
					break;
				}
				state_ = 0;
				direction_ = nowEvent_.GetHumanArriveDir(nowEventAttendId_);
				nowEvent_.SetHumanArriveReady(nowEventAttendId_,0);
				// Once the event can start, the entry is replaced by opcode 10, and frame_
				// restarts to time it.
				if(nowEvent_.IsStartOk()){
					RemoveScript(0);
					AddScript(10);
					frame_ = 0;
					//一回目の人で、オプションイベントだったら
					if(nowEventAttendId_ == 0 && nowEvent_.CheckHaveOption()){
						int time = nowEvent_.GetOptionTime();
						int kind = nowEvent_.GetOptionKind();
						int dangeonToolKind = EventOptKindToDangeonKind(kind);
                		GameForm.dangeonTools_.AddElement(new DangeonTool
							(dangeonToolKind,(double)x_,(double)y_,(double)z_,
							direction_,null,false,time));
						if(dangeonToolKind == 8){
							//モノをいっぱい発生させる動作もあわせて行う
                		GameForm.dangeonTools_.AddElement(new DangeonTool
							(9,(double)x_,(double)y_,(double)z_,
							direction_,null,false,time));
						}
					}
				}
				break;
			}
			else if(work[0] == 10){//イベント継続命令
				direction_ = nowEvent_.GetHumanArriveDir(nowEventAttendId_);
                fishDir_ = nowEvent_.GetHumanArriveDir(nowEventAttendId_);				
				int state = nowEvent_.GetEventState(nowEventAttendId_);
				int time = nowEvent_.GetEventTime(nowEventAttendId_);
				state_ = state;
				if(frame_ >= time){
					// Attendee 0 removes the event's area entries by productId.
					if(nowEventAttendId_ == 0){//人が減っていってしまうイベントの対応
						for(int i=0;i<GameForm.allEventArea_.Size();i++){
							if(GameForm.allEventArea_.ElementAt(i).productId_ == nowEventProductId_){
							   GameForm.allEventArea_.RemoveElementAt(i);
							}
						}
					}


	                //イベントの経験値の追加
					int[] eventExp = nowEvent_.GetEventExp();
					// Element 1 of the event experience array is the amount granted.
					int exp = eventExp[1];
	                AddExpTimeLag(0, exp, SHOW_EXP_LAG_TIME);
					ClearScript();
					nowEventAttendId_ = -1;
					nowEvent_ = null;

	                // Fixed event 10035 runs only the first time, guarded by its flag slot 35.
	                int eventProductId = 10035;
	                if(!GameForm.ExEventFlag_[eventProductId - 10000]){
	                    FixEvent fixEvent = AppData.GetTargetEvent(eventProductId);
	                    fixEvent.ExeEvent();
	                    GameForm.SetExEventFlagTrue(eventProductId);
	                }

					
				}					
				break;
			}
			else if(work[0] == 11){//掘る命令
				if(digTime_ > 96){
					x_ += 0.080f;
					y_ += 0.050f;
					direction_ = 1;
					state_ = 1;
					digTime_--;
					if(digTime_ == 96){
						frame_ = 0;
					}
					break;
				}
				state_ = 8;
				direction_ = 3;
				// The block is looked up at the character's integer x, y, z in allBlock_.
				Block block = GameForm.allBlock_[(int)x_][(int)y_][(int)z_];
				if(block != null){
					if(block.buryItem_ == null){
						digTime_ = 0;
						if(digTime_ > 0){
							digTime_--;
						}
						if(digTime_ == 0){//掘るの終了命令
							RemoveScript(0);
							//アイテム取得があったら
							if(getItemKind_ != -1){
			                	int exp = 10;
				                AddExpTimeLag(0, exp, SHOW_EXP_LAG_TIME);
								frame_ = 0;
								getItemKind_ = -1;
							}
						}
					}
					else if(block.kind_ == 5){
						if(digTime_ > 20){
							digTime_ = 20;
						}
						digTime_--;
						if(digTime_ <= 0){//掘るの終了命令
							RemoveScript(0);			
						}
					}		
					else if((int)z_ < 6 && digTime_ > 0 && 
						block.kind_ != 5){//土以外の掘りを可能に
						// On other blocks above depth 6, a random balloon is shown at 34 remaining
						// frames, and the block is crashed for its item three frames later, at 31.
						int fukiTiming = 34;
						if(digTime_ > 0){
							digTime_--;
						}
						if(digTime_ == fukiTiming){
							switch(main.AppData.random_.NextInt(3)){
							case 0:SetFukidashi(0,15,0);break;//あんしんだよ
							case 1:SetFukidashi(2,15,0);break;//ヨッコラショ
							case 2:SetFukidashi(1,15,0);break;//スゴク大変
							}
						}
						//アイテム取得が押し付けられる瞬間
						if(digTime_ == fukiTiming-3){
							Item getItem = block.Crash(block,false,false,false,true);
							if(getItem != null){
								getItemKind_ = getItem.kind_;
							}
						}

						// A dig that yielded an item grants 10 experience and clears the pending
						// kind.
						if(digTime_ == 0){//掘るの終了命令
							RemoveScript(0);
							//アイテム取得があったら
							if(getItemKind_ != -1){
							    //掘る行為で経験値を獲得	
				                int exp = 10;
				                AddExpTimeLag(0, exp, SHOW_EXP_LAG_TIME);
								frame_ = 0;
								getItemKind_ = -1;
							}
						}
					}
				}
				else{
					// With no block present, a countdown of at most 20 frames runs before the dig
					// ends.
					if(digTime_ > 20){
						digTime_ = 20;
					}
					digTime_--;
					if(digTime_ <= 0){//掘るの終了命令
						RemoveScript(0);			
					}
				}
				break;
			}
			else if(work[0] == 12){//困る命令
				state_ = 10;
				direction_ = 3;
				work[1] = (work[1] + 1) % int.MaxValue;
				if(work[1] == 20){
					SubInterest(-3,true);
				}
				if(work[1] >= 80){
					ClearScript();
				}
				break;
			}
			else if(work[0] == 13){//ロバに乗る命令
	            rideOnFrame_++;
				state_ = 1;
				if(rideOnFrame_ >= 22){
					rideStopFrame_ = 0;
					rideOnFrame_ = 0;
					RemoveScript(0);
				}
				break;
			}

			else if(work[0] == 22){//死んでいる命令
				break;
			}
			else if(work[0] == 17){//奉仕する
				work[3] = (work[3] + 1) % int.MaxValue;
				Chip tempChip = GameForm.GetPosChip((int)x_,(int)y_);
				if(tempChip == null || 
					tempChip.kind_ != 3){
					ClearScript();
					SubInterest(999999);
					if(tempChip != null){
						tempChip.useOk_ = true;
					}
				}
				else if(work[3] <= 7){
					//接近走行
					state_ = 1;
					direction_ = 1;
					x_ += 0.05f;
					y_ += 0.04f;
				}
				else{
					state_ = 20;
					direction_ = 3;
					if(work[3] % 10 == 0 && 
						GameForm.nowChallenge_.kind_ == 2){
	                    // In challenge kind 2, every 10th frame adds floor(sqrt(IQ))/2 + 1 +
	                    // Random(2). For example, IQ 64 gives 8/2 + 1 = 5 plus the random part.
	                    int culcScore = (int)Math.Sqrt(
	                                        GameForm.GetHumanBaseData(id_).GetStaIQ_())
	                                        / 2 + 1 + main.AppData.Random(2);
	                    GameForm.nowChallenge_.opt1_ += culcScore;
	                    int labX = tempChip.GetQuaX();
	                    int labY = tempChip.GetQuaY();
	                    apdat_.AddEffectScoreUp(labX + 15,labY + 5,culcScore);
					}
					// At frame 40 the service ends, the chip is freed and challengeActioned_ is
					// set.
					if(work[3] >= 40){
						ClearScript();
						SubInterest(999999);
						tempChip.useOk_ = true;
						challengeActioned_ = true;
					}
					
				}
				break;
			}
			else if(work[0] == 23){//採掘
				work[3] = (work[3] + 1) % int.MaxValue;
				DangeonTool tempDungeonTool = null;
				for(int i=0;i<GameForm.dangeonTools_.Size();i++){
					if(GameForm.dangeonTools_.ElementAt(i).kind_ == 0){
						tempDungeonTool = GameForm.dangeonTools_.ElementAt(i);
					}
				}
				if(tempDungeonTool == null){
					ClearScript();
					SubInterest(999999);
				}
				else if(work[3] <= 7){
					//接近走行
					state_ = 1;
					direction_ = 1;
					x_ += 0.05f;
					y_ += 0.04f;
				}
				else{
					state_ = STATE_EGG;
					direction_ = 3;
					if(work[3] % 10 == 0 && 
						GameForm.nowChallenge_.kind_ == 3){
	                    // In challenge kind 3, the score uses staSense_ instead of IQ and is shown
	                    // at the character's own position.
	                    int culcScore = (int)Math.Sqrt(
	                                        GameForm.GetHumanBaseData(id_).staSense_)
	                                        / 2 + 1 + main.AppData.Random(2);
	                    GameForm.nowChallenge_.opt1_ += culcScore;
	                    int labX = GetQuaX();
	                    int labY = GetQuaY();
	                    apdat_.AddEffectScoreUp(labX,labY,culcScore);
					}
					if(work[3] >= 40){
						ClearScript();
						SubInterest(999999);
						challengeActioned_ = true;
					}
					
				}
				break;
			}
		}
	}
	}
}
