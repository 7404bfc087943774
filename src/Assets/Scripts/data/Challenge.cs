/*
 * Models a timed challenge of fishing, plant or egg kind. Master entries are parsed from
 * tab-separated rows, and live copies come from AppData.GetTargetChallenge through Copy or
 * LoadInit. While active, UpDate advances frame_ and, every routineTime_ frames, adds fish or
 * grows opt1_, the score, from the soil and water around a target. restTerm_ counts down through
 * AddTime until IsEnd. Draw shows the score, rank and remaining time. GetClearRate, the rank and
 * cheer methods, EndExe and GetReward turn opt1_ against a quota that rises with the master's
 * clear count. Serialize and Deserialize must keep the same field order.
 */
using main;
using data;
using bririlin.unity.ui;
using bririlin.unity.util;
using System;
using java.io;

namespace Assets.Scripts.data
{
    public class Challenge : global::data.BaseData
    {
        public static int CHALLENGE_ALL = 0;

        public const int KIND_NONE = 0;

        public const int KIND_FISHING = 1;

        public const int KIND_PLANT = 2;

        public const int KIND_EGG = 3;

        public const int KIND_ALL = 4;

        public const int REWARD_KIND_MONEY = 0;

        public string name_;

        public int kind_;

        public int targetId_;

        public int diff_;

        public int clearNeedScore_;

        public int cost_;

        public int rewardEvent_;

        public string caption_;

        public int talk1_Id_;
        public int talk2_Id_;

        public int tagId_;

        public int restTerm_;

        public int routineTime_;

        /// <summary>
        /// Frame counter advanced by UpDate; routines fire on multiples of routineTime_, and Draw
        /// blinks a sprite using it.
        /// </summary>
        public int frame_;

        /// <summary>
        /// Progress score shown by Draw and compared with the quota in GetClearRate; plant and egg
        /// growth add to it each routine.
        /// </summary>
        public int opt1_;

        public int opt2_;

        public int opt3_;

        public int randSeedVal_;

        public int clearCount_;

        public Challenge()
        {
            Init();
        }

        /// <summary>
        /// Starts a live challenge from the master entry for tagId, so it inherits the master's
        /// clearCount_ and randSeedVal_ as well as its data fields.
        /// </summary>
        public Challenge(int tagId)
        {
            Init();
            AppData.GetTargetChallenge(tagId).Copy(this);
        }

        //no　　　　　　　　id
        //src				Data.csvの行情報
        public Challenge(int no, string src)
        {
            // apdat_ is shared through BaseData, so only the first constructed instance has to
            // fetch it.
            if (apdat_ == null)
            {
                apdat_ = AppData.GetInstance();
            }

            Init();

            // id_ keeps no because Load never writes it; kind_ is set here only to be replaced by
            // the third column in Load.
            id_ = no;
            kind_ = no;
            Load(src);

            randSeedVal_ = AppData.Random(int.MaxValue, true);
        }


        public void Load(string src)
        {
            // Reads twelve tab-separated columns in order: tag id, name, kind, target id, rest
            // hours, difficulty, clear score, cost, reward event, two talk ids and caption.
            int no = 0;
	        string[] bufs = bririlin.unity.util.StringUtil.Split(src, "\t");

            tagId_		= java.lang.JInteger.ParseInt(bufs[no++]);	
            name_		= bufs[no++];
            kind_		= java.lang.JInteger.ParseInt(bufs[no++]);
	        targetId_	= java.lang.JInteger.ParseInt(bufs[no++]);

	        int restHour = java.lang.JInteger.ParseInt(bufs[no++]);

            SetRestTerm(restHour);

	        diff_		    = java.lang.JInteger.ParseInt(bufs[no++]);
	        clearNeedScore_ = java.lang.JInteger.ParseInt(bufs[no++]);
	        cost_		    = java.lang.JInteger.ParseInt(bufs[no++]);
	        rewardEvent_	= java.lang.JInteger.ParseInt(bufs[no++]);

            talk1_Id_ = java.lang.JInteger.ParseInt(bufs[no++]);
            talk2_Id_ = java.lang.JInteger.ParseInt(bufs[no++]);

	        caption_	= bufs[no++];
        }

