/*
 * Keeps a human's short-lived display state and writes it to, or rebuilds it from, a binary
 * stream. Effects sit in a queue of parallel arrays where int.MaxValue marks an empty slot:
 * SetEffect fills the first free slot, and UpdateEffect ticks only slot 0. The fukidashi fields
 * are set by the SetFukidashi overloads and counted down by UpdateFukidashi until it resets them.
 * Serialize and Deserialize must handle the same fields in the same order and widths, and
 * Deserialize ends by overriding base fields from the shared data for id_. CheckForceGoHome and
 * CulcSetFire read the script queue and global counters to trigger going home or an aura flag.
 */
using System;
using Assets.Scripts.data;
using main;
using bririlin.unity.ui;
using bririlin.unity;
using bririlin.unity.util;

using java.io;
using java.util;
using form;

namespace game
{
	public partial class Human
	{
		/// <summary>
		/// Resolves likeAnimalProductId_ to an animal through GameForm. When one is found, its
		/// reserved_ flag is cleared and both the reference and the id are dropped, with the id set
		/// to -1. When nothing matches, likeAnimal_ ends up null but the id is kept.
		/// </summary>
		public void InitLikeAnimal()
		{
			likeAnimal_ = GameForm.GetAnimalFromProductId(likeAnimalProductId_);

			if (likeAnimal_ == null)
				return;

			likeAnimal_.reserved_ = false;
			likeAnimal_ = null;
			likeAnimalProductId_ = -1;
		}

		/// <summary>
		/// Clears all six aura flags, the visible and the invisible variant of each colour; these
		/// are the same flags that Serialize stores.
		/// </summary>
		public void EraseAura()
		{
			fireNowYellow_ = false;
			fireNowRed_ = false;
			fireNowRainbow_ = false;
			fireNowYellowInvisible_ = false;
			fireNowRedInvisible_ = false;
			fireNowRainbowInvisible_ = false;
		}
		public void EraseAura2()
		{
		}

		public void DrawEffect(Graphics g, int x, int y)
		{
			// Slot 0 is the only one checked here, and int.MaxValue in effect_ means the queue is
			// empty.
			if(effect_[0]==int.MaxValue)return;

			// A wait of int.MaxValue, as left by ClearEffect, is not treated as a pending delay
			// here.
			if(effectWait_[0]>0 && effectWait_[0]!=int.MaxValue){
				return;
			}

		}

		/// <summary>
		/// Marks every slot empty by setting all four parallel arrays to int.MaxValue, which is the
		/// value SetEffect treats as free.
		/// </summary>
		public void ClearEffect()
		{
			for(int i=0; i<effect_.Length; i++){
				effect_[i] = int.MaxValue;
				effectValue_[i] = int.MaxValue;
				effectFrame_[i] = int.MaxValue;
				effectWait_[i] = int.MaxValue;
			}
		}

		/// <summary>
		/// Advances only the head slot. Its wait counts down first, and the frame counter runs only
		/// once the wait is exactly 0. A slot expires when its frame drops below 0, so frame 2 with
		/// wait 0 lasts three calls (2→1→0→-1). On the main loop the expired head is removed by
		/// shifting the later slots down one place and emptying the last one; otherwise only slot 0
		/// is emptied and the later slots stay where they are.
		/// </summary>
		public void UpdateEffect(bool main_loop)
		{
			if(effectWait_[0]>0){
				effectWait_[0]--;
			}

			if(effect_[0]!=int.MaxValue&&effectWait_[0]==0){
				effectFrame_[0]--;
				if(effectFrame_[0]<0){
					if(main_loop){
						// effectWait_ is not shifted with the other three arrays, so the new head
						// keeps the wait value already stored in slot 0.
						for(int i=0; i +1<effect_.Length; i++){
							effect_[i] = effect_[i+1];
							effectValue_[i] = effectValue_[i+1];
							effectFrame_[i] = effectFrame_[i+1];
						}
						effect_[effect_.Length-1]		=  int.MaxValue;
						effectValue_[effectValue_.Length-1] =  int.MaxValue;
						effectFrame_[effectFrame_.Length-1] =  int.MaxValue;
					}else{
						effect_[0]		=  int.MaxValue;
						effectValue_[0] =  int.MaxValue;
						effectFrame_[0] =  int.MaxValue;
					}
				}
			}
		}

