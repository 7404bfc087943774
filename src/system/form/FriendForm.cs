/*
 * Drives the whole friend feature as one form class whose behaviour is picked by type_: nickname
 * entry and rename, the paged friend list, ID search, application, approval, refusal and deletion
 * dialogs, error messages, a help page and the play-time and new-friend bonus animations. Each
 * screen is a separate FriendForm instance pushed on the form stack. Every frame, Update
 * dispatches to the branch of _update for type_, and Draw calls _draw, which mirrors the same
 * dispatch. Network work goes through Connect, which runs it on a JThread while th_ is set and
 * leaves a callback in done_ for the next _update to run on the form's own thread. Shared friend
 * state lives in the FriendData singleton, and the static sprite sheet resFriend_ is loaded once
 * from Init.
 */
using System;
using java.lang;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.graph;
using bririlin.unity.surface;
using bririlin.unity.io;
using bririlin.common.cfg;
using form;
using main;
using surface;
using system.friend.ui;
using system.friend;

namespace system.form {
	/// <summary>
	/// Screens chain by constructing a new FriendForm of the wanted type, copying friend_ into it
	/// when the dialog concerns one person, and calling Push; Pop closes the current one. Both
	/// _update and _draw test type_ in long else-if chains, so a new screen kind needs a branch in
	/// each and a row in softLabels_.
	/// </summary>
	public class FriendForm : MyFormBase
	{
		/// <summary>
		/// Form ID handed to the base constructor by both constructors, so every screen of this
		/// class shares it.
		/// </summary>
		public const int FORMID_FRIEND = 901;

		/// <summary>
		/// Screen kinds stored in type_. They are also row indices into softLabels_, so they must
		/// stay the contiguous values 0 to 15 and match that table's row count.
		/// </summary>
		public const int TYPE_INPUT_NAME = 0;
		public const int TYPE_RENAME = 1;
		public const int TYPE_FRIEND_LIST = 2;
		public const int TYPE_SEARCH = 3;
		public const int TYPE_APPLY = 4;
		public const int TYPE_APPLY_CONFIRM = 5;
		public const int TYPE_APPROVE = 6;
		public const int TYPE_APPROVE2 = 7;
		public const int TYPE_REFUSE = 8;
		public const int TYPE_REFUSE2 = 9;
		public const int TYPE_ERROR_MSG = 10;
		public const int TYPE_ABOUT_FRIEND = 11;
		public const int TYPE_PLAY_BONUS1 = 12;
		public const int TYPE_PLAY_BONUS2 = 13;
		public const int TYPE_NEW_FRIEND_BONUS1 = 14;
		public const int TYPE_NEW_FRIEND_BONUS2 = 15;
		/// <summary>
		/// Frame at which the first bonus screens and the approval result start accepting input and
		/// show their buttons; the bonus screens also switch from the talking to the clapping
		/// characters here.
		/// </summary>
		const int PLAY_BONUS_END_FRAME =  24;
		/// <summary>
		/// Frame at which the second bonus screens accept the closing key; confirming earlier jumps
		/// frame_ straight to this value.
		/// </summary>
		const int PLAY_BONUS2_END_FRAME =  50;
		/// <summary>
		/// Rows per page of the friend list. A cursor equal to this value means the command row
		/// under the rows, so select_ runs from 0 to 5 on the list.
		/// </summary>
		const int FRIEND_LIST_MAX =  5;
		
		/// <summary>
		/// Screen kind chosen at construction. PopToList reads it on other instances to find the
		/// list.
		/// </summary>
		public int type_;
		/// <summary>
		/// Animation counter advanced once per _update on the timed screens (approval result and
		/// bonuses) and read by _draw to stage the animation.
		/// </summary>
		int frame_;
		/// <summary>
		/// Cursor on the current screen: 0 or 1 for two-button dialogs, or on the list a row 0..4
		/// or the command row 5. Touch input writes it through SetTouchValue.
		/// </summary>
		int select_;
		/// <summary>
		/// Secondary cursor. On the list it picks the left (0) or right (1) command when select_ is
		/// the command row; on the search screen a nonzero value, set by touching the own-ID box,
		/// requests mailing the ID.
		/// </summary>
		int select2_;
		/// <summary>
		/// Page of the friend list; a slot index is page_*FRIEND_LIST_MAX plus the row.
		/// </summary>
		int page_;
		/// <summary>
		/// Ticket count shown and granted by a play-bonus result screen, captured from GetPlayBonus
		/// when the first bonus screen is confirmed.
		/// </summary>
		int value1_;
		
		/// <summary>
		/// Frame counter for looping sprite animations and command-button effects, wrapped modulo
		/// int.MaxValue so it never goes negative.
		/// </summary>
		int loopCounter_;
		
		/// <summary>
		/// Last dialog pushed from the approve or refuse screens.
		/// </summary>
		FriendForm next_;
		/// <summary>
		/// Text being edited (nickname or searched ID), or the sub line of an error message form.
		/// </summary>
		string text_;
		string text2_;
		/// <summary>
		/// Pre-laid-out text for the error heading or the help page; only those two screen kinds
		/// set it.
		/// </summary>
		TextLayout textLay_;
		/// <summary>
		/// FriendData singleton cached in Init; Update and Draw rely on Init having run first.
		/// </summary>
		FriendData friendData_;
		
		/// <summary>
		/// Person the dialog is about. It is set by whoever pushes an apply, approve, refuse or
		/// new-friend result screen, and those screens dereference it without null checks.
		/// </summary>
		public Friend friend_;
		
		/// <summary>
		/// Worker thread of a running Connect. Non-null means a request is in flight: input is
		/// ignored, only the connecting screen is drawn and soft labels are blanked.
		/// </summary>
		java.lang.JThread th_;
		/// <summary>
		/// Callback left by the worker when it ends; the next _update takes it and runs it on the
		/// form thread.
		/// </summary>
		System.Func<bool> done_;
	
		/// <summary>
		/// Leaves type_ at 0 (TYPE_INPUT_NAME) unless the caller sets it, as MakeErrorMsgForm does.
		/// </summary>
		public FriendForm() : base(FORMID_FRIEND){
		}

		public FriendForm(int type)  : base(FORMID_FRIEND){
			type_ = type;
			select_ = 0;
		}
		
		public override string ToString() {
			return "FriendForm:"+type_;
		}
		
		/// <summary>
		/// Per screen kind, the left and right soft label indices into AppData.softLabels_, indexed
		/// by type_. The update code closes a screen on IsPushSoftLabel(1) and, on the list only,
		/// opens rename on 12. Rows of zeros leave both labels on entry 0.
		/// </summary>
		static readonly int[][] softLabels_ = {
			new int[]{0, 1},//0
			new int[]{0, 1},//1
			new int[]{12, 1},//2
			new int[]{0, 1},//3
			new int[]{0, 1},//4
			new int[]{0, 1},//5
			new int[]{0, 1},//6
			new int[2],//7
			new int[]{0, 1},//8
			new int[]{0, 1},//9
			new int[]{0, 1},//10
			new int[]{0, 1},//11
			new int[2],//12
			new int[2],//13
			new int[2],//14
			new int[2],//15
		};

		//Graphics
		public static readonly  int COLOR_WHITE = Graphics.GetColorOfRGB(0xff,0xff,0xff);
		public static readonly  int COLOR_BLACK =Graphics.GetColorOfRGB(0x0,0x0,0x0);
		public static readonly  int COLOR_RED =Graphics.GetColorOfRGB(0xff,0x00,0x00);
		public static readonly  int COLOR_GREEN =Graphics.GetColorOfRGB(0x0,0xff,0x00);
		public static readonly  int COLOR_BLUE =Graphics.GetColorOfRGB(0x0,0x0,0xff);
		public static readonly  int COLOR_AQUA =Graphics.GetColorOfRGB(0,128,0xff);
		/// <summary>
		/// Friend sprite sheet shared by all instances. It stays null until LoadResource succeeds;
		/// if friend.dat cannot be read, sprite access in _draw throws and Draw logs the exception.
		/// </summary>
		internal static ResourceManager resFriend_;
		
		
		// resImageSeb
		internal static readonly  int RESFRIEND_SEB_TRIAL = 0;
		internal static readonly  int RESFRIEND_SEB_STUDENT = 1;
		internal static readonly  int RESFRIEND_SEB_OBJ01 = 2;
		internal static readonly  int RESFRIEND_SEB_EXCLAMATION_MARK00 = 3;
		internal static readonly  int RESFRIEND_SEB_EFFECT00 = 4;
		internal static readonly  int RESFRIEND_SEB_FOUNDATION = 5;
		internal static readonly  int RESFRIEND_SEB_JUMP_ASSIST00 = 6;
		internal static readonly  int RESFRIEND_SEB_JUMP_ASSIST01 = 7;
		internal static readonly  int RESFRIEND_SEB_TALK_ASSIST00D = 8;
		internal static readonly  int RESFRIEND_SEB_TALK_ASSIST00R = 9;
		internal static readonly  int RESFRIEND_SEB_TALK_ASSIST01D = 10;
		internal static readonly  int RESFRIEND_SEB_TALK_ASSIST01R = 11;
		internal static readonly  int RESFRIEND_SEB_CLAP_ASSIST00D = 12;
		internal static readonly  int RESFRIEND_SEB_CLAP_ASSIST00R = 13;
		internal static readonly  int RESFRIEND_SEB_CLAP_ASSIST01D = 14;
		internal static readonly  int RESFRIEND_SEB_CLAP_ASSIST01R = 15;
		internal static readonly  int RESFRIEND_SEB_TICKET = 16;
		internal static readonly  int RESFRIEND_SEB_NUM_TICKET = 17;
		internal static readonly  int RESFRIEND_SEB_GET = 18;

		/// <summary>
		/// Builds an error screen with a heading wrapped in a 140 by 44 layout, flushed once here,
		/// and a single-line sub text kept in text_. MakeErrorDialog uses it when the message has a
		/// second part after '&amp;'.
		/// </summary>
		public static FriendForm MakeErrorMsgForm(string msg,string msg_sub)
		{
			FriendForm ret = new FriendForm();
			ret.type_ = TYPE_ERROR_MSG;	
			
			//見出し
			ret.textLay_ = new TextLayout();
			ret.textLay_.SetSize(140, 44);
			ret.textLay_.SetColor(COLOR_BLACK);
			ret.textLay_.SetAnchor(34);
			ret.textLay_.SetLineSpace(4);
			ret.textLay_.SetText(msg);
			ret.textLay_.Flush();
			
			ret.text_ = msg_sub;
			return ret;
		}
		
		
		/// <summary>
		/// Loads the sheet at most once; the null check makes later calls free. Any failure is
		/// swallowed and leaves resFriend_ null, so a later call tries again.
		/// </summary>
		internal static void LoadResource() {
			if(resFriend_ != null) return;
			try {
				resFriend_ = new ResourceManager(null, null, null, null, null, null, null).SetRecordNameBits(0);
				resFriend_.Load(Storage.Read(3,false,"friend.dat"),3);
			} catch(Exception) {
				resFriend_ = null;
			}
		}
		