        /// <summary>
        /// Copies every data and progress field into dst, but not id_; the master instance is the
        /// usual source.
        /// </summary>
        public void Copy(Challenge dst)
        {
            dst.tagId_ = tagId_;
            dst.name_ = name_;
            dst.kind_ = kind_;
            dst.targetId_ = targetId_;

            dst.restTerm_ = restTerm_;

            dst.diff_ = diff_;
            dst.clearNeedScore_ = clearNeedScore_;
            dst.cost_ = cost_;
            dst.rewardEvent_ = rewardEvent_;
            dst.caption_ = caption_;

            dst.routineTime_ = routineTime_;

            dst.frame_ = frame_;


            dst.opt1_ = opt1_;
            dst.opt2_ = opt2_;
            dst.opt3_ = opt3_;

            dst.randSeedVal_ = randSeedVal_;

            dst.talk1_Id_ = talk1_Id_;
            dst.talk2_Id_ = talk2_Id_;

            dst.clearCount_ = clearCount_;
        }



        public void SetRestTerm(int hour)
        {
            // 14400 units per hour, matching GetRestTime_Hour's division by 3600 and then by 4.
            // For example, 2 hours gives 28800.
            restTerm_ = hour * 14400;
        }

        public void Init()
        {
            kind_   = KIND_NONE;

            // UpDate takes frame_ modulo this value, so it must stay nonzero; with 100, routines
            // run every 100th frame.
            routineTime_ = 100;

            restTerm_   = 14400 * 24;// *hour

            name_ = "ああああ";
            clearNeedScore_ = 9999;

            clearCount_ = 0;
        }

	    public void UpDate() 
        {
		    // Wraps the counter to 0 on reaching int.MaxValue so it never overflows.
		    frame_ = ( frame_ + 1 ) % int.MaxValue;	//範囲内に収める

		    // Fishing uses RoutineExe. Plant and egg kinds fall through RoutineExe's switch and
		    // grow through their own methods instead.
		    if( frame_ % routineTime_ == 0 ) 
            {
			    RoutineExe();		//定期的な作業

                //農業だったら成長させる
                if (kind_ == KIND_PLANT)
                {
                    PlantGrowth();
                }

                if (kind_ == KIND_EGG)
                {
                    EggGrowth();
                }
            }
	    }

        public int GetTargetKind()
        {
            return targetId_;
        }

        public void Draw(Graphics g) 
        {
            // An empty challenge draws nothing, not even the timer.
            if( kind_ == Challenge.KIND_NONE) {
			    return;
		    }

		    //ずれ対策 
		    int retouch = 3;
            int windowTop = 43;
            int RankPos = 126;

		    // All three kinds draw the same layout: opt1_ as a four-digit number and the rank
		    // sprite chosen by GetNowRank.
		    switch( kind_ ) 
            {
		        case KIND_FISHING:

                    apdat_.DrawNumImage(g, 29, opt1_, 172, windowTop, 4);
                    apdat_.resCom_.DrawSeb(g, RankPos, windowTop - 1, 31, GetNowRank());
			        break;

                case KIND_PLANT:
                    apdat_.DrawNumImage(g, 29, opt1_, 172, windowTop, 4);
                    apdat_.resCom_.DrawSeb(g, RankPos, windowTop - 1, 31, GetNowRank());
                    break;

                case KIND_EGG:
                    apdat_.DrawNumImage(g, 29, opt1_, 172, windowTop, 4);
                    apdat_.resCom_.DrawSeb(g, RankPos, windowTop -1 , 31, GetNowRank());
                    break;
		    }

		    //カウント数字描画
		    int ho = GetRestTime_Hour();
		    int mi = GetRestTime_Minute();

            AppData.GetInstance().DrawNumImage(g, 83, ho, 93 + retouch - 1 + 2, windowTop, 4);
            apdat_.resCom_.DrawSeb(g, 90 + retouch + 5, windowTop, 83, 10);

            // The minute value is a multiple of ten, so a nonzero value fills both digit slots
            // from 117. A zero is drawn as two separate zeros at 108 and 117 so that "00" still
            // appears.
            if (mi == 0)
            {
                apdat_.DrawNumImage(g, 83, 0, 108 + retouch, windowTop, 4);
                apdat_.DrawNumImage(g, 83, 0, 117 + retouch, windowTop, 4);
            }
            else
            {
                apdat_.DrawNumImage(g, 83, mi, 117 + retouch, windowTop, 4);
            }
            apdat_.resCom_.DrawSeb(g, 67, windowTop - 1, 174);

            int nowHour = apdat_.GetHour();
            // Between 8 and 22 o'clock the extra sprite is hidden. Otherwise it blinks, toggling
            // every 15 frames as frame_/15 alternates between even and odd.
            if(nowHour >= 8 && nowHour<= 22)
            {
                return;
            }

            if(frame_ / 15 % 2 == 0)
            {
                apdat_.resCom_.DrawSeb(g, 86, windowTop - 2, 282);
            }
        }

        

