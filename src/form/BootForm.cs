/*
 * Runs the boot screen, from reading or rebuilding the save data to handing control to the title
 * form. Init restores the system save data, trying three stored copies in turn if the normal read
 * throws. It loads the loading-screen sprites and starts a worker thread that runs Run. Run steps
 * through the boot, optional registration and load states and writes progress into loadCnt_ and
 * loadMax_, which Draw shows as a gauge. Update, on the UI side, reacts to the state the worker
 * sets: it shows an error dialog, or switches to the title form once loading finishes. Load fills
 * resource managers through ThreadLoadResource, then Load2 parses the data tables and the demo map
 * into static arrays on AppData and GameForm.
 */
using System;
using System.Linq;
using java.lang;
using java.util;
using java.io;
using ext.util;
using bririlin.unity.io;
using bririlin.unity.native;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.common.cfg;
using main;
using data;



using Assets.Scripts.data;
using UnityEngine;
using Graphics = bririlin.unity.ui.Graphics;
using Canvas = bririlin.unity.ui.Canvas;


namespace form
{
	/// <summary>
	/// Boot form whose JRunnable Run body does the loading on the JThread created in Init, while
	/// Update and Draw read the state it sets.
	/// </summary>
	public class BootForm : MyFormBase , JRunnable
	{
		public BootForm():base(0)
		{
		}
		
		/// <summary>
		/// Updates per loading dot and per jungle animation frame. frame_ cycles 0..15, so frame 5
		/// draws one dot and frame 13 draws three (i = 4, 8, 12 are all below 13).
		/// </summary>
		const int WAIT = 4;
		/// <summary>
		/// Sprite set indices inside resLoad_, passed as the sebId argument of DrawSeb and
		/// DrawGauge.
		/// </summary>
		const int RESLOAD_SEB_BG      = 0;
		const int RESLOAD_SEB_COPY    = 1;
		const int RESLOAD_SEB_ARGYLL  = 2;
		const int RESLOAD_SEB_GAUGE   = 3;
		const int RESLOAD_SEB_CLOUD_S = 4;
		const int RESLOAD_SEB_CLOUD_L = 5;
		const int RESLOAD_SEB_GROUND  = 6;
		const int RESLOAD_SEB_JUNGLE  = 7;
		const int RESLOAD_SEB_LIGHT   = 8;
		const int RESLOAD_SEB_SKY     = 9;

		/// <summary>
		/// Boot states stored in state_. Each value is also a row index into softLabels_, so it
		/// must stay within its six rows.
		/// </summary>
		const int STATE_BOOT   = 0;
		const int STATE_LOAD   = 1;
		const int STATE_REGIST = 2;
		const int STATE_ERROR  = 3;
		const int STATE_FINISH = 4;
		const int STATE_CM     = 5;

		/// <summary>
		/// Dot animation counter, wrapped to 0..15 in Update and reset to 0 by ChangeState.
		/// </summary>
		int frame_;
		int loop_;
		/// <summary>
		/// Countdown in 50 ms steps used by Run after loading. While it is nonzero, Draw adds no
		/// dots to the status text.
		/// </summary>
		int bowWait_;
		
		/// <summary>
		/// Gauge maximum. Run sets it to 50000, and ThreadLoadResource.Load may rewrite it, since
		/// it is passed by ref.
		/// </summary>
		int loadMax_;
		/// <summary>
		/// Gauge progress, written by ThreadLoadResource.Load through ref on the worker thread and
		/// read by Draw to fill the gauge.
		/// </summary>
		public static int loadCnt_;
		public int drawFrame_;

		/// <summary>
		/// Raw reply from CgiRegist. Run parses its second line as an integer to decide whether to
		/// skip the closing wait.
		/// </summary>
		byte[] regist_;

		int finishAnimFrame_;
		int preFinishState_;

		/// <summary>
		/// Set once the error SubForm has been pushed. From then on, the error branch of Update
		/// only clears forms and watches for a key.
		/// </summary>
		SubForm dialog_;
		string error_;
		Exception e_;

		/// <summary>
		/// Worker thread running Run; Run clears it in its finally block.
		/// </summary>
		JThread th_;

		/// <summary>
		/// Sprite and image resources for the loading screen, read from load.dat in Init and
		/// disposed in Finish.
		/// </summary>
		ResourceManager resLoad_;

		int state_;

		public override string ToString()
		{
			return "BootForm:" + state_;
		}
		
		bool gotoTitle_ = false;
		bool isSend;
		
		/// <summary>
		/// One row per state value. Entry 0 and entry 1 index AppData.softLabels_ for the first two
		/// labels passed to SetSoftLabel.
		/// </summary>
		static readonly int[][] softLabels_ = new int[][] 
		{
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2]
		};
		
		/// <summary>
		/// Once true, DrawGauge draws a full bar whatever the counters say. It is set by Load after
		/// resources load, or by DrawGauge when the count reaches a maximum above 100.
		/// </summary>
		public static bool reachMax_ = false;
		
		/// <summary>
		/// Stays false until DrawGauge sees a positive count with a nonzero maximum; until then,
		/// the bar is drawn empty.
		/// </summary>
		public static bool started_ = false;

