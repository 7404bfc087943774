/*
 * Runs a billing and shop screen whose behaviour is chosen by type_. The types are a paged notes
 * viewer, a connection-error message, a ticket shop list, a single-item purchase screen, an
 * animated "item received" report and a two-shop choice menu. Init prepares per-type state and may
 * start background work. Update, through _update, runs each frame: it first consumes whatever the
 * worker thread published in threadState_, then handles input. Draw, through _draw, renders the
 * current type, or a connecting screen while work is pending. The worker is Run, started by
 * ThreadStart; it fetches the sale list, launches a purchase or redeems a shop code, and ends by
 * setting threadState_ to success or failure for the next update to act on.
 */
using java.lang;
using java.util;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.form;
using bririlin.unity.util;
using bririlin.unity.graph;
using bririlin.common.cfg;
using form;
using surface;
using system.billing;
using system.billing.ui;
namespace system.form
{
	/// <summary>
	/// One form on the form manager's stack. The screen it shows is fixed by type_, which also
	/// selects a row of configData_, so type_ must be one of the six TYPE_ constants.
	/// </summary>
	public class BillingForm : MyFormBase ,JRunnable{
		/// <summary>
		/// Form id handed to the base class by every constructor.
		/// </summary>
		public const int FORMID_BILLING = 900;

		/// <summary>
		/// Row indices into configData_ and the branch selector used by Init, _draw and _update;
		/// valid values are 0 to 5 only.
		/// </summary>
		public const int TYPE_MARKET_NOTES = 0;
		public const int TYPE_HTTP_CONNECT_ERR = 1;
		public const int TYPE_SHOP = 2;
		public const int TYPE_BILLING_ITEM = 3;
		public const int TYPE_RECEIVED_MARKET = 4;
		public const int TYPE_SHOP_CHOICE = 5;
		
		/// <summary>
		/// One row per type. Element 0 and element 1 are indices into main.AppData.softLabels_ for
		/// the two soft labels. Element 2 is a vertical offset that Draw adds when the game form
		/// sits at stack index 0. Only the shop row uses label 11, which _update checks to open the
		/// shop-code input.
		/// </summary>
		private static readonly int[][] configData_ = {
			new int[]{0, 1, 13}, 
			new int[]{0, 1, 13}, 
			new int[]{11, 1, 13}, 
			new int[]{0, 1, 13}, 
			new int[]{0, 1, 13}, 
			new int[]{0, 1, 13}
		};
		
		/// <summary>
		/// Picks the per-type branch everywhere. It is read by Init, so it must be set before the
		/// form is initialised.
		/// </summary>
		public int type_;
		
		/// <summary>
		/// Index of the first visible shop row. ScrollUpdate keeps select_ inside the window
		/// scrollValue_ to scrollValue_ + showMax - 1. Touch type 262144 reads and writes it
		/// through Get/SetTouchValue.
		/// </summary>
		private int scrollValue_;
		
		/// <summary>
		/// Set by the constructors and cleared at the start of every _update, so _draw shows
		/// nothing until the form has been updated once.
		/// </summary>
		public bool untilActiveHide_;
		
		/// <summary>
		/// Cursor position. In the shop it is a row index into sales_; on the item and shop-choice
		/// screens it is 0 or 1. Touch type 131072 reads and writes it.
		/// </summary>
		private int select_;
		
		/// <summary>
		/// Chooses between the two debug buttons in the shop. It is set by OnTouchEvent and read
		/// when key 2048 triggers the log views.
		/// </summary>
		private int select2_;
		
		/// <summary>
		/// Base drawing offset; Draw adds it to the origin before the per-type offsets.
		/// </summary>
		private int x_;

		private int y_;

		/// <summary>
		/// Ticks once per update and is passed to apdat_.DrawCommand. The modulo wraps it to 0 just
		/// before int.MaxValue, so it never goes negative.
		/// </summary>
		private int loopCounter_;

		/// <summary>
		/// Animation counter for the notes and received-report types. The report timeline keys off
		/// frames 4, 10, 20, 25 and 50.
		/// </summary>
		private int frame_;

		/// <summary>
		/// Current page of marketNotes_; paging wraps in both directions.
		/// </summary>
		private int page_;

		/// <summary>
		/// Shop setup step. Step 0 pushes the greeting talk forms, step 1 starts the list fetch,
		/// and later updates handle input.
		/// </summary>
		private int mode_;

		/// <summary>
		/// Built in Init only for the notes and connection-error types; _draw draws it for those
		/// types alone.
		/// </summary>
		private bririlin.unity.ui.TextLayout textLay_;

		public int value1_;
		
		public int value2_;
		
		public int value3_;
		
		/// <summary>
		/// Visible shop rows; it matches the local showMax of 6 used in _draw.
		/// </summary>
		private const int SHOW_SALE_H = 6;
		
		/// <summary>
		/// The item form pushed from the shop. The next time the shop updates with this set, the
		/// sale list is rebuilt and the reference is dropped.
		/// </summary>
		private BillingForm bform_;
		
		/// <summary>
		/// Supplies the name and provision value shown in the received report. It is handed to
		/// Provisioning when that report is dismissed.
		/// </summary>
		public ApplyTask task_;
		
		/// <summary>
		/// The item being bought. It must be set before Init for TYPE_BILLING_ITEM, because Init,
		/// _draw and Run all dereference it.
		/// </summary>
		public BillingItem item_;
		
		/// <summary>
		/// The rows shown by the shop, one per series, rebuilt by UpdateSaleList.
		/// </summary>
		public BillingItem[] sales_;
		
		/// <summary>
		/// Pages for the notes type. Outside the APPLI_TYPE 2 path it must be non-empty, because
		/// paging takes a modulo by its length.
		/// </summary>
		public string[] marketNotes_;
		
		/// <summary>
		/// When true, the item screen skips the list fetch in Init and shows the shorter button
		/// label. The shop sets it on the item form it pushes, because the shop has just fetched
		/// the list itself.
		/// </summary>
		private bool skipUpdateSales_;
		
		/// <summary>
		/// Code typed into the input panel; Run passes it to ConnectGift.
		/// </summary>
		private string password_;
		
		/// <summary>
		/// Static across instances. Finish sets it when an item form for item id 0 ends; from then
		/// on, Init for item id 0 starts the purchase at once.
		/// </summary>
		public static bool admobSkipPurchase_;
		
		/// <summary>
		/// Which job the worker runs; one of the THTYPE_ constants.
		/// </summary>
		private int threadType_;

		/// <summary>
		/// Handshake with the worker. ThreadStart sets RUN, Run sets SUCCESS or FAILURE, and
		/// _update resets it to NONE once it has acted on the result. Any value other than NONE
		/// blanks the soft labels and replaces normal drawing.
		/// </summary>
		private int threadState_ = THSTATE_NONE;

		/// <summary>
		/// Set at the start of Run; _update uses it to hold a finished list fetch until at least
		/// 350 ms have passed.
		/// </summary>
		private long threadBeginTime_;
		
		/// <summary>
		/// Counts updates while the job runs. _draw uses 1 for a full redraw and values above 1 for
		/// the connect indicator.
		/// </summary>
		private int threadFrame_;
		
		/// <summary>
		/// Exception text from a failed job, logged only when Config.PRINT is set.
		/// </summary>
		private string error_;
		
		/// <summary>
		/// Cleared by Run's finally block when the job ends.
		/// </summary>
		private JThread th_;

		/// <summary>
		/// Entries returned by ConnectGift; each one becomes an ApplyTask on success.
		/// </summary>
		private string[] gift_;


		/// <summary>
		/// Frame at which the report's message starts to be revealed. The same value also serves as
		/// a layout number in window calls and offsets.
		/// </summary>
		private const int MAKET_ITEM_GET_END_FRAME = 25;

		/// <summary>
		/// Frame from which the report shows its continue icon and a confirm press provisions the
		/// task.
		/// </summary>
		private const int MAKET_ITEM_GET_END_FRAME2 = 50;

		/// <summary>
		/// Declared with new, so it hides the base member of the same name; it starts at -1.
		/// </summary>
		public new int dialogId_ = -1;

		private const int THTYPE_GETLIST = 0;

		private const int THTYPE_PURCHASE = 1;

		private const int THTYPE_GIFT = 2;

		private const int THSTATE_NONE = 0;

		private const int THSTATE_RUN = 1;

		private const int THSTATE_SUCCESS = 2;

		private const int THSTATE_FAILURE = 3;

		/// <summary>
		/// Null until LoadResource succeeds and null again if loading fails. Drawing paths use it
		/// without a null check, and any exception they raise is absorbed by the catch in Draw.
		/// </summary>
		internal static ResourceManager resBilling_;
		