        public int GetRestTime_Hour()
        {
            // Divides by 3600 and then by 4, which is restTerm_/14400, so the result is whole
            // hours. For example, 21000 gives 1.
            int hour = GetRestTerm() / 3600 / 4;
            int minute_10 = GetRestTerm() / 60 / 4 % 60 / 10 * 10;//分の十の位

            return hour;
        }

        public int GetRestTime_Minute()
        {
            int hour = GetRestTerm() / 3600 / 4;
            // Tens of minutes within the hour. For example, 21000/240 = 87, 87 % 60 = 27, floored
            // to 20.
            int minute_10 = GetRestTerm() / 60 / 4 % 60 / 10 * 10;//分の十の位

            return minute_10;
        }

        public void AddTime(int add)
        {
            // Counts the remaining term down; IsEnd becomes true once it reaches zero or below.
            restTerm_ -= add;
        }

        public int GetKind()
        {
            return kind_;
        }

        //条件を満たした時に初めて実行される
        public void FirstExe() 
        {
		    form.GameForm.MakeFishToWater( 40 );
	    }

        public void RoutineExe()
        {
	        switch( kind_ ) 
            {

		        case KIND_FISHING:
                    // The fish cap rises by 10 for each expansion. For example, an expandAmount_
                    // of 2 gives a cap of 40, so 5 fish are added while 40 or fewer are present.
                    int expand = form.GameForm.expandAmount_ * 10; 
			        if( form.GameForm.GetAnimalFishAmount() <= 20 + expand ) 
                    {
				        form.GameForm.MakeFishToWater( 5 );
			        }

			    break;
	        }
        }


	    //終了条件
	    public bool IsEnd() 
        {
		    if( restTerm_ <= 0 ) {
			    return true;
		    }
		    return false;
	    }

        public void EndExe()
        {
		    // The first talk always plays; the second is queued only when the clear rate is at
		    // least 50.
		    MakeTalkForm2( talk1_Id_ );

		    if( GetClearRate() >= 50 ) {
                MakeTalkForm2(talk2_Id_);
		    }
	    }

	    public int GetRestTerm() 
        {
		    return restTerm_;
	    }

        public string GetName()
        {
            return name_;
        }

        public string GetCaption()
        {
            return caption_;
        }


        public int GetClearRate()
        {
            int rate = 0;

            //ノルマ 
            int clearNeedScore = GetClearNeedScore();

            // Uses the master entry's clear count, not this instance's clearCount_, so the quota
            // tracks how often the challenge has really been cleared.
            int clearCount = AppData.GetTargetChallenge(tagId_).GetClearCount();
            // Raises the quota with each clear. For example, a base of 100 with 2 clears gives
            // (100 + 50) * 102 / 100 = 153, and an opt1_ of 80 then gives a rate of 8000/153, or
            // 52.
            clearNeedScore = (clearNeedScore + clearCount * 25) * (clearCount + 100) / 100;

            // The divisor is at least 5 from GetClearNeedScore and only grows with a non-negative
            // clear count, so the division stays finite.
            rate = (int)((float)(opt1_ * 100) / clearNeedScore);

            if (rate > 100)
            {
                rate = 100;
            }

            // A debug or forced-clear flag on the game form overrides the computed rate.
            if (form.GameForm.challengeClearForce_ == true)
            {
                rate = 100;
            }

            return rate;
        }

        public int GetClearNeedScore()
        {
            //ノルマ 
            int clearNeedScore = 0;
            clearNeedScore = clearNeedScore_;


            int diff = 31;
            CompItem compItem = AppData.GetTargetCompItem(diff);
            // Each held copy of comp item 31 cuts the quota by one percent. For example, 10 held
            // with a base of 200 gives 90 * 200 / 100 = 180.
            int diffValue = form.GameForm.GetHaveCompItem(diff);

            clearNeedScore = (100 - diffValue * 1) * clearNeedScore / 100;
             
            // The floor of 5 also covers a negative result when more than 100 copies are held.
            if (clearNeedScore < 5)
            {
                clearNeedScore = 5;
            }

            return clearNeedScore;
        }