		/// <summary>
		/// Queues an effect with no delay in the first empty slot, meaning one whose effect_ is
		/// int.MaxValue or negative. If every slot holds a non-negative effect, the call does
		/// nothing.
		/// </summary>
		public void SetEffect(int effect, int value, int frame)
		{
			for(int i=0; i<effect_.Length; i++){
				if(effect_[i]!=int.MaxValue&&effect_[i]>=0)continue;
				effect_[i] = effect;
				effectValue_[i] = value;
				effectFrame_[i] = frame;
				effectWait_[i] = 0;
				break;
			}
		}

		/// <summary>
		/// Uses the same slot search as the three-argument overload, but the effect starts ticking
		/// only after UpdateEffect has counted wait down to 0.
		/// </summary>
		public void SetEffect(int effect, int value, int frame, int wait)
		{
			for(int i=0; i<effect_.Length; i++){
				if(effect_[i]!=int.MaxValue&&effect_[i]>=0)continue;
				effect_[i] = effect;
				effectValue_[i] = value;
				effectFrame_[i] = frame;
				effectWait_[i] = wait;
				break;
			}
		}

		/// <summary>
		/// Resets the fukidashi to the inactive state that UpdateFukidashi checks for: id -1, an
		/// empty string and a zero offset.
		/// </summary>
		public void InitFukidashi()
		{
			fukidashi_ = -1;
			fukidashiFrame_ = -1;
			fukidashiWait_ = -1;
			fukidashiStr_ = string.Empty;
			fukidashiOffX_ = 0;
			fukidashiOffY_ = 0;
		}

		/// <summary>
		/// Sets the fukidashi by id and resets the offset. Passing -1 also empties fukidashiStr_,
		/// which is how UpdateFukidashi turns it off; any other id leaves an existing string in
		/// place.
		/// </summary>
		public void SetFukidashi(int id, int frame, int wait)
		{
			fukidashi_ = id;
			fukidashiFrame_ = frame;
			fukidashiWait_ = wait;
			fukidashiOffX_ = 0;
			fukidashiOffY_ = 0;

			if(id==-1){
				fukidashiStr_ = string.Empty;
			}
		}

		/// <summary>
		/// Sets a text fukidashi without touching fukidashi_, so an id set earlier stays active
		/// alongside the string.
		/// </summary>
		public void SetFukidashi(string str, int frame, int wait)
		{
			fukidashiOffX_ = 0;
			fukidashiOffY_ = 0;
			fukidashiStr_ = str;
			fukidashiFrame_ = frame;
			fukidashiWait_ = wait;
		}

		/// <summary>
		/// Works like the three-argument string overload, but takes an explicit offset instead of
		/// zero.
		/// </summary>
		public void SetFukidashi(string str, int frame, int wait, int x, int y)
		{
			fukidashiOffX_ = x;
			fukidashiOffY_ = y;
			fukidashiStr_ = str;
			fukidashiFrame_ = frame;
			fukidashiWait_ = wait;
		}

		/// <summary>
		/// Runs while either an id or a string is set. The wait is decremented only on the main
		/// loop, but once it is at or below 0 the frame counts down on every call. When the frame
		/// goes below 0, everything is cleared through SetFukidashi(-1, -1, -1). For example, frame
		/// 20 with wait 0 stays for 21 calls.
		/// </summary>
		public void UpdateFukidashi(bool main_loop)
		{
			if(fukidashi_!=-1 || fukidashiStr_!=string.Empty){
				if(main_loop){
					if(fukidashiWait_>0){
						fukidashiWait_--;
					}
				}
				if(fukidashiWait_<=0){
					fukidashiFrame_--;
					if(fukidashiFrame_<0){
						SetFukidashi(-1, -1, -1);
					}
				}
			}
		}

