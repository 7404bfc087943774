/*
 * Factory methods build SubForm screens, and the touch handlers drive them once they are shown.
 * Each factory sets a numeric type_, zeroes position and selection, and gives the form a 172x60
 * TextLayout with speed 3000, grey colour and line spacing 4. Many factories also read or reset
 * static SubForm and GameForm fields, so the forms share selection, scroll and summon state
 * through statics rather than through instance fields. Touch input arrives as a masked touch type
 * in GetTouchValue/SetTouchValue, or through OnTouchEvent to OnTouchCamera. OnTouchCamera does the
 * hit testing, drag scrolling and two-step select-then-confirm for the list screens.
 */
using System;
using UnityEngine;
using System.Linq;
using bririlin.unity.io;
using java.util;
using java.lang;
using main;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;

using cfg;

using Assets.Scripts.data;
using CSJ2;
using form;
using bririlin.unity.form;


using Graphics = bririlin.unity.ui.Graphics;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Builds a type 67 form and decides the summon result up front. nowSummonAreaProductId_
		/// and nowSummonAnimal_ must already be set, because they are read here.
		/// </summary>
		public static SubForm MakeSummonAnimalForm(int tCost)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 67;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.nowUseAnimalMedal_ = tCost;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			// Called first with the same product id that the probability lookup below uses; the
			// result is kept in nowAnimalSummonProb_ for later display or use.
			SubForm.CulcSetAreaSum(SubForm.nowSummonAreaProductId_);
			int culcSummonAnimalProbFromArea = SubForm.GetCulcSummonAnimalProbFromArea(SubForm.nowSummonAnimal_, GameForm.GetAreaKindFromProductId(SubForm.nowSummonAreaProductId_));
			SubForm.nowAnimalSummonProb_ = culcSummonAnimalProbFromArea;
			// RandPer rolls against the computed value; the two checks after it can only turn a
			// failure into a success, never the reverse.
			if (AppData.GetInstance().RandPer(culcSummonAnimalProbFromArea))
			{
				SubForm.nowSummonAnimalSuccess_ = true;
			}
			else
			{
				SubForm.nowSummonAnimalSuccess_ = false;
			}
			// Evaluated on every call, even when the roll already succeeded.
			if (AppData.CheckFlagAndExe(2))
			{
				SubForm.nowSummonAnimalSuccess_ = true;
			}
			// rabbitCome_ is moved from 2 to 3, so the forced success happens once per time it
			// reaches 2.
			if (GameForm.rabbitCome_ == 2)
			{
				GameForm.rabbitCome_ = 3;
				SubForm.nowSummonAnimalSuccess_ = true;
			}
			// Resets the animal-change tracking so the new summon starts with no pending change
			// (-1) and a zero counter.
			SubForm.tChangeAnimalId_ = -1;
			SubForm.tChangeAnimalTime_ = -1;
			SubForm.tChangeAnimalCount_ = 0;
			return subForm;
		}

		/// <summary>
		/// Same procedure as MakeSummonAnimalForm, including the roll and both overrides; it
		/// differs only in producing type 87.
		/// </summary>
		public static SubForm MakeSummonAnimalDefForm(int tCost)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 87;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.nowUseAnimalMedal_ = tCost;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			SubForm.CulcSetAreaSum(SubForm.nowSummonAreaProductId_);
			int culcSummonAnimalProbFromArea = SubForm.GetCulcSummonAnimalProbFromArea(SubForm.nowSummonAnimal_, GameForm.GetAreaKindFromProductId(SubForm.nowSummonAreaProductId_));
			SubForm.nowAnimalSummonProb_ = culcSummonAnimalProbFromArea;
			if (AppData.GetInstance().RandPer(culcSummonAnimalProbFromArea))
			{
				SubForm.nowSummonAnimalSuccess_ = true;
			}
			else
			{
				SubForm.nowSummonAnimalSuccess_ = false;
			}
			if (AppData.CheckFlagAndExe(2))
			{
				SubForm.nowSummonAnimalSuccess_ = true;
			}
			if (GameForm.rabbitCome_ == 2)
			{
				GameForm.rabbitCome_ = 3;
				SubForm.nowSummonAnimalSuccess_ = true;
			}
			SubForm.tChangeAnimalId_ = -1;
			SubForm.tChangeAnimalTime_ = -1;
			SubForm.tChangeAnimalCount_ = 0;
			return subForm;
		}

		/// <summary>
		/// Builds the type 66 selection form and refreshes the shared summon category data for the
		/// current area.
		/// </summary>
		public static SubForm MakeAnimalSummonSelectForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 66;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			SubForm.CulcSetAreaSum(SubForm.nowSummonAreaProductId_);
			SubForm.animalSummonDataAll_ = GameForm.GetSortSummonAnimalCategory(SubForm.nowSummonAreaProductId_);
			// Fills exactly four category slots, so summonAnimalCategoryProbAll_ must hold at
			// least four entries.
			for (int i = 0; i < 4; i++)
			{
				SubForm.summonAnimalCategoryProbAll_[i] = GameForm.GetSummonAnimalKindAmount(i);
			}
			return subForm;
		}

		/// <summary>
		/// Same as MakeAnimalSummonSelectForm except for type 86.
		/// </summary>
		public static SubForm MakeAnimalSummonDefSelectForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 86;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			SubForm.CulcSetAreaSum(SubForm.nowSummonAreaProductId_);
			SubForm.animalSummonDataAll_ = GameForm.GetSortSummonAnimalCategory(SubForm.nowSummonAreaProductId_);
			for (int i = 0; i < 4; i++)
			{
				SubForm.summonAnimalCategoryProbAll_[i] = GameForm.GetSummonAnimalKindAmount(i);
			}
			return subForm;
		}

		/// <summary>
		/// Type 88 form with only the common text layout; it computes no summon data.
		/// </summary>
		public static SubForm MakeAnimalSummonMenuForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 88;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			return subForm;
		}

		/// <summary>
		/// Type 68 form with only the common text layout.
		/// </summary>
		public static SubForm MakeItemListForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 68;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			return subForm;
		}

		/// <summary>
		/// Builds a type 26 message form for a newly arrived animal and marks that animal as seen
		/// in zukanAnimal_.
		/// </summary>
		public static SubForm MakeNewComerForm(string var_event, string arg,int comeKind)
		{
			// When arg is null the event text is used unchanged.
			if (arg != null )
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			SubForm.comeAnimalKind_ = comeKind;
			// comeKind indexes zukanAnimal_ directly, so it must be within that array's bounds.
			GameForm.zukanAnimal_[comeKind] = true;

			subForm.talkArg_ = arg;
			subForm.type_ = 26;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			// Tab characters split the text into pages; textIdx_ 0 shows the first page
			// immediately.
			subForm.textAry_ = StringUtil.Split(var_event,"\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}



		/// <summary>
		/// Builds the type 25 scoring form and computes every contest value and point into static
		/// fields before returning.
		/// </summary>
		public static SubForm MakeRankingSaitenForm()
		{
			SubForm subForm = new SubForm();
			subForm.talkArg_ = string.Empty;
			subForm.type_ = 25;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			string text = "ダミーテキスト";
			subForm.textAry_ = StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			GameForm.CulcConcPointList();
			int allHumanLvSum = GameForm.GetAllHumanLvSum();
			int allAnimalLvSum = GameForm.GetAllAnimalLvSum();
			int chipLvSum = 0;
			// Only unlocked chips count, and each adds its level plus one; unlocked chips at
			// levels 0 and 2 give 1 + 3 = 4.
			for (int i = 0; i < GameForm.lockChipList_.Length; i++)
			{
				if (GameForm.GetLockChip(i))
				{
					data.Chip chip = main.AppData.chipData_[i];
					chipLvSum += chip.GetLv() + 1; //レベル合計に、レベル0があるからmodel.csの各Chipの★+1して代入
				}
			}
			int allHumanIncomeSum = GameForm.GetAllHumanIncome();
			SubForm.tVal_4 = allHumanIncomeSum;
			Log.Print("allHumanIncomeSum : " + allHumanIncomeSum);
			// Narrowed through long to int; in the default unchecked context a value outside int
			// range wraps.
			SubForm.cont_value_1 = (int)(long)main.AppData.GetInstance().secureUserCount_;
			SubForm.cont_value_2 = allHumanLvSum;
			SubForm.cont_value_3 = allAnimalLvSum;
			SubForm.cont_value_4 = chipLvSum;
			// Each of the eight values goes through its own GetCulcPoint_N, so each category can
			// use a different scale.
			SubForm.cont_point_1 = SubForm.GetCulcPoint_1(SubForm.cont_value_1);
			SubForm.cont_point_2 = SubForm.GetCulcPoint_2(SubForm.cont_value_2);
			SubForm.cont_point_3 = SubForm.GetCulcPoint_3(SubForm.cont_value_3);
			SubForm.cont_point_4 = SubForm.GetCulcPoint_4(SubForm.cont_value_4);
			SubForm.cont_value_5 = GameForm.GetConcEvaVal_SCENE();
			SubForm.cont_value_6 = GameForm.GetConcEvaVal_FUN();
			SubForm.cont_value_7 = GameForm.GetConcEvaVal_HEAL();
			SubForm.cont_value_8 = allHumanIncomeSum;
			SubForm.cont_point_5 = SubForm.GetCulcPoint_5(SubForm.cont_value_5);
			SubForm.cont_point_6 = SubForm.GetCulcPoint_6(SubForm.cont_value_6);
			SubForm.cont_point_7 = SubForm.GetCulcPoint_7(SubForm.cont_value_7);
			SubForm.cont_point_8 = SubForm.GetCulcPoint_8(SubForm.cont_value_8);
			// Only the first four categories make up cont_point_sum, and addRestPoint starts from
			// that partial sum.
			SubForm.cont_point_sum = SubForm.cont_point_1 + SubForm.cont_point_2 + SubForm.cont_point_3 + SubForm.cont_point_4;
			SubForm.addRestPoint = SubForm.cont_point_sum;
			// cont_point_sum2 is the full total: the four-category sum plus points 5 through 8.
			SubForm.cont_point_sum2 = SubForm.cont_point_sum + SubForm.cont_point_5 + SubForm.cont_point_6 + SubForm.cont_point_7 + SubForm.cont_point_8;
			// Static, so the page index resets for every ranking display.
			nowPage_ = 0;
			return subForm;
		}

		/// <summary>
		/// Type 55 form with a single fixed page of text; unlike MakeRankingSaitenForm it computes
		/// no points.
		/// </summary>
		public static SubForm MakeRankingForm()
		{
			SubForm subForm = new SubForm();
			subForm.talkArg_ = string.Empty;
			subForm.type_ = 55;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			string text = "ダミーテキスト";
			subForm.textAry_ = StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];

			return subForm;
		}

		/// <summary>
		/// Builds a type 53 message form for an arriving band; the text handling matches
		/// MakeNewComerForm.
		/// </summary>
		public static SubForm MakeBandForm(string var_event, string arg,int bandKind)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			// Stores both the kind and a fresh Band object in statics, so later code reads the
			// current band from here.
			SubForm.comeBandKind_ = bandKind;
			SubForm.nowComeBand_ = new Band(bandKind);
			subForm.talkArg_ = arg;
			subForm.type_ = 53;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];

			// Queues a jingle request with id 20 for later playback.
			SubForm.jingleReserv_ = 20;			
			return subForm;
		}
		
		/// <summary>
		/// Type 21 info form for one item; the id goes into static compInfoItemId_, and pageAdjust_
		/// is reset to -1.
		/// </summary>
		public static SubForm MakeItemCompositionInfoForm(int id)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 21;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split("ああああ", "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText("ああああ");
			subForm.eventAnim_ = new int[4];
			SubForm.compInfoItemId_ = id;
			SubForm.pageAdjust_ = -1;
			return subForm;
		}

		/// <summary>
		/// Type 23 build-list form; it resets the chip tab to 0 and flags the build list for
		/// re-sorting when it opens.
		/// </summary>
		public static SubForm MakeMakeForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 23;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split("ああああ", "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText("ああああ");
			subForm.eventAnim_ = new int[4];
			SubForm.pageAdjust_ = -1;
			GameForm.tabChipSelect_ = 0;
			GameForm.sortBuildListFlag_ = true;
			return subForm;
		}

		/// <summary>
		/// Type 22 form; like the other list forms it resets pageAdjust_ to -1.
		/// </summary>
		public static SubForm MakeHaveItemForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 22;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split("ああああ", "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText("ああああ");
			subForm.eventAnim_ = new int[4];
			SubForm.pageAdjust_ = -1;
			return subForm;
		}

		/// <summary>
		/// Type 9 form with the common layout and no text set.
		/// </summary>
		public static SubForm MakeDangeonResult()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 9;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}

		/// <summary>
		/// Type 10 form with the common layout and no text set.
		/// </summary>
		public static SubForm MakeDangeonSelect()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 10;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172, 60);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}

		/// <summary>
		/// Copies a java.util Vector into an int array in the same order; an empty Vector gives an
		/// empty array.
		/// </summary>
		public static int[] IntegerVectorToIntAry(Vector ary)
		{
			int[] array = new int[ary.Size()];
			for (int i = 0; i < array.Length; i++)
			{
				// Every element must be a JInteger, otherwise the cast throws
				// InvalidCastException.
				array[i] = ((JInteger)ary.ElementAt(i)).IntValue();
			}
			return array;
		}

		/// <summary>
		/// Passes the call to apdat_ with coordinates as floats, together with this form and its
		/// loopCounter_.
		/// </summary>
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return this.apdat_.DrawCommand(g, str, (float)x, (float)y, anchor, active, margin, cursor, this, this.loopCounter_);
		}

		/// <summary>
		/// Returns the current value for a touch control, found by the high 16 bits of its type.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			// Masking with 0xFFFF0000 drops the low 16 bits; a type of 262149 (0x40005) becomes
			// 262144 and reads scrollValue_. The masked type is also what reaches the base class.
			type = (int)((long)type & 4294901760L);
			switch (type)
			{
				case 262144:
					return SubForm.scrollValue_;
				case 131072:
					return this.select_;
				case 851968:
					return this.select_;
				case 196608:
					return this.select_;
				case 1114112:
					return SubForm.equipSelect_;
				case 1310720:
					return this.select_;
				case 1376256:
					return GameForm.tabChipSelect_;
				case 1441792:
					return SubForm.subInfoSelect_;
				case 1638400:
					return SubForm.animalSortType_;
				// These four types always read back as 0, whatever SetTouchValue last stored for
				// them.
				case 1703936:
					return 0;
				case 1769472:
					return 0;
				case 1245184:
					return 0;
				case 2097152:
					return 0;
				default:
					return base.GetTouchValue(type, index);
			}
		}

		/// <summary>
		/// Applies a value from a touch control, using the same high-16-bit masking as
		/// GetTouchValue; types not handled here go to the base class already masked.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			type = (int)((long)type & 4294901760L);
			switch (type)
			{
				case 262144:
					SubForm.scrollValue_ = value;
					return;
				case 131072:
					this.select_ = value;
					return;
				// Choosing a main menu entry clears any open submenu by setting showSubMenuVal_ to
				// -1.
				case 851968:
					SubForm.showMainMenuVal_ = value;
					this.select_ = value;
					SubForm.showSubMenuVal_ = -1;
					// Entry 0 during play clears both selections, switches to build mode and pops
					// this form.
					if (value == 0 && GameForm.gameNow_)
					{
						this.select_ = -1;
						SubForm.showMainMenuVal_ = -1;
						GameForm.ToBuildMode();
						this.Pop();
					}
					return;
				// Sets the two global flags, then forces orientation 0.
				case 2162688:
					main.Main.QRCode = true;
					GameDefines.canclickbutton = true;
					// The previous non-zero orientation is saved in nowScreen before being
					// overwritten, so it can be restored later.
					if (app_.GetOrientation() != 0)
					{
						GameDefines.nowScreen = app_.GetOrientation();
						app_.SetOrientation(0);
					}
					return;
				case 2293760:
					Debug.LogWarning("点击到了taptap按钮");
					TalkingDataGA.IsTapTapInstalled();
					return;
				// Records whether the site button was pressed before, starts a background HTTP
				// report and opens the configured page.
				case 2228224:
					siteClickFirst_ = 0;
					// siteClickFirst_ is 0 on the first ever press, when the key is also created,
					// and 1 on every later press.
					if (PlayerPrefs.HasKey ("isclick"))
					{
						siteClickFirst_ = 1;
					}
					else
					{
						PlayerPrefs.SetInt ("isclick", 1);
					}
					// The thread starts only after siteClickFirst_ is set, so OnClick reports the
					// value for this press.
					java.lang.JThread thread = new JThread (new System.Threading.ThreadStart(OnClick));
					thread.Start ();
					Application.OpenURL (GameDefines.ButtonsURL_SeltSite);
					return;
				case 196608:
					this.selMenu_ = value;
					SubForm.staticSelMenu_ = value;
					return;
				case 1114112:
					SubForm.equipSelect_ = value;
					return;
				// 9999 means "clear selection"; any other value selects a list entry.
				case 1310720:
					if (value == 9999)
					{
						this.select_ = -1;
					}
					else
					{
						// Dragging is enabled unless the last camera touch fell outside the list
						// area.
						GameForm.makeInfoDrag_ = true;
						if (this.notDragNow_)
						{
							GameForm.makeInfoDrag_ = false;
						}
						// int.MaxValue marks "no previous x", so OnTouchCamera skips applying a
						// slide on the next move.
						this.oldEx = int.MaxValue;
						// A second tap on the entry already pre-selected arms readyValue_; the
						// release handler in OnTouchCamera then confirms it.
						if (value == GameForm.preSelect_)
						{
							SubForm.readyValue_ = value;
						}
						GameForm.preSelect_ = value;
						this.select_ = value;
					}
					// Runs for both branches, so any list selection change stops cursor movement
					// and asks for settable positions to be recomputed.
					SubForm.enableCursorMove_ = false;
					GameForm.culcSettablePosFlag_ = true;
					return;
				// Switching tabs re-sorts the list at once; tab 5 also resets buildSelect_ to the
				// first entry.
				case 1376256:
					GameForm.tabChipSelect_ = value;
					SortInfoList();
					if (GameForm.tabChipSelect_ == 5)
					{
						GameForm.buildSelect_ = 0;
					}
					return;
				case 1441792:
					SubForm.subInfoSelect_ = value;
					return;
				// A new sort order closes the sort menu and asks for both a re-sort and a position
				// recomputation.
				case 1638400:
					SubForm.animalSortType_ = value;
					SubForm.showSortMenu_ = false;
					GameForm.sortBuildListFlag_ = true;
					GameForm.culcSettablePosFlag_ = true;
					return;
				case 1703936:
					SubForm.showMainMenuVal_ = value;
					SubForm.showSubMenuVal_ = -1;
					return;
				case 1769472:
					SubForm.showSubMenuVal_ = value;
					return;
				case 1245184:
					GameForm.digFrame_ = value;
					return;
				// Only 0 turns the menu on; any other value turns it off.
				case 1900544:
					if (value == 0)
					{
						GameForm.menuOnOff_ = true;
						return;
					}
					GameForm.menuOnOff_ = false;
					return;
				// 0 opens the type 86 selection and 1 the type 66 selection; other values push
				// nothing.
				case 2097152:
					if (value == 0)
					{
						base.Push(SubForm.MakeAnimalSummonDefSelectForm());
					}
					if (value == 1)
					{
						base.Push(SubForm.MakeAnimalSummonSelectForm());
					}
					return;
				default:
					base.SetTouchValue(type, value);
					return;
			}
		}

		/// <summary>
		/// Written on the UI thread before the reporting thread starts, and read once by OnClick.
		/// </summary>
		private int siteClickFirst_;

		/// <summary>
		/// Runs on a background thread. It builds a query string from channel, game id, player id,
		/// button id 0 and the first-click flag, then calls the configured click-report address.
		/// </summary>
		void OnClick(){
			try
			{
				// Copied once at the start so the whole request uses a single value.
				int amITheFirst = siteClickFirst_;

				string channel = "&channel="+ThirdPartyPlatform.ChannelId;
				string gameid = "&pid="+GameDefines.GAME_ID;
				string roleid = "&roleid="+Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
				string btnid = "&buttonid="+0;
				string isclick = "&isclick="+amITheFirst;

				Http.Connect(MyConfig.URL_SITECLICK + gameid + channel + roleid + btnid +isclick, null, false);
			}
			catch (System.Exception err){
				Debug.LogWarning (err);
			}
		}

		/// <summary>
		/// Only component 17 is handled, by OnTouchCamera, and returns false; every other component
		/// returns true.
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e)
		{
			if (e.component.id == 17)
			{
				this.OnTouchCamera(e.type, e.component.value, e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Handles raw camera touches: drag scrolling and list confirmation for type 23, tab hits
		/// for type 28, and frame-skip and turbo flags by event type.
		/// </summary>
		public void OnTouchCamera(int type, int v, TouchEvent e)
		{
			this.notDragNow_ = false;
			int x = e.x;
			int y = e.y;
			// Horizontal drag handling for the build list; newEx/oldEx hold the current and
			// previous x.
			if (this.type_ == 23)
			{
				this.newEx = e.x;
				// The y is moved into list coordinates by typeMakeOffY_ before the area test.
				int listY = e.y - SubForm.typeMakeOffY_;
				// Event types 8, 4, 0 and 7 are the ones that can scroll the list.
				if (type == 8 || (type == 4 || type == 0 || type == 7))
				{
					// Touches above the bottom 126 pixels are outside the list: dragging stops and
					// cursor movement resumes.
					if (listY < GameForm.height_ - 126)
					{
						this.notDragNow_ = true;
						this.enableListDrag_ = false;
						SubForm.enableCursorMove_ = true;
					}
					else
					{
						// The slide is the x change since the last event; with oldEx at
						// int.MaxValue and x 100 it is 100 - 2147483647 = -2147483547.
						if (this.enableListDrag_)
						{
							SubForm.nowSlide_ = (float)(this.newEx - this.oldEx);
						}
						if (this.select_ == -1)
						{
							SubForm.enableCursorMove_ = false;
						}
					}
					// Values beyond ±100000, such as the one produced from the int.MaxValue
					// sentinel, are discarded as 0.
					if (SubForm.nowSlide_ > 100000f || SubForm.nowSlide_ < -100000f)
					{
						SubForm.nowSlide_ = 0f;
					}
					// The slide moves makeInfoScroll_ at most once while nowSlideDone_ stays true,
					// and never when there is no previous x.
					if (this.oldEx != 2147483647 && !this.nowSlideDone_)
					{
						GameForm.makeInfoScroll_ -= (int)SubForm.nowSlide_;
						this.nowSlideDone_ = true;
					}
					SubForm.showScrollAnounce_ = false;
				}
				// Updated for every event type, so the next delta is always measured from the
				// latest touch.
				this.oldEx = this.newEx;
			}
			// Three tabs in a 38-pixel band starting at nowTabOrgY_ + 5; x 100 picks tab 1, and x
			// past WALL_RIGHT_X picks none.
			if (this.type_ == 28)
			{
				// Selecting a tab also resets scrollValue_ to 0, so each tab opens at the top.
				int tabTop = 5 + this.nowTabOrgY_;
				int tabHeight = 38;
				if (y >= tabTop && y <= tabTop + tabHeight)
				{
					if (x <= 83)
					{
						this.selMenu_ = 0;
						SubForm.scrollValue_ = 0;
					}
					else if (x <= 154)
					{
						this.selMenu_ = 1;
						SubForm.scrollValue_ = 0;
					}
					else if (x <= SubForm.WALL_RIGHT_X)
					{
						this.selMenu_ = 2;
						SubForm.scrollValue_ = 0;
					}
				}
			}
			switch (type)
			{
				// Press: category buttons for type 23, faster frame skip, and turbo for type 62.
				case 0:
					// Buttons in a 45-pixel row: x 9–83 gives 0, 84–158 gives 1, 159 and up gives
					// 2; x below 9 changes nothing.
					if (this.type_ == 23 && y > SubForm.CATEGORY_BUTTON_Y && y < SubForm.CATEGORY_BUTTON_Y + 45)
					{
						if (x >= 9 && x < 9 + 75)
						{
							this.selMenu_ = 0;
						}
						if (x >= 9 + 75 && x < 159)
						{
							this.selMenu_ = 1;
						}
						if (x >= 159)
						{
							this.selMenu_ = 2;
						}
					}
					// Frame skip 2 while pressed, or 3 for type 52; release events set it back to
					// 1.
					if (this.IsFrameSkipOKType())
					{
						SubForm.frameSkipSubForm_ = 2;
						if (this.type_ == 52)
						{
							SubForm.frameSkipSubForm_ = 3;
						}
					}
					// Type 62 returns here, so turbo stays on until event 10 or 3.
					if (this.type_ == 62)
					{
						SubForm.concourTurbo_ = true;
						return;
					}
					break;
				// Events 10 and 3 turn turbo off and restore frame skip 1.
				case 10:
				case 3:
					if (this.type_ == 62)
					{
						SubForm.concourTurbo_ = false;
					}
					if (this.IsFrameSkipOKType())
					{
						SubForm.frameSkipSubForm_ = 1;
					}
					break;
				// Release: confirms a list selection on type 23 unless this touch was marked to be
				// ignored.
				case 1:
					// The ignore flag covers one release only and is cleared here.
					if (SubForm.invalidTouch_)
					{
						SubForm.invalidTouch_ = false;
					}
					else
					{
						if (this.IsFrameSkipOKType())
						{
							SubForm.frameSkipSubForm_ = 1;
						}
						// Resets touch and drag state to the int.MaxValue sentinels before hit
						// testing, so the next drag starts fresh.
						if (this.type_ == 23)
						{
							this.InitTouchObject();
							GameForm.makeInfoDrag_ = false;
							this.newEx = int.MaxValue;
							this.oldEx = int.MaxValue;
							this.nowSlideReduce_ = true;
							this.enableListDrag_ = true;
							int touchSelect = -1;
							// List coordinates are shifted a further 48 pixels down for the
							// header.
							int touchY = e.y - SubForm.typeMakeOffY_ - 48;
							// Tabs 0–3 use list kind 2, tab 4 kind 1, tab 6 kind 3; tab 5 and any
							// other tab hit nothing (-1).
							if (GameForm.tabChipSelect_ <= 3)
							{
								touchSelect = GameForm.GetTouchListSelect(2, e.x, touchY, false);
							}
							else if (GameForm.tabChipSelect_ == 4)
							{
								touchSelect = GameForm.GetTouchListSelect(1, e.x, touchY, false);
							}
							else if (GameForm.tabChipSelect_ == 6)
							{
								touchSelect = GameForm.GetTouchListSelect(3, e.x, touchY, false);
							}
							// Confirms only when the release lands on the entry armed by a second
							// tap, e.g. readyValue_ 3 and touchSelect 3; it then places the object
							// and sets showLvupStatus_ to 40 if it was positive.
							if (touchSelect == SubForm.readyValue_ && SubForm.readyValue_ != -1)
							{
								this.select_ = SubForm.readyValue_;
								int tempPageSelect = SubForm.TYPE_SUMMON_ANIMAL_MENU;
								this.SetShootX(tempPageSelect);
								DropObject();
								if (SubForm.showLvupStatus_ > 0)
								{
									SubForm.showLvupStatus_ = 40;
								}
							}
							else
							{
								// Any other release disarms, so a confirm always needs a fresh
								// second tap.
								SubForm.readyValue_ = -1;
							}
						}
						break;
					}
					break;
				// Types not listed return without action; the ones handled above have already
				// finished.
				default:
					return;
			}
		}

		/// <summary>
		/// Creates a child menu that remembers its parent and row; UpdateMenuLayout uses both to
		/// place it.
		/// </summary>
		public SubForm MakeSubMenu(int type, int x, int y, int menuIndex)
		{
			return new SubForm(type, x, y){submenuParent_ = this, submenuIndex_ = menuIndex};
		}

		/// <summary>
		/// Picks a row height of 24 or 26 so the menu fits the visible height, and places a submenu
		/// level with its parent row.
		/// </summary>
		public void UpdateMenuLayout()
		{
			int gameHeight = this.view_.GetGameHeight();
			// Pad mode 2 reserves space for the pad: with pad scale 1.0 and view scale 2.0,
			// 44*1/2+10 = 32 pixels.
			if (this.pad_.GetMode() == 2)
			{
				gameHeight -= ((int)(44f * this.pad_.GetScaleRatio() / this.view_.GetScaleRatio() + 10f));
			}
			// Bottom edge estimated at 26 pixels per row from this menu's own y.
			int menuBottom = this.y_ + this.menus_.Length * 26;
			if (this.submenuParent_ != null)
			{
				// A submenu is measured by its parent's rows instead, at 25 pixels each.
				menuBottom = this.submenuParent_.y_ + this.submenuParent_.menus_.Length * 25;
			}
			// If that bottom passes the usable height, rows shrink to 24.
			if (gameHeight < menuBottom)
			{
				this.menuHeight_ = 24;
			}
			else
			{
				this.menuHeight_ = 26;
			}
			// Rows overlap by one pixel, so index 3 with height 26 sits at parent y + 75.
			if (this.submenuParent_ != null)
			{
				this.y_ = this.submenuParent_.y_ + this.submenuIndex_ * (this.menuHeight_ - 1);
			}
		}

		/// <summary>
		/// Calls MyFormBase.Jp and then returns null in every case.
		/// </summary>
		public object[] GetNotes()
		{
			object[] notes = null;
			MyFormBase.Jp();
			return notes;
		}
	}
}