        //クリア状況によって、声援の数が決まる
        //声援の数が、報酬に関わってくる。
        public int GetCheerAmount()
        {
            int rankValue = 0;
            
            int rate = GetClearRate();

            // Jitters the clear rate by AppData.Random(40) minus 20, so the same progress can land
            // in neighbouring bands. The bands map 90, 65, 40 and 20 and above to 4 down to 1, and
            // anything lower to 0.
            int rand = AppData.Random(40) - 20 ;
            rate += rand;

            if(rate >= 90)
            {
                rankValue = 4;
            }
            else if(rate >= 65)
            {
                rankValue = 3;
            }
            else if (rate >= 40)
            {
                rankValue = 2;
            }
            else if (rate >= 20)
            {
                rankValue = 1;
            }

            return rankValue;
        }


        public int GetNowRank()
        {
            int rankValue = 0;

            // Bands of 15 percent map the clear rate to ranks 6 down to 0; GetClearRate is
            // recomputed for each test, which is deterministic.
            if (GetClearRate() >= 90)
            {
                rankValue = 6;
            }
            else if(GetClearRate() >= 75)
            {
                rankValue = 5;
            }
            else if(GetClearRate() >= 60)
            {
                rankValue = 4;
            }
            else if (GetClearRate() >= 45)
            {
                rankValue = 3;
            }
            else if(GetClearRate() >= 30)
            {
                rankValue = 2;
            }
            else if (GetClearRate() >= 15)
            {
                rankValue = 1;
            } 
            else
            {
                rankValue = 0;
            }

            return rankValue;
        }

        public int GetCost()
        {
            return cost_;
        }

        public void GetReward()
        {
            // The first clear is judged by the master entry's count; that first clear runs the
            // reward event once for each entry in its moveScript_.
            if (AppData.GetTargetChallenge(tagId_).GetClearCount() == 0)
            {
                //初回報酬
                //イベント取得して
                FixEvent routineEvent = AppData.GetTargetEvent(rewardEvent_);
                //イベント内容によって、変った分を受け取る。

                for (int i = 0; i < routineEvent.moveScript_.Length; i++)
                {
                    routineEvent.ExeEvent(true);
                }
            }
            else
            {
                // Later clears pay medals from this instance's clearCount_. For example, 3 clears
                // at difficulty 5 give 3 * 5 * 2 = 30, shown in an event form and then added.
                int reward = GetClearCount() * diff_ * 2;
                AppData.GetInstance().Push(form.SubForm.MakeEventForm(bririlin.unity.form.MyFormBase.LT("", reward), string.Empty, true));
                form.GameForm.AddMedal(reward);   
            }
        }

        public string GetRewardName()
        {
            string rewardStr = string.Empty;

            return rewardStr;
        }


        //植物の成長を行う
        //どこの耕地が起点かは、最初に変数で設定してあると信じる
        public void PlantGrowth()
        {
            //1 ターゲットを定める。

            int gainValue = 0; 

            // Without a target seedling the routine does nothing and the score does not grow.
            Chip naegi = form.GameForm.GetChallengeNaegi();
            if (naegi == null)
            {
                return;
            }

            int soujiQua_X = (int)naegi.x_;
            int soujiQua_Y = (int)naegi.y_;
            int baseRange = 4;//だいたい

            //栄養にかかわる部分
            float natureValue = 0;

            //水の量
            int waterValue = 0;

            // Scans an 8 by 8 square from x-4 to x+3 and y-4 to y+3, skipping cells outside the 60
            // by 60 grid or without a block.
            for (int i = soujiQua_X - baseRange; i < soujiQua_X + baseRange; i++)
            {
                for (int j = soujiQua_Y - baseRange; j < soujiQua_Y + baseRange; j++)
                {
                    //1 リミッター
                    if (i < 0 || i >= 60 || j < 0 || j >= 60)
                    {
                        continue;
                    }


                    //2 栄養状態を確認
                    Block block = form.GameForm.GetBlockPos(i, j);
                    if (block == null)
                    {
                        continue;
                    } 

                    //3 基本栄養値に設定
                    natureValue += block.GetParamNature_();

                    waterValue += form.GameForm.GetPointWaterAmount(i, j);
                }
            }
            //水による倍率
            double waterRate = (1.0 + Math.Sqrt(waterValue) / 100);

            gainValue = (int)(natureValue * waterRate);
            opt1_ += gainValue;

            //DRAW

            //土地から求める
            int worker_pic_id = naegi.GetQuaX() ;
            int worker_pic_id_yoko = naegi.GetQuaY();

            apdat_.AddEffectScoreUp(worker_pic_id + 15, worker_pic_id_yoko + 5, gainValue);
        }