		/// <summary>
		/// Writes the human in a fixed order that Deserialize reads back field by field, so adding,
		/// removing or resizing a field means changing both methods together. Values are narrowed
		/// to the width written, so anything outside byte or short range does not survive a save.
		/// baseData chooses between the appearance block and the riding and fishing block;
		/// everything after that block is written in both cases.
		/// </summary>
		public void Serialize(OutputStream os, bool baseData)
		{
			StreamUtil.WriteByte(os, (byte)state_);
			StreamUtil.WriteByte(os, (byte)direction_);

			if(baseData){
				StreamUtil.WriteShort(os, (short)body_);
				StreamUtil.WriteShort(os, (short)head_);
				StreamUtil.WriteByte(os, (byte)hand_);
				StreamUtil.WriteByte(os, (byte)type_);
				StreamUtil.WriteBoolean(os, male_);
				StreamUtil.WriteBoolean(os, flagCustomer_);
				StreamUtil.WriteBoolean(os, flagClerk_);
				StreamUtil.WriteShort(os, (short)(defaultMoney_));
				StreamUtil.WriteByte(os, (byte)age_);
				StreamUtil.WriteByte(os, (byte)physique_);
				StreamUtil.WriteShort(os, (short)likeAnimalKind_);
				StreamUtil.WriteShort(os, (short)likeChipKind_);
				StreamUtil.WriteByte(os, (byte)backTime_);
				StreamUtil.WriteString(os, explain_);
			}else{
				StreamUtil.WriteBoolean(os, nowFishingSuccess_);
				StreamUtil.WriteByte(os, (byte)rideOnFrame_);
				StreamUtil.WriteByte(os, (byte)rideStopFrame_);

				// A presence byte of 1 or 0 comes before the vehicle data; Deserialize checks only
				// for 1.
				if(rideVehicle_ != null){
					StreamUtil.WriteByte(os,(sbyte)1);
					rideVehicle_.Serialize(os);
				}else{
					StreamUtil.WriteByte(os,(sbyte)0);
				}

				StreamUtil.WriteShort(os, (short)getItemKind_);
				StreamUtil.WriteShort(os, (short)sleepTime_);
			}



			StreamUtil.WriteByte(os, (byte)stayHome_);

			StreamUtil.WriteBoolean(os, live_);

			StreamUtil.WriteString(os, name_);
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteInt(os, characterIndex_);

			StreamUtil.WriteFloat(os, x_);
			StreamUtil.WriteFloat(os, y_);
			StreamUtil.WriteFloat(os, z_);
			StreamUtil.WriteInt(os, h_);
			StreamUtil.WriteFloat(os, vx_);
			StreamUtil.WriteFloat(os, vy_);
			StreamUtil.WriteFloat(os, vz_);

			StreamUtil.WriteDouble(os, speed_);

			StreamUtil.WriteInt(os, frame_);

			StreamUtil.WriteShort(os, (short)fukidashi_);
			StreamUtil.WriteInt(os, fukidashiFrame_);
			StreamUtil.WriteShort(os, (short)fukidashiWait_);

			StreamUtil.WriteBoolean(os, exist_);
			StreamUtil.WriteShort(os, (short)sales_);

			StreamUtil.WriteBoolean(os, dashNow_);
			StreamUtil.WriteBoolean(os, fireNowYellow_);
			StreamUtil.WriteBoolean(os, fireNowRed_);
			StreamUtil.WriteBoolean(os, fireNowRainbow_);
			StreamUtil.WriteBoolean(os, fireNowYellowInvisible_);
			StreamUtil.WriteBoolean(os, fireNowRedInvisible_);
			StreamUtil.WriteBoolean(os, fireNowRainbowInvisible_);
			StreamUtil.WriteBoolean(os, routeSearch_);
			StreamUtil.WriteBoolean(os, firstComeInShop_);
			StreamUtil.WriteShort(os, (short)item_boost_make);
			StreamUtil.WriteShort(os, (short)item_boost_speed);
			StreamUtil.WriteShort(os, (short)item_boost_charge);
			StreamUtil.WriteByte(os, (byte)limitDepth_);
			StreamUtil.WriteByte(os, (byte)goalX_);
			StreamUtil.WriteByte(os, (byte)goalY_);
			StreamUtil.WriteBoolean(os, jumpNow_);
			StreamUtil.WriteInt(os, comeAmountLimit_);
			StreamUtil.WriteBoolean(os, deleteFlag_);
			StreamUtil.WriteShort(os, (short)beforeX_);
			StreamUtil.WriteShort(os, (short)beforeY_);
			StreamUtil.WriteShort(os, (short)interest_);
			StreamUtil.WriteBoolean(os, returnHome_);

			// Presence marker: int.MaxValue-9999 means no target chip, and int.MinValue+9999 means
			// a serialized chip follows. Deserialize compares only against the first value, so any
			// other number reads as present.
			if(targetChip_==null){
				StreamUtil.WriteInt(os, int.MaxValue-9999);
			}else{
				StreamUtil.WriteInt(os, int.MinValue+9999);
				targetChip_.Serialize(os);
			}

			if(likeAnimal_==null){
				StreamUtil.WriteInt(os, int.MaxValue-9999);
			}else{
				StreamUtil.WriteInt(os, int.MinValue+9999);
				likeAnimal_.Serialize(os);
			}
			StreamUtil.WriteInt(os, likeAnimalProductId_);
			StreamUtil.WriteByte(os, (byte)animalInteractAmount_);
			StreamUtil.WriteShort(os, (short)interactFrame_);

			for(int i=0; i<4; i++){
				StreamUtil.WriteBoolean(os, moveDir_[i]);
			}
			StreamUtil.WriteBoolean(os, ignoreHeight_);

			// The length prefix is a single byte, so block_rare_ must hold at most 255 entries to
			// read back correctly.
			StreamUtil.WriteByte(os, (byte) block_rare_.Length);
			for(int i=0; i<block_rare_.Length; i++){
				StreamUtil.WriteByte(os, (byte) block_rare_[i]);
			}
			StreamUtil.WriteByte(os, (byte) afterZ_);
			StreamUtil.WriteByte(os, (byte) nowZ_);
			StreamUtil.WriteShort(os, (short) useChipFrame_);
			StreamUtil.WriteByte(os, (byte) fishDir_);

			StreamUtil.WriteFloat(os, nowUpExp_);
			StreamUtil.WriteByte(os, (byte) nowUpExpKind_);
			StreamUtil.WriteByte(os, (byte) nowUpExpTime_);
			StreamUtil.WriteFloat(os, nowUpExpRest_);

			StreamUtil.WriteInt(os, nowEventProductId_);
			// Event presence marker: 9999 means no event, and 1000 means the event's own data
			// follows.
			if(nowEvent_==null){
				StreamUtil.WriteShort(os, (short) 9999);
			}else{
				StreamUtil.WriteShort(os, (short) 1000);
			}
			if(nowEvent_!=null){
				nowEvent_.Serialize(os);
			}

			StreamUtil.WriteByte(os, (byte) nowEventAttendId_);

			StreamUtil.WriteInt(os, productId_);

			StreamUtil.WriteBoolean(os, entered_);
			StreamUtil.WriteShort(os, (short) digTime_);
			// useChip_ gets a short length prefix, while getReward_ and end_move_ below are
			// written without one and rely on the reading instance having arrays of the same
			// length.
			StreamUtil.WriteShort(os, (short) useChip_.Length);
			for(int i=0; i<useChip_.Length; i++){
				StreamUtil.WriteBoolean(os, useChip_[i]);
			}
			StreamUtil.WriteShort(os, (short) effTime_);
			StreamUtil.WriteShort(os, (short) effVal_);
			StreamUtil.WriteByte(os, (byte) effKind_);
			StreamUtil.WriteByte(os, (byte) resetPermitMapCount_);
			StreamUtil.WriteByte(os, (byte) cantWaitFrame_);
			StreamUtil.WriteByte(os, (byte) useChipOrder_);
			StreamUtil.WriteShort(os, (short) staSport_);
			StreamUtil.WriteShort(os, (short) staIQ_);
			StreamUtil.WriteShort(os, (short) staSense_);
			StreamUtil.WriteShort(os, (short) staCharm_);
			StreamUtil.WriteShort(os, (short) jobId_);
			StreamUtil.WriteByte(os, (byte) haveItemAmount_);
			for(int i=0; i<getReward_.Length; i++){
				StreamUtil.WriteBoolean(os, getReward_[i]);
			}
			StreamUtil.WriteByte(os, (byte) lv_);
			StreamUtil.WriteFloat(os, exp_);
			for(int i=0; i<end_move_.Length; i++){
				StreamUtil.WriteFloat(os, end_move_[i]);
			}
			StreamUtil.WriteShort(os, (short) lookFrame_);
			StreamUtil.WriteBoolean(os, band_);
			StreamUtil.WriteInt(os, myHomeProductId_);

			StreamUtil.WriteByte(os, (byte) invalidAct_);

			StreamUtil.WriteByte(os, (byte) thinkCount_);
			StreamUtil.WriteByte(os, (byte) reservGoHome_);
			StreamUtil.WriteBoolean(os, challengeActioned_);
			StreamUtil.WriteShort(os, (short) fishExp_);

			// The 60 by 60 permission grid is saved only when exist_ is true, as a short count
			// followed by a byte pair for each true cell; Deserialize reads it under the same
			// exist_ condition.
			java.util.Vector<int[]> vec = new java.util.Vector<int[]>();
			vec.RemoveAllElements();
			if(exist_){
				for(int i=0; i<60; i++){
					for(int j=0; j<60; j++){
						if(permitMap_[i][j]){
							int[] tmp = {i,j};
							vec.AddElement(tmp);
						}
					}
				}
				StreamUtil.WriteShort(os, (short) vec.Size());
				for(int i=0;i<vec.Size();i++){
					int[] tmp = vec.ElementAt(i);
					StreamUtil.WriteByte(os,(byte) tmp[0]);
					StreamUtil.WriteByte(os,(byte) tmp[1]);
				}
			}
			//スクリプトの書きだし
			StreamUtil.WriteShort(os, (short) scriptLength_);
			// Each script row is written as a short length followed by its ints. Deserialize
			// rebuilds rows from their first four values, so every row must have at least four.
			for(int i=0; i<scriptLength_; i++){
				int[] script = script_[i];
				StreamUtil.WriteShort(os, (short) script.Length);
				for(int j=0; j<script.Length; j++){
					StreamUtil.WriteInt(os, script[j]);
				}
			}

		}