		/// <summary>
		/// Prepares save data, input settings and the loading sprites, then starts Run on a new
		/// thread. Any copy-forward of old save fields happens afterward, while that thread is
		/// already running.
		/// </summary>
		public override bool Init()
		{
			base.Init();

			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			
			// On platform SDK level 17 or lower, the minimum screen size on GameForm is lowered to
			// 75.
			if (BririlinPlugin.GetSDK() <= 17)
			{
				GameForm.SCREEN_MIN_SIZE = 75;
			}
            try
            {
                // A false result from LoadSystem leads to InitApp, which builds a fresh record
                // store and default system data. An exception instead falls into the recovery path
                // below.
                if (!apdat_.LoadSystem((byte[])null))
                {
                    InitApp();
                }
            }
            catch (Exception)
            {
                // Pads store 0 to at least 15 records first, so that the ReadRecord calls below
                // have records to read.
                UpdateRecordStore();
                bool flag = false;
                int i = 0;
                // Tries three sources in order: record 10 of store 0, then the "sys" preference,
                // then record 5 of store 0. The first non-empty buffer that parses wins.
                while (i < 3)
                {
                    try
                    {
                        byte[] buf = null;
                        if (i == 0)
                        {
                            buf = RecordStore.ReadRecord(0, 10);
                        }
                        else
                        {
                            if (i == 1)
                            {
                                buf = BririlinPlugin.GetPreference("sys");
                            }
                            else
                            {
                                if (i == 2)
                                {
                                    buf = RecordStore.ReadRecord(0, 5);
                                }
                            }
                        }
                        if ((buf != null) && (buf.Length > 0))
                        {
                            // Parsing with the system save defaults acts as a check. If Load
                            // throws, the empty catch below moves on to the next source before
                            // anything is written.
                            Property prop = new Property(AppData.defSysSaveP_, AppData.defSysSaveI_,
                                AppData.defSysSaveL_, AppData.defSysSaveS_, AppData.defSysSaveB_);
                            prop.Load(buf);
                            prop = null;
                            apdat_.LoadSystem(buf);
                            // The good copy is written back to record 0 of store 0.
                            RecordStore.WriteRecord(0, 0, buf);
                            flag = true;
                            break;
                        }
					}
					catch (Exception)
					{
					}
					i++;
				}
				// No source worked, so the system save data is reset to defaults and saved.
				if (!flag)
				{
					apdat_.InitSystemSaveData();
					apdat_.SaveSystem();
				}
			}
			canvas_.DecideKeyState();
            canvas_.SetKeyRepeatInterval(10);
            canvas_.SetKeyDoubleInterval(4);
			// Loading-screen resources come from load.dat; the argument 3 matches the storage
			// index used to read the file.
			resLoad_ = new ResourceManager(null, null, null
                , null, null, null, null);
			resLoad_.SetRecordNameBits(0);
			resLoad_.Load(Storage.Read(3, false, "load.dat"), 3);


			loop_ = 0;
			bowWait_ = 0;
			Graphics.SetAutoTextLayout(true);
			Graphics.SetOutlineWidth(0.5f);
            canvas_.SetLinearFilterEnable(false);
			// state_ must be STATE_BOOT before the thread starts, because Run only does boot work
			// when it finds that state.
			ChangeState(BootForm.STATE_BOOT);
			error_ = null;
			regist_ = null;
            th_ = new JThread(this);
			th_.Start();

			bool flag1 = false;
			// Each row is {flag index in ints, string index, string index, record number}. With
			// the single row, record 1 is read only while ints[6] is -1.
			var entries = new int[][]
			{
				new int[4]
				{
					6
					, 4
					, 2
					, 1
				}
			};
			foreach (var entry in entries) 
			{
				int i = entry[0];
				int j = entry[1];
				int k = entry[2];
				int l = entry[3];
				if ( apdat_.sysSave_.ints[i] == -1 )
				{
					try
					{
						// Copies the long and the string from the old save record into the system
						// strings, and marks ints[6] as 0 so this happens once. A read or parse
						// failure leaves -1, so the next boot tries again.
						byte[] rec = RecordStore.ReadRecord( 0, l );
						Property prop = new Property(AppData.defSaveP_, AppData.defSaveI_,
							AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
						prop.Load( rec );
						apdat_.sysSave_.ints[i] = 0;
						apdat_.sysSave_.strs[k] = JString.ValueOf( prop.lngs[0] );
						apdat_.sysSave_.strs[j] = prop.strs[0];
						flag1 = true;
					}
					catch(Exception)
					{
					}
				}
			}
			// Saves only if at least one row was copied.
			if( flag1 )
			{
				apdat_.SaveSystem();
			}

			return true;
		}

		/// <summary>
		/// Per-frame step on the UI side. It advances counters, shows errors that Run reports, and
		/// moves to the title form after STATE_FINISH.
		/// </summary>
		public override bool Update()
		{
			base.Update();
			
			if( canvas_.CheckKeyPulse( 2 ) )
			{
				Config.SHOW_DEBUG = !Config.SHOW_DEBUG;
			}
			
			// drawFrame_ wraps to 0 at int.MaxValue instead of overflowing.
			frame_ = (frame_ + 1) % 16;
			drawFrame_ = (drawFrame_ + 1) % (int.MaxValue);
			
			if (state_ == STATE_ERROR)
			{
				// Once the error dialog exists, each update removes all forms. If keypad bit 2048
				// is set, it pushes an SpForm carrying the stored exception.
				if (dialog_ != null)
				{
					formMan_.RemoveAllForms();
					if ((canvas_.GetKeypadState() & 2048) != 0)
					{
						formMan_.Push(new SpForm (e_));
					}


					return true;
				}
				// A SubForm dialog needs the common resources, so it is used only when resCom_ has
				// been loaded. Otherwise a plain Dialog shows error_.
				if (apdat_.resCom_ != null)
				{
					dialog_ = SubForm.MakeDialog(error_);
					return formMan_.Push(dialog_);
				}
				Dialog dialog = new Dialog(0, "ｴﾗｰ");
				dialog.SetText(error_);
				dialog.Show();
				return true;
			}
			else if (state_ == STATE_FINISH)
			{
				// STATE_FINISH becomes STATE_CM with gotoTitle_ set; the following update then
				// switches the current form to the title form.
				gotoTitle_ = true;
				ChangeState(STATE_CM);
			}
			else if (state_ == STATE_CM)
			{
				if (gotoTitle_)
				{
					formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
				}
			}


			// Sleeps 50 ms on every update, which limits how often this form updates.
			JThread.Sleep(50L);

			// isSend makes this call happen once per form instance, and only when IsForeign is 1.
			if (GameDefines.IsForeign == 1 && !isSend)
			{
				TalkingDataGA.DoCallAD(string.Empty);
				isSend = true;
			}

			return true;
		}

		/// <summary>
		/// Fills the whole view with purple and moves the origin so that a 240 x 240 area sits
		/// centred. For example, a width of 320 gives an x origin of 40.
		/// </summary>
		public void SmartBeginPaint(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(70, 28, 142));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
		}

		/// <summary>
		/// Draws the loading box for the load and registration states, then the version text and,
		/// in debug mode, build stamps at the top of the screen.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);

			if( state_ == BootForm.STATE_BOOT )
			{
			}
			else if( state_ == BootForm.STATE_LOAD )
			{
				string str = LT( "ｱﾌﾟﾘ起動中" );
				for( int i = BootForm.WAIT ;
				    i < frame_ && bowWait_ == 0 ; i += BootForm.WAIT )
				{
					str += ".";
				}
				// The status text grows from zero to three dots as frame_ passes 4, 8 and 12.
				LoadBox( g, str, BootForm.loadCnt_, loadMax_ );
			}
			else if( state_ == BootForm.STATE_REGIST )
			{
				string str = LT( "認証中" );
				for( int i = BootForm.WAIT ;
				    i < frame_ && bowWait_ == 0 ; i += BootForm.WAIT )
				{
					str += ".";
				}
				// Registration passes 0 and 0, but LoadBox does not use its counts; the gauge
				// still reads loadCnt_ and loadMax_.
				LoadBox( g, str, 0, 0 );
			}
			
			g.SetOrigin(0, 0);

			string msg = string.Empty;

			if(!formMan_.IsPause())
			{
				string ver;
				if (!GameDefines.ISForShenHe)
				{
				// The major part is the constant 3. The minor part is formatted by
				// StringUtil.FormatString with width 2 and fill character '0'.
				ver = "ver [" + 3 + "." + (bririlin.unity.util.StringUtil.FormatString(JString.ValueOf(0), 2, '0')) + "]";
				}
				else
				{
				ver = "版本 [" + 3 + "." + (bririlin.unity.util.StringUtil.FormatString(JString.ValueOf(0), 2, '0')) + "]";
				}

				g.PushFont(10);
				g.SetColor(255, 255, 255);
				g.DrawStringBold(ver, 2, 2, AppData.COLOR_BLACK);
				g.PopFont();
			}
			
			
			// The build time is divided and multiplied by 1000, which drops milliseconds before
			// formatting.
			long time = TitleForm.GetBuildTime() / 1000;
			msg = TitleForm.FormatDateString(time * 1000, "yyyy-MM-dd HH:mm:ss");
		