		/// <summary>
		/// Sprite indices into resBilling_.seb.
		/// </summary>
		internal static readonly int RESBILLING_SEB_OWNER_L = 0;
		
		internal static readonly int RESBILLING_SEB_OWNER_R = 1;
		
		internal static readonly int RESBILLING_SEB_TICKET = 2;
		
		internal static readonly int RESBILLING_SEB_TALK_ASSIST00R = 3;
		
		internal static readonly int RESBILLING_SEB_TALK_ASSIST01R = 4;
		
		internal static readonly int RESBILLING_SEB_FOUNDATION = 5;
		
		internal static readonly int RESBILLING_SEB_JUMP_ASSIST00 = 6;
		
		internal static readonly int RESBILLING_SEB_JUMP_ASSIST01 = 7;
		
		internal static readonly int RESBILLING_SEB_GET = 8;
		
		internal static readonly int RESBILLING_SEB_EFFECT00 = 9;
		
		internal static readonly int RESBILLING_SEB_AD_OFF = 10;

		/// <summary>
		/// A single shared result array. DrawAdOffButtoan overwrites it on every call, so callers
		/// must copy it before calling again.
		/// </summary>
		private static int[] drawAdOffButtoan_result = new int[4];

		/// <summary>
		/// type_ keeps its default of 0, the notes type.
		/// </summary>
		public BillingForm() : base(FORMID_BILLING)
		{
			untilActiveHide_ = true;
		}
		
		public BillingForm(int type) : base(FORMID_BILLING)
		{
			type_ = type;
			select_ = 0;
			untilActiveHide_ = true;
		}
		
		/// <summary>
		/// Used for the received report, which reads task_ both when drawing and when dismissed.
		/// </summary>
		public BillingForm(int type, ApplyTask provide) : this(type)
		{
			task_ = provide;
		}
		
		public override string ToString()
		{
			return "BillingForm:" + type_;
		}
		
		/// <summary>
		/// Loads only once. After a successful load, later calls return at once; a failed load
		/// leaves the field null, so the next call tries again.
		/// </summary>
		internal static void LoadResource()
		{
			if (resBilling_ != null)
			{
				return;
			}
			try
			{
				// SetRecordNameBits returns the manager, so the chained result is what gets
				// stored.
				resBilling_ = new ResourceManager(null, null, null, null, null, null, null).SetRecordNameBits(0);
				resBilling_.Load(Storage.Read(3, false, "billing.dat"), 3);
			}
			catch (System.Exception)
			{
				resBilling_ = null;
			}
		}
		
		/// <summary>
		/// The order matters. Resources are loaded and thread state is reset before any per-type
		/// setup can start a job. The final SetSoftlabel then blanks the labels if a job was
		/// started.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			LoadResource();
			frame_ = 0;
			threadState_ = THSTATE_NONE;
			int labelIndex = BillingForm.configData_[type_][0];
			int buttonIndex = BillingForm.configData_[type_][1];
			SetSoftLabel(main.AppData.softLabels_[labelIndex], main.AppData.softLabels_[buttonIndex], null, null);
			if (type_ == TYPE_MARKET_NOTES)
			{
				// With APPLI_TYPE 2, the notes are opened as an external page in the browser
				// instead of in this form. If opening fails, an error dialog is pushed before this
				// form pops itself.
				if (Config.APPLI_TYPE == 2)
				{
					string url3;
					if (Language.Japanese())
					{
						url3 = "http://policy.example/android/policy/app_gm" + Config.PID + "_kiyaku.html";
					}
					else
					{
						url3 = "http://policy.example/android/policy/en/app_gm" + Config.PID + "_kiyaku.html";
					}
					if (!Canvas.OpenBrowser(url3))
					{
						Push(SubForm.MakeDialog(BririlinText.LT("通信に失敗しました")));
					}
					return Pop();
				}
				// The layout box is 146 by 124; _draw places it at 48,70 inside the drawn box.
				textLay_ = new TextLayout();
				textLay_.SetSize(146f, 124f);
				textLay_.SetLineSpace(6);
				textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				textLay_.SetText(marketNotes_[page_]);
				textLay_.Flush();
			}
			else if (type_ == TYPE_HTTP_CONNECT_ERR)
			{
				string text;
				// With APPLI_TYPE 0 the message is a fixed text that is not passed through LT.
				if (Config.APPLI_TYPE == 0)
				{
					text = "通信を許可し電波を確認して再起動してください。\nおまかせロック等をご利用の方は解除をご確認ください。\nｷｯｽﾞiﾓｰﾄﾞﾌｨﾙﾀ設定中は一部機能がご利用頂けません。";
				}
				else
				{
					text = BririlinText.LT("通信を許可し電波を確認して再起動してください。\n通信OFFの場合は一部の機能がご利用頂けない場合がございます。");
				}
				textLay_ = new TextLayout();
				textLay_.SetSize(166f, 124f);
				textLay_.SetLineSpace(6);
				textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				textLay_.SetText(text);
				textLay_.Flush();
			}
			else if (type_ == TYPE_BILLING_ITEM)
			{
				BririlinService service = BririlinService.GetInstance();
				MyBilling bl = MyBilling.GetInstance();
				// Flag 1048576 gates this. On the first entry while CheckPlayingGame is true, the
				// flag is set and saved and the normal screen follows. On later entries the
				// purchase starts at once.
				if (bl.CheckPlayingGame())
				{
					if (service.Check(1048576))
					{
						ThreadStart(THTYPE_PURCHASE);
						SetSoftlabel();
						return true;
					}
					service.On(1048576);
					service.Save();
				}
				// Item id 0 with the static skip flag set goes straight to purchase. Otherwise the
				// list is refreshed unless the shop already did it, and the cursor starts on the
				// buy button (select_ 1).
				if (item_.GetId() == 0 && admobSkipPurchase_)
				{
					ThreadStart(THTYPE_PURCHASE);
				}
				else
				{
					if (!skipUpdateSales_)
					{
						ThreadStart(THTYPE_GETLIST);
					}
					select_ = 1;
				}
			}
			SetSoftlabel();
			return true;
		}
		