		/// <summary>
		/// Reads fields in exactly the order Serialize wrote them and needs the same baseData flag;
		/// a mismatched flag shifts every later field. After the stream is read, appearance fields
		/// are replaced from the shared base data for id_ and reward fields from the character
		/// data, so the stored copies of those act only as a fallback.
		/// </summary>
		public void Deserialize(InputStream stream, bool baseData)
		{
			state_ = StreamUtil.ReadByte(stream);
			direction_ = StreamUtil.ReadByte(stream);


			if(baseData){
				body_ = StreamUtil.ReadShort(stream);
				head_ = StreamUtil.ReadShort(stream);
				hand_ = StreamUtil.ReadByte(stream);
				type_ = StreamUtil.ReadByte(stream);
				male_ = StreamUtil.ReadBoolean(stream);
				flagCustomer_ = StreamUtil.ReadBoolean(stream);
				flagClerk_ = StreamUtil.ReadBoolean(stream);
				defaultMoney_ = StreamUtil.ReadShort(stream);
				age_ = StreamUtil.ReadByte(stream);
				physique_ = StreamUtil.ReadByte(stream);
				likeAnimalKind_ = StreamUtil.ReadShort(stream);
				likeChipKind_ = StreamUtil.ReadShort(stream);
				backTime_ = StreamUtil.ReadByte(stream);
				explain_ = StreamUtil.ReadString(stream);

				// When MonkeyForBanhao.USEBANHAO is set, a separate copy of the loaded text is
				// added to a list before the field is replaced by
				// MonkeyGaojiChange.GetChangeToStr. name_ gets the same handling below.
				if(MonkeyForBanhao.USEBANHAO){
					MonkeyForBanhao.HumanExplainList.Add(new string(explain_.ToCharArray()));
					explain_ = MonkeyGaojiChange.GetChangeToStr(explain_);
				}

			}else{
				nowFishingSuccess_= StreamUtil.ReadBoolean(stream);
				rideOnFrame_= StreamUtil.ReadByte(stream);
				rideStopFrame_= StreamUtil.ReadByte(stream);

				// If the marker is not 1, rideVehicle_ keeps whatever value it had before this
				// call.
				if(StreamUtil.ReadByte(stream) == 1){
					rideVehicle_ = new data.Vehicle();
					rideVehicle_.Deserialize(stream);
				}

				getItemKind_ = StreamUtil.ReadShort(stream);
				sleepTime_ = StreamUtil.ReadShort(stream);
			}


			stayHome_ = StreamUtil.ReadByte(stream);

			live_ = StreamUtil.ReadBoolean(stream);



			name_ = StreamUtil.ReadString(stream);

			if(MonkeyForBanhao.USEBANHAO){
				MonkeyForBanhao.HumanNameList.Add(new string(name_.ToCharArray()));
				name_ = MonkeyGaojiChange.GetChangeToStr(name_);
			}

			id_ = StreamUtil.ReadInt(stream);
			characterIndex_ = StreamUtil.ReadInt(stream);

			x_ = StreamUtil.ReadFloat(stream);
			y_ = StreamUtil.ReadFloat(stream);
			z_ = StreamUtil.ReadFloat(stream);
			h_ = StreamUtil.ReadInt(stream);
			vx_ = StreamUtil.ReadFloat(stream);
			vy_ = StreamUtil.ReadFloat(stream);
			vz_ = StreamUtil.ReadFloat(stream);

			speed_ = StreamUtil.ReadDouble(stream);
			
			frame_ = StreamUtil.ReadInt(stream);

			fukidashi_ = StreamUtil.ReadShort(stream);
			fukidashiFrame_ = StreamUtil.ReadInt(stream);
			fukidashiWait_ = StreamUtil.ReadShort(stream);

			exist_ = StreamUtil.ReadBoolean(stream);
			sales_ = StreamUtil.ReadShort(stream);

			dashNow_		  = StreamUtil.ReadBoolean(stream);
			fireNowYellow_		  = StreamUtil.ReadBoolean(stream);
			fireNowRed_	      = StreamUtil.ReadBoolean(stream);
			fireNowRainbow_	  = StreamUtil.ReadBoolean(stream);
			fireNowYellowInvisible_ = StreamUtil.ReadBoolean(stream);
			fireNowRedInvisible_	   = StreamUtil.ReadBoolean(stream);
			fireNowRainbowInvisible_   = StreamUtil.ReadBoolean(stream);
			routeSearch_	  = StreamUtil.ReadBoolean(stream);
			firstComeInShop_  = StreamUtil.ReadBoolean(stream);
			item_boost_make   = StreamUtil.ReadShort(stream);
			item_boost_speed  = StreamUtil.ReadShort(stream);
			item_boost_charge = StreamUtil.ReadShort(stream);
			limitDepth_		  = StreamUtil.ReadByte(stream);
			goalX_			  = StreamUtil.ReadByte(stream);
			goalY_			  = StreamUtil.ReadByte(stream);
			jumpNow_		   = StreamUtil.ReadBoolean(stream);
			comeAmountLimit_	   = StreamUtil.ReadInt(stream);
			deleteFlag_		   = StreamUtil.ReadBoolean(stream);
			beforeX_	   = StreamUtil.ReadShort(stream);
			beforeY_	   = StreamUtil.ReadShort(stream);
			interest_	   = StreamUtil.ReadShort(stream);
			returnHome_	   = StreamUtil.ReadBoolean(stream);
			// Only the null marker is tested; any other value means a Chip follows in the stream.
			int c = StreamUtil.ReadInt(stream);
			if(c == int.MaxValue-9999){
				targetChip_ = null;
			}else{
				targetChip_ = new data.Chip();
				targetChip_.Deserialize(stream);
			}

			int dd = StreamUtil.ReadInt(stream);

			if(dd == int.MaxValue-9999){
				likeAnimal_ = null;
			}else{
				likeAnimal_ = new data.Animal();
				likeAnimal_.Deserialize(stream);
			}
			likeAnimalProductId_ = StreamUtil.ReadInt(stream);
			animalInteractAmount_ = StreamUtil.ReadByte(stream);
			interactFrame_		  = StreamUtil.ReadShort(stream);

			for(int i=0; i<4; i++){
				moveDir_[i] = StreamUtil.ReadBoolean(stream);
			}
			ignoreHeight_ = StreamUtil.ReadBoolean(stream);

			int n = StreamUtil.ReadByte(stream);
			block_rare_ = new int[n];
			for(int i=0; i<n; i++){
				block_rare_[i] = StreamUtil.ReadByte(stream);
			}
			afterZ_ = StreamUtil.ReadByte(stream);
			nowZ_ = StreamUtil.ReadByte(stream);
			useChipFrame_ = StreamUtil.ReadShort(stream);
			fishDir_ = StreamUtil.ReadByte(stream);

			nowUpExp_ = StreamUtil.ReadFloat(stream);
			nowUpExpKind_ = StreamUtil.ReadByte(stream);
			nowUpExpTime_ = StreamUtil.ReadByte(stream);
			nowUpExpRest_ = StreamUtil.ReadFloat(stream);

			nowEventProductId_ = StreamUtil.ReadInt(stream);
			int sizeEvent = StreamUtil.ReadShort(stream);
			if(sizeEvent == 9999){
				nowEvent_ = null;
			}else{
				nowEvent_ = new data.EventArea();
				nowEvent_.Deserialize(stream);

				// Replaces the freshly read event with the instance in GameForm.allEventArea_ that
				// has the same productId_, so the human refers to that shared object. If there is
				// no match, the fresh copy is kept.
				for (int i = 0; i < GameForm.allEventArea_.Size (); i++) {
					if(GameForm.allEventArea_.ElementAt(i).productId_ == nowEvent_.productId_){
						nowEvent_ = GameForm.allEventArea_.ElementAt(i);
						break;
					}
				}
			}

			nowEventAttendId_ = StreamUtil.ReadByte(stream);

			productId_ = StreamUtil.ReadInt(stream);

			entered_ = StreamUtil.ReadBoolean(stream);
			digTime_ = StreamUtil.ReadShort(stream);
			// n is reused for the useChip_ length, read as a short to match Serialize.
			n = StreamUtil.ReadShort(stream);
			useChip_ = new bool[n];
			for(int i=0; i<n; i++){
				useChip_[i] = StreamUtil.ReadBoolean(stream);
			}
			effTime_ = StreamUtil.ReadShort(stream);
			effVal_ = StreamUtil.ReadShort(stream);
			effKind_ = StreamUtil.ReadByte(stream);
			resetPermitMapCount_ = StreamUtil.ReadByte(stream);
			cantWaitFrame_ = StreamUtil.ReadByte(stream);
			useChipOrder_ = StreamUtil.ReadByte(stream);
			staSport_ = StreamUtil.ReadShort(stream);
			staIQ_ = StreamUtil.ReadShort(stream);
			staSense_ = StreamUtil.ReadShort(stream);
			staCharm_ = StreamUtil.ReadShort(stream);
			jobId_ = StreamUtil.ReadShort(stream);
			haveItemAmount_ = StreamUtil.ReadByte(stream);
			// getReward_ and end_move_ keep their current lengths, and the reads stay aligned only
			// if those match the lengths used when saving.
			for(int i=0; i<getReward_.Length; i++){
				getReward_[i] = StreamUtil.ReadBoolean(stream);
			}
			lv_ = StreamUtil.ReadByte(stream);
			exp_ = StreamUtil.ReadFloat(stream);
			for(int i=0; i<end_move_.Length; i++){
				end_move_[i] = StreamUtil.ReadFloat(stream);
			}
			lookFrame_ = StreamUtil.ReadShort(stream);
			band_ = StreamUtil.ReadBoolean(stream);
			myHomeProductId_ = StreamUtil.ReadInt(stream);

			invalidAct_ = StreamUtil.ReadByte(stream);

			thinkCount_ = StreamUtil.ReadByte(stream);
			reservGoHome_ = StreamUtil.ReadByte(stream);
			challengeActioned_ = StreamUtil.ReadBoolean(stream);
			fishExp_ = StreamUtil.ReadShort(stream);

			// Only the saved cells are set to true; cells already true in permitMap_ are not
			// cleared here.
			if(exist_){
				int v = StreamUtil.ReadShort(stream);
				for(int i=0;i<v;i++){
					int x = StreamUtil.ReadByte(stream);
					int y = StreamUtil.ReadByte(stream);
					permitMap_[x][y] = true;
				}
			}

			// The queue is emptied and its length reset before the saved rows are added back
			// through AddScript, which receives only the first four values of each row.
			ClearScript();
			scriptLength_ = 0;
			int ss =0;
			ss = StreamUtil.ReadShort(stream);
			for(int i=0; i<ss; i++){
				int size = StreamUtil.ReadShort(stream);
				int[] script = new int[size];
				for(int j=0; j<size; j++){
					script[j] = StreamUtil.ReadInt(stream);
				}
				AddScript(script[0],script[1],script[2],script[3]);
			}

			// When base data exists for id_, it overwrites the stored appearance data and also
			// supplies bicycle_, a field that is never written to the stream.
			Human h = GameForm.GetHumanBaseData(id_);
			if(h!=null){
				body_ = h.body_;
				head_ = h.head_;
				hand_ = h.hand_;
				type_ = h.type_;
				male_ = h.male_;
				flagCustomer_ = h.flagCustomer_;
				flagClerk_ = h.flagClerk_;
				defaultMoney_ = h.defaultMoney_;
				age_ = h.age_;
				physique_ = h.physique_;
				likeAnimalKind_ = h.likeAnimalKind_;
				likeChipKind_ = h.likeChipKind_;
				bicycle_ = h.bicycle_;
				backTime_ = h.backTime_;
				explain_ = h.explain_;
			}

			// The result is used without a null check, so apdat_ must have character data for id_.
			data.Character chara1 = apdat_.GetCharaData(id_);
			reward_A_ = chara1.reward_A_;
			reward_B_ = chara1.reward_B_;
			reward_C_ = chara1.reward_C_;

		}