		/// <summary>
		/// Prepares the screen kind before the first frame: an empty nickname for entry, the saved
		/// one for rename, an empty ID for search, and the help text with the bonus interval
		/// substituted for &lt;0&gt;. For the list it starts a network refresh at once, whose
		/// completion runs CheckBonus. Soft labels then come from softLabels_, or stay blank when
		/// that refresh has already started a thread.
		/// </summary>
		public override bool Init(){//AppForm
			base.Init();
			friendData_ = FriendData.GetInstance();
			SetSoftLabel(AppData.softLabels_[0],AppData.softLabels_[0]);
			
			LoadResource();
			int left = softLabels_[type_][0];
			int right = softLabels_[type_][1];
			
			if(type_ == TYPE_INPUT_NAME) {
				this.text_ = string.Empty;
			} else if(type_ == TYPE_RENAME) {
				// Rename starts from the saved nickname so the field shows the current name.
				text_ =SecureString.ToString(MyFriend.GetInstance().friSave_.strs[0]);
			} else if(type_ == TYPE_SEARCH) {
				this.text_=string.Empty;
			} else if(type_ == TYPE_FRIEND_LIST) {
				// The refresh runs on the worker thread; CheckBonus afterwards pushes any pending
				// bonus screens above the list.
				Connect(friendData_.Update, CheckBonus);
			} else if(type_ == TYPE_ABOUT_FRIEND) {
				textLay_ = new TextLayout();
				textLay_.SetSize(204, 100);
				textLay_.SetColor(COLOR_BLACK);
				textLay_.SetLineSpace(4);
				textLay_.SetText(BririlinText.LT("ﾌﾚﾝﾄﾞIDで相手を探して申請し、承認されるとﾌﾚﾝﾄﾞになります。<br>ﾌﾚﾝﾄﾞがプレイした時間<0>分毎にﾁｹｯﾄが1枚もらえ、わんぱくメダルになります。",java.lang.JString.ValueOf(friendData_.PLAY_BONUS_INTERVAL_MINUTE)));
				textLay_.Flush();
			}
			if(th_ != null) {
				SetSoftLabel(AppData.softLabels_[0],AppData.softLabels_[0]);
			} else {
				SetSoftLabel(AppData.softLabels_[left],AppData.softLabels_[right]);
			}
			return true;
		} 
		
		/// <summary>
		/// Wraps _update so soft labels are reset after every frame, whichever branch returned:
		/// blank while a request runs, otherwise the softLabels_ row for type_.
		/// </summary>
		public override bool Update() 
		{
			try{
				return _update();
			}finally{
				if(th_ != null) {
					SetSoftLabel(AppData.softLabels_[0],AppData.softLabels_[0]);
				} else {
					SetSoftLabel(AppData.softLabels_[softLabels_[type_][0]],AppData.softLabels_[softLabels_[type_][1]]);
				}
			}
		}
		