		/// <summary>
		/// The form is laid out for a 240 by 240 area. For example, a 320 by 480 game view adds 40
		/// to dx and 120 to dy to centre it. The finally block resets the origin so later drawing
		/// is not shifted, and exceptions from _draw are discarded.
		/// </summary>
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			int dx = x_;
			int dy = y_;
			if (formMan_.GetForm(0) == apdat_.frmGame_)
			{
				dy += configData_[type_][2];
			}
			if (view_.GetGameWidth() > 240 || view_.GetGameHeight() > 240)
			{
				dx += (view_.GetGameWidth() - 240) / 2;
				dy += (view_.GetGameHeight() - 240) / 2;
			}
			g.SetOrigin(dx, dy);
			try
			{
				_draw(g);
			}
			catch (System.Exception)
			{
			}
			finally
			{
				g.SetOrigin(0, 0);
			}
		}
		
		/// <summary>
		/// The form is drawn when it is the top form. Otherwise it is drawn only when the top form
		/// is a SubForm (id 8) that is a menu or shares this type_. The loop then walks down from
		/// the second form from the top, and any form met before this one that is not a menu
		/// SubForm stops drawing.
		/// </summary>
		private void _draw(Graphics g)
		{
			if (untilActiveHide_)
			{
				return;
			}
			if (!apdat_.IsTopForm(this))
			{
				FormBase topForm = formMan_.GetTopForm();
				if (topForm.GetId() != 8)
				{
					return;
				}
				SubForm sub = (SubForm)topForm;
				if (!sub.IsMenu() && sub.type_ != type_)
				{
					return;
				}
				for (int i = formMan_.GetFormsNum() - 2; i >= 0; i--)
				{
					topForm = formMan_.GetForm(i);
					if (topForm == this)
					{
						break;
					}
					if (topForm.GetId() != 8 || !((SubForm)topForm).IsMenu())
					{
						return;
					}
				}
			}
			if (!Active())
			{
				return;
			}
			// While a job is pending, normal content is replaced. Frame 1 redraws every form once,
			// and later frames draw the connect indicator. In frames 0 and 1 the draw thread also
			// yields and sleeps 50 ms.
			if (threadState_ != THSTATE_NONE)
			{
				if (threadFrame_ == 1)
				{
					FormManager man = FormManager.GetInstance();
					man.DrawAllForms();
				}
				else if (threadFrame_ > 1)
				{
					ConnectForm.DrawConnect(g);
				}
				if (threadFrame_ <= 1)
				{
					try
					{
						JThread.Yield();
						JThread.Sleep(50L);
					}
					catch (System.Exception)
					{
					}
				}
				return;
			}
			if (type_ == TYPE_MARKET_NOTES)
			{
				int wndFlag = MyFormBase.WNDFLAG_LEFT_ARW | MyFormBase.WNDFLAG_RIGHT_ARW;
				// The title shows the page as "n/total"; for example, page_ 0 of 3 pages reads
				// "1/3".
				DrawWindow(g, 180, 180, BririlinText.LT("購入の注意点") + " " + (page_ + 1) + "/" + marketNotes_.Length, 7, BillingForm.MAKET_ITEM_GET_END_FRAME, 9, wndFlag);
				apdat_.DrawBox(g, 37, 55, 203, 202);
				textLay_.Draw(g, 48f, 70f);
			}
			else if (type_ == TYPE_HTTP_CONNECT_ERR)
			{
				apdat_.DrawWindow(g, 190, 180, 0, BririlinText.LT("メッセージ"));
				apdat_.DrawBox(g, 34, 54, 206, 181);
				textLay_.Draw(g, 40f, 68f);
				DrawCommand(g, BririlinText.LT("了解"), 120, 189, 2, true, true);
				global::surface.GameView.AddTouch(4);
			}
			else if (type_ == TYPE_SHOP)
			{
				int j;
				int wndFlag2 = 0;
				int[] array = DrawWindow(g, 222, 191, BririlinText.LT("チケットショップ"), 9, 21, 23, wndFlag2);
				FillRect3(g, array[MyFormBase.WNDRET_LEFT] + 9, array[MyFormBase.WNDRET_TOP] + 4, 204, 18, Graphics.GetColorOfRGB(28, 64, 0), Graphics.GetColorOfRGB(115, 196, 1), Graphics.GetColorOfRGB(55, 123, 0));
				string str3 = BririlinText.LT("いらっしゃいませ");
				g.SetColor(255, 251, 240);
				g.DrawString(str3, 120f, (float)(array[MyFormBase.WNDRET_TOP] + 7), 2);
				// If any available item has an empty price, every row shows the placeholder
				// instead of its price, so a partly priced list is never displayed.
				bool priceRestrict = false;
				if (sales_ != null)
				{
					for (int n = 0; n < sales_.Length; n++)
					{
						if (sales_[n].GetState() == 0 && StringEx.Length(sales_[n].GetPrice()) == 0)
						{
							priceRestrict = true;
						}
					}
				}
				FillRect3(g, array[MyFormBase.WNDRET_LEFT] + 8, array[MyFormBase.WNDRET_TOP] + 23, 206, 110, Graphics.GetColorOfRGB(212, 216, 231), Graphics.GetColorOfRGB(176, 185, 206), Graphics.GetColorOfRGB(255, 255, 255));
				FillRect(g, array[MyFormBase.WNDRET_LEFT] + 133, array[MyFormBase.WNDRET_TOP] + 25, 77, 106, Graphics.GetColorOfRGB(221, 224, 228));
				int childH = 0;
				int showMax = 6;
				int num = (sales_ != null) ? sales_.Length : 0;
				// Two scroll regions with ids 12 and 25 cover the same strip. Both carry the item
				// count, the visible row count and touch type 131072, and type 262144 ties them to
				// scrollValue_ through Get/SetTouchValue.
				if (num > 0)
				{
					global::surface.GameView.AddTouch(g, 12, array[MyFormBase.WNDRET_RIGHT] - 6, array[MyFormBase.WNDRET_TOP] + 25, 3, 107 + childH - 17 + 17, 262144, TouchOption.Create(new int[]{num, showMax, 131072}));
				}
				if (num > 0)
				{
					global::surface.GameView.AddTouch(g, 25, array[MyFormBase.WNDRET_RIGHT] - 6, array[MyFormBase.WNDRET_TOP] + 25, 3, 107 + childH - 17 + 17, 262144, TouchOption.Create(new int[]{num, showMax, 131072}));
				}
				int by = array[MyFormBase.WNDRET_TOP] + 27;
				// Draws up to six rows starting at scrollValue_, 17 pixels apart. The highlight
				// for select_ is drawn before the end-of-list check.
				for (j = scrollValue_; j < scrollValue_ + showMax; j++)
				{
					if (j == select_)
					{
						FillRect(g, array[MyFormBase.WNDRET_LEFT] + 12, by, 198, 16, Graphics.GetColorOfRGB(144, 229, 201));
					}
					if (sales_ == null || j >= sales_.Length)
					{
						break;
					}
					BillingItem item = sales_[j];
					string type = item.GetProvisionType();
					// A ticket name is split on "|". Part 0 is drawn before the quantity image and
					// part 1 after it, so the name needs at least two parts. Non-Japanese layouts
					// shift the number and the suffix.
					if (type.Equals("ticket"))
					{
						int ofsx;
						if (!MyFormBase.Jp())
						{
							ofsx = 20;
						}
						else
						{
							ofsx = 0;
						}
						resBilling_.DrawSeb(g, (float)(array[MyFormBase.WNDRET_LEFT] + 20), (float)by, BillingForm.RESBILLING_SEB_TICKET, 0);
						string[] str = StringUtil.Split(item.GetName(), "|");
						g.SetColor(79, 79, 79);
						g.DrawString(BillingForm.LF(",+40,"), str[0], (float)(array[MyFormBase.WNDRET_LEFT] + 22 + 20), (float)(by + 2), 1);
						apdat_.DrawNumImage(g, 10, item.GetProvisionValue(), array[MyFormBase.WNDRET_LEFT] + 121 - 73 + 22 + 20 + ofsx + ((!MyFormBase.Jp()) ? (-35) : 0), by + 3, 0, 4);
						g.SetColor(79, 79, 79);
						g.DrawString(str[1], (float)(array[MyFormBase.WNDRET_LEFT] + BillingForm.MAKET_ITEM_GET_END_FRAME2 + 22 + 20 + ofsx), (float)(by + 2), 1);
					}
					else
					{
						g.SetColor(79, 79, 79);
						g.DrawString(item.GetName(), (float)(array[MyFormBase.WNDRET_LEFT] + 22 + 20), (float)(by + 2), 1);
					}
					if (item.GetState() != 0)
					{
						g.SetColor(255, 0, 0);
						g.DrawString(BririlinText.LT("売り切れ"), (float)(array[MyFormBase.WNDRET_LEFT] + 192), (float)(by + 3), 4);
					}
					else
					{
						g.SetColor(248, 248, 251);
						if (StringEx.Length(item.GetPrice()) > 0 && !priceRestrict)
						{
							g.DrawStringBold(item.GetPrice(), (float)(array[MyFormBase.WNDRET_LEFT] + 192), (float)(by + 3), Graphics.GetColorOfRGB(29, 73, 156), 4);
						}
						else
						{
							g.DrawStringBold("･･･", (float)(array[MyFormBase.WNDRET_LEFT] + 192), (float)(by + 3), Graphics.GetColorOfRGB(29, 73, 156), 4);
						}
					}
					// The argument packs 131072 into the upper bits, which Get/SetTouchValue map
					// to select_ after masking, and the row index j into the low bits.
					global::surface.GameView.AddTouch(g, 11, array[MyFormBase.WNDRET_LEFT] + 12, by, 198, 16, 131072 | j, TouchOption.Create(16).Margin(40, 0, 10, 10));
					if (j == select_)
					{
						apdat_.resCom_.seb[7].Draw(g, (float)(array[MyFormBase.WNDRET_RIGHT] - 12), (float)(by + 10), apdat_.resCom_.img, -1);
					}
					if (j < 5)
					{
						DrawDotLine(g, array[MyFormBase.WNDRET_LEFT] + 12, by + 16, array[MyFormBase.WNDRET_RIGHT] - 13, by + 16, Graphics.GetColorOfRGB(178, 198, 213));
					}
					by += 17;
				}
				apdat_.DrawBox(g, array[MyFormBase.WNDRET_LEFT] + 8, array[MyFormBase.WNDRET_TOP] + 117 + 17, array[MyFormBase.WNDRET_LEFT] + 8 + 205, array[MyFormBase.WNDRET_TOP] + 117 + 37 + 17);
				string str2 = BririlinText.LT("ﾌﾌﾌﾌ。\nどれにします");
				// The selected item's explanation replaces the default talk text when it is
				// non-empty.
				if (sales_ != null && select_ < sales_.Length && StringEx.Length(sales_[select_].GetExplain()) > 0)
				{
					str2 = sales_[select_].GetExplain();
				}
				string text3 = str2;
				TextLayout.Draw(g, text3, (float)(array[MyFormBase.WNDRET_LEFT] + 8), (float)(array[MyFormBase.WNDRET_TOP] + 117 + 17), 190f, 38f, Graphics.GetColorOfRGB(37, 35, 54), 5, 34);
				// The clip limits drawing to 168 pixels from the window top, so the owner sprite
				// is cut off below that.
				g.SetClip(0f, array[MyFormBase.WNDRET_TOP], view_.GetGameWidth(), 168f);
				resBilling_.DrawSeb(g, (float)(array[MyFormBase.WNDRET_LEFT] + 200), (float)(array[MyFormBase.WNDRET_TOP] + 159 + 16), BillingForm.RESBILLING_SEB_OWNER_L, 1);
				g.ClearClip();
				// Two debug buttons, each registered with touch id 4 and value 0 or 1.
				// OnTouchEvent copies the value into select2_ and, on event type 1, injects key
				// 2048, which _update turns into a log view.
				if (Config.DEBUG)
				{
					int x = array[MyFormBase.WNDRET_LEFT] - 5;
					int right = array[MyFormBase.WNDRET_RIGHT] + 5;
					int bottom = array[MyFormBase.WNDRET_TOP] - 20;
					int top = bottom - 24;
					apdat_.DrawBox(g, x, top, right, bottom);
					g.SetColor(0, 0, 0);
					int[] rect = null;
					rect = DrawCommand(g, "過去の購入履歴", x + (right - x) / 2 - 55, top + 6, 2, select2_ == 0, 1, false);
					global::surface.GameView.AddTouch(g, 4, rect[0], rect[1], rect[2], rect[3], 0, TouchOption.Create().Margin(30, 12, 20, 20));
					rect = DrawCommand(g, "現在の購入状態", x + (right - x) / 2 + 55, top + 6, 2, select2_ == 1, 1, false);
					global::surface.GameView.AddTouch(g, 4, rect[0], rect[1], rect[2], rect[3], 1, TouchOption.Create().Margin(12, 30, 20, 20));
				}
			}
			else if (type_ == TYPE_BILLING_ITEM)
			{
				// Layout from top to bottom: the terms button (select_ 0), a gradient panel with
				// sprites and the item, a coloured band, and the buy button (select_ 1) in the
				// footer.
				int[] array2 = DrawWindow(g, 222, 191, BririlinText.LT("アイテムの購入"), 9, 21, BillingForm.MAKET_ITEM_GET_END_FRAME, MyFormBase.WNDFLAG_BOX);
				g.SetColor(55, 55, 55);
				int y = array2[MyFormBase.WNDRET_TOP] + 5;
				int[] rect2 = DrawCommand(g, BririlinText.LT("利用規約を読む(必読)"), 120, y, 2, select_ == 0, 10, select_ == 0);
				global::surface.GameView.AddTouch(g, 3, rect2[0], rect2[1], rect2[2], rect2[3], 131072, TouchOption.Create(256).Arg(new int[]{rect2[0], rect2[1], rect2[2], rect2[3]}).Margin(20, 20, 20, 20));
				y = array2[MyFormBase.WNDRET_BOX_TOP] + 4 + 8;
				int x2 = 23;
				int w = 193;
				int h = 54;
				if (!MyFormBase.Jp())
				{
					x2 = 21;
					w = 197;
					h = 54;
				}
				g.SetColor(Graphics.GetColorOfRGB(19, 73, 130));
				g.DrawRect(x2, y, w - 1, h - 1);
				DrawGradation(g, x2 + 1, y + 1, 0, 0, w - 2, h - 2, 12, 175, 255, 140, 228, 255);
				// The clip ends at the bottom edge of the gradient panel, so the sprites drawn
				// next cannot spill below it.
				g.SetClip(0f, 0f, (float)view_.GetGameWidth(), (float)(y + 1 + h - 2));
				resBilling_.DrawSeb(g, (float)(array2[MyFormBase.WNDRET_BOX_LEFT] + 68), (float)(array2[MyFormBase.WNDRET_BOX_TOP] + 64 + 10), BillingForm.RESBILLING_SEB_TALK_ASSIST01R);
				resBilling_.DrawSeb(g, (float)(array2[MyFormBase.WNDRET_BOX_LEFT] + 84), (float)(array2[MyFormBase.WNDRET_BOX_TOP] + 64 + 10), BillingForm.RESBILLING_SEB_TALK_ASSIST00R);
				resBilling_.DrawSeb(g, (float)(array2[MyFormBase.WNDRET_LEFT] + 128), (float)(array2[MyFormBase.WNDRET_BOX_TOP] + 64 + 9), BillingForm.RESBILLING_SEB_OWNER_L, 1);
				g.ClearClip();
				x2 = array2[MyFormBase.WNDRET_BOX_LEFT] + 35;
				FillRect2(g, x2, 87, 132, 21, Graphics.GetColorOfRGB(79, 79, 79), Graphics.GetColorOfRGB(236, 241, 249));
				string type2 = item_.GetProvisionType();
				if (type2.Equals("ticket"))
				{
					resBilling_.DrawSeb(g, (float)(x2 + 4), (float)(y + 6 + 9), BillingForm.RESBILLING_SEB_TICKET, 0);
					string[] names = StringUtil.Split(item_.GetName(), "|");
					apdat_.DrawNumImage(g, 10, (long)item_.GetProvisionValue(), x2 + 4 + 18 + 3, y + 3 + 6 + 9 + 1, 0, 1);
					g.SetColor(79, 79, 79);
					// This path reads part 2 of the split name, so ticket names here need three
					// parts. The suffix x position allows 9 pixels per digit; for example, a value
					// of 120 has 3 digits and adds 27 pixels.
					g.DrawString(BillingForm.LF("10,,+2"), names[2], (float)(x2 + 4 + 18 + 9 * StringEx.Length(JString.ValueOf(item_.GetProvisionValue())) + ((!MyFormBase.Jp()) ? 5 : 3)), (float)(y + 3 + 6 + 9), 1);
				}
				else
				{
					g.SetColor(79, 79, 79);
					g.DrawString(BillingForm.LF("10,+70,+3"), item_.GetName(), (float)(x2 + 4), (float)(y + 3 + 6 + 9), 1);
				}
				g.SetColor(248, 248, 251);
				if (StringEx.Length(item_.GetPrice()) > 0)
				{
					g.DrawStringBold(item_.GetPrice(), (float)(array2[MyFormBase.WNDRET_BOX_LEFT] + 162), (float)(y + 3 + 6 + 9), Graphics.GetColorOfRGB(29, 73, 156), 4);
				}
				y = array2[MyFormBase.WNDRET_BOX_TOP] + 59 + 8;
				x2 = 23;
				int h2 = 46;
				FillRect3(g, x2, y, w, h2, Graphics.GetColorOfRGB(7, 57, 159), Graphics.GetColorOfRGB(206, 217, 152), Graphics.GetColorOfRGB(114, 140, 174));
				string str4 = BririlinText.LT("規約に同意してﾏｰｹｯﾄへ移動");
				g.SetColor(255, 251, 240);
				y += 8;
				g.DrawString(BillingForm.LF("10,,+1"), str4, 120f, (float)(y + 14), 2);
				g.SetColor(55, 55, 55);
				y = MyFormBase.GetBoxFooterY(array2[MyFormBase.WNDRET_BOX_BOTTOM]);
				rect2 = DrawCommand(g, (!skipUpdateSales_) ? BririlinText.LT("規約に同意して買いに行く") : BririlinText.LT("買いに行く"), 120, y + 2, 2, select_ == 1, 10, select_ == 1);
				global::surface.GameView.AddTouch(g, 3, rect2[0], rect2[1], rect2[2], rect2[3], 131073, TouchOption.Create(256).Arg(new int[]{rect2[0], rect2[1], rect2[2], rect2[3]}).Margin(20, 20, 20, 20));
			}
			else if (type_ == TYPE_RECEIVED_MARKET)
			{
				// Report timeline. Before frame 20 the jump sprite holds frame 0, and from frame
				// 20 it cycles frame_ % maxFrame. Frames 4 to 19 show effect frames (frame_ - 4) /
				// 4, which runs 0 to 3, and play the sound at frame 4. The name slides in from -80
				// over frames 0 to 9. From frame 25 the message is revealed one pixel per frame,
				// and from frame 50 the continue icon appears.
				string title2 = BririlinText.LT("報告");
				int wndFlag3 = MyFormBase.WNDFLAG_BOX;
				int[] array3 = DrawWindow(g, 214, 118, title2, 6, 4, 7, wndFlag3);
				resBilling_.DrawSeb(g, (float)(array3[MyFormBase.WNDRET_BOX_LEFT] + 4), (float)(array3[MyFormBase.WNDRET_BOX_TOP] + 6), BillingForm.RESBILLING_SEB_FOUNDATION, 0);
				int x3 = array3[MyFormBase.WNDRET_BOX_LEFT] + 46;
				int y2 = array3[MyFormBase.WNDRET_BOX_TOP] + 70;
				int num;
				if (frame_ < 20)
				{
					num = 0;
				}
				else
				{
					num = frame_;
				}
				int maxFrame = resBilling_.seb[BillingForm.RESBILLING_SEB_JUMP_ASSIST01].GetMaxFrame();
				resBilling_.seb[BillingForm.RESBILLING_SEB_JUMP_ASSIST01].DrawFrame(g, x3, y2, resBilling_.img, num % maxFrame, -1);
				x3 = array3[MyFormBase.WNDRET_BOX_LEFT] + 14 + 10;
				y2 = array3[MyFormBase.WNDRET_BOX_TOP] + 15;
				resBilling_.DrawSeb(g, (float)x3, (float)y2, BillingForm.RESBILLING_SEB_TICKET);
				resBilling_.DrawSeb(g, (float)(x3 + 20), (float)(y2 + 3), BillingForm.RESBILLING_SEB_GET);
				if (frame_ >= 4 && frame_ < 20)
				{
					num = (frame_ - 4) / 4;
					resBilling_.DrawSeb(g, (float)(x3 + 8), (float)(y2 + 8), BillingForm.RESBILLING_SEB_EFFECT00, num);
					if (frame_ == 4)
					{
						apdat_.PlaySe(28);
					}
				}
				int ofs = 0;
				// This places the sliding name 25 pixels above the message line at box top + 41,
				// at box top + 16.
				y2 = array3[MyFormBase.WNDRET_BOX_TOP] + 41 - BillingForm.MAKET_ITEM_GET_END_FRAME;
				g.SetColor(0, 128, 255);
				if (frame_ < 10)
				{
					ofs = Graph.Easing(-80, 0, 10, frame_, -80);
				}
				g.SetClip(117f, (float)y2, 100f, 16f);
				// A name with one part is drawn as it is. Otherwise part 0, the provision value
				// and part 1 are joined; for example, parts "A" and "B" with value 5 give LT("A")
				// + "5" + LT("B").
				string[] names2 = StringUtil.Split(SecureString.ToString(task_.name_), "|");
				if (names2.Length == 1)
				{
					g.DrawString(names2[0], (float)(167 + ofs), (float)y2, 2);
				}
				else
				{
					g.DrawString(BririlinText.LT(names2[0]) + task_.provisionValueI_ + BririlinText.LT(names2[1]), (float)(167 + ofs), (float)y2, 2);
				}
				g.ClearClip();
				if (frame_ >= BillingForm.MAKET_ITEM_GET_END_FRAME)
				{
					y2 = array3[MyFormBase.WNDRET_BOX_TOP] + 41;
					// The clip height grows by one pixel per frame after frame 25. It is capped at
					// the distance to the screen bottom, so the clip never reaches past the view.
					int h3 = frame_ - BillingForm.MAKET_ITEM_GET_END_FRAME;
					if (h3 > view_.GetGameHeight() - y2)
					{
						h3 = view_.GetGameHeight() - y2;
					}
					g.SetClip(0f, (float)y2, (float)view_.GetGameWidth(), (float)h3);
					string text = BririlinText.LT("アイテムが無事に\n届きました");
					TextLayout.Draw(g, text, (float)(array3[MyFormBase.WNDRET_BOX_LEFT] + 102 - 4), (float)y2, 100f, 30f, Graphics.GetColorOfRGB(55, 55, 55), 4, 1);
					g.ClearClip();
				}
				if (frame_ >= BillingForm.MAKET_ITEM_GET_END_FRAME2)
				{
					apdat_.resCom_.seb[21].Draw(g, (float)(array3[MyFormBase.WNDRET_RIGHT] - 17), (float)(array3[MyFormBase.WNDRET_BOTTOM] - 14), apdat_.resCom_.img, -1);
				}
				global::surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_SHOP_CHOICE)
			{
				int j;
				int num2 = 33;
				int num3 = 67;
				int right2 = num2 + 174;
				int bottom2 = num3 + 107;
				FillRect3(g, num2, num3, 174, 107, Graphics.GetColorOfRGB(150, 153, 225), Graphics.GetColorOfRGB(85, 87, 171), Graphics.GetColorOfRGB(253, 253, 253));
				apdat_.DrawBox(g, num2 + 9, num3 + 24, right2 - 9, bottom2 - 6);
				g.SetColor(55, 55, 55);
				g.DrawString(BririlinText.LT("どちらに入店しますか"), 120f, (float)(num3 + 8), 2);
				string[] shopNames = {
					BririlinText.LT("パンプキン商会"), 
					BririlinText.LT("チケットショップ")
				};
				int cy = num3 + 39;
				for (j = 0; j < shopNames.Length; j++)
				{
					g.SetColor(55, 55, 55);
					int[] rect3 = DrawCommand(g, shopNames[j], 125, cy + 2, 2, select_ == j, 1, select_ == j);
					global::surface.GameView.AddTouch(g, 3, rect3[0], rect3[1], rect3[2], rect3[3], 131072 | j);
					g.SetClip(0f, 0f, (float)view_.GetGameWidth(), (float)(cy + 16));
					if (j == 0)
					{
						resBilling_.DrawSeb(g, (float)(num2 + 22), (float)(cy + 24), BillingForm.RESBILLING_SEB_OWNER_R, 0);
					}
					else
					{
						resBilling_.DrawSeb(g, (float)(num2 + 22), (float)(cy + 23), BillingForm.RESBILLING_SEB_OWNER_R, 1);
					}
					g.ClearClip();
					cy += 37;
				}
			}
		}
		
		/// <summary>
		/// Ending an item form for item id 0 sets the static flag that lets later item forms for
		/// that id skip straight to purchase in Init.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			if (type_ == TYPE_BILLING_ITEM && item_.GetId() == 0)
			{
				admobSkipPurchase_ = true;
			}
			return true;
		}
		
		public override bool Resume()
		{
			base.Resume();
			return true;
		}
		
		/// <summary>
		/// The soft labels are refreshed after every update so that they track any change in thread
		/// state.
		/// </summary>
		public override bool Update()
		{
			base.Update();
			bool err = _update();
			SetSoftlabel();
			return err;
		}
		
		/// <summary>
		/// The first block only acts on worker results; while the job is running it returns early,
		/// so no input is handled.
		/// </summary>
		private bool _update()
		{
			BririlinService service = BririlinService.GetInstance();
			untilActiveHide_ = false;
			if (threadState_ != THSTATE_NONE)
			{
				// Holds a finished list fetch until 350 ms after the thread started. For example,
				// a fetch done in 120 ms sleeps another 230 ms, which blocks the updating thread.
				if (threadState_ != THSTATE_RUN && threadType_ == THTYPE_GETLIST)
				{
					long timer = JSystem.CurrentTimeMillis();
					long wait = 350 - (timer - threadBeginTime_);
					if (wait > 0)
					{
						JThread.Sleep(wait);
					}
				}
				if (threadState_ == THSTATE_RUN)
				{
					threadFrame_++;
					return true;
				}
				// On success: a list fetch rebuilds the shop rows, a purchase pops this form, and
				// a gift adds each enabled task from last to first, saves, and applies the tasks.
				if (threadState_ == THSTATE_SUCCESS)
				{
					threadState_ = THSTATE_NONE;
					if (threadType_ == THTYPE_GETLIST)
					{
						if (type_ == TYPE_SHOP)
						{
							UpdateSaleList();
						}
					}
					else
					{
						if (threadType_ == THTYPE_PURCHASE)
						{
							return Pop();
						}
						if (threadType_ == THTYPE_GIFT)
						{
							BillingManager manager = BillingManager.GetInstance();
							for (int n = gift_.Length - 1; n >= 0; n--)
							{
								ApplyTask task = new ApplyTask(gift_[n]);
								if (task.Enable())
								{
									manager.AddApplyTask(task);
								}
							}
							service.SaveAll();
							manager.UpdateApplyTask(true);
							return true;
						}
					}
				}
				else if (threadState_ == THSTATE_FAILURE)
				{
					threadState_ = THSTATE_NONE;
					if (Config.PRINT)
					{
						Log.Info(error_, null);
					}
					if (threadType_ == THTYPE_GETLIST)
					{
						if (type_ == TYPE_SHOP)
						{
							if (!service.Check(65536))
							{
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("おっと…<br>本部との<co=60,100,200>通信に失敗</co>してしまいました。"), string.Empty));
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("電波や通信の状態を確認して<br>もう一回お店に来ると…"), string.Empty));
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("本来のステキな商品が陳列されますよ。"), string.Empty));
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("というわけで…<br>またお待ちしています。"), string.Empty));
								service.On(65536);
								return Pop();
							}
						}
					}
					if (threadType_ == THTYPE_GIFT)
					{
						if (Http.PopErrorCode() == 210)
						{
							return Push(SubForm.MakeDialog(Http.PopErrorText()));
						}
					}
					if (threadType_ == THTYPE_GETLIST)
					{
						Pop();
					}
					if (threadType_ == THTYPE_PURCHASE)
					{
						return Pop();
					}
					return Push(new BillingForm(TYPE_HTTP_CONNECT_ERR));
				}
			}
			// When more than one of these four keys is held at once, the key buffer is cleared.
			int keyCount = 0;
			if (canvas_.CheckKeyState(131072))
			{
				keyCount++;
			}
			if (canvas_.CheckKeyState(524288))
			{
				keyCount++;
			}
			if (canvas_.CheckKeyState(65536))
			{
				keyCount++;
			}
			if (canvas_.CheckKeyState(262144))
			{
				keyCount++;
			}
			if (keyCount > 1)
			{
				canvas_.ClearKeyBuffer();
			}
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			apdat_.resCom_.seb[7].Frame();
			apdat_.resCom_.seb[8].Frame();
			if (type_ == TYPE_MARKET_NOTES)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				int old = page_;
				if (canvas_.CheckKeyPulse(1048576) || canvas_.CheckKeyRepeat(262144))
				{
					// Paging wraps both ways; for example, with 3 pages, going back from page 0
					// gives (0 - 1 + 3) % 3 = 2.
					page_ = (page_ + 1) % marketNotes_.Length;
				}
				if (canvas_.CheckKeyRepeat(65536))
				{
					page_ = (page_ - 1 + marketNotes_.Length) % marketNotes_.Length;
				}
				if (old != page_)
				{
					textLay_.SetText(marketNotes_[page_]);
					textLay_.Flush();
				}
				if (apdat_.IsPushSoftLabel(1, 1048576))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_HTTP_CONNECT_ERR)
			{
				if (canvas_.CheckKeyPulse(1048576) || apdat_.IsPushSoftLabel(1))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_SHOP)
			{
				// A non-null bform_ means an item form was pushed from here, so the list is
				// rebuilt before input is handled again.
				if (bform_ != null)
				{
					UpdateSaleList();
					bform_ = null;
				}
				// The first update pushes a greeting: three messages the first time (flag 131072,
				// then saved) or a short one afterwards. The next update starts the list fetch
				// unless skipUpdateSales_ is set.
				if (mode_ == 0)
				{
					mode_++;
					if (!service.Check(131072))
					{
						Push(SubForm.MakeTalkForm(4, BririlinText.LT("ここは、世界的に見て超レアな<br>｢チケット｣を売るお店ですよ。"), string.Empty));
						Push(SubForm.MakeTalkForm(4, BririlinText.LT("なかなかの金額だからよく考えて買っていってくださいね。"), string.Empty));
						Push(SubForm.MakeTalkForm(4, BririlinText.LT("フフフ。"), string.Empty));
						service.On(131072);
						try
						{
							service.Save();
						}
						catch (System.Exception)
						{
						}
					}
					else
					{
						Push(SubForm.MakeTalkForm(4, BririlinText.LT("フフフ<br>いらっしゃい。"), string.Empty));
					}
					return true;
				}
				if (mode_ == 1)
				{
					mode_++;
					if (!skipUpdateSales_)
					{
						ThreadStart(THTYPE_GETLIST);
						return true;
					}
				}
				if (sales_ != null)
				{
					ScrollControl(sales_.Length, SHOW_SALE_H);
					if (canvas_.CheckKeyPulse(1048576))
					{
						// Checks run in order. The offerwall type opens the offer wall, and a
						// state of 1 is refused as sold out. A ticket is refused if it would lift
						// the stored count sysSave_.ints[5] above 999; for example, 950 + 100 =
						// 1050. A one-time warning follows (flag 524288), and only then is an item
						// form pushed, marked to skip its own list fetch.
						if (select_ < sales_.Length)
						{
							BillingItem item = sales_[select_];
							if (item.GetProvisionType().Equals("tapjoy"))
							{
								TapjoyForm.ShowOfferwall();
								return true;
							}
							if (item.GetState() == 1)
							{
								return Push(SubForm.MakeTalkForm(4, BririlinText.LT("あー、残念ながら<br>そちらは<co=60,100,200>売り切れ</co>です。<br>他の商品もご覧下さいませ。"), JString.ValueOf(999)));
							}
							if (item.GetProvisionType().Equals("ticket") && apdat_.sysSave_.ints[5] + item.GetProvisionValue() > 999)
							{
								return Push(SubForm.MakeTalkForm(0, BririlinText.LT("チケットが最大の<0>枚を超えてしまいます。"), Comma(999L)));
							}
							if (!service.Check(524288))
							{
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("おや、お目が高いですね。"), string.Empty));
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("こちらは<co=60,100,200>現実のお金で購入する</co>ステキな商品です。"), string.Empty));
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("ちびっこは、<co=60,100,200>保護者の方</co>に確認してから購入するようにして下さいね。フフフ。"), string.Empty));
								service.On(524288);
								try
								{
									service.Save();
								}
								catch (System.Exception)
								{
								}
							}
							bform_ = new BillingForm(TYPE_BILLING_ITEM);
							bform_.item_ = item;
							bform_.skipUpdateSales_ = true;
							return Push(bform_);
						}
					}
					else
					{
						// Leaving shows a longer message the first time (flag 262144) and a short
						// one afterwards, then pops.
						if (apdat_.IsPushSoftLabel(1))
						{
							if (!service.Check(262144))
							{
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("これからいつでもお店はありますからいつでも来て下さいね。"), string.Empty));
								service.On(262144);
								try
								{
									service.Save();
								}
								catch (System.Exception)
								{
								}
							}
							else
							{
								Push(SubForm.MakeTalkForm(4, BririlinText.LT("フフフ<br>また来てくださいね。"), string.Empty));
							}
							return Pop();
						}
						// Soft label 11 pushes RestoreForm and blanks the labels while the input
						// panel is up. The finally block restores the labels as soon as this block
						// exits. The callback stores the code and starts the gift job only when
						// the code is non-empty.
						if (apdat_.IsPushSoftLabel(11))
						{
							Push(new RestoreForm());
							SetSoftLabel(string.Empty, string.Empty, null, null);
							canvas_.UpdateSoftLabel();
							password_ = null;
							try
							{
								InputPanel dialog = new InputPanel(BririlinText.LT("サポート専用\nｼｮｯﾌﾟｺｰﾄﾞを入力して下さい"), string.Empty, 12, 0, BririlinText.LT("ｼｮｯﾌﾟｺｰﾄﾞ"));
								dialog.Show(canvas_, delegate(string password)
								{
									password_ = password;
									if (password_ != null && StringEx.Length(password_) > 0)
									{
										ThreadStart(THTYPE_GIFT);
									}
								});
								return true;
							}
							finally
							{
								SetSoftLabel(main.AppData.softLabels_[BillingForm.configData_[type_][0]], main.AppData.softLabels_[BillingForm.configData_[type_][1]], null, null);
							}
						}
					}
				}
				// Key 2048, also injected by OnTouchEvent, shows either the full purchase log or
				// the items in state 1 that hold a purchase, as chosen by select2_.
				if (Config.DEBUG && canvas_.CheckKeyPulse(2048))
				{
					MyBilling bl = MyBilling.GetInstance();
					if (select2_ == 0)
					{
						Vector purchaseLog = bl.GetPurchaseLog();
						string log = string.Empty;
						for (int n = 0; n < purchaseLog.Size(); n++)
						{
							PurchaseRecord rec = (PurchaseRecord)purchaseLog.ElementAt(n);
							if (StringEx.Length(log) > 0)
							{
								log += "\n\n";
							}
							log += rec;
						}
						PurchaseLogView view = new PurchaseLogView("過去の購入履歴");
						view.SetLog(purchaseLog.Size(), log, true);
						view.Show();
					}
					else
					{
						BillingItem[] items = bl.GetItems();
						string log = string.Empty;
						int useNum = 0;
						for (int n = 0; n < items.Length; n++)
						{
							if (items[n] == null)
							{
								continue;
							}
							if (items[n].GetState() == 1 && items[n].GetPurchase() != null)
							{
								if (StringEx.Length(log) > 0)
								{
									log += "\n\n";
								}
								log = log + items[n].GetProductId() + "\n" + items[n].GetPurchase().GetOrderId();
								useNum++;
							}
						}
						PurchaseLogView view = new PurchaseLogView("現在の購入状態");
						view.SetLog(useNum, log, false);
						view.Show();
					}
				}
			}
			else if (type_ == TYPE_BILLING_ITEM)
			{
				if (canvas_.CheckKeyRepeat(131072))
				{
					// The two-position cursor wraps; for example, from 0 up gives (0 - 1 + 2) % 2
					// = 1.
					select_ = (select_ - 1 + 2) % 2;
				}
				else if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1 + 2) % 2;
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					if (select_ == 0)
					{
						return Push(new BillingForm(TYPE_MARKET_NOTES));
					}
					if (select_ == 1)
					{
						ThreadStart(THTYPE_PURCHASE);
						return true;
					}
				}
				else if (apdat_.IsPushSoftLabel(1))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_RECEIVED_MARKET)
			{
				if (frame_ == 0)
				{
					apdat_.PlaySe(28);
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				if (frame_ >= MAKET_ITEM_GET_END_FRAME2)
				{
					apdat_.resCom_.seb[21].Frame();
				}
				// A confirm press before frame 50 only skips to the end of the animation. Only a
				// press after that hands task_ to Provisioning and closes the report.
				if (apdat_.IsPushSoftLabel(1, 1048576))
				{
					if (frame_ < MAKET_ITEM_GET_END_FRAME2)
					{
						frame_ = MAKET_ITEM_GET_END_FRAME2;
					}
					else
					{
						MyBilling bl2 = MyBilling.GetInstance();
						bl2.Provisioning(task_);
						return Pop();
					}
				}
			}
			else if (type_ == TYPE_SHOP_CHOICE)
			{
				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + 2) % 2;
				}
				else if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1 + 2) % 2;
				}
				// Confirm pushes either SubForm(6) or a new shop form and then pops this choice
				// form.
				if (canvas_.CheckKeyPulse(1048576))
				{
					if (select_ == 0)
					{
						Push(new SubForm(6));
					}
					else
					{
						Push(new BillingForm(TYPE_SHOP));
					}
					return Pop();
				}
				if (apdat_.IsPushSoftLabel(1))
				{
					return Pop();
				}
			}
			return true;
		}
		
		/// <summary>
		/// Moves the cursor with wrap-around; for example, with 4 items, up from 0 gives 3. It does
		/// nothing on an empty list.
		/// </summary>
		private void ScrollControl(int num, int showMax)
		{
			if (num <= 0)
			{
				return;
			}
			if (canvas_.CheckKeyRepeat(131072))
			{
				select_ = (select_ - 1 + num) % num;
			}
			else if (canvas_.CheckKeyRepeat(524288))
			{
				select_ = (select_ + 1) % num;
			}
			ScrollUpdate(num, showMax);
		}
		
		public void ScrollUpdate(int num, int showMax)
		{
			ScrollUpdate(num, showMax, select_);
		}
		
		/// <summary>
		/// Brings value into view and keeps the window from running past the end. For example, with
		/// num 8, showMax 6 and scroll 0, value 7 gives scroll 2. With num 4, the loop walks scroll
		/// down to 0 because the whole list fits.
		/// </summary>
		public void ScrollUpdate(int num, int showMax, int value)
		{
			if (num <= 0)
			{
				return;
			}
			if (value >= scrollValue_ + showMax)
			{
				scrollValue_ = value - (showMax - 1);
			}
			if (value < scrollValue_)
			{
				scrollValue_ = value;
			}
			while (scrollValue_ > 0 && num < scrollValue_ + showMax)
			{
				scrollValue_--;
			}
		}
		
		/// <summary>
		/// The overloads default anchor to 0 and margin to 1. All of them forward with this form
		/// and loopCounter_.
		/// </summary>
		public int[] DrawCommand(Graphics g, string str, int x, int y, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, 0, active, 1, cursor);
		}
		
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, anchor, active, 1, cursor);
		}
		
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return apdat_.DrawCommand(g, str, (float)x, (float)y, anchor, active, margin, cursor, this, loopCounter_);
		}
		
		/// <summary>
		/// Only the upper 16 bits pick the target, so 131072 | 3 reads select_. Types other than
		/// 131072 and 262144 go to the base class.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			type = type & unchecked((int)0xFFFF0000);
			switch (type)
			{
				case 131072:
					return select_;
				case 262144:
					return scrollValue_;
				default:
					return base.GetTouchValue(type, index);
			}
		}
		
		public override void SetTouchValue(int type, int value)
		{
			type = type & unchecked((int)0xFFFF0000);
			switch (type)
			{
				case 131072:
					select_ = value;
					break;
				case 262144:
					scrollValue_ = value;
					break;
				default:
					base.SetTouchValue(type, value);
					break;
			}
		}
		
		/// <summary>
		/// Handles only the shop's debug buttons, component id 4: event types 1 and 2 copy the
		/// button value into select2_, and type 1 also injects key 2048.
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e)
		{
			TouchComponent c = e.component;
			if (type_ == TYPE_SHOP && c.id == 4)
			{
				switch (e.type)
				{
					case 1:
					case 2:
						select2_ = c.value;
						if (e.type == 1)
						{
							canvas_.KeyClick(2048);
						}
						break;
					default:
						break;
				}
				return false;
			}
			return true;
		}
		
		public override bool CheckMainWindow()
		{
			return false;
		}
		
		/// <summary>
		/// While a job is pending, both labels use index 0 instead of this type's row.
		/// </summary>
		public void SetSoftlabel()
		{
			int labelIndex = BillingForm.configData_[type_][0];
			int buttonIndex = BillingForm.configData_[type_][1];
			if (threadState_ != THSTATE_NONE)
			{
				labelIndex = (buttonIndex = 0);
			}
			SetSoftLabel(main.AppData.softLabels_[labelIndex], main.AppData.softLabels_[buttonIndex], null, null);
		}
		
		/// <summary>
		/// Groups items by series name: an item with series number -1 stands alone, and later items
		/// with the same name join the first one's group. Each group is shown by its
		/// lowest-numbered available item, or by its highest-numbered unavailable item if none is
		/// available. For example, numbers 1 (sold), 2 and 3 show 2, and 1, 2 and 3 all sold show
		/// 3. The cursor is then clamped, so an empty list leaves it at 0.
		/// </summary>
		public void UpdateSaleList()
		{
			MyBilling bl = MyBilling.GetInstance();
			BillingItem[] items = bl.GetSales();
			int[] displayCheck = new int[items.Length];
			for (int i = 0; i < displayCheck.Length; i++)
			{
				displayCheck[i] = -1;
			}
			int num = 0;
			for (int i = 0; i < items.Length; i++)
			{
				if (displayCheck[i] != -1)
				{
					continue;
				}
				BillingItem item1 = items[i];
				if (item1.GetSeriesNumber() != -1)
				{
					for (int j = i + 1; j < items.Length; j++)
					{
						if (items[j].GetSeriesNumber() != -1 && items[i].GetSeriesName().Equals(items[j].GetSeriesName()))
						{
							displayCheck[j] = num;
						}
					}
				}
				displayCheck[i] = num;
				num++;
			}
			Vector list = new Vector();
			for (int i = 0; i < num; i++)
			{
				BillingItem open = null;
				BillingItem closeLast = null;
				int openMin = int.MaxValue;
				int closeMax = int.MinValue;
				for (int j = 0; j < displayCheck.Length; j++)
				{
					if (displayCheck[j] != i)
					{
						continue;
					}
					BillingItem item = items[j];
					if (item.GetState() == 0 && item.GetSeriesNumber() < openMin)
					{
						openMin = item.GetSeriesNumber();
						open = item;
					}
					if (item.GetState() != 0 && item.GetSeriesNumber() > closeMax)
					{
						closeMax = item.GetSeriesNumber();
						closeLast = item;
					}
				}
				if (open != null)
				{
					list.AddElement(open);
				}
				else if (closeLast != null)
				{
					list.AddElement(closeLast);
				}
			}
			sales_ = new BillingItem[list.Size()];
			for (int i = 0; i < sales_.Length; i++)
			{
				sales_[i] = (BillingItem)list.ElementAt(i);
			}
			if (select_ > sales_.Length - 1)
			{
				select_ = sales_.Length - 1;
			}
			if (select_ < 0)
			{
				select_ = 0;
			}
			ScrollUpdate(sales_.Length, SHOW_SALE_H, select_);
		}
		
		/// <summary>
		/// State is set to RUN before Start, so the next update sees the job as pending even if the
		/// thread has not begun.
		/// </summary>
		public void ThreadStart(int type)
		{
			threadType_ = type;
			threadState_ = THSTATE_RUN;
			error_ = null;
			threadFrame_ = 0;
			th_ = new JThread(this);
			th_.Start();
		}
		
		/// <summary>
		/// Runs on the worker thread. A list fetch also refreshes apply tasks when this is the
		/// shop, and failures in that extra step are ignored. The state is written last, so _update
		/// acts only after gift_ or the billing data are in place.
		/// </summary>
		public void Run()
		{
			threadBeginTime_ = JSystem.CurrentTimeMillis();
			try
			{
				BririlinService service = BririlinService.GetInstance();
				MyBilling bl = MyBilling.GetInstance();
				if (threadType_ == THTYPE_GETLIST)
				{
					bl.UpdateBillingItems(true);
					if (type_ == TYPE_SHOP)
					{
						try
						{
							bl.UpdateApplyTask(true);
						}
						catch (System.Exception)
						{
						}
					}
				}
				else if (threadType_ == THTYPE_PURCHASE)
				{
					bl.LaunchPurchaseFlow(item_);
				}
				else if (threadType_ == THTYPE_GIFT)
				{
					gift_ = service.ConnectGift(password_);
				}
				threadState_ = THSTATE_SUCCESS;
			}
			catch (System.Exception e)
			{
				error_ = e.ToString();
				threadState_ = THSTATE_FAILURE;
			}
			finally
			{
				th_ = null;
			}
		}
		
		public new static void DrawLine(Graphics g, int x1, int y1, int x2, int y2, int color)
		{
			g.SetColor(color);
			g.DrawLine(x1, y1, x2, y2, 1.0f);
		}
		
		/// <summary>
		/// Draws a segment 2 pixels wide every 3 pixels; for example, from x1 0 to x2 9, segments
		/// start at 0, 3 and 6.
		/// </summary>
		public new static void DrawDotLine(Graphics g, int x1, int y1, int x2, int y2, int color)
		{
			g.SetColor(color);
			for (int i = x1; i < x2; i += 3)
			{
				g.DrawLine(i, y1, i + 1, y2, 1.0f);
			}
		}
		
		public static void DrawRect(Graphics g, int x, int y, int width, int height, int color)
		{
			g.SetColor(color);
			g.DrawRect(x, y, width, height);
		}
		
		/// <summary>
		/// Two nested outlines, each one pixel further in than the last.
		/// </summary>
		public static void DrawRect2(Graphics g, int x, int y, int width, int height, int color1, int color2)
		{
			g.SetColor(color1);
			g.DrawRect(x, y, width, height);
			g.SetColor(color2);
			g.DrawRect(x + 1, y + 1, width - 2, height - 2);
		}
		
		public static void DrawRect3(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3)
		{
			g.SetColor(color1);
			g.DrawRect(x, y, width, height);
			g.SetColor(color2);
			g.DrawRect(x + 1, y + 1, width - 2, height - 2);
			g.SetColor(color3);
			g.DrawRect(x + 2, y + 2, width - 4, height - 4);
		}
		
		public static void FillRect(Graphics g, int x, int y, int width, int height, int color)
		{
			g.SetColor(color);
			g.FillRect(x, y, width, height);
		}
		
		/// <summary>
		/// The outline uses width - 1 and the fill is inset by one pixel on each side, so the fill
		/// sits just inside the border.
		/// </summary>
		public static void FillRect2(Graphics g, int x, int y, int width, int height, int color1, int color2)
		{
			DrawRect(g, x, y, width - 1, height - 1, color1);
			FillRect(g, x + 1, y + 1, width - 2, height - 2, color2);
		}
		
		/// <summary>
		/// Two nested outlines around a fill inset by two pixels.
		/// </summary>
		public static void FillRect3(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3)
		{
			DrawRect(g, x, y, width - 1, height - 1, color1);
			DrawRect(g, x + 1, y + 1, width - 3, height - 3, color2);
			FillRect(g, x + 2, y + 2, width - 4, height - 4, color3);
		}
		
		public static void FillRect4(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3, int color4)
		{
			DrawRect(g, x, y, width - 1, height - 1, color1);
			DrawRect(g, x + 1, y + 1, width - 3, height - 3, color2);
			DrawRect(g, x + 2, y + 2, width - 5, height - 5, color3);
			FillRect(g, x + 3, y + 3, width - 6, height - 6, color4);
		}
		
		/// <summary>
		/// The inner right and bottom edges are drawn in color2 over a fill of color3, inside a
		/// color1 outline.
		/// </summary>
		public static void FillRectShadow(Graphics g, int x, int y, int width, int height, int color1, int color2, int color3)
		{
			DrawRect(g, x, y, width - 1, height - 1, color1);
			DrawLine(g, x + 1, y + (height - 2), x + (width - 2), y + (height - 2), color2);
			DrawLine(g, x + (width - 2), y + 1, x + (width - 2), y + (height - 2), color2);
			FillRect(g, x + 1, y + 1, width - 3, height - 3, color3);
		}
		
		/// <summary>
		/// A band with one-pixel top and bottom lines in color1 and the rows between them in
		/// color2.
		/// </summary>
		public static void DrawObi(Graphics g, int x, int y, int width, int height, int color1, int color2)
		{
			FillRect(g, x, y, width, 1, color1);
			FillRect(g, x, y + 1, width, height - 2, color2);
			FillRect(g, x, y + height - 1, width, 1, color1);
		}
		
		/// <summary>
		/// Fills in bands of 4 rows, stepping each channel by (end - start) / (h / 4 + 1). For
		/// example, on the item screen h is 52, which gives 14 steps, so red rises about 9.14 per
		/// band from 12. sy moves the start colour forward sy / 4 steps and shortens the first band
		/// to sy % 4 rows. The last band is cut to fit, and channels are clamped to 0 to 255.
		/// </summary>
		public static void DrawGradation(Graphics g, int dx, int dy, int sx, int sy, int w, int h, int sr, int sg, int sb, int dr, int dg, int db)
		{
			if (w <= 0 || h <= 0)
			{
				return;
			}
			int x = dx;
			int y = dy;
			int fx = dx + w;
			int fy = dy + h;
			double cr_diff = (double)(dr - sr) / (h / 4 + 1);
			double cg_diff = (double)(dg - sg) / (h / 4 + 1);
			double cb_diff = (double)(db - sb) / (h / 4 + 1);
			double cr = sr + (sy / 4) * cr_diff;
			double cg = sg + (sy / 4) * cg_diff;
			double cb = sb + (sy / 4) * cb_diff;
			while (y < fy)
			{
				cr = cr > 255 ? 255 : cr;
				cr = cr < 0 ? 0 : cr;
				cg = cg > 255 ? 255 : cg;
				cg = cg < 0 ? 0 : cg;
				cb = cb > 255 ? 255 : cb;
				cb = cb < 0 ? 0 : cb;
				g.SetColor(Graphics.GetColorOfRGB((int)cr, (int)cg, (int)cb));
				int fill = 0;
				if (y == dy && sy % 4 != 0)
				{
					fill = sy % 4;
				}
				else if (y + 4 > fy)
				{
					fill = fy - y;
				}
				else
				{
					fill = 4;
				}
				g.FillRect(x, y, w, fill);
				y += fill;
				cr += cr_diff;
				cg += cg_diff;
				cb += cb_diff;
			}
		}

		/// <summary>
		/// Inserts a comma before every third digit counted from the right; for example, -1234567
		/// becomes "-1,234,567".
		/// </summary>
		internal static string Comma(long value)
		{
			bool minus = value < 0L;
			if (minus)
			{
				value = -value;
			}
			string str = string.Empty + value;
			string ret = string.Empty;
			int c = 0;
			int len = StringEx.Length(str);
			for (int i = len - 1; i >= 0; i--)
			{
				if (c > 0 && c % 3 == 0)
				{
					ret = ',' + ret;
				}
				ret = StringEx.CharAt(str, i) + ret;
				c++;
			}
			if (minus)
			{
				ret = "-" + ret;
			}
			return ret;
		}
		
		/// <summary>
		/// Loads the resources if needed, looks up the sprite for frame, and draws it scaled into
		/// dx, dy, dw, dh. It returns that rectangle in the shared array, or null if any step
		/// throws.
		/// </summary>
		public static int[] DrawAdOffButtoan(Graphics g, int dx, int dy, int dw, int dh, int frame)
		{
			try
			{
				LoadResource();
				int[] spriteParam = resBilling_.seb[RESBILLING_SEB_AD_OFF].GetSprite(frame, 0);
				g.DrawScaledImage(resBilling_.img[spriteParam[1]], dx, dy, dw, dh, spriteParam[2], spriteParam[3], spriteParam[4], spriteParam[5]);
				int[] drawInfo = drawAdOffButtoan_result;
				drawInfo[0] = dx;
				drawInfo[1] = dy;
				drawInfo[2] = dw;
				drawInfo[3] = dh;
				return drawInfo;
			}
			catch (System.Exception)
			{
				return null;
			}
		}
		
		/// <summary>
		/// Delegates to the base class.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