			if (Config.DEBUG && !formMan_.IsPause())
			{
			g.SetColor(0, 0, 0);
			g.DrawString("DEBUG MODE", 238, 2, 4);
			g.DrawString("__BUILD_TIMESTAMP__", 238, 19, 4);
			g.DrawString("APK TIMESTAMP:" + msg, 238, 35, 4);
			}
		}
		
		public override bool Resume()
		{
			base.Resume();
			
			return true;
		}
		
		/// <summary>
		/// Releases the loading-screen resources. The null check and reset let this run when
		/// resLoad_ was never set or was already released.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();

			if(resLoad_ != null)
				resLoad_.Dispose();
			resLoad_ = null;
			
			return true;
		}

		/// <summary>
		/// Draws the loading scene inside a vertically centred 240-pixel band, keeping the caller's
		/// x origin, and restores the caller's origin at the end.
		/// </summary>
		public void LoadBox(Graphics g, string str, int cnt, int num)
		{
			int top = (view_.GetGameHeight() - 240) / 2;
			int x = g.GetOriginX();
			int y = g.GetOriginY();
			g.SetOrigin(0, 0);
			g.SetColor(Graphics.GetColorOfRGB(92, 242, 255));
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin(x, top);
			loop_ = (loop_ + 1) % int.MaxValue;
			// The background sprite is tiled every 30 pixels across the full game width.
			for( int i = 0 ; i < view_.GetGameWidth() ; i += 30 )
			{
				resLoad_.DrawSeb( g, i, 0, RESLOAD_SEB_BG );
			}
			resLoad_.DrawSeb( g, 0, 0, RESLOAD_SEB_SKY );
			resLoad_.DrawSeb( g, 0, 135, RESLOAD_SEB_GROUND );
			resLoad_.DrawSeb( g, 0, 32, RESLOAD_SEB_LIGHT );
			// The jungle sprite has 8 frames, each held for WAIT updates. For example, drawFrame_
			// 37 gives 37 / 4 = 9 and 9 % 8 = 1.
			resLoad_.DrawSeb( g, 88, 79, RESLOAD_SEB_JUNGLE, drawFrame_ / BootForm.WAIT % 8);
			// The gauge and text are drawn only when this is the sole form, so they disappear
			// while a dialog is pushed on top.
			if( formMan_.GetFormsNum() == 1)
			{
				DrawGauge( g, RESLOAD_SEB_GAUGE, 69, 202, loadMax_, loadCnt_);
				
				g.SetColor(Graphics.GetColorOfRGB(43, 43, 43));
				g.DrawString(str, 120, 216, 2);
			}
			resLoad_.DrawSeb(g, 240/2, 232, RESLOAD_SEB_COPY);
			
			g.SetOrigin(x, y);
		}

		/// <summary>
		/// Applies the soft labels for the new state and restarts both frame counters. Run calls it
		/// on the worker thread and Update calls it on the UI side.
		/// </summary>
		void ChangeState(int state)
		{
			int[] labelAndFunc = softLabels_[state];
			SetSoftLabel( AppData.softLabels_[ labelAndFunc[0] ],
				AppData.softLabels_[ labelAndFunc[1] ],
				null, null
			);
			
			state_ = state;
			frame_ = 0;
			drawFrame_ = 0;
		}
		
		/// <summary>
		/// First-run setup. It creates store 0 with 15 records in three groups, each a 4 KB header
		/// followed by four 98 KB data records, then saves default system data.
		/// </summary>
		void InitApp()
		{
			app_.SetOrientation(0);
			RecordStore.CreateRecordStore();
			Assets.Scripts.data.MonkeyForBanhao.IsCreateRecordStoreOK = true;
			RecordStore store = null;

			try
			{
				RecordStore rs = store = RecordStore.OpenRecordStore(0);
				int save_header = 4 * 1024;
				int save_data = 98 * 1024;
				rs.AddRecord(save_header);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_header);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_header);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
				rs.AddRecord(save_data);
			}
			finally
			{
				// The store is closed even if adding a record throws; the exception still reaches
				// Init's catch.
				if (store != null)
				{
					store.CloseRecordStore();
				}
				store = null;
			}

			apdat_.InitSystemSaveData();
			apdat_.SaveSystem();
		}

		/*** 
		 * 起動処理を行う
		 */
		public void Run()
		{
			// Initial gauge maximum; Load may replace it through the ref argument.
			loadMax_ = 50000;
			loadCnt_ = 0;
			try
			{
				if (state_ == STATE_BOOT)
				{
					try
					{
						// Raises ints[0] to at least 300 and saves.
						if (apdat_.sysSave_.ints[0] < 300)
						{
							apdat_.sysSave_.ints[0] = 300;
							apdat_.SaveSystem();
						}

						// ints[5] counts down once per boot. When it reaches 0 or less and
						// registration is enabled, registration runs. For example, a stored 1
						// becomes 0 and triggers it.
						apdat_.sysSave_.ints[5]--;
						apdat_.SaveSystem();
						
						if (apdat_.sysSave_.ints[5] <= 0
						    && bririlin.common.cfg.Config.REGIST_ENABLE)
						{
							ChangeState(STATE_REGIST);
						}
						else
						{
							ChangeState(STATE_LOAD);
						}
					}
					catch (Exception ex)
					{
						if (bririlin.common.cfg.Config.PRINT)
						{
                            Log.Info(ex);
						}
						e_ = ex;
						error_ = LT("読み込みに失敗しました。");
						ChangeState(STATE_ERROR);
						return;
					}
				}
				
				if( state_ == STATE_REGIST )
				{
					try
					{
						regist_ = apdat_.CgiRegist( "-1", "0" );
						// After a successful registration, the countdown restarts at 30 boots.
						apdat_.sysSave_.ints[5] = 30;
						apdat_.SaveSystem();
						ChangeState(STATE_LOAD);
					}
					catch(Exception ex)
					{
						if( Config.PRINT )
						{
                            Log.Info(ex);
						}
						e_ = ex;
						error_ = apdat_.GetHttpErrorText();
						ChangeState( STATE_ERROR );
						return;
					}
				}
				
				if( state_ == STATE_LOAD )
				{
					try
					{
						Load();
						apdat_.SaveSystem();
					}
					catch(Exception ex)
					{
						if( Config.PRINT )
						{
                            Log.Info(ex);
						}
						e_ = ex;
						error_ = LT("読み込みに失敗しました。");
						ChangeState( STATE_ERROR );
						return;
					}
				}
				try
				{
					// Default pause of 10 steps of 50 ms, about half a second. It is skipped when
					// the second line of the registration reply parses above 300, or when parsing
					// fails.
					this.bowWait_ = 10;
					if(regist_ != null)
					{
						string[] bufstr = bririlin.unity.util.StringUtil.Split(JString.New(regist_), "\n");
						if(JInteger.ParseInt(bufstr[1]) > 300)
						{
							bowWait_ = 0;
						}
					}
				}
				catch(Exception)
				{
					bowWait_ = 0;
				}
				while( bowWait_ > 0 )
				{
					try
					{
						JThread.Sleep(50L);
					}
					catch(System.Threading.ThreadAbortException){}
					bowWait_--;
					// Key bit 1048576 ends the pause early.
					if( canvas_.CheckKeyPulse( 1048576 ) )
					{
						bowWait_ = 0;
					}
				}
				
				ChangeState( STATE_FINISH );
			}
			finally
			{
				// Runs on every exit, including the early returns after errors. Those returns also
				// skip the site fetch below, so that fetch only starts after STATE_FINISH.
				th_ = null;
			}
			JThread siteThread = new JThread(new System.Threading.ThreadStart(getSelfSite));
			siteThread.Start();
		}

		/// <summary>
		/// Sends a request with the game id and channel, then splits the reply on '@' into entries
		/// for getInfo. A reply without '@' but with '~' is treated as one entry. A null reply
		/// returns at once, and any exception is logged as a warning.
		/// </summary>
		public void getSelfSite()
		{
			int gameId = GameDefines.GAME_ID;
			
			try
			{
				string Stringpay = "&channel=" + ThirdPartyPlatform.ChannelId;
				byte[] requests =  bririlin.unity.io.Http.Connect( cfg.MyConfig.URL_GETSELFSITE  + "pid=" + gameId + Stringpay, null, false);
				if(requests == null)
					return;
				string bufstr = System.Text.Encoding.UTF8.GetString(requests);
				if(bufstr.Contains('@'))
				{
					string[] arrInfo = bufstr.Split('@');
					foreach (var item in arrInfo)
					{
						getInfo(item);
					}
				}else if(bufstr.Contains('~')){
					getInfo(bufstr);
				}
				
			}catch (System.Exception ex){
				Debug.LogWarning(new object[]{
					ex
				});
			}
		}
		/// <summary>
		/// Splits one entry on '~'. Field 0 must parse as an integer, or the exception stops the
		/// remaining entries in getSelfSite. When field 1 is "1", field 2 becomes the site button
		/// URL, so the last such entry wins.
		/// </summary>
		private void getInfo(string info)
		{
			GameDefines.siteArr = info.Split('~');
			int cstate = System.Convert.ToInt32(GameDefines.siteArr[0]);
			if(GameDefines.siteArr[1] == "1"){
				GameDefines.ButtonsURL_SeltSite = GameDefines.siteArr[2];
			}

		}

		/// <summary>
		/// Registers with ThreadLoadResource the resource ids to load plus getter, setter and sound
		/// callbacks, then loads them with progress reported into loadCnt_ and loadMax_. Afterwards
		/// it runs Load2 for the data tables.
		/// </summary>
		public void Load()
		{
			// Each row is {resource id, second value}, passed as is to ThreadLoadResource.Init.
			// The ids must match the cases in both delegates below.
			int[][] regs = 
			{
				new int[]{ 3  , -1   },//com
				new int[]{ 0  , 512  },//block
				new int[]{ 18 , -1   },//animal
				new int[]{ 17 , -1   },//chip
				new int[]{ 20 , -1   },//chip org
				new int[]{ 16 , -1   },//enemy
				new int[]{ 6  , -1   },//body
				new int[]{ 7  , 512  },//head
				new int[]{ 4  , -1   },//effect
				new int[]{ 21 , -1   },//vehicle
				new int[]{ 1  , 256  },//item
				new int[]{ 2  , -1   },//chara
				new int[]{ 15 , -1   } //sound
			};
			ext.util.ThreadLoadResource.Init(regs, null, null);

			ext.util.ThreadLoadResource.RegistGetFunc
			(
				delegate(int rsId)
				{
					switch (rsId)
					{
						case 0: return apdat_.resBlock_;
						case 18: return apdat_.resAnimal_;
						case 17: return apdat_.resChip_;
						case 20: return apdat_.resChipOrg_;
						case 16: return apdat_.resEnemy_;
						case 6: return apdat_.resBody_;
						case 7: return apdat_.resHead_;
						case 4: return apdat_.resEffect_;
						case 21: return apdat_.resVehicle_;
						case 1: return apdat_.resItem_;
						case 3: return apdat_.resCom_;
						case 2: return apdat_.resChara_;
						case 15: return apdat_.resSound_;
						default: return null;
					}
				}
			);
			// The setter stores each loaded manager into its AppData field, and throws for any id
			// it does not know.
			ext.util.ThreadLoadResource.RegistSetFunc
			(
				delegate(int rsId, ResourceManager res)
				{
					switch (rsId)
					{
						case 0: apdat_.resBlock_ = res; break;
						case 18: apdat_.resAnimal_ = res; break;
						case 17: apdat_.resChip_ = res; break;
						case 20: apdat_.resChipOrg_ = res; break;
						case 16: apdat_.resEnemy_ = res; break;
						case 6: apdat_.resBody_ = res; break;
						case 7: apdat_.resHead_ = res; break;
						case 4: apdat_.resEffect_ = res; break;
						case 21: apdat_.resVehicle_ = res; break;
						case 1: apdat_.resItem_ = res; break;
						case 3: apdat_.resCom_ = res; break;
						case 2: apdat_.resChara_ = res; break;
						case 15: apdat_.resSound_ = res; break;
						default: throw new Exception("未対応のリソースID : " + rsId);
					}
				}
			);

			// Sounds whose index appears in AppData.BGM get type 0 and loop count -1. All other
			// non-null sounds get type 1.
			ext.util.ThreadLoadResource.RegistLoadSound
			(
				15,
				delegate(ResourceManager res)
				{
					res.Load( AppData.RSFILENAMESS[1][15], 3 );
					for( int i = 0; i < res.sound.Length; i++)
					{
						int bufi = AppData.Search(AppData.BGM, i);
						if(res.sound[i] != null){
							if( bufi == -1)
							{
								res.sound[i].SetSoundType(1);
							}else{
								res.sound[i].SetSoundType(0);
								res.sound[i].SetLoop(-1);
							}
						}
					}
				}
			);
			// The loader receives sysSave_.bins[3] and returns bytes that are stored back there
			// and saved, so the next boot receives them.
			byte[] regBytes = ext.util.ThreadLoadResource.Load(apdat_.sysSave_.bins[3], ref BootForm.loadCnt_, 
				ref loadMax_);
			apdat_.sysSave_.bins[3] = regBytes;
			apdat_.SaveSystem();
			// Forces the gauge to full while Load2 parses tables, which reports no progress.
			reachMax_ = true;
			Load2();
			bririlin.unity.io.RecordStore.SetListener(new main.RecordStoreResume());
			if (bririlin.common.cfg.Config.PRINT)
			{
				Log.Info("読み込み="+BootForm.loadCnt_+ "/" +loadMax_);
			}
		}
		public void TempLog(string str)
		{

		}


		/// <summary>
		/// Reads the archive in record 14 of store 1 and fills the data tables in order. Later
		/// steps depend on earlier ones: Chip lookups in the map step need chipData_, and the
		/// discover initialisers at the end run after every table is loaded. Any exception is
		/// logged with the current count and rethrown to Run, and the archive is always closed.
		/// </summary>
		public void Load2()
		{
			RecordStore load2rs = RecordStore.OpenRecordStore(1);
			byte[] load2bin = load2rs.ReadRecord(14);
			load2rs.CloseRecordStore();
			
			TempLog ("■1■");
			string[] tmp = null;
			JarInflater jaiDir = null;
			try
			{
				jaiDir = new JarInflater(load2bin);
				InputStream isInput = null;
				TempLog ("■2■");
				
				try
				{
					isInput = jaiDir.GetInputStream("manual.txt");
					byte[] tmpbyte = StreamUtil.Read(isInput);
					// The manual text is split on '|' into pages.
					apdat_.manualTexts_ = StringUtil.Split(JString.New(tmpbyte), "|");
				}
				finally
				{
					if (isInput != null) isInput.Close();
					isInput = null;
				}
				TempLog ("■3■");
				
				try
				{
					// The talk list is cleared first so a repeated load does not append
					// duplicates.
					AppData.talkData_.Clear();
					isInput = jaiDir.GetInputStream("talk.txt");
					byte[] tmpbyte2 = StreamUtil.Read(isInput);
					string[] tmpArr = StringUtil.Split(JString.New(tmpbyte2), "|");
					int[] storyID = new int[tmpArr.Length];
					int[] prefixID = new int[tmpArr.Length];
					string[] talk = new string[tmpArr.Length];
					for (int i = 0; i < tmpArr.Length; i++)
					{
						// Fields are tab separated: 0 is the story id and 1 the prefix id. Field 2
						// is skipped, and fields 3 onward are rejoined with tabs. For example,
						// "1\t2\tx\ta\tb" gives the text "a\tb".
						string[] bufStr = StringUtil.Split(tmpArr[i], "\t");
						storyID[i] = JInteger.ParseInt(bufStr[0]);
						prefixID[i] = JInteger.ParseInt(bufStr[1]);
						talk[i] = "";
						for (int j = 3; j < bufStr.Length; j++)
						{
							talk[i] += bufStr[j]+ ( j != bufStr.Length - 1 ? "\t":"") ;
						}
						Assets.Scripts.data.Talk talkItem = new Assets.Scripts.data.Talk(storyID[i], prefixID[i], talk[i]);
						AppData.talkData_.AddElement(talkItem);
					}
					
				}
				finally
				{
					if (isInput != null) isInput.Close();
					isInput = null;
				}
				
				TempLog ("■4■");
				
				try
				{
					isInput = jaiDir.GetInputStream("news.txt");
					byte[] tmpbyte = StreamUtil.Read(isInput);
					string[] tmpArr = StringUtil.Split(JString.New(tmpbyte), "|");
					apdat_.newsTypes_ = new int[tmpArr.Length];
					apdat_.newsTitles_ = new string[tmpArr.Length];
					apdat_.newsTexts_ = new string[tmpArr.Length];
					for (int i = 0; i < tmpArr.Length; i++)
					{
						// Each news record holds three tab-separated fields: type, title and text.
						string[] bufStr = StringUtil.Split(tmpArr[i], "\t");
						apdat_.newsTypes_[i] = JInteger.ParseInt(bufStr[0]);
						apdat_.newsTitles_[i] = bufStr[1];
						apdat_.newsTexts_[i] = bufStr[2];
					}
				}
				finally
				{
					if (isInput != null) isInput.Close();
					isInput = null;
				}
				TempLog ("■5■");
				
				// Chips start at level 1. Their count sets KIND_CHIP_ALL, which sizes every
				// per-chip array below, so those arrays are reallocated on each load.
				tmp = StringUtil.LoadStringArray(jaiDir, "chip.txt");
				AppData.chipData_ = new data.Chip[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.chipData_[i] = new data.Chip(i, tmp[i]);
					AppData.chipData_[i].lv_ = 1;
				}
				data.Chip.KIND_CHIP_ALL = tmp.Length;
				GameForm.existChipAmount_ = new int[data.Chip.KIND_CHIP_ALL];
				GameForm.discoverChipList_ = new bool[data.Chip.KIND_CHIP_ALL];
				GameForm.lockChipList_ = new bool[data.Chip.KIND_CHIP_ALL];
				GameForm.chipParkExistList_ = new bool[data.Chip.KIND_CHIP_ALL];
				GameForm.existChipKindAmount_ = new int[data.Chip.KIND_CHIP_ALL];
				SubForm.nowInfoChipList_ = new bool[data.Chip.KIND_CHIP_ALL];
				GameForm.chipOrder = new int[data.Chip.KIND_CHIP_ALL];
				GameForm.chipNewFlag_ = new bool[data.Chip.KIND_CHIP_ALL];
				GameForm.chipUnlockCount_ = new int[data.Chip.KIND_CHIP_ALL];
				GameForm.listChipAll_ = JTool.MakeArray<int[][]>(new int[]{data.Chip.KIND_CHIP_ALL, 3});
				
				TempLog ("■6■");
				
				tmp = StringUtil.LoadStringArray(jaiDir, "vehicle.txt");
				AppData.vehicleData_ = new data.Vehicle[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.vehicleData_[i] = new data.Vehicle(i, tmp[i]);
				}
				data.Vehicle.KIND_VEHICLE_ALL = tmp.Length;
				// The vehicle discovery list has a fixed length of 200, independent of the vehicle
				// count.
				GameForm.discoverVehicleList_ = new bool[200];
				
				TempLog ("■7■");
				tmp = StringUtil.LoadStringArray(jaiDir, "basemainskill.txt");
				AppData.baseMainSkillData_ = new data.BaseMainSkill[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.baseMainSkillData_[i] = new data.BaseMainSkill(i, tmp[i]);
				}
				data.BaseMainSkill.KIND_BASE_MAIN_SKILL_ALL = tmp.Length;
				
				TempLog ("■8■");
				
				tmp = StringUtil.LoadStringArray(jaiDir, "basesubskill.txt");
				AppData.baseSubSkillData_ = new data.BaseSubSkill[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.baseSubSkillData_[i] = new data.BaseSubSkill(i, tmp[i]);
				}
				data.BaseSubSkill.KIND_BASE_SUB_SKILL_ALL = tmp.Length;
				
				TempLog ("■9■");
				
				tmp = StringUtil.LoadStringArray(jaiDir, "landmark.txt");
				AppData.landmarkData_ = new data.LandMark[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.landmarkData_[i] = new data.LandMark(i, tmp[i]);
				}
				data.LandMark.KIND_LANDMARK_ALL = tmp.Length;
				
				TempLog ("■10■");
				tmp = StringUtil.LoadStringArray(jaiDir, "balloon.txt");
				// The balloon table is sized to the line count before LoadFukidashi fills it line
				// by line.
				GameForm.FUKIDASHI_DATA = JTool.MakeArray<string[][]>(new int[]{tmp.Length, 2});
				for( int i = 0; i < tmp.Length; i++)
				{
					GameForm.LoadFukidashi(tmp[i]);
				}
				
				TempLog ("■11■");
				tmp = StringUtil.LoadStringArray(jaiDir, "block.txt");
				AppData.blockData_ = new data.Block[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.blockData_[i] = new data.Block(i, tmp[i]);
				}
				GameForm.digBlockDontGetItem_ = JTool.MakeArray<int[][]>(new int[]{tmp.Length, 3});
				for( int i = 0 ; i < tmp.Length ; i++ )
				{
					for( int j = 0 ; j < 3 ; j++ )
					{
						GameForm.digBlockDontGetItem_[i][j] = 0;
					}
				}
				
				TempLog ("■12■");
				tmp = StringUtil.LoadStringArray(jaiDir, "blockPrefix.txt");
				AppData.blockPrefixData_ = new Assets.Scripts.data.BlockPrefix[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.blockPrefixData_[i] = new Assets.Scripts.data.BlockPrefix(i, tmp[i]);
				}
				
				TempLog ("■13■");
				tmp = StringUtil.LoadStringArray(jaiDir, "award.txt");
				AppData.awardData_ = new Assets.Scripts.data.Award[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.awardData_[i] = new Assets.Scripts.data.Award(i, tmp[i]);
				}
				GameForm.allCouncourAmount_ = tmp.Length;
				
				TempLog ("■14■");
				
				//全ての座標
				int[][] bufAllBlockKind = JTool.MakeArray<int[][]>(new int[]{60, 60});
				// Decoration chip buffers for the demo map, where -1 means that cell has no chip.
				int[][] bufAllBlockTop = JTool.MakeArray<int[][]>(new int[]{60, 60});
				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						bufAllBlockKind[i][j] = -1;
						bufAllBlockTop[i][j] = -1;
					}
				}
				
				TempLog ("■15■");
				// Fills the 60 x 60 x 6 block grid with new blocks that carry their own position
				// before the map is applied.
				for (int i = 0; i < 60; i++)
				{
					for (int j = 0; j < 60; j++)
					{
						for (int k = 0; k < 6; k++)
						{
							GameForm.allBlock_[i][j][k] = new data.Block();
							data.Block newBlock = new data.Block();
							newBlock.SetPos(i, j, k);
							newBlock.SetArrayPos(i, j, k, true);
							GameForm.allBlock_[i][j][k] = newBlock;
						}
					}
				}
				TempLog ("■16■");
				
				//特定の場所
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "spot.txt");
				// Spot, zone, name and event lists are emptied before parsing so that their
				// contents are replaced, not appended.
				GameForm.spotAll_.RemoveAllElements();
				GameForm.spotNameAll_.RemoveAllElements();
				GameForm.spotEffAll_.RemoveAllElements();
				for (int i = 0; i < tmp.Length; i++)
				{
					GameForm.LoadSpot(tmp[i]);
				}
				TempLog ("■17■");
				
				//特殊なゾーン
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "zone.txt");
				GameForm.zoneAll_.RemoveAllElements();
				GameForm.zoneNameAll_.RemoveAllElements();
				GameForm.zoneEffAll_.RemoveAllElements();
				for (int i = 0; i < tmp.Length; i++)
				{
					GameForm.LoadZone(tmp[i]);
				}
				TempLog ("■18■");
				
				//地区名
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "name.txt");
				GameForm.nameData_.RemoveAllElements();
				for (int i = 0; i < tmp.Length; i++)
				{
					GameForm.LoadNameData(tmp[i]);
				}
				TempLog ("■19■");
				
				//決まったイベント
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "event.txt");
				GameForm.eventData_.RemoveAllElements();
				for (int i = 0; i < tmp.Length; i++)
				{
					data.FixEvent bufData = new data.FixEvent();
					bufData.DataLoad(tmp[i]);
					GameForm.eventData_.AddElement(bufData);
				}
				TempLog ("■20■");
				
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "item.txt");
				AppData.itemData_ = new data.Item[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.itemData_[i] = new data.Item(i, tmp[i]);
				}
				// The item count sets ITEM_ALL and sizes haveItemAll_.
				data.Item.ITEM_ALL = tmp.Length;
				GameForm.haveItemAll_ = new int[data.Item.ITEM_ALL];
				
				TempLog ("■21■");
				
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "compItem.txt");
				AppData.compItemData_ = new Assets.Scripts.data.CompItem[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.compItemData_[i] = new Assets.Scripts.data.CompItem(i, tmp[i]);
				}
				Assets.Scripts.data.CompItem.COMPITEM_ALL = tmp.Length;
				GameForm.haveCompItemAll_ = new int[Assets.Scripts.data.CompItem.COMPITEM_ALL];

				Assets.Scripts.data.CompItem.estList = new int[tmp.Length];

				TempLog ("■22■");
				
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "rival.txt");
				AppData.rivalData_ = new Assets.Scripts.data.Rival[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.rivalData_[i] = new Assets.Scripts.data.Rival(i, tmp[i]);
				}
				Assets.Scripts.data.Rival.RIVAL_ALL = tmp.Length;
				
				TempLog ("■23■");
				
				//デモプレイ用
				try
				{
					isInput = jaiDir.GetInputStream("park.map");
					byte[] tmp2 = StreamUtil.Read(isInput);
					string[] tmp2Arr = StringUtil.Split(JString.New(tmp2), "\n");
					
					//マップデータ用
					int[] bufkind = new int[tmp2Arr.Length];
					int[] bufparam = new int[tmp2Arr.Length];
					int[] bufhp = new int[tmp2Arr.Length];
					int[] bufdrop = new int[tmp2Arr.Length];
					int[] bufmn = new int[tmp2Arr.Length];
					int[] bufitemmn = new int[tmp2Arr.Length];
					int[] bufitemid = new int[tmp2Arr.Length];
					byte[] bufnb = new byte[tmp2Arr.Length];
					byte[] buftype = new byte[tmp2Arr.Length];
					short[] bufitem = new short[tmp2Arr.Length];
					
					
					int num = 0;
					for (int i = 2; i < tmp2Arr.Length - 1; i++)
					{
						if (num >= 3600)
						{
							break;
						}
						string[] bufArr = StringUtil.Split(tmp2Arr[i], "\t");
						bufkind[i] = JInteger.ParseInt(bufArr[0]);
						bufparam[i] = JInteger.ParseInt(bufArr[1]);
						bufhp[i] = JInteger.ParseInt(bufArr[2]);
						bufdrop[i] = JInteger.ParseInt(bufArr[3]);
						bufmn[i] = JInteger.ParseInt(bufArr[4]);
						bufitemmn[i] = JInteger.ParseInt(bufArr[5]);
						bufitemid[i] = JInteger.ParseInt(bufArr[6]);
						bufnb[i] = (byte)JByte.ParseByte(bufArr[7]);
						buftype[i] = (byte)JByte.ParseByte(bufArr[8]);
						bufitem[i] = JShort.ParseShort(bufArr[9]);
						
						// Field 2 gives the column height, except that kind 3 always has height 1.
						int setValue = bufhp[i];
						if (bufkind[i] == 3)
						{
							setValue = 1;
						}
						//左下初めに補正
						int setPosX = num % 60;
						int setPosY = 60 - num / 60 - 1;
						
						// Layers below 5 - setValue are removed and layers 5 down to 5 - setValue
						// are kept or created. For example, setValue 2 clears layers 2..0 and
						// keeps 5, 4 and 3.
						for (int j = 5 - setValue - 1; j >= 0; j--)
						{
							GameForm.allBlock_[setPosY][setPosX][j] = null;
						}
						
						for (int j = 5; j >= 5 - setValue; j--)
						{
							if (GameForm.allBlock_[setPosY][setPosX][j] == null)
							{
								GameForm.allBlock_[setPosY][setPosX][j] = new data.Block();
							}
							// Kind 3 also gets a water amount of 100. Kind 9 is stored as kind 10,
							// while originalAllBlockKind_ keeps the kind read from the file.
							if (bufkind[i] == 3)
							{
								GameForm.allBlock_[setPosY][setPosX][j].kind_ = bufkind[i];
								GameForm.allBlock_[setPosY][setPosX][j].waterAmount_ = 100;
							}
							else if(bufkind[i] == 9){
								GameForm.allBlock_[setPosY][setPosX][j].kind_  = 10;
							}else{
								GameForm.allBlock_[setPosY][setPosX][j].kind_ = bufkind[i];
							}
							GameForm.originalAllBlockKind_[setPosY][setPosX] = bufkind[i];
							
							//チップがおいてある
							if (bufitemmn[i] != -1)
							{
								// The chip kind is remapped for array use, 2 to 59 and 56 to 24,
								// and kept with the field 6 value for placement after the map is
								// built.
								data.Chip bufChip = AppData.GetTargetChip(bufitemmn[i]);
								int setChipKind = bufChip.kind_;
								//配列で使う時はIDを変換する
								if (setChipKind == 2)
								{
									setChipKind = 59;
								}
								else if (setChipKind == 56)
								{
									setChipKind = 24;
								}
								bufAllBlockKind[setPosY][setPosX] = setChipKind;
								bufAllBlockTop[setPosY][setPosX] = bufitemid[i];
							}
							
							int getItemNum = bufitem[i];
							// Only the top layer's pass records the buried item.
							if (j == 5)
							{
								GameForm.buryItemTemp_[setPosY][setPosX] = getItemNum;
							}
						}
						
						num++;
					}
					
					//古い座標を保存する
					for (int y = 0; y < 60; y++)
					{
						for (int x = 0; x < 60; x++)
						{
							for (int n = 0; n < 6; n++)
							{
								// Copy is called with a new defAllBlock_ entry for each non-null
								// block. This runs before the layer 5 pass below, so that pass's
								// changes are not included.
								if (GameForm.allBlock_[y][x][n] != null)
								{
									GameForm.defAllBlock_[y][x][n] = new data.Block();
									GameForm.allBlock_[y][x][n].Copy(GameForm.defAllBlock_[y][x][n]);
								}
							}
						}
					}
					//黒いブロック　tempのみ
					for (int y = 0; y < 60; y++)
					{
						for (int x = 0; x < 60; x++)
						{
							// Layer 5 of every cell gets kind 46 when layer 4 is empty and kind 5
							// otherwise.
							if (GameForm.allBlock_[y][x][5] == null)
							{
								GameForm.allBlock_[y][x][5] = new data.Block();
							}
							if (GameForm.allBlock_[y][x][4] == null)
							{
								GameForm.allBlock_[y][x][5].kind_ = 46;
							}
							else
							{
								GameForm.allBlock_[y][x][5].kind_ = 5;
							}
						}
					}
					
					//トップブロックの情報を作る
					GameForm.CulcDepthTopKindMap();
					
					//置けるかどうかの状態も行う
					GameForm.InitCanSetChip();
					
					//装飾チップをおく処理
					for (int y = 0; y < 60; y++)
					{
						for (int x = 0; x < 60; x++)
						{
							if (bufAllBlockKind[y][x] != -1)
							{
								// Chips are placed only after the top-kind map and placement state
								// have been computed from the finished blocks.
								GameForm.SetChipToMap(bufAllBlockKind[y][x], bufAllBlockTop[y][x], y, x, true);
							}
						}
					}
					TempLog ("■24■");
				}
				finally
				{
					TempLog ("■25■");
					if (isInput != null)
						isInput.Close();
					isInput = null;
				}

				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "direction.txt");
				for (int i = 0; i < tmp.Length; i++)
				{
					// Each direction.txt line goes to GameForm.LoadExcelChNeedExp.
					GameForm.LoadExcelChNeedExp(tmp[i]);
				}
				TempLog ("■26■");

				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "area.txt");
				AppData.areaData_ = new Assets.Scripts.data.Area[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.areaData_[i] = new Assets.Scripts.data.Area(i, tmp[i]);
				}
				Assets.Scripts.data.Area.AREA_ALL = tmp.Length;
				// The area count sizes the area ownership, discovery, lock, amount and new-flag
				// arrays.
				GameForm.haveAreaAll_ = new int[Assets.Scripts.data.Area.AREA_ALL];
				GameForm.discoverAreaList_ = new bool[Assets.Scripts.data.Area.AREA_ALL];
				GameForm.lockAreaList_ = new bool[Assets.Scripts.data.Area.AREA_ALL];
				GameForm.allAreaAmountList_ = new int[Assets.Scripts.data.Area.AREA_ALL];
				GameForm.areaNew_ = new int[Assets.Scripts.data.Area.AREA_ALL];

				TempLog ("■27■");
				tmp = bririlin.unity.util.StringUtil.LoadStringArray(jaiDir, "animal.txt");
				AppData.animalData_ = new data.Animal [tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.animalData_[i] = new data.Animal(i, tmp[i]);
				}
				GameForm.summonOKAnimalList_ = new bool[tmp.Length];
				GameForm.allAnimalAmountList_ = new int[tmp.Length];
				// The animal count sizes the summon arrays and sets Animal.KIND_ALL.
				GameForm.allAnimalSummonData_ = JTool.MakeArray<int[][]>(new int[2]{AppData.animalData_.Length, 3});
				//最初の動物の数だけ変わる数
				data.Animal.KIND_ALL = tmp.Length;
				
				TempLog ("■28■");
				tmp = StringUtil.LoadStringArray(jaiDir, "challenge.txt");
				AppData.challengeData_ = new Assets.Scripts.data.Challenge[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.challengeData_[i] = new Assets.Scripts.data.Challenge(i, tmp[i]);
				}
				Assets.Scripts.data.Challenge.CHALLENGE_ALL = tmp.Length;
				
				TempLog ("■29■");
				tmp = StringUtil.LoadStringArray(jaiDir, "band.txt");
				AppData.bandData_ = new Assets.Scripts.data.Band[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.bandData_[i] = new Assets.Scripts.data.Band(i, tmp[i]);
				}
				Assets.Scripts.data.Band.BAND_ALL = tmp.Length;
				GameForm.bandPermitFlag_ = JTool.MakeArray<int[][]>(new int[2]{Assets.Scripts.data.Band.BAND_ALL, 3});
				
				TempLog ("■30■");
				tmp = StringUtil.LoadStringArray(jaiDir, "invest.txt");
				AppData.investData_ = new Assets.Scripts.data.Invest[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.investData_[i] = new Assets.Scripts.data.Invest(i, tmp[i]);
				}
				Assets.Scripts.data.Invest.INVEST_ALL = tmp.Length;
				GameForm.investAvailable_ = new int[Assets.Scripts.data.Invest.INVEST_ALL];
				GameForm.newFlagInvest_ = new bool[Assets.Scripts.data.Invest.INVEST_ALL];
				GameForm.investAvailableIdOrder_ = new int[Assets.Scripts.data.Invest.INVEST_ALL];
				GameForm.nowInvestIdOrder_ = new int[Assets.Scripts.data.Invest.INVEST_ALL];
				
				TempLog ("■31■");
				tmp = StringUtil.LoadStringArray(jaiDir, "research.txt");
				AppData.researchData_ = new Assets.Scripts.data.Research[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.researchData_[i] = new Assets.Scripts.data.Research(i, tmp[i]);
				}
				Assets.Scripts.data.Research.RESEARCH_ALL = tmp.Length;
				GameForm.researchAvailable_ = new int[Assets.Scripts.data.Research.RESEARCH_ALL];
				GameForm.newFlagResearch_ = new bool[Assets.Scripts.data.Research.RESEARCH_ALL];
				GameForm.researchAvailableIdOrder_ = new int[Assets.Scripts.data.Research.RESEARCH_ALL];
				GameForm.nowResearchIdOrder_ = new int[Assets.Scripts.data.Research.RESEARCH_ALL];
				
				TempLog ("■32■");
				tmp = StringUtil.LoadStringArray(jaiDir, "quest.txt");
				AppData.questData_ = new Assets.Scripts.data.BBSData[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					// Quest and labo records share BBSData; the last argument is 0 for quests and
					// 1 for labo entries.
					AppData.questData_[i] = new Assets.Scripts.data.BBSData(true, i, tmp[i], 0);
				}
				GameForm.QUEST_ALL = tmp.Length;
				
				TempLog ("■33■");
				tmp = StringUtil.LoadStringArray(jaiDir, "labo.txt");
				AppData.laboData_ = new Assets.Scripts.data.BBSData[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					AppData.laboData_[i] = new Assets.Scripts.data.BBSData(true, i, tmp[i], 1);
				}
				GameForm.LABO_ALL = tmp.Length;
				
				TempLog ("■34■");
				// The raw character and job lines are kept on apdat_ as well as parsed into
				// AppData arrays.
				apdat_.characterSource_ = StringUtil.LoadStringArray(jaiDir, "charas.txt");
				AppData.characters_ = new data.Character[apdat_.characterSource_.Length];
				for (int i = 0; i < apdat_.characterSource_.Length; i++)
				{
					AppData.characters_[i] = new data.Character(i, apdat_.characterSource_[i]);
				}
				GameForm.nowHumanExist_ = new bool[AppData.characters_.Length];
				
				TempLog ("■35■");
				apdat_.jobSource_ = StringUtil.LoadStringArray(jaiDir, "job.txt");
				AppData.jobData_ = new data.Job[apdat_.jobSource_.Length];
				for (int i = 0; i < apdat_.jobSource_.Length; i++)
				{
					AppData.jobData_[i] = new data.Job(i, apdat_.jobSource_[i]);
				}
				GameForm.discoverJobList_ = new bool[apdat_.jobSource_.Length];
				// Discovery state is initialised once the chip, area, character and job tables
				// exist.
				GameForm.InitDiscoverAll();
				GameForm.InitDiscoverAreaAll();
				TempLog ("■36■");
				
				Assets.Scripts.data.BBSData.LoadRewardData();
				TempLog ("■37■");
				return;
			}
		    catch(System.Exception ex)
		    {
				if (bririlin.common.cfg.Config.PRINT)
				{
					Log.Info("読み込み="+BootForm.loadCnt_);
				}
				throw ex;
			}
			finally
			{
				if (jaiDir != null) jaiDir.Close();
				jaiDir = null;
			}
		}

		static Vector classLoad_;

		/// <summary>
		/// Builds one SubForm, one MainPanel and one TextLayout the first time it runs, and keeps
		/// them in the static vector.
		/// </summary>
		void ClassLoad()
		{
			if (classLoad_ == null)
			{
				classLoad_ = new Vector();
				classLoad_.AddElement(new SubForm());
				classLoad_.AddElement(new panel.MainPanel());
				classLoad_.AddElement(new bririlin.unity.ui.TextLayout());
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Draws the gauge frame, then a fill whose width is nowVal / maxVal of the inner width.
		/// For example, a frame width of 102 gives a bar of 100, and 12500 of 50000 fills 25
		/// pixels.
		/// </summary>
		public void DrawGauge(Graphics g, int sebId, int x, int y,
		                      int maxVal, int nowVal)
		{
			if(nowVal > 0 && maxVal != 0)
			{
				started_ = true;
			}
			// The maxVal > 100 test keeps an empty 0-of-0 call from marking the bar as full.
			if( nowVal >= maxVal && maxVal > 100 )
			{
				reachMax_ = true;
				nowVal = maxVal;
			}
			else if(reachMax_)
			{
				nowVal = maxVal;
			}
			int[] bg = resLoad_.seb[sebId].GetSprite(0, 0);
			int[] g1 = resLoad_.seb[sebId].GetSprite(1, 0);
			// Frame width comes from entry 4 of sprite 0 and fill height from entry 3 of sprite 1.
			// The fill starts 1 pixel inside the frame on each side.
			int width = bg[4];
			int height = g1[3];
			int barWidth = width - 2;
			int gWidth = 0;
            gWidth = (int)((double)nowVal / (double)maxVal * barWidth);
			if (reachMax_)
			{
				gWidth = barWidth;
			}
			if (gWidth > barWidth)
			{
				gWidth = barWidth;
			}
			// Until any progress has been seen, the bar stays empty even when reachMax_ is set.
			if (!started_)
			{
				gWidth = 0;
			}
			resLoad_.DrawSeb(g, x, y, sebId, 0);
			g.DrawImage(resLoad_.img[bg[1]], x + 1, y + 1, 1, height, gWidth, g1[5]);
		}

		/// <summary>
		/// Pads store 0 to at least 15 records without touching existing ones. Records 0, 5 and 10
		/// get 50 KB headers and the rest 200 KB. Each check adds one record when the count is at
		/// most that index. For example, 12 existing records gain three, at checks 12, 13 and 14.
		/// </summary>
		public void UpdateRecordStore()
		{
			RecordStore store = null;
			try
			{
				store = RecordStore.OpenRecordStore(0);
				int HEADER = 50*1024;
				int MAXI_BYTES = 200*1024;
				if (0 >= store.GetNumRecords())
				{
					store.AddRecord(HEADER);
				}
				
				if (1 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (2 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (3 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (4 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (5 >= store.GetNumRecords())
				{
					store.AddRecord(HEADER);
				}
				
				if (6 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (7 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (8 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (9 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (10 >= store.GetNumRecords())
				{
					store.AddRecord(HEADER);
				}
				
				if (11 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (12 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (13 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
				
				if (14 >= store.GetNumRecords())
				{
					store.AddRecord(MAXI_BYTES);
				}
			}
			finally
			{
				if (store != null)
				{
					store.CloseRecordStore();
				}
				store = null;
			}
		}
	}
}