		/// <summary>
		/// One frame of input handling. It advances the counters and shared sprite animations, then
		/// either waits for a request, runs a finished request's callback, or handles keys for the
		/// current screen kind. Returning true keeps the form alive; Push and Pop results are
		/// passed back unchanged.
		/// </summary>
		bool _update() 
		{
			base.Update();
			
			FormManager fowMan = FormManager.GetInstance();
			loopCounter_ = (loopCounter_+1)%int.MaxValue;

			apdat_.resCom_.seb[7].Frame();
			apdat_.resCom_.seb[8].Frame();
			

			// Input is ignored while the worker runs; the worker clears th_ itself once done_ is
			// set.
			if(th_ != null) {
				return true;
			}
			// done_ is copied and cleared before the call, so it runs exactly once, and a callback
			// that starts another Connect, whose worker sets done_ again, is not wiped afterwards.
			if(done_ != null) {
				System.Func<bool> done = done_;
				done_ = null;
				return done();
			}
			// Two-item cursor: 0 is the nickname field and 1 the OK button. One key code moves
			// back and another forward, with wrap; e.g. select_ 0 moving back gives (0-1+2)%2 = 1.
			if(type_ == TYPE_INPUT_NAME) {
				if(canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_+1)%2;
				}
				// Confirming on the field opens the text input panel with blank soft labels. Its
				// callback keeps only a non-empty result, so cancelling leaves text_ unchanged.
				// The finally restores the labels and redraws, even though the method returns from
				// inside the try.
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ == 0) {
						SetSoftLabel(string.Empty,string.Empty);
						canvas_.UpdateSoftLabel();
						try{
							InputPanel p = new InputPanel(BririlinText.LT("ﾆｯｸﾈｰﾑ"),this.text_,TYPE_PLAY_BONUS1,2,null);
							p.SetItemName(BririlinText.LT("ﾆｯｸﾈｰﾑ ").Trim());
							p.Show(canvas_ ,delegate(string ret) {
								if(ret != null && ret.Length()>0) {
									text_ = ret;
								} 
							});
							return true;
						}finally{
							SetSoftLabel(softLabels_[type_][0],softLabels_[type_][1]);
							formMan_.DrawAllForms();
						}
					} else if(text_.Length() > 0) {
						Connect(delegate() { friendData_.Regist(text_); }, delegate() { Push(new FriendForm(TYPE_FRIEND_LIST)); return Pop(); });
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_RENAME) {
				if(canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_+1)%2;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ == 0) {
						SetSoftLabel(string.Empty,string.Empty);
						canvas_.UpdateSoftLabel();
						try{
							InputPanel p = new InputPanel(BririlinText.LT("ﾆｯｸﾈｰﾑ"),this.text_,TYPE_PLAY_BONUS1,2,null);
							p.SetItemName(BririlinText.LT("ﾆｯｸﾈｰﾑ ").Trim());
							p.Show(canvas_ ,delegate(string ret) {
								if(ret != null && ret.Length()>0) {
									text_ = ret;
								} 
							});
							return true;
						}finally{
							SetSoftLabel(softLabels_[type_][0],softLabels_[type_][1]);
							formMan_.DrawAllForms();
						}
					} else if(text_.Length() > 0) {
						Connect(delegate() { friendData_.Regist(text_); }, Pop);
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_FRIEND_LIST) {
				// The cursor runs over six positions, rows 0..4 then the command row 5, with wrap.
				// Rows past FRIEND_MAX are skipped: going back lands on the last valid row, going
				// forward jumps to the command row. E.g. with FRIEND_MAX 3 on page 0, 5 back gives
				// 4, and since 4 >= 3 select_ becomes (3-1)%5 = 2; 2 forward gives 3 >= 3, so
				// select_ becomes 5.
				if(canvas_.CheckKeyPulse(131072)) {
					select_ = (select_-1+6)%6;
					if(select_ < FRIEND_LIST_MAX && page_*FRIEND_LIST_MAX+select_ >= friendData_.FRIEND_MAX) {
						select_ = (friendData_.FRIEND_MAX-1) % FRIEND_LIST_MAX;
					}
				}
				if(canvas_.CheckKeyPulse(524288)) {
					select_ = (select_+1+6)%6;
					if(select_ < FRIEND_LIST_MAX && page_*FRIEND_LIST_MAX+select_ >= friendData_.FRIEND_MAX) {
						select_ = FRIEND_LIST_MAX;
					}
				}
				// The left and right keys only matter on the command row, where they toggle
				// between help (0) and mailing the ID (1).
				if(select_ < FRIEND_LIST_MAX) {
				} else {
					if(canvas_.CheckKeyPulse(65536)) {
						select2_ = (select2_-1+2)%2;
					}
					if(canvas_.CheckKeyPulse(262144)) {
						select2_ = (select2_+1)%2;
					}
				}
				// Rows map to content exactly as the list drawing in _draw maps them, and both
				// blocks must change together.
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ < FRIEND_LIST_MAX) {
						int sel = page_*FRIEND_LIST_MAX+select_;
						Friend friend = null;
						bool applyFlag = false;
						// When applications are pending and the list is not full, one row shows
						// the first application. It is the last slot if FRIEND_MAX is at most
						// five; otherwise it is slot 0 and friends shift down one. E.g. FRIEND_MAX
						// 5, two friends and an application: slots 0 and 1 are friends, 4 is the
						// application, and 2 and 3 open search.
						if(friendData_.applyList_.Size()>0 && friendData_.friendList_.Size() < friendData_.FRIEND_MAX) {
							if(friendData_.FRIEND_MAX <= FRIEND_LIST_MAX) {//申請が有り、且つフレンドが5人まで
								if(sel == friendData_.FRIEND_MAX-1) {
									applyFlag = true;
								} else {
									if(sel<friendData_.friendList_.Size()) {
										friend = (Friend)friendData_.friendList_.ElementAt(sel);
									}
								}
							} else {
								//申請が有り、且つフレンドが6人以上
								if(sel == 0) {
									applyFlag = true;
								} else {
									if(sel-1<friendData_.friendList_.Size()) {
										friend = (Friend)friendData_.friendList_.ElementAt(sel-1);
									}
								}
							}
						} else {
							//申請無しorフレンド満員
							if(sel<friendData_.friendList_.Size()) {
								friend = (Friend)friendData_.friendList_.ElementAt(sel);
							}
						}
						// A friend row opens the refuse/delete dialog, the application row opens
						// approval of the first pending applicant, and any other row within
						// FRIEND_MAX opens search.
						if(friend != null) {
							FriendForm ff = new FriendForm(TYPE_REFUSE);
							ff.friend_=friend;
							return Push(ff);
						} else if(applyFlag) {
							FriendForm ff = new FriendForm(TYPE_APPROVE);
							ff.friend_ =(Friend)friendData_.applyList_.FirstElement();
							return Push(ff);
						} else {
							if(sel<friendData_.FRIEND_MAX) {
								return Push(new FriendForm(TYPE_SEARCH));
							}
						}
					} else {
						if(select2_ == 0) {
							return Push(new FriendForm(TYPE_ABOUT_FRIEND));
						}else if(select2_ == 1) {
							try{
								// The introduction mail gets the own friend ID substituted for its
								// placeholder; if mail cannot be started, the generic error dialog
								// is pushed.
								FriendData.ActionSendMail(friendData_.INTRODUCTION_SUBJECT,StringUtil.Replace(friendData_.INTRODUCTION_TEXT,friendData_.GetFriendID()));
							}catch(Exception) {
								return Push(MakeErrorDialog());
							}
						}
					}
				} else {
					// Without the confirm key, soft label 1 closes the list and 12 opens rename.
					if(apdat_.IsPushSoftLabel(1)) {
						return Pop();
					}
					if(apdat_.IsPushSoftLabel(12)) {
						return Push(new FriendForm(TYPE_RENAME));
					}
				}
			}
			else if(type_ == TYPE_SEARCH) {
				// select_ picks the ID field (0) or the search button (1).
				if(canvas_.CheckKeyPulse(131072)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyPulse(524288)) {
					select_ = (select_+1)%2;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					// A nonzero select2_ comes from touching the own-ID box through SetTouchValue.
					// It is reset first so the mail opens once per touch.
					if(select2_ != 0) {
						select2_ = 0;
						try{
							string userID = friendData_.GetFriendID();
							FriendData.ActionSendMail(friendData_.INTRODUCTION_SUBJECT,StringUtil.Replace(friendData_.INTRODUCTION_TEXT,userID));
						}catch(Exception) {
							return Push(MakeErrorDialog());
						}
					} else {
						if(select_ == 0) {
							SetSoftLabel(string.Empty,string.Empty);
							canvas_.UpdateSoftLabel();
							try{
								// ID input panel; a non-empty result replaces text_.
								InputPanel p = new InputPanel(BririlinText.LT("フレンドのID"),this.text_,9,0,BririlinText.LT("フレンドのID ").Trim());
								p.Show(canvas_ ,delegate(string ret) {
									if(ret != null && ret.Length()>0) {
										text_ = ret;
									} 
								});
								return true;
							}finally{
								SetSoftLabel(softLabels_[type_][0],softLabels_[type_][1]);
								formMan_.DrawAllForms();
							}
						} else if(text_.Length() > 0) {
							// found is captured by both delegates: the worker assigns it, and the
							// callback, run later on the form thread, hands it to the apply
							// screen.
							Friend found = null;
							Connect(delegate() { found = friendData_.Search(text_); }, delegate() { FriendForm ff = new FriendForm(TYPE_APPLY); ff.friend_ = found; return Push(ff); });
						}
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_APPLY) {
				// The left and right keys toggle between apply (0) and cancel (1). Applying sends
				// the request, then pushes the confirmation for the same friend and pops this
				// dialog.
				if(canvas_.CheckKeyPulse(65536)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyPulse(262144)) {
					select_ = (select_+1)%2;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ != 0) {
						return Pop();
					} else {
						Connect(delegate() { friendData_.Apply(friend_); }, delegate() { FriendForm ff = new FriendForm(TYPE_APPLY_CONFIRM); ff.friend_ = friend_; Push(ff); return Pop(); });
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_APPLY_CONFIRM) {
				// Confirmation after applying: 0 opens mail with the application text and keeps
				// the screen open, and 1 closes it.
				if(canvas_.CheckKeyPulse(65536)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyPulse(262144)) {
					select_ = (select_+1)%2;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ == 0) {
						FriendData.ActionSendMail(friendData_.INTRODUCTION_APPLY_SUBJECT,friendData_.INTRODUCTION_APPLY_TEXT);
					} else {
						return Pop();
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_APPROVE) {
				// Button 0 accepts the application over the network and replaces this dialog with
				// the result animation. Button 1 pushes the refuse dialog for the same applicant
				// on top.
				if(canvas_.CheckKeyPulse(65536)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyPulse(262144)) {
					select_ = (select_+1)%2;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ != 0) {
						next_ = new FriendForm(TYPE_REFUSE);
						next_.friend_ = friend_;
						return Push(next_);
					} else {
						Connect(delegate() { friendData_.Answer(friend_, true); }, delegate() { FriendForm ff = new FriendForm(TYPE_APPROVE2); ff.friend_ = friend_; Push(ff); return Pop(); });
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_APPROVE2) {
				// Result animation: input is ignored until frame_ reaches PLAY_BONUS_END_FRAME,
				// after which the confirm key or soft label 1 closes it.
				frame_ = (frame_+1)%int.MaxValue;
				if(frame_ >= PLAY_BONUS_END_FRAME) {
					apdat_.resCom_.seb[21].Frame();
					bool go=false;
					if(canvas_.CheckKeyPulse(1048576)) {
						go = true;
					}
					if(apdat_.IsPushSoftLabel(1)) {
						go = true;
					}
					if(go) {
						return Pop();
					}
				}
			}
			else if(type_ == TYPE_REFUSE) {
				// Button 0 on someone whose state_ is STATE_FRIEND opens a second confirmation.
				// For anyone else it refuses right away and, when the request ends, PopToList
				// closes the stacked dialogs back to the list.
				if(canvas_.CheckKeyPulse(65536)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyPulse(262144)) {
					select_ = (select_+1)%2;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ == 0) {
						if(friend_.state_.Get() == Friend.STATE_FRIEND) {
							next_ = new FriendForm(TYPE_REFUSE2);
							next_.friend_ = friend_;
							return Push(next_);
						}
						Connect(delegate() { friendData_.Answer(friend_, false); }, PopToList);
					} else {
						return Pop();
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_REFUSE2) {
				// Final confirmation for deleting a friend; it also answers false and returns to
				// the list through PopToList.
				if(canvas_.CheckKeyPulse(65536)) {
					select_ = (select_-1+2)%2;
				}
				if(canvas_.CheckKeyPulse(262144)) {
					select_ = (select_+1)%2;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					if(select_ != 0) {
						return Pop();
					} else {
						Connect(delegate() { friendData_.Answer(friend_, false); }, PopToList);
					}
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			//エラーメッセージ
			else if(type_ == TYPE_ERROR_MSG) {
				// Confirm or soft label 1 closes the error screen.
				apdat_.resCom_.seb[21].Frame();
				if(canvas_.CheckKeyPulse(1048576)) {
					return Pop();
				}
				if(apdat_.IsPushSoftLabel(1)) {
					return Pop();
				}
			}
			//About Friend
			else if(type_ == TYPE_ABOUT_FRIEND) {
				if(apdat_.IsPushSoftLabel(1,1048576)) {
					return Pop();
				}
			}
			//開始ボーナス
			else if(type_ == TYPE_PLAY_BONUS1) {
				// The whole stack is redrawn each frame so the forms beneath show around the
				// animation. After PLAY_BONUS_END_FRAME the left and right keys move between
				// receive (0) and later (1). Because of the else-if chain, only one of the three
				// keys is handled per frame.
				frame_ = (frame_+1)%int.MaxValue;
				formMan_.DrawAllForms();
				if(frame_ >= PLAY_BONUS_END_FRAME) {
					bool go=false;
					bool check=false;
					if(canvas_.CheckKeyRepeat(65536)) {
						select_ = (select_-1+2)%2;
					} else if(canvas_.CheckKeyRepeat(262144)) {
						select_ = (select_+1+2)%2;
					} else if(canvas_.CheckKeyPulse(1048576)) {
						// Confirm on 0 marks the claim. Confirm on 1 or soft label 1 closes
						// without claiming.
						if(select_ == 0) {
							check = true;
						}
						go = true;
					}
					if(apdat_.IsPushSoftLabel(1)) {
						go = true;
					}
					if(go) {
						// Claiming snapshots the bonus into the result screen, zeroes the friend
						// play time in slot 3 that this screen displays, and saves, ignoring save
						// failures, before pushing the result. Declining sets
						// alreadyCheckPlayTimeBonus_ so CheckBonus will not push this screen
						// again. Either way this screen pops.
						if(check) {
							FriendForm ff = new FriendForm(TYPE_PLAY_BONUS2);
							ff.value1_=friendData_.GetPlayBonus();
							friendData_.friSave_.ints[3] = new SecureInt(0);
							try{
								BririlinBase k = BririlinBase.GetInstance();
								k.SaveAll();
							} catch (Exception){								
							}
							Push(ff);
						}else{
							friendData_.alreadyCheckPlayTimeBonus_ = true;
						}

						return Pop();
					}
				}
			}
			//終了ボーナス
			else if(type_ == TYPE_PLAY_BONUS2) {
				// Tickets are granted only when the screen closes after PLAY_BONUS2_END_FRAME,
				// followed by a save whose exceptions are not caught here. A confirm before that
				// skips the animation to its end frame, and the next confirm closes the screen.
				frame_ = (frame_+1)%int.MaxValue;
				formMan_.DrawAllForms();
				if(frame_ >= PLAY_BONUS2_END_FRAME) {
					apdat_.resCom_.seb[21].Frame();
					bool go=false;
					if(canvas_.CheckKeyPulse(1048576)) {
						go = true;
					}
					if(apdat_.IsPushSoftLabel(1)) {
						go = true;
					}
					if(go) {
						MyFriend myFriend = MyFriend.GetInstance();
						myFriend.PlayBonus(value1_);
						BririlinBase k = BririlinBase.GetInstance();
						k.SaveAll();
						return Pop();
					}
				} else {
					if(canvas_.CheckKeyPulse(1048576)) {
						frame_ = PLAY_BONUS2_END_FRAME;
					}
				}
			}
			//フレンド追加ボーナス
			else if(type_ == TYPE_NEW_FRIEND_BONUS1) {
				// Same timing and buttons as the play bonus. Claiming pushes three talk screens,
				// then one result screen per entry of newFriendList_, in that order. Declining
				// sets alreadyCheckNewFriendBonus_ instead.
				frame_ = (frame_+1)%int.MaxValue;
				formMan_.DrawAllForms();
				if(frame_ >= PLAY_BONUS_END_FRAME) {
					bool go=false;
					bool check=false;
					if(canvas_.CheckKeyRepeat(65536)) {
						select_ = (select_-1+2)%2;
					} else if(canvas_.CheckKeyRepeat(262144)) {
						select_ = (select_+1+2)%2;
					} else if(canvas_.CheckKeyPulse(1048576)) {
						if(select_ == 0) {
							check = true;
						}
						go = true;
					}
					if(apdat_.IsPushSoftLabel(1)) {
						go = true;
					}
					if(go) {
						if(check) {
							Push(SubForm.MakeTalkForm(0,BririlinText.LT("おめでとうございます!<br>新しい<co=60,100,200>フレンド</co>が登録されボーナスが入りました!"),""));
							Push(SubForm.MakeTalkForm(0,BririlinText.LT("一緒にプレイしていれば今後もボーナスが入っていきますよ!"),""));
							Push(SubForm.MakeTalkForm(0,BririlinText.LT("ちなみに<co=255,0,0>アプリは削除しないで</co>下さいね。削除するとフレンドが全部消えて戻せなくなってしまいます。"),""));
							for(int i = 0; i < friendData_.newFriendList_.Size(); i++){
								FriendForm ff = new FriendForm(TYPE_NEW_FRIEND_BONUS2);
								ff.friend_=(Friend)friendData_.newFriendList_.ElementAt(i);
								Push(ff);
							}
						}else{
							friendData_.alreadyCheckNewFriendBonus_ = true;
						}
						return Pop();
					}
				}
			}
			//フレンド追加ボーナス
			else if(type_ == TYPE_NEW_FRIEND_BONUS2) {
				// Closing grants PLAY_NEW_FRIEND_BONUS for this one friend and removes it from
				// newFriendList_, so each result screen pays once; save errors are only logged.
				frame_ = (frame_+1)%int.MaxValue;
				formMan_.DrawAllForms();
				if(frame_ >= PLAY_BONUS2_END_FRAME) {
					apdat_.resCom_.seb[21].Frame();
					bool go=false;
					if(canvas_.CheckKeyPulse(1048576)) {
						go = true;
					}
					if(apdat_.IsPushSoftLabel(1)) {
						go = true;
					}
					if(go) {
						MyFriend myFriend = MyFriend.GetInstance();
						myFriend.PlayBonus(friendData_.PLAY_NEW_FRIEND_BONUS);
						friendData_.newFriendList_.RemoveElement(friend_);
						try{
							BririlinBase k = BririlinBase.GetInstance();
							k.SaveAll();
						} catch (Exception e){
							if(Config.PRINT)
							{	Log.Info(e); }
						}
						return Pop();
					}
				} else {
					if(canvas_.CheckKeyPulse(1048576)) {
						frame_ = PLAY_BONUS2_END_FRAME;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Centres a 240 by 240 layout in the game view by shifting the origin; e.g. a 480 by 320
		/// view gives an origin of (120, 40). Drawing errors are logged rather than thrown, and the
		/// origin is reset in finally.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);

			g.SetOrigin((view_.GetGameWidth()-240)/2,(view_.GetGameHeight()-240)/2);
			try{
				_draw(g);
			}catch(Exception e) {
				if(Config.PRINT) Log.Info(e);
				if(Config.PRINT) Log.Info("type_"+type_,null);
			}finally{
				g.SetOrigin(0,0);
			}
		}
		/// <summary>
		/// Draws the screen for type_, or only the connecting screen while a request runs. Each
		/// button is drawn with DrawCommand, and the box it returns is registered with
		/// GameView.AddTouch under an ID that GetTouchValue and SetTouchValue decode.
		/// </summary>
		public void _draw(Graphics g) {
			
			bool drawTransparent = false;
			ResourceManager res=resFriend_;

			if(th_ != null) {
				ConnectForm.DrawConnect(g);
				return;
			}
			else if(type_ == TYPE_INPUT_NAME) {
				FillRect2(g,12,60,216,128,Graphics.GetColorOfRGB(149,149,171),Graphics.GetColorOfRGB(204,206,241));
				DrawGradation(g,14,62,0,0,212,124,1,125,255,107,220,255);
				g.SetColor(Graphics.GetColorOfRGB(164,168,178));
				g.DrawString(BririlinText.LT("ゲームの前に"),120,70,2);
				g.SetColor(Graphics.GetColorOfRGB(207,245,255));
				g.DrawString(BririlinText.LT("あなたのﾆｯｸﾈｰﾑを入力してね"),120,88,2);
				FillRect2(g,36,107,171,24,Graphics.GetColorOfRGB(184,184,184),Graphics.GetColorOfRGB(255,255,255));
				g.SetColor(0xa6,0xa7,0xb3);
				string str = BririlinText.LT("ここをタッチ");
				if(this.text_ != null && this.text_.Length() > 0) {
					str = text_;
				}
				g.DrawString(str,120,113,2);
				// IDs 131072 and 131073 both fall into the 131072 group, which SetTouchValue
				// writes to select_.
				GameView.AddTouch(g,3,36,107,171,24,131072,TouchOption.Create().Margin(5,5,10,10));
				
				if(select_ == 0){
					apdat_.resCom_.seb[7].Draw(g,207,119,apdat_.resCom_.img,-1);
				}
				g.SetColor(Graphics.GetColorOfRGB(207,245,255));
				g.DrawString(BririlinText.LT("※あとで変更できます※"),120,137,2);
			
				g.SetColor(Graphics.GetColorOfRGB(70,70,70));
				int[] sizeinfo = DrawCommand(g, BririlinText.LT("OK"), 120,163, 2,true,20,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(40,40,10,20));

				//Assist.
				res.seb[RESFRIEND_SEB_OBJ01].DrawFrame(g,154,169,res.img,0,-1);
				
			}
			else if(type_ == TYPE_RENAME) {
				FillRect2(g,12,60,216,128,Graphics.GetColorOfRGB(149,149,171),Graphics.GetColorOfRGB(204,206,241));
				DrawGradation(g,14,62,0,0,212,124,1,125,255,107,220,255);
				g.SetColor(Graphics.GetColorOfRGB(207,245,255));
				g.DrawString(BririlinText.LT("新しいﾆｯｸﾈｰﾑを入力してね"),120,88,2);
				FillRect2(g,36,107,171,24,Graphics.GetColorOfRGB(184,184,184),Graphics.GetColorOfRGB(255,255,255));
				g.SetColor(0xa6,0xa7,0xb3);
				string str = BririlinText.LT("ここをタッチ");
				if(this.text_ != null && this.text_.Length() > 0) {
					str = text_;
				}
				g.DrawString(str,120,113,2);
				GameView.AddTouch(g,3,36,107,171,24,131072,TouchOption.Create().Margin(5,5,10,10));
				
				if(select_ == 0){
					apdat_.resCom_.seb[7].Draw(g,207,119,apdat_.resCom_.img,-1);
				}
				g.SetColor(Graphics.GetColorOfRGB(207,245,255));
				g.DrawString(BririlinText.LT("※あとで変更できます※"),120,137,2);
			
				g.SetColor(Graphics.GetColorOfRGB(70,70,70));
				int[] sizeinfo = DrawCommand(g, BririlinText.LT("OK"), 120,163, 2,true,20,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(40,40,10,20));
			
				//Assist.
				res.seb[RESFRIEND_SEB_OBJ01].DrawFrame(g,154,169,res.img,0,-1);
				
			}
			else if(type_ == TYPE_FRIEND_LIST) {
				// Pages needed for FRIEND_MAX slots, rounded up; e.g. 12 slots give (12+4)/5 = 3.
				// The page indicator is drawn only when there is more than one page.
				int totalpage = (friendData_.FRIEND_MAX+FRIEND_LIST_MAX-1)/FRIEND_LIST_MAX;
				// The title shows the nickname and the last-session play time from slot 1, split
				// into hours and minutes; the tabs separate the <0>, <1> and <2> arguments. E.g.
				// 135 minutes gives 2 and 15.
				string str = BririlinText.LT("<0>  <1>時間 <2>分", friendData_.friSave_.strs[0]+"\t"
				                          	+friendData_.friSave_.ints[1].Get()/60+"\t"
				                          	+friendData_.friSave_.ints[1].Get()%60);
				int[] parameter;
				if(totalpage>1){
					parameter = DrawWindow(g,224,224,str,11,2,21,WNDFLAG_BOX,page_,totalpage);
				}else{
					parameter = DrawWindow(g,224,224,str,11,2,21,WNDFLAG_BOX);
				}
				int x1=parameter[WNDRET_BOX_TOP]+5;
				int x2=parameter[WNDRET_BOX_LEFT]+6;
				
				g.SetColor(COLOR_BLACK);
				g.DrawString(LF("10,,+1"),BririlinText.LT("前回起動時"),x2,x1);		
				g.SetColor(COLOR_BLUE);
				g.DrawString(LF("10,,+1"),BririlinText.LT("累計"),parameter[WNDRET_BOX_LEFT]+91,x1);
				// Total play time, also stored in minutes, from slot 2.
				int totalMinute = friendData_.friSave_.ints[2].Get();
				g.DrawString(LF("10,,+1"),BririlinText.LT("<0>時間<1>分",totalMinute/60+"\t"+totalMinute%60),parameter[WNDRET_BOX_RIGHT]-5,x1,4);

				int x3 = parameter[WNDRET_BOX_LEFT]+10;//文字位置
				int x3a = 120;
				int x4 = parameter[WNDRET_BOX_RIGHT]-10;//時間・分位置
				
				x1=parameter[WNDRET_BOX_TOP]+20;

				// Draws the five rows of the current page, 32 pixels apart. Slots at or past
				// FRIEND_MAX are skipped but still advance y.
				for(int i = 0 ; i < FRIEND_LIST_MAX ; i++) {
					int sel = page_*FRIEND_LIST_MAX+i;
					if(sel<friendData_.FRIEND_MAX){
						Friend friend = null;
						bool applyFlag = false;
						if(friendData_.applyList_.Size()>0 && friendData_.friendList_.Size() < friendData_.FRIEND_MAX) {
							if(friendData_.FRIEND_MAX <= FRIEND_LIST_MAX) {//申請が有り、且つフレンドが5人まで
								if(sel == friendData_.FRIEND_MAX-1) {
									applyFlag = true;
								} else {
									if(sel<friendData_.friendList_.Size()) {
										friend = (Friend)friendData_.friendList_.ElementAt(sel);
									}
								}
							} else {
								//申請が有り、且つフレンドが6人以上
								if(sel == 0) {
									applyFlag = true;
								} else {
									if(sel-1<friendData_.friendList_.Size()) {
										friend = (Friend)friendData_.friendList_.ElementAt(sel-1);
									}
								}
							}
						} else {
							//申請無しorフレンド満員
							if(sel<friendData_.friendList_.Size()) {
								friend = (Friend)friendData_.friendList_.ElementAt(sel);
							}
						}
						int yy = x1+2;
						int yya = x1+18;
						int y = x1+10;

						if(friend != null){
							FillRect2(g,parameter[WNDRET_BOX_LEFT]+3,x1,196,32,Graphics.GetColorOfRGB(31,80,75),Graphics.GetColorOfRGB(255,255,255));			
							g.SetColor(COLOR_BLACK);
							g.DrawString(LF("10,,+1"),BririlinText.LT("<0>さん", SecureString.ToString(friend.name_)),x3,y,1);
							g.SetColor(COLOR_RED);
							g.DrawString(LF("10,,+1"),BririlinText.LT("<0>時間<1>分",friend.minute_.Get()/60+"\t"+friend.minute_.Get()%60),x4,y,4);
						}else if(applyFlag) {
							FillRect2(g,parameter[WNDRET_BOX_LEFT]+3,x1,196,32,Graphics.GetColorOfRGB(31,80,75),Graphics.GetColorOfRGB(255,255,255));
							friend =(Friend)friendData_.applyList_.FirstElement();
							g.SetColor(COLOR_BLACK);
							g.DrawString(LF("10,,+1"),BririlinText.LT("<0>さん", SecureString.ToString(friend.name_)),x3,yy,1);
							g.DrawString(LF("10,,+1"),BririlinText.LT("<0>時間<1>分",friend.minute_.Get()/60+"\t"+friend.minute_.Get()%60),x4,yy,4);
							g.DrawString(LF("10,,+1"),BririlinText.LT("から申請があります。"),x3,yya,1);
							if(friendData_.applyList_.Size()-1 > 0) {
								g.DrawString(LF("10,,+1"),BririlinText.LT("他<0>件",friendData_.applyList_.Size()-1),x4,yya,4);
							}
						} else {
							FillRect2(g,parameter[WNDRET_BOX_LEFT]+3,x1,196,32,Graphics.GetColorOfRGB(31,80,75),Graphics.GetColorOfRGB(89,167,153));			
							g.SetColor(COLOR_WHITE);
							g.DrawString(LF("10,,+1"),BririlinText.LT("フレンドを探す"),x3a,y,2);
						}
						// The cursor arrow shows only while this form is active, on the row
						// matching select_.
						if(Active() && i==select_){
							apdat_.resCom_.seb[7].Draw(g,parameter[WNDRET_BOX_LEFT]+3+196,x1+14,apdat_.resCom_.img,-1);
						}
						// 131072|i keeps the row number in the low bits; the mask in SetTouchValue
						// maps the group to select_.
						GameView.AddTouch(g,3,parameter[WNDRET_BOX_LEFT]+3,x1,196,32,131072|i,TouchOption.Create().Margin(5,5,0,0));
					}
					x1+=32;
				}
				
				//commands
				int x5=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*1/3-8-8;
				int x6=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*2/3+8+8;
				
				g.SetColor(COLOR_BLACK);
				x1=GetBoxFooterY(parameter[WNDRET_BOX_BOTTOM]);
				int[] sizeinfo = DrawCommand(g,BririlinText.LT("ﾌﾚﾝﾄﾞ説明"),x5,x1,2,select_ == FRIEND_LIST_MAX && select2_ == 0,10,select_ == FRIEND_LIST_MAX && select2_ == 0);
				// IDs 131077 and 131078 mask to 131072. On the list, SetTouchValue turns a value
				// of 5 or more into select_ 5 with select2_ set to the value minus 5.
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072+FRIEND_LIST_MAX+0,TouchOption.Create().Margin(10+10,10+10,10,10));
				sizeinfo = DrawCommand(g,BririlinText.LT("IDを教える"),x6,x1,2,select_ == FRIEND_LIST_MAX && select2_ == 1,10,select_ == FRIEND_LIST_MAX && select2_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072+FRIEND_LIST_MAX+1,TouchOption.Create().Margin(10+10,10+10,10,10));

			}
			else if(type_ == TYPE_SEARCH) {
				FillRect2(g,12,60,216,128,Graphics.GetColorOfRGB(149,149,171),Graphics.GetColorOfRGB(204,206,241));
				DrawGradation(g,14,62,0,0,212,124,1,125,255,107,220,255);
				g.SetColor(Graphics.GetColorOfRGB(207,245,255));
				g.DrawString(BririlinText.LT("あなたのIDはこちら(ﾀｯﾁしてね)"),120,70,2);
				FillRect2(g,36,85,171,24,Graphics.GetColorOfRGB(106,106,106),Graphics.GetColorOfRGB(152,152,152));
				g.SetColor(COLOR_WHITE);
				string friendsNo = friendData_.GetFriendID();
				string idStr = string.Empty;
				try{
					// Inserts a comma every three digits counted from the right; e.g. "1234567":
					// at i 4 (keta 2) the text ",567" forms, at i 1 (keta 5) ",234,567", and at i
					// 0 no comma is added, giving "1,234,567".
					for(int i = friendsNo.Length()-1;0 <= i;i--) {
						idStr=friendsNo.SubstringJ(i,i+1)+idStr;
						int keta = friendsNo.Length()-1-i;
						if(i!=0 && (keta%3==2)) {
							idStr=","+idStr;
						}
					}
				} catch(Exception) {
					idStr=string.Empty;
				}
				
				g.DrawString(idStr,120,92,2);
				// 65536001 masks to 65536000, the group SetTouchValue stores in select2_, which
				// the search branch of _update treats as a mail request.
				GameView.AddTouch(g,3,36,85,171,24,65536001,TouchOption.Create().Margin(40,40,10,10));
				g.SetColor(Graphics.GetColorOfRGB(207,245,255));
				g.DrawString(BririlinText.LT("検索はこちら"),120,116,2);
				FillRect2(g,36,131,171,24,Graphics.GetColorOfRGB(184,184,184),Graphics.GetColorOfRGB(255,255,255));
				g.SetColor(0xa6,0xa7,0xb3);
				string str = BririlinText.LT("ここに入力");
				if(this.text_ != null && this.text_.Length() > 0) {
					str = text_;
				}
				g.DrawString(str,120,137,2);
				GameView.AddTouch(g,3,36,131,171,24,131072,TouchOption.Create().Margin(5,5,20,5));
				
				// The arrow is drawn only when this screen is on top, so it is hidden under pushed
				// dialogs.
				if(formMan_.GetTopForm() == this && select_ == 0){
					apdat_.resCom_.seb[7].Draw(g,207,143,apdat_.resCom_.img,-1);
				}
			
				g.SetColor(Graphics.GetColorOfRGB(70,70,70));
				int[] sizeinfo = DrawCommand(g,BririlinText.LT("検索"), 120,163, 2,true,10,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(40,40,10,20));
				
			}
			else if(type_ == TYPE_APPLY) {
				int[] parameter = DrawWindow(g,212,118,BririlinText.LT("確認"),5,6,7,WNDFLAG_BOX);
				int x1=parameter[WNDRET_BOX_TOP]+13;
				int x2=parameter[WNDRET_BOX_LEFT]+13;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);
				x2=parameter[WNDRET_BOX_RIGHT]-34;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);

				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_TOP]+11;
				string str = StringUtil.Replace(BririlinText.LT("<0>さん"),SecureString.ToString(friend_.name_));
				g.DrawString(str,120,x1,2);
				
				x1=parameter[WNDRET_BOX_TOP]+27;
				str = StringUtil.Replace(BririlinText.LT("ﾌﾟﾚｲ <0>時間<1>分"),friend_.minute_.Get()/60+"\t"+friend_.minute_.Get()%60);
				g.DrawString(str,120,x1,2);

				g.SetColor(Graphics.GetColorOfRGB(181,181,186));
				x1=parameter[WNDRET_BOX_TOP]+46;
				g.DrawString(BririlinText.LT("承認まで時間がかかります"),120,x1,2);

				int x5=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*1/3-8-8;
				int x6=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*2/3+8+8;
				
				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_BOTTOM]-19;
				int[] sizeinfo = DrawCommand(g,BririlinText.LT("申請する"),x5,x1,2,select_ == 0,10,select_ == 0);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072,TouchOption.Create().Margin(10+10,10+10,10,10));
				sizeinfo = DrawCommand(g,BririlinText.LT("やめる"),x6,x1,2,select_ == 1,10,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(10+10,10+10,10,10));
				
			}
			else if(type_ == TYPE_APPLY_CONFIRM) {
				
				int[] parameter = DrawWindow(g,232,118,BririlinText.LT("報告"),4,6,7,WNDFLAG_BOX);
				g.SetColor(COLOR_BLACK);
				int x1=parameter[WNDRET_BOX_TOP]+11;
				string str = BririlinText.LT("<0>さん",SecureString.ToString(friend_.name_));
				g.DrawString(LF(",,+16"),str,120,x1,2);
				
				x1=parameter[WNDRET_BOX_TOP]+27;
				g.DrawString(LF(",,-16"),BririlinText.LT("に申請しました。"),120,x1,2);

				g.SetColor(Graphics.GetColorOfRGB(181,181,186));
				x1=parameter[WNDRET_BOX_TOP]+46;
				g.DrawString(BririlinText.LT("許可されるまでお待ちください"),120,x1,2);
				
				int x5=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*1/3-8;
				int x6=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*2/3+24;
				
				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_BOTTOM]-19;
				int[] sizeinfo = DrawCommand(g,BririlinText.LT("友達に知らせよう"),x5,x1,2,select_ == 0,10,select_ == 0);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072,TouchOption.Create().Margin(10+10,10+10,10,10));
				sizeinfo = DrawCommand(g,BririlinText.LT("閉じる"),x6,x1,2,select_ == 1,10,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(10+10,10+10,10,10));
				
			}
			else if(type_ == TYPE_APPROVE) {

				int[] parameter = DrawWindow(g,212,118,BririlinText.LT("確認"),5,6,7,WNDFLAG_BOX);
				int x1=parameter[WNDRET_BOX_TOP]+13;
				int x2=parameter[WNDRET_BOX_LEFT]+13;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);
				x2=parameter[WNDRET_BOX_RIGHT]-34;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);
				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_TOP]+11;
				string str = StringUtil.Replace(BririlinText.LT("<0>さん"),SecureString.ToString(friend_.name_));
				g.DrawString(str,120,x1,2);
				
				x1=parameter[WNDRET_BOX_TOP]+27;
				str = StringUtil.Replace(BririlinText.LT("ﾌﾟﾚｲ <0>時間<1>分"),friend_.minute_.Get()/60+"\t"+friend_.minute_.Get()%60);
				g.DrawString(str,120,x1,2);
				
				g.SetColor(Graphics.GetColorOfRGB(181,181,186));
				x1=parameter[WNDRET_BOX_TOP]+46;
				g.DrawString(BririlinText.LT("反映まで時間がかかります"),120,x1,2);

				int x5=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*1/3-8-8;
				int x6=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*2/3+8+8;
				
				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_BOTTOM]-19;
				int[] sizeinfo = DrawCommand(g,BririlinText.LT("承認する"),x5,x1,2,select_ == 0,10,select_ == 0);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072,TouchOption.Create().Margin(10+10,10+10,10,10));
				sizeinfo = DrawCommand(g,BririlinText.LT("拒否する"),x6,x1,2,select_ == 1,10,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(10+10,10+10,10,10));
			}
			else if(type_ == TYPE_APPROVE2) {
				//承認後の処理
				
				string str = BririlinText.LT("フレンドの承認");
				int[] parameter = DrawWindow(g,212,132,str,5,6,21,WNDFLAG_BOX);
				res.seb[RESFRIEND_SEB_FOUNDATION].DrawFrame(g,parameter[WNDRET_BOX_LEFT]+4,parameter[WNDRET_BOX_TOP]+6,res.img,0,-1);

				int x1 = parameter[WNDRET_BOX_LEFT]+46;
				int y1 = parameter[WNDRET_BOX_TOP]+70;
				// The jump sprite stays on frame 0 until frame_ 30 and then loops. The effect
				// plays frames 0 to 3, four ticks each, between 30 and 45, and the sound is
				// triggered on frame 30.
				int frame = 0;
				if(frame_ >= 30) {
					frame = frame_;
				}
				int maxFrame = res.seb[RESFRIEND_SEB_JUMP_ASSIST01].GetMaxFrame();
				res.seb[RESFRIEND_SEB_JUMP_ASSIST01].DrawFrame(g,x1,y1,res.img,frame%maxFrame,-1);
				x1  = parameter[WNDRET_BOX_LEFT]+46;
				y1  = parameter[WNDRET_BOX_TOP]+15;
				if(frame_ >= 30 && frame_ < 46) {
					frame = (frame_-30)/4;
					res.seb[RESFRIEND_SEB_EFFECT00].DrawFrame(g,x1,y1+8,res.img,frame,-1);
					if(frame_ == 30) {
						apdat_.PlaySe(28);
					}
				}

				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,parameter[WNDRET_BOX_LEFT]+94,parameter[WNDRET_BOX_TOP]+13,res.img,0,-1);
				
				g.SetColor(Graphics.GetColorOfRGB(0,128,255));
				g.DrawString(BririlinText.LT("フレンド増加"),parameter[WNDRET_BOX_LEFT]+124,parameter[WNDRET_BOX_TOP]+19,1);
				
				y1 = parameter[WNDRET_BOX_TOP]+41;
				// The clip height equals frame_, so the message is revealed one pixel per frame
				// from y1 down, limited to what remains of the 240-pixel layout.
				int clipHeight = frame_;
				if(clipHeight > 240-y1) clipHeight=240-y1;
				g.SetClip(0,y1,240,clipHeight);
				string str3 = BririlinText.LT("<co=0070FF><0>さん</co><br>を承認しました。");
				str3 = StringUtil.Replace(str3,SecureString.ToString(friend_.name_));
				TextLayout.Draw(g,str3,parameter[WNDRET_BOX_LEFT]+102,y1,100,30,COLOR_BLACK,4,(MyFormBase.Jp()? 1: 2));
				g.ClearClip();
				// The closing prompt icon appears once input is accepted.
				if(frame_ >= PLAY_BONUS_END_FRAME) {
					apdat_.resCom_.seb[21].Draw(g,parameter[WNDRET_RIGHT]-8,parameter[WNDRET_BOTTOM]-8,apdat_.resCom_.img,-1);
				}
				
				g.SetColor(COLOR_BLACK);
				y1 = GetBoxFooterY(parameter[WNDRET_BOX_BOTTOM]);
				g.DrawString(BririlinText.LT("ｹﾞｰﾑを進めるとﾎﾞｰﾅｽがあるかも"),120,y1,2);
				GameView.AddTouch(2);
				
			}
			else if(type_ == TYPE_REFUSE) {
				int[] parameter = DrawWindow(g,212,118,BririlinText.LT("確認"),5,6,7,WNDFLAG_BOX);
				int x1=parameter[WNDRET_BOX_TOP]+13;
				int x2=parameter[WNDRET_BOX_LEFT]+13;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);
				x2=parameter[WNDRET_BOX_RIGHT]-34;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);

				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_TOP]+11;
				string str = StringUtil.Replace(BririlinText.LT("<0>さん"),SecureString.ToString(friend_.name_));
				g.DrawString(str,120,x1,2);
				
				x1=parameter[WNDRET_BOX_TOP]+27;
				str = StringUtil.Replace(BririlinText.LT("ﾌﾟﾚｲ <0>時間<1>分"),friend_.minute_.Get()/60+"\t"+friend_.minute_.Get()%60);
				g.DrawString(str,120,x1,2);

				g.SetColor(Graphics.GetColorOfRGB(181,181,186));
				x1=parameter[WNDRET_BOX_TOP]+46;
				g.DrawString(BririlinText.LT("※相手には通知されません※"),120,x1,2);

				int x5=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*1/3-8-8;
				int x6=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*2/3+8+8;
				
				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_BOTTOM]-19;
				string strw = BririlinText.LT("拒否する");
				// The button reads as delete instead of refuse when state_ is 3.
				if(friend_.state_.Get() == 3) {
					strw = BririlinText.LT("削除する");
				}
				int[] sizeinfo = DrawCommand(g,strw,x5,x1,2,select_ == 0,10,select_ == 0);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072,TouchOption.Create().Margin(10+10,10+10,10,10));
				sizeinfo = DrawCommand(g,BririlinText.LT("もどる"),x6,x1,2,select_ == 1,10,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(10+10,10+10,10,10));
			}
			else if(type_ == TYPE_REFUSE2) {

				int[] parameter = DrawWindow(g,212,118,BririlinText.LT("確認"),5,6,7,WNDFLAG_BOX);
				int x1=parameter[WNDRET_BOX_TOP]+13;
				int x2=parameter[WNDRET_BOX_LEFT]+13;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);
				x2=parameter[WNDRET_BOX_RIGHT]-34;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);

				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_TOP]+11;
				// The name replaces <0>, and the line break splits the text into two lines laid
				// out in a 180 by 28 box.
				string str = StringUtil.Replace(MyFormBase.LT("<0>さん\nを削除しますか?"),SecureString.ToString(friend_.name_));
				TextLayout.Draw(g,str,30,x1,180,28,Graphics.GetColorOfRGB(55,55,55),4,34);
				
				g.SetColor(Graphics.GetColorOfRGB(181,181,186));
				x1=parameter[WNDRET_BOX_TOP]+46;
				g.DrawString(BririlinText.LT("※相手には通知されません※"),120,x1,2);

				int x5=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*1/3-8-8;
				int x6=parameter[WNDRET_BOX_LEFT]+parameter[WNDRET_BOX_WIDTH]*2/3+8+8;
				
				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_BOTTOM]-19;
				int[] sizeinfo = DrawCommand(g,BririlinText.LT("削除する"),x5,x1,2,select_ == 0,10,select_ == 0);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072,TouchOption.Create().Margin(10+10,10+10,10,10));
				sizeinfo = DrawCommand(g,BririlinText.LT("もどる"),x6,x1,2,select_ == 1,10,select_ == 1);
				GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(10+10,10+10,10,10));
				
			}
			//エラーメッセージ
			else if(type_ == TYPE_ERROR_MSG) {
				int[] parameter = DrawWindow(g,212,118,BririlinText.LT("報告"),5,6,7,WNDFLAG_BOX);
				int x1=parameter[WNDRET_BOX_TOP]+13;
				int x2=parameter[WNDRET_BOX_LEFT]+13;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);
				x2=parameter[WNDRET_BOX_RIGHT]-34;
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,x2,x1,res.img,0,-1);

				g.SetColor(COLOR_BLACK);
				x1=parameter[WNDRET_BOX_TOP]+8;
				x2=parameter[WNDRET_BOX_LEFT]+34;				
				textLay_.Draw(g,x2,x1);
				g.SetColor(Graphics.GetColorOfRGB(181,181,186));
				x1=parameter[WNDRET_BOX_TOP]+61;
				// Sub line taken from text_, as set by MakeErrorMsgForm.
				g.DrawString(LF("10,,+1"),text_,120,x1,2);
				apdat_.resCom_.seb[21].Draw(g,parameter[WNDRET_RIGHT]-11,parameter[WNDRET_BOTTOM]-11,apdat_.resCom_.img,-1);
				
				GameView.AddTouch(2);
			}
			//About Friend
			else if(type_ == TYPE_ABOUT_FRIEND) {
				int[] parameter = DrawWindow(g,224,173,BririlinText.LT("フレンドについて"),10,5,25,WNDFLAG_BOX);

				if(textLay_ != null) {
					textLay_.Draw(g,parameter[WNDRET_BOX_LEFT],parameter[WNDRET_BOX_TOP]);
				}
				
				res.seb[RESFRIEND_SEB_TALK_ASSIST01R].DrawFrame(g,parameter[WNDRET_BOX_LEFT]+17,parameter[WNDRET_BOX_BOTTOM]-5,res.img,loopCounter_%res.seb[RESFRIEND_SEB_TALK_ASSIST01R].GetMaxFrame(),-1);
				res.seb[RESFRIEND_SEB_TALK_ASSIST00D].DrawFrame(g,parameter[WNDRET_BOX_RIGHT]-17,parameter[WNDRET_BOX_BOTTOM]-5,res.img,loopCounter_%res.seb[RESFRIEND_SEB_TALK_ASSIST00D].GetMaxFrame(),-1);
				
				int x1=GetBoxFooterY(parameter[WNDRET_BOX_BOTTOM]);
				DrawCommand(g,BririlinText.LT("閉じる"),120,x1,2,true,10,true);
				GameView.AddTouch(2,TouchOption.Create(2));
			}
			else if(type_ == TYPE_PLAY_BONUS1) {
				if(drawTransparent) {
					g.SetRenderMode(1,48,207);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					int ox = g.GetOriginX();
					int oy = g.GetOriginY();
					g.SetOrigin(0, 0);
					g.FillRect(GameForm.VIEW_X,GameForm.VIEW_Y,GameForm.VIEW_W,GameForm.VIEW_H);
					g.SetOrigin(ox, oy);
					g.SetRenderMode(0,255,0);
				}

				// The bonus banner spans the full view width, so x of the origin is reset to 0
				// while y keeps the centring offset.
				int gsx = g.GetOriginX();
				int gsy = g.GetOriginY();
				g.SetOrigin(0, gsy);
				
				int cx = GameForm.VIEW_W/2;
				// cy is the vertical middle of what remains of the 240-pixel layout below the
				// origin.
				int cy = (240-g.GetOriginY()) /2;
				int dx=GameForm.VIEW_W;
				int x=0;
				int y=0;
				int w=60;
				int h=12;
				// The ribbon grows from cy. Height grows by 13 pixels per frame, capped at 66, so
				// it is full at frame 6 (frame 5 gives 65). Width grows by a quarter of VIEW_W
				// minus 60 per frame, capped at VIEW_W.
				w = frame_*((dx-60)/4);
				if(w>dx) {
					w=dx;
				}
				h = frame_*13;
				if(h> 66) {
					h = 66;
				}
				x = 0;
				y = cy-h/2;
				g.SetRenderMode(1,192,63);
				DrawBonusObi(g,x,y,w,h,Graphics.GetColorOfRGB(241,178,50),Graphics.GetColorOfRGB(234,215,12),Graphics.GetColorOfRGB(246,222,12));
				g.SetRenderMode(0,255,0);
				// From frame 8 the title plate eases in from off-screen left (start -w) to the
				// centre; from frame 16 the main panel does the same.
				if(frame_ >= 8) {
					w = 153;
					h = 19;
					x= Graph.Easing(-w,(GameForm.VIEW_W-w)/2,8,frame_-8,80);
					y  = cy-39;
					FillRect3(g,x,y,w,h,Graphics.GetColorOfRGB(255,210,25),Graphics.GetColorOfRGB(255,224,72),Graphics.GetColorOfRGB(255,250,226));
					g.SetColor(COLOR_BLACK);
					string str = BririlinText.LT("ﾌﾚﾝﾄﾞﾎﾞｰﾅｽ(<0>分毎)",java.lang.JString.ValueOf(friendData_.PLAY_BONUS_INTERVAL_MINUTE));
					g.DrawString(LF("10,,+1"),str,x+w/2,y+3,2);
				}
				if(frame_ >= 16) {
					w = 204;
					h = 54;
					x= Graph.Easing(-w,(GameForm.VIEW_W-w)/2,8,frame_-16,80);
					y  = cy-16;
					FillRect2(g,x,y,w,h,Graphics.GetColorOfRGB(7,56,158),Graphics.GetColorOfRGB(206,217,152));
					DrawGradation(g,x+2,y+2,0,0,w-4,h-4,114,142,176,80,86,155);
					int animeTime = PLAY_BONUS_END_FRAME;
					g.SetClip(x+2,y+2,w-4,h-4);
					// Talking characters play until PLAY_BONUS_END_FRAME, then the clapping
					// characters start from their frame 0; both are clipped to the panel interior.
					if(frame_ < animeTime) {
						int tmpI =res.seb[RESFRIEND_SEB_TALK_ASSIST00R].GetMaxFrame();
						res.seb[RESFRIEND_SEB_TALK_ASSIST01R].DrawFrame(g,x+16,y+57,res.img,frame_%tmpI,-1);
						res.seb[RESFRIEND_SEB_TALK_ASSIST00D].DrawFrame(g,x+190,y+57,res.img,frame_%tmpI,-1);
					} else {
						int tmpI =res.seb[RESFRIEND_SEB_CLAP_ASSIST00R].GetMaxFrame();
						res.seb[RESFRIEND_SEB_CLAP_ASSIST01R].DrawFrame(g,x+16,y+57,res.img,(frame_-(animeTime))%tmpI,-1);
						res.seb[RESFRIEND_SEB_CLAP_ASSIST00D].DrawFrame(g,x+190,y+57,res.img,(frame_-(animeTime))%tmpI,-1);
					}
					g.ClearClip();
					g.SetColor(COLOR_WHITE);
					// Friend play time from slot 3 as hours and minutes; e.g. 95 gives 1 and 35.
					string str = BririlinText.LT("ﾌﾚﾝﾄﾞから <co=254,233,1><0></co>時間<co=254,233,1><1></co>分 取得",friendData_.friSave_.ints[3].Get()/60+"\t"
					                          	+friendData_.friSave_.ints[3].Get()%60);

					TextLayout.Draw(LF("10,,+1"),g,str,x+w/2,y+5,COLOR_WHITE,2);


					res.DrawSeb(g,x+59,y+9+9,RESFRIEND_SEB_TICKET);
					int playBonusVal = friendData_.GetPlayBonus();
					apdat_.DrawNumImage(g,RESFRIEND_SEB_NUM_TICKET,string.Empty,(long)playBonusVal,string.Empty,x+80+7,y+12+9,0,2);
					res.seb[RESFRIEND_SEB_GET].DrawFrame(g,x+98,y+11+9,res.img,0,-1);
					g.SetColor(COLOR_WHITE);
					// A note is added when the bonus has reached PLAY_BONUS_MAX.
					if(friendData_.GetPlayBonus() >= friendData_.PLAY_BONUS_MAX) {
						g.DrawString(LF("10,,+1"),BririlinText.LT("(最大)"),x+133,y+12+9,1);
					}
				}
				// The buttons are placed from the x and y left by the panel block, which has
				// already run because the end frame is past 16.
				if(frame_ >= PLAY_BONUS_END_FRAME) {
					g.SetColor(COLOR_WHITE);
					int[] sizeinfo = DrawCommand(g,BririlinText.LT("受け取る"),x+67,y+37,2,select_ == 0,10,select_ == 0);
					GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072,TouchOption.Create().Margin(10+10,10,15,15));
					sizeinfo = DrawCommand(g,BririlinText.LT("また次回"),x+139,y+37,2,select_ == 1,10,select_ == 1);
					GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(10,10+10,15,15));
				}
			}
			else if(type_ == TYPE_PLAY_BONUS2) {
				if(drawTransparent) {
					g.SetRenderMode(1,48,207);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					int gsx = g.GetOriginX();
					int gsy = g.GetOriginY();
					g.SetOrigin(0, 0);
					g.FillRect(GameForm.VIEW_X,GameForm.VIEW_Y,GameForm.VIEW_W,GameForm.VIEW_H);
					g.SetOrigin(gsx, gsy);
					g.SetRenderMode(0,255,0);
				}

				string str = BririlinText.LT("報告");
				int windowFlags = WNDFLAG_BOX;
				int[] parameter = DrawWindow(g,214,118,str,6,4,7,windowFlags);
				res.seb[RESFRIEND_SEB_FOUNDATION].DrawFrame(g,parameter[WNDRET_BOX_LEFT]+4,parameter[WNDRET_BOX_TOP]+6,res.img,0,-1);
				int x1 = parameter[WNDRET_BOX_LEFT]+46;
				int y1 = parameter[WNDRET_BOX_TOP]+70;
				int frame = 0;
				if(frame_ >= 30) {
					frame = frame_;
				}
				int maxFrame = res.seb[RESFRIEND_SEB_JUMP_ASSIST01].GetMaxFrame();
				res.seb[RESFRIEND_SEB_JUMP_ASSIST01].DrawFrame(g,x1,y1,res.img,frame%maxFrame,-1);
				x1  = parameter[WNDRET_BOX_LEFT]+14;
				y1  = parameter[WNDRET_BOX_TOP]+15;
				res.DrawSeb(g,x1,y1,RESFRIEND_SEB_TICKET);
				// Shows value1_, the amount captured when the first screen was claimed.
				DrawNumImage(g,RESFRIEND_SEB_NUM_TICKET,(long)value1_,x1+21+7,y1+3,0,2);
				res.seb[RESFRIEND_SEB_GET].DrawFrame(g,x1+39,y1+3,res.img,0,-1);
				if(frame_ >= 30 && frame_ < 46) {
					frame = (frame_-30)/4;
					res.seb[RESFRIEND_SEB_EFFECT00].DrawFrame(g,x1+8,y1+8,res.img,frame,-1);
					if(frame_ == 30) {
						apdat_.PlaySe(28);
					}
				}
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,parameter[WNDRET_BOX_LEFT]+94,parameter[WNDRET_BOX_TOP]+13,res.img,0,-1);
				g.SetColor(COLOR_AQUA);
				g.DrawString(LF("10,,+1"),BririlinText.LT("ﾌﾚﾝﾄﾞﾎﾞｰﾅｽGET"),parameter[WNDRET_BOX_LEFT]+120,parameter[WNDRET_BOX_TOP]+19,1);
				
				y1 = parameter[WNDRET_BOX_TOP]+41;
				int clipHeight = frame_;
				if(clipHeight > 240-y1) clipHeight=240-y1;
				g.SetClip(0,y1,240,clipHeight);

				string str3 = BririlinText.LT("<co=0070FF>チケット<0>枚</co><br>入手できました。");
				str3 = StringUtil.Replace(str3,java.lang.JString.ValueOf(value1_));
				TextLayout.Draw(g,str3,parameter[WNDRET_BOX_LEFT]+88,y1,120,30,COLOR_BLACK,4,2);
				g.ClearClip();
				if(frame_ >= PLAY_BONUS2_END_FRAME) {
					apdat_.resCom_.seb[21].Draw(g,parameter[WNDRET_RIGHT]-17,parameter[WNDRET_BOTTOM]-14,apdat_.resCom_.img,-1);
				}
				GameView.AddTouch(2);
			}
			else if(type_ == TYPE_NEW_FRIEND_BONUS1) {
				if(drawTransparent) {
					g.SetRenderMode(1,48,207);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					int ox = g.GetOriginX();
					int oy = g.GetOriginY();
					g.SetOrigin(0, 0);
					g.FillRect(GameForm.VIEW_X,GameForm.VIEW_Y,GameForm.VIEW_W,GameForm.VIEW_H);
					g.SetOrigin(ox, oy);
					g.SetRenderMode(0,255,0);
				}
				int gsx = g.GetOriginX();
				int gsy = g.GetOriginY();
				g.SetOrigin(0, gsy);

				int cx = GameForm.VIEW_W/2;
				int cy = (240-g.GetOriginY()) /2;
				int dx=GameForm.VIEW_W;
				int x=0;
				int y=0;
				int w=60;
				int h=12;
				w = frame_*((dx-60)/4);
				if(w>dx) {
					w=dx;
				}
				h = frame_*13;
				if(h> 66) {
					h = 66;
				}
				x = 0;
				y = cy-h/2;
				g.SetRenderMode(1,192,63);
				DrawBonusObi(g,x,y,w,h,Graphics.GetColorOfRGB(241,178,50),Graphics.GetColorOfRGB(234,215,12),Graphics.GetColorOfRGB(246,222,12));
				g.SetRenderMode(0,255,0);
				if(frame_ >= 8) {
					w = 153;
					h = 19;
					x= Graph.Easing(-w,(GameForm.VIEW_W-w)/2,8,frame_-8,80);
					y  = cy-39;
					FillRect3(g,x,y,w,h,Graphics.GetColorOfRGB(255,210,25),Graphics.GetColorOfRGB(255,224,72),Graphics.GetColorOfRGB(255,250,226));
					g.SetColor(COLOR_BLACK);
					g.DrawString(BririlinText.LT("ﾌﾚﾝﾄﾞﾎﾞｰﾅｽ"),x+w/2,y+3,2);
				}
				if(frame_ >= 16) {
					w = 204;
					h = 54;
					x= Graph.Easing(-w,(GameForm.VIEW_W-w)/2,8,frame_-16,80);
					y = cy-16;
					FillRect2(g,x,y,w,h,Graphics.GetColorOfRGB(7,56,158),Graphics.GetColorOfRGB(206,217,152));
					DrawGradation(g,x+2,y+2,0,0,w-4,h-4,114,142,176,80,86,155);
					int animeTime = PLAY_BONUS_END_FRAME;
					g.SetClip(x+2,y+2,w-4,h-4);
					if(frame_ < animeTime) {
						int tmpI =res.seb[RESFRIEND_SEB_TALK_ASSIST00R].GetMaxFrame();
						res.seb[RESFRIEND_SEB_TALK_ASSIST01R].DrawFrame(g,x+16,y+57,res.img,frame_%tmpI,-1);
						res.seb[RESFRIEND_SEB_TALK_ASSIST00D].DrawFrame(g,x+190,y+57,res.img,frame_%tmpI,-1);
					} else {
						int tmpI =res.seb[RESFRIEND_SEB_CLAP_ASSIST00R].GetMaxFrame();
						res.seb[RESFRIEND_SEB_CLAP_ASSIST01R].DrawFrame(g,x+16,y+57,res.img,(frame_-(animeTime))%tmpI,-1);
						res.seb[RESFRIEND_SEB_CLAP_ASSIST00D].DrawFrame(g,x+190,y+57,res.img,(frame_-(animeTime))%tmpI,-1);
					}
					g.ClearClip();
					
					g.SetColor(COLOR_WHITE);
					string str = BririlinText.LT("フレンドが<co=254,233,1><0>人</co>増えました!",java.lang.JString.ValueOf(friendData_.newFriendList_.Size()));
					TextLayout.Draw(g,str,x+w/2,y+5,COLOR_WHITE,2);
					res.DrawSeb(g,x+59,y+9+9,RESFRIEND_SEB_TICKET);
					// The total shown is PLAY_NEW_FRIEND_BONUS times the number of new friends;
					// each later result screen pays one share of it.
					int playBonusVal = friendData_.PLAY_NEW_FRIEND_BONUS*friendData_.newFriendList_.Size();
					
					DrawNumImage(g,RESFRIEND_SEB_NUM_TICKET,(long)playBonusVal,x+80+7,y+12+9,0,2);
					res.seb[RESFRIEND_SEB_GET].DrawFrame(g,x+98,y+11+9,res.img,0,-1);
				}
				if(frame_ >= PLAY_BONUS_END_FRAME) {
					g.SetColor(COLOR_WHITE);
					int[] sizeinfo = DrawCommand(g,BririlinText.LT("受け取る"),x+67,y+37,2,select_ == 0,10,select_ == 0);
					GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131072,TouchOption.Create().Margin(10+10,10,15,15));
					sizeinfo = DrawCommand(g,BririlinText.LT("また次回"),x+139,y+37,2,select_ == 1,10,select_ == 1);
					GameView.AddTouch(g,3,sizeinfo[0],sizeinfo[1],sizeinfo[2],sizeinfo[3],131073,TouchOption.Create().Margin(10,10+10,15,15));
				}
			}
			else if(type_ == TYPE_NEW_FRIEND_BONUS2) {
				if(drawTransparent) {
					g.SetRenderMode(1,48,207);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					int gsx = g.GetOriginX();
					int gsy = g.GetOriginY();
					g.SetOrigin(0, 0);
					g.FillRect(GameForm.VIEW_X,GameForm.VIEW_Y,GameForm.VIEW_W,GameForm.VIEW_H);
					g.SetOrigin(gsx, gsy);
					g.SetRenderMode(0,255,0);
				}

				string str = BririlinText.LT("報告");
				int windowFlags = WNDFLAG_BOX;
				int[] parameter = DrawWindow(g,214,118,str,6,4,7,windowFlags);
				res.seb[RESFRIEND_SEB_FOUNDATION].DrawFrame(g,parameter[WNDRET_BOX_LEFT]+4,parameter[WNDRET_BOX_TOP]+6,res.img,0,-1);
				int x1 = parameter[WNDRET_BOX_LEFT]+46;
				int y1 = parameter[WNDRET_BOX_TOP]+70;
				int frame = 0;
				if(frame_ >= 30) {
					frame = frame_;
				}
				int maxFrame = res.seb[RESFRIEND_SEB_JUMP_ASSIST01].GetMaxFrame();
				res.seb[RESFRIEND_SEB_JUMP_ASSIST01].DrawFrame(g,x1,y1,res.img,frame%maxFrame,-1);
				x1  = parameter[WNDRET_BOX_LEFT]+14;
				y1  = parameter[WNDRET_BOX_TOP]+15;
				res.DrawSeb(g,x1,y1,RESFRIEND_SEB_TICKET);
				DrawNumImage(g,RESFRIEND_SEB_NUM_TICKET,(long)friendData_.PLAY_NEW_FRIEND_BONUS,x1+21+7,y1+3,0,2);
				res.seb[RESFRIEND_SEB_GET].DrawFrame(g,x1+39,y1+3,res.img,0,-1);
				if(frame_ >= 30 && frame_ < 46) {
					frame = (frame_-30)/4;
					res.seb[RESFRIEND_SEB_EFFECT00].DrawFrame(g,x1+8,y1+8,res.img,frame,-1);
					if(frame_ == 30) {
						apdat_.PlaySe(28);
					}
				}
				res.seb[RESFRIEND_SEB_EXCLAMATION_MARK00].DrawFrame(g,parameter[WNDRET_BOX_LEFT]+94,parameter[WNDRET_BOX_TOP]+13,res.img,0,-1);
				g.SetColor(COLOR_AQUA);
				g.DrawString(LF("10,,+1"),BririlinText.LT("ﾌﾚﾝﾄﾞﾎﾞｰﾅｽGET"),parameter[WNDRET_BOX_LEFT]+120,parameter[WNDRET_BOX_TOP]+19,1);
				
				y1 = parameter[WNDRET_BOX_TOP]+41;
				int clipHeight = frame_;
				if(clipHeight > 240-y1) clipHeight=240-y1;
				g.SetClip(0,y1,240,clipHeight);
				// The friend's name replaces <0>; the text alignment argument differs when
				// MyFormBase.Jp() is true.
				string str3 = BririlinText.LT("<co=0,128,255><0></co>さんが<br>ﾌﾚﾝﾄﾞになりました!");
				str3 = StringUtil.Replace(str3,SecureString.ToString(friend_.name_));
				TextLayout.Draw(g,str3,parameter[WNDRET_BOX_LEFT]+88,y1,120,30,COLOR_BLACK,4,(MyFormBase.Jp()? 1: 2));
				g.ClearClip();
				if(frame_ >= PLAY_BONUS2_END_FRAME) {
					apdat_.resCom_.seb[21].Draw(g,parameter[WNDRET_RIGHT]-17,parameter[WNDRET_BOTTOM]-14,apdat_.resCom_.img,-1);
				}
				GameView.AddTouch(2);
			}

		}
		public override bool Resume(){//Form
			bool ret = base.Resume();
			return ret;
		}

		public override bool Finish(){
			base.Finish();
			return true;
		}

		/// <summary>
		/// Touch IDs carry a group in the high 16 bits and an index in the low bits, and the mask
		/// keeps the group. E.g. 131075 becomes 131072 and reads select_; 65536001 becomes 65536000
		/// and reads select2_. Other groups go to the base class.
		/// </summary>
		public override int GetTouchValue(int type, int index) 
		{
			type = (int)(type & 0xffff0000L);
			switch(type) 
			{
				case 131072: return select_;
				case 65536000: return select2_;
				default: return base.GetTouchValue(type,index);
			}
		}
		
		/// <summary>
		/// Same grouping as GetTouchValue. On the list a value past the rows, e.g. 6, becomes
		/// select_ 5 (the command row) with select2_ 1.
		/// </summary>
		public override void SetTouchValue(int type,int value) 
		{
			type = (int)(type & 0xffff0000L);
			switch(type) 
			{
				case 131072: {
					select_ = value;
					if(type_ == TYPE_FRIEND_LIST && value >= FRIEND_LIST_MAX) {
						select2_ = value-FRIEND_LIST_MAX;
						select_ = FRIEND_LIST_MAX;
					}
					break;
				}
				case 65536000: {
					select2_ = value;
					break;
				}
				default: base.SetTouchValue(type,value); break;
			}
		}
		/// <summary>
		/// Returns true for every event without acting on it.
		/// </summary>
		public override bool OnTouchEvent( TouchEvent e ) 
		{
			TouchComponent component = e.component;
			return true;
		}
		
		/// <summary>
		/// Shorthands that fill in anchor 0 and margin 1. All overloads end in AppData.DrawCommand
		/// with loopCounter_ for animation and return the button box used for touch registration.
		/// </summary>
		public int[] DrawCommand(Graphics g,string str,int x,int y,bool active,bool cursor) 
		{
			return DrawCommand( g, str, x, y,0, active, 1, cursor );
		}
		public int[] DrawCommand(Graphics g,string str,int x,int y,int anchor,bool active,bool cursor) 
		{
			return DrawCommand( g, str, x, y,anchor, active, 1, cursor );
		}
		public int[] DrawCommand(Graphics g,string str,int x,int y,int anchor,bool active,int margin,bool cursor) 
		{
			return apdat_.DrawCommand(g, str, x, y, anchor,active,margin,cursor,this, loopCounter_ );
		}
		public int[] DrawCommand(Graphics g,string str,int x,int y,int w,int anchor,bool active,bool cursor) 
		{
			return apdat_.DrawCommand(g, str, x, y, w,anchor,active,cursor,this, loopCounter_ );
		}
		/// <summary>
		/// Maps soft label indices through AppData.softLabels_, so the int calls in _update use the
		/// same table as Init.
		/// </summary>
		public override void SetSoftLabel(int left,int right) {
			SetSoftLabel(AppData.softLabels_[left],AppData.softLabels_[right]);
		}

		public static void DrawLine(Graphics g, int x1, int y1, int x2, int y2, int color) {
			g.SetColor(color);
			g.DrawLine(x1,y1,x2,y2,1);
		}
		/// <summary>
		/// Dashes: for every third x from x1 up to but not including x2, a short line from (i, y1)
		/// to (i+1, y2).
		/// </summary>
		public static void DrawDotLine(Graphics g, int x1, int y1, int x2, int y2, int color) {
			g.SetColor(color);
			for(int i = x1; i < x2; i+=3) { 
				g.DrawLine(i,y1,i+1,y2,1);
			}
		}
		
		public static void DrawRect(Graphics g, int x, int y, int width, int height, int color) {
			g.SetColor(color);
			g.DrawRect(x,y,width,height);
		}
		/// <summary>
		/// Two nested outlines, the second inset by one pixel.
		/// </summary>
		public static void DrawRect2(Graphics g, int x, int y, int width, int height, int color1, int color2) {
			g.SetColor(color1);
			g.DrawRect(x,y,width,height);
			g.SetColor(color2);
			g.DrawRect(x+1,y+1,width-2,height-2);
		}
		public static void DrawRect3(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3) {
			g.SetColor(color1);
			g.DrawRect(x,y,width,height);
			g.SetColor(color2);
			g.DrawRect(x+1,y+1,width-2,height-2);
			g.SetColor(color3);
			g.DrawRect(x+2,y+2,width-4,height-4);
		}

		public static void FillRect(Graphics g, int x, int y, int width, int height, int color) {
			g.SetColor(color);
			g.FillRect(x,y,width,height);
		}
		/// <summary>
		/// Outline in color1 of size width-1 by height-1, filled inside with color2 inset one pixel
		/// on each side.
		/// </summary>
		public static void FillRect2(Graphics g, int x, int y, int width, int height, int color1, int color2) {
			DrawRect(g,x,y,width-1,height-1,color1);
			FillRect(g,x+1,y+1,width-2,height-2,color2);
		}
		/// <summary>
		/// Two nested outlines and a fill inset by two pixels.
		/// </summary>
		public static void FillRect3(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3) {
			DrawRect(g,x,y,width-1,height-1,color1);
			DrawRect(g,x+1,y+1,width-3,height-3,color2);
			FillRect(g,x+2,y+2,width-4,height-4,color3);
		}
		/// <summary>
		/// Three nested outlines and a fill inset by three pixels.
		/// </summary>
		public static void FillRect4(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3, int color4) {
			DrawRect(g,x,y,width-1,height-1,color1);
			DrawRect(g,x+1,y+1,width-3,height-3,color2);
			DrawRect(g,x+2,y+2,width-5,height-5,color3);
			FillRect(g,x+3,y+3,width-6,height-6,color4);
		}
		/// <summary>
		/// Outline, then a color2 line along the inner bottom and right edges, then the fill.
		/// </summary>
		public static void FillRectShadow(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3) {
			DrawRect(g,x,y,width-1,height-1,color1);
			DrawLine(g,x+1,y+(height-2),x+(width-2),y+(height-2),color2);
			DrawLine(g,x+(width-2),y+1,x+(width-2),y+(height-2),color2);
			FillRect(g,x+1,y+1,width-3,height-3,color3);
		}

		/// <summary>
		/// Horizontal band with one-pixel color1 lines at top and bottom and color2 between them.
		/// </summary>
		public static void DrawObi(Graphics g, int x, int y, int width, int height, int color1, int color2) {
			FillRect(g,x,y,width,1,color1);
			FillRect(g,x,y+1,width,height-2,color2);
			FillRect(g,x,y+height-1,width,1,color1);
		}