		/// <summary>
		/// Counts script rows whose command is neither 3 nor 4, and treats the count as zero when
		/// row 0 starts with 3; rows [3, 7] give a count of 1 that then becomes 0. While the count
		/// is zero, cantWaitFrame_ rises on each call; any other count resets it to 0.
		/// </summary>
		public void CheckForceGoHome()
		{
			int np = 0;
			for(int i=0; i<scriptLength_; i++){
				int h = script_[i][0];
				if(h == 3 || h == 4){
				}else{
					np++;
				}
			}

			// script_[0] is read even when scriptLength_ is 0, so the array needs at least one
			// row.
			if(script_[0][0] == 3)
				np=0;

			if(np == 0){
				cantWaitFrame_++;
				// GoToHome is called once, on the call where the counter is exactly 20.
				if(cantWaitFrame_ == 20){
					GoToHome();
				}

				// Past 100, the fukidashi is set again on every call. The GameForm.kaerenai_ flag
				// limits MakeTalkForm2(56) to one call until something else clears the flag.
				if(cantWaitFrame_ > 100){
					SetFukidashi(9 , 40 ,0 );

					if(!GameForm.kaerenai_ ){
						GameForm.kaerenai_ = true;
						GameForm.MakeTalkForm2(56);
					}
				}
				// For a human whose live_ is false, once the counter passes 200 the queue is
				// replaced by a single command 4.
				if(!live_ && cantWaitFrame_ > 200){
					ClearScript();
					AddScript(4);
				}
			}else{
				cantWaitFrame_ = 0;
			}
		}