        /// <summary>
        /// Mirrors PlantGrowth, except that the target is the challenge egg tool instead of a
        /// seedling.
        /// </summary>
        public void EggGrowth()
        {
            //1 ターゲットを定める。

            int gainValue = 0;

            DangeonTool naegi = form.GameForm.GetChallengeEgg();
            if (naegi == null)
            {
                return;
            }

            int soujiQua_X = (int)naegi.x_;
            int soujiQua_Y = (int)naegi.y_;
            int baseRange = 4;//だいたい

            //栄養にかかわる部分
            float natureValue = 0;

            //水の量
            int waterValue = 0;

            // Uses the same 8 by 8 window, grid limits and soil and water sums as PlantGrowth.
            for (int i = soujiQua_X - baseRange; i < soujiQua_X + baseRange; i++)
            {
                for (int j = soujiQua_Y - baseRange; j < soujiQua_Y + baseRange; j++)
                {
                    //1 リミッター
                    if (i < 0 || i >= 60 || j < 0 || j >= 60)
                    {
                        continue;
                    }
                    
                    //2 栄養状態を確認
                    Block block = form.GameForm.GetBlockPos(i, j);
                    if (block == null)
                    {
                        continue;
                    }
                    
                    //3 基本栄養値に設定
                    natureValue += block.GetParamNature_();

                    waterValue += form.GameForm.GetPointWaterAmount(i, j);
                }
            }
            //水による倍率
            double waterRate = (1.0 + Math.Sqrt(waterValue) / 100);

            gainValue = (int)(natureValue * waterRate);
            opt1_ += gainValue;

            //DRAW

            //土地から求める
            int worker_pic_id = naegi.GetQuaX() ;
            int worker_pic_id_yoko = naegi.GetQuaY();

            apdat_.AddEffectScoreUp(worker_pic_id + 15, worker_pic_id_yoko + 5, gainValue);
        }

        /// <summary>
        /// Writes only progress and state fields; descriptive data is restored from the master
        /// entry by LoadInit. opt1_ to opt3_ and clearCount_ are stored as 16-bit shorts, so only
        /// values in that range come back unchanged.
        /// </summary>
        public void Serialize(OutputStream os) {
            bririlin.unity.util.StreamUtil.WriteInt(os, tagId_);
	        bririlin.unity.util.StreamUtil.WriteInt(os, kind_);
            bririlin.unity.util.StreamUtil.WriteInt(os, routineTime_);
            bririlin.unity.util.StreamUtil.WriteInt(os, frame_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)opt1_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)opt2_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)opt3_);
            bririlin.unity.util.StreamUtil.WriteInt(os, restTerm_);
            bririlin.unity.util.StreamUtil.WriteInt(os, randSeedVal_);

            bririlin.unity.util.StreamUtil.WriteShort(os, (short)clearCount_);

            
	    }

        /// <summary>
        /// Must read fields in exactly the order Serialize writes them; LoadInit runs last because
        /// it needs the restored tagId_.
        /// </summary>
        public void Deserialize(InputStream stream, bool nowChallenge)
        {
            //1
            tagId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            kind_ = bririlin.unity.util.StreamUtil.ReadInt(stream);

            routineTime_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            frame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            opt1_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            opt2_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            opt3_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            restTerm_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            randSeedVal_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            clearCount_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            //2
            LoadInit(nowChallenge);
        }

        public void LoadInit(bool nowChallenge)
        {
            Challenge chgData = AppData.GetTargetChallenge(tagId_);
            name_ = chgData.name_;

            // A challenge in progress keeps the kind read from the stream; other entries take the
            // master's kind.
            if (nowChallenge == false)
            {
                kind_ = chgData.kind_;
            }

            targetId_ = chgData.targetId_;

            //restTerm_は すでにロードできているはず

            diff_ = chgData.diff_;
            clearNeedScore_ = chgData.clearNeedScore_;
            cost_ = chgData.cost_;
            rewardEvent_ = chgData.rewardEvent_;
            caption_ = chgData.caption_;

            talk1_Id_ = chgData.talk1_Id_;
            talk2_Id_ = chgData.talk2_Id_;
        }

        //==================================================================

        public void AddClearCount()
        {
            clearCount_ += 1;
        }

        public int GetClearCount()
        {
            return clearCount_;
        }


        /// <summary>
        /// A talk id missing from AppData is logged and skipped, so no form is pushed.
        /// </summary>
        public static void MakeTalkForm2(int talkId)
        {
            Talk talk = AppData.GetTargetTalk(talkId);

            if (talk == null)
            {
                Log.Print("◆◆◆ MakeTalkForm エラー talkId : " + talkId + " ◆◆◆");
                return;
            }

            AppData.GetInstance().Push(form.SubForm.MakeTalkForm(talk));
        }
    }

}