/**
 * グラディエーション付き矩形を描画する
 * @param g　Graphicsオブジェクト
 * @param dx　描画先X座標
 * @param dy　描画先Y座標
 * @param sx　描画元X座標
 * @param sy　描画元Y座標
 * @param w　横幅
 * @param h　高さ
 * @param sr　始めの色の赤要素
 * @param sg　始めの色の緑要素
 * @param sb　始めの色の青要素
 * @param dr　終りの色の赤要素
 * @param dg　終りの色の緑要素
 * @param db　終りの色の青要素
 */
		public static void DrawGradation(Graphics g , int dx , int dy , int sx , int sy , int w , int h , int sr , int sg , int sb , int dr , int dg , int db ) {
			// Paints the height in 4-pixel bands, each one colour step further. The step is the
			// colour difference over h/4+1, so the last band stops short of the end colour; e.g. h
			// 124 with red going from 125 to 107 gives a step of -18/32 = -0.5625 per band.
			if(w<=0 || h<=0) {
				return;
			}
			int orgin_X = dx;
			int orgin_Y = dy;
			int end_X = dx+w;
			int end_Y = dy+h;
			
			//カラーグリッド
			double vr = (double)(dr-sr)/(double)(h/4+1);
			double vg = (double)(dg-sg)/(double)(h/4+1);
			double vb = (double)(db-sb)/(double)(h/4+1);
			
			// sy shifts the start colour by sy/4 bands, as if the gradient began higher up.
			double cr = sr+sy/4*vr;
			double cg = sg+sy/4*vg;
			double cb = sb+sy/4*vb;
			
			while(orgin_Y < end_Y) {
				//色準備
				cr = cr>255?255:cr;
				cr = cr<0?0:cr;
				cg = cg>255?255:cg;
				cg = cg<0?0:cg;
				cb = cb>255?255:cb;
				cb = cb<0?0:cb;
				g.SetColor(Graphics.GetColorOfRGB((int)cr,(int)cg,(int)cb));
				
				//上書き補正
				int ow=0;
				// The first band is cut to sy%4 pixels when sy is not a multiple of 4, and the
				// last band is trimmed so the fill never passes end_Y.
				if(orgin_Y == dy && sy % 4 != 0) {
					ow = sy % 4;
				} else if(orgin_Y + 4 > end_Y) {
					ow = end_Y - orgin_Y;
				} else {
					ow = 4;
				}
				
				g.FillRect(orgin_X,orgin_Y,w,ow);
				orgin_Y += ow;
				cr += vr;
				cg += vg;
				cb += vb;
			}
		}

		/// <summary>
		/// Stripes are drawn from the outside in, each only when the height leaves room: 5-pixel
		/// color1 edges, 1-pixel color2 lines and a color3 middle of height-12. E.g. height 66
		/// gives 5, 1, 54, 1, 5; height 10 gives only the edges and lines, which overlap.
		/// </summary>
		public static void DrawBonusObi(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3) {
			if(height > 5) {
				FillRect(g,x,y,width,5,color1);
			}
			if(height > 6) {
				FillRect(g,x,y+5,width,1,color2);
			}
			if(height > 12) {
				FillRect(g,x,y+6,width,height-12,color3);
			}
			if(height > 6) {
				FillRect(g,x,y+height-6,width,1,color2);
			}
			if(height > 5) {
				FillRect(g,x,y+height-5,width,5,color1);
			}
		}
		/**
		 * 画像数値
		 * @param g
		 * @param seb
		 * @param value
		 * @param x
		 * @param y
		 */
		public void DrawNumImage(Graphics g,int seb,long value,int x,int y) {
			DrawNumImage(g,seb,value,x,y,0,1);
		}
		public void DrawNumImage(Graphics g,int seb,long value,int x,int y,int padding) {
			DrawNumImage(g,seb,value,x,y,padding,1);
		}
		/// <summary>
		/// Draws value with one sprite frame per digit, using the size of frame 0 for layout. Total
		/// width is the digit count times (width+padding) minus one padding, with one more slot for
		/// a minus sign. Anchor bit 2 centres and bit 4 right-aligns horizontally; bit 32 centres
		/// and bit 64 bottom-aligns vertically.
		/// </summary>
		public void DrawNumImage(Graphics g,int seb,long value,int x,int y,int padding,int anchor) {
			ResourceManager resMypage = resFriend_;
			int[] pos = resMypage.seb[seb].GetSprite(0, 0);
			int width = pos[4];
			int height = pos[5];

			bool minus = (value<0);
			if(value<0) value *= -1;
			long keta = 1;
			long tmp = 1;
			long val = value;
			// Counts digits in keta and the highest power of ten in tmp; e.g. 120 gives 3 and 100,
			// and 0 gives 1 and 1.
			for(;(val/10)>0;) {
			  val/=10;
			  tmp*=10;
			  keta+=1;
			}
			long vallength = keta;
			if(minus) {
				vallength+=1;
			}
			vallength = vallength*(width + padding)-padding;
			if((anchor & 2) != 0) {
				x -= (int)vallength/2;
			} else if((anchor & 4) != 0) {
				x -= (int)vallength;
			}
			if((anchor & 32) != 0) {
				y -= height/2;
			} else if((anchor & 64) != 0) {
				y-=height;
			}
			
			// The sign uses frame 45 when the sheet has more frames than that, otherwise a '-'
			// text with a white shadow.
			if(minus) {
				if(45 < resMypage.seb[seb].GetMaxFrame()) {
					resMypage.seb[seb].DrawFrame(g, x, y, resMypage.img,45,-1);
				} else {
					g.SetColor(Graphics.GetColorOfRGB(0xff,0xff,0xff));
					g.DrawString("-",x+1,y+1);
					g.SetColor(Graphics.GetColorOfRGB(0,0,0));
					g.DrawString("-",x,y);
				}
				x += width + padding;
			}
			val = value;
			// Each step draws val/tmp as the frame and then drops that digit; e.g. 120 draws 1, 2,
			// 0. Zero still draws a single 0 because keta starts at 1.
			for(int i=0;i<keta;i++){
				resMypage.seb[seb].DrawFrame(g, x, y, resMypage.img,(int)(val/tmp),-1);
				val %= tmp;
				tmp/=10;
				x+=width+padding;
			}
		}
		// 通信: work を通信スレッドで行い (その間は通信中の画面)、終われば done、失敗すればエラーを出す
		void Connect(System.Action work, System.Func<bool> done) {
			th_ = new java.lang.JThread(delegate() {
				try {
					work();
					done_ = done;
				} catch(Exception e) {
					if(Config.PRINT) Log.Info(e);
					string msg = Http.PopErrorText();
					done_ = delegate() { return Push(MakeErrorDialog(msg, null)); };
				} finally {
					th_ = null;
				}
			});
			th_.Start();
		}

		// 一覧を取り直した後: 新しいフレンドとプレイ時間のボーナス
		bool CheckBonus() {
			if(!friendData_.alreadyCheckNewFriendBonus_ && friendData_.newFriendList_.Size() > 0) {
				Push(new FriendForm(TYPE_NEW_FRIEND_BONUS1));
			}
			if(!friendData_.alreadyCheckPlayTimeBonus_ && friendData_.GetPlayBonus() > 0) {
				Push(new FriendForm(TYPE_PLAY_BONUS1));
			}
			return true;
		}

		// 上に重なったフォームを閉じて一覧へ戻る
		bool PopToList() {
			FormBase f;
			while((f = formMan_.GetTopForm()) is FriendForm && ((FriendForm)f).type_ != TYPE_FRIEND_LIST) {
				((FriendForm)f).Pop();
			}
			return true;
		}

		public FormBase MakeErrorDialog()
		{
			return MakeErrorDialog(null,null);
		}
		/// <summary>
		/// Builds the message: the default text when msg is empty, &lt;friend_max&gt; replaced by
		/// FRIEND_MAX, args substituted when given, and '|' removed. The text is then split on
		/// '&amp;'. One part gives a plain dialog; otherwise the first part becomes the heading and
		/// the second the sub line of MakeErrorMsgForm, and any later parts are dropped.
		/// </summary>
		public FormBase MakeErrorDialog(string msg,string args)
		{
			if(msg == null || msg.Length() == 0) {
				msg = BririlinText.LT("通信できませんでした。|設定を確認し時間を|おいて挑戦して下さい。&ﾌﾚﾝﾄﾞは<friend_max>人まで登録できます");
			}
			msg = StringUtil.Replace(msg,"<friend_max>",java.lang.JString.ValueOf(friendData_.FRIEND_MAX));
			if(args != null)
				msg = StringUtil.Replace(msg,args);
			msg = StringUtil.Replace(msg,"|",string.Empty);
			string[] strs = StringUtil.Split(msg,"&");
			if(strs.Length == 1) {
				return SubForm.MakeDialog(strs[0]);
			} else {
				return MakeErrorMsgForm(strs[0],strs[1]);
			}
		}
		
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}
}