		/// <summary>
		/// The first call while GameForm.exeAura_ is 0 always sets the yellow aura and increments
		/// the counter, so later calls take the random path.
		/// </summary>
		public void CulcSetFire()
		{
			if(GameForm.exeAura_ == 0){
				GameForm.exeAura_++;
				SetFukidashi(AppData.GetFukidashiStr(STATE_NAWATOBI), 20, 0);
				fireNowYellow_ = true;
				return;
			}


			// The divisor starts at 220 and is lowered by effVal_ times the owned count of comp
			// items 8 and 9, but never below 1. For example, a sum of 20 gives 200, and a sense of
			// 500 then gives rand 2, so AppData.Random is called with 4.
			int Fntt = 220;
			int sum = 0;
			int id = 8;
			CompItem c = AppData.GetTargetCompItem(id);
			int n = GameForm.GetHaveCompItem(id);
			sum += c.effVal_ * n;
			id = 9;
			c = AppData.GetTargetCompItem(id);
			n = GameForm.GetHaveCompItem(id);
			sum += c.effVal_ * n;
			Fntt -= sum;
			if(Fntt <= 0)Fntt = 1;

			int rand = GetStaSense_() / Fntt;
			if(rand<0)
				rand = 0;
			if(rand > 4)
				rand = 4;
			// rand is clamped to 0..4, so the bound passed to AppData.Random shrinks from 6 to 2
			// as sense grows relative to the divisor.
			if(AppData.Random(6-rand) == 1){
				string s = string.Empty;
				switch(AppData.Random(5)){
				case 0:
					s = AppData.GetFukidashiStr(STATE_EGG);
					break;
				case 1:
					s = AppData.GetFukidashiStr(STATE_NAWATOBI);
					break;
				case 2:
					s = AppData.GetFukidashiStr(STATE_CAMERA);
					break;
				case 3:
					s = AppData.GetFukidashiStr(STATE_SHABON);
					break;
				case 4:
					s = AppData.GetFukidashiStr(STATE_RAZIKON);
					break;
				}
				SetFukidashi( s, 20, 0);

				// The thresholds are checked in order and the first one that ran falls below wins.
				// A value that passes none of them sets no aura flag, even though the fukidashi
				// was already set.
				int ran = AppData.Random(100);
				if(ran < 5)
				{	fireNowRainbow_ = true;
				}else if(ran < STATE_NAWATOBI)
				{	fireNowRed_ = true;
				}else if(ran < 90)
				{	fireNowYellow_ = true;
				}
			}
		}

	}

}
