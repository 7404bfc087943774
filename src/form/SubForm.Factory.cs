/*
 * Builds the game's pop-up SubForm dialogs and releases their per-type state when they close. Each
 * static Make* factory creates a new SubForm, sets the type_ code that picks its behaviour, zeroes
 * its position and selection, and gives it a TextLayout fed with tab-separated pages. Many
 * factories also write static fields that all forms share, such as jingleReserv_, nowBBSData_,
 * questKind_ and the contest actors, so the most recent factory call decides what those hold.
 * Finish branches on the same type_ codes to dispose events, clear "new" flags or trigger
 * follow-up game actions. DeleteNewFlag reads the BBS data and quest kind stored by
 * MakeQuestDetailForm, so that factory must run first.
 */
namespace form
{
	using System;
	using System.Linq;
	using Assets.Scripts.data;
	using game;
	using java.lang;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using bririlin.unity.form;
	using Math  =  System.Math;
	using Object  =  System.Object;
	using Random  =  System.Random;
	using Vector  =  java.util.Vector;
	using XorShift  =  main.XorShift;

    public partial class SubForm : MyFormBase
	{
        /// <summary>
        /// Only forwards to the chip's own check, so a chip passes when it has a usable main skill.
        /// </summary>
        private bool CheckSkillUseOk(data.Chip c)
        {
            return c.CheckHaveUseMainSkill();
        }
        /// <summary>
        /// Clears the "new" marker of the quest stored in the static nowBBSData_ when the selection
        /// has moved away from oldSelect, or whenever deleteNewFlag forces it. Kinds 0 and 1 clear
        /// the flag on the BBS entry itself. Kinds 2 and 3 pass needAmount_ to GameForm as the key
        /// of the invest or research entry. Any other questKind_ does nothing.
        /// </summary>
        public void DeleteNewFlag(int oldSelect, bool deleteNewFlag)
		{
			if (oldSelect != select_ || deleteNewFlag)
			{
				switch (questKind_)
				{
				case 0:
					nowBBSData_.newFlag_ = false; 
					break;
				case 1:
					nowBBSData_.newFlag_ = false; 
					break;
				case 2:
					GameForm.DeleteNewInvest(nowBBSData_.needAmount_);
					break;
				case 3:
					GameForm.DeleteNewResearch(nowBBSData_.needAmount_);
					break;
				}
			}
		}
		/// <summary>
		/// base.Finish runs first, then the frame-rate flag is dropped, then cleanup depends on
		/// type_. Every branch still returns true.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			fps30Now_ = false;
			// For research forms, only the indices marked in tempDeleteNewResearch_ are cleared in
			// GameForm.newFlagResearch_. Unmarked entries keep whatever flag they already had.
			if (type_ == TYPE_RESEARCH)
			{
				for (int i = 0; i < tempDeleteNewResearch_.Length; i++)
				{
					if (tempDeleteNewResearch_[i])
					{
						GameForm.newFlagResearch_[i] = false;
					}
				}
			}
			else if (type_ == 5 || type_ == 26 || type_ == 51 || type_ == TYPE_CHALLENGE_FISH || type_ == TYPE_CHALLENGE_PLANT || type_ == 60)
			{
				// Event-style forms, including type 5 from MakeEventForm, dispose the shared
				// resEvent_ and then null it. The next event therefore starts without a stale
				// resource.
				if (apdat_.resEvent_ != null)
				{
					apdat_.resEvent_.Dispose();
				}
				apdat_.resEvent_ = null;
			}
			else if (type_ == 30)
			{
				DoDelNewIconInvest();
			}
			else if (type_ == 53)
			{
				// apdat_ is fetched on demand here because this branch may run while the field is
				// still unset.
				if (apdat_ == null)
				{
					apdat_ = main.AppData.GetInstance();
				}
				if (apdat_.resEvent_ != null)
				{
					apdat_.resEvent_.Dispose();
				}
				apdat_.resEvent_ = null;
				bool b = false;
				// Picks the second argument of MakeComeBand at random, true only when
				// AppData.Random(2) returns 1.
				if (main.AppData.Random(2) == 1)
				{
					b = true;
				}
				GameForm.MakeComeBand(comeBandKind_, b);
			}
            else if (type_ == 23){
                // Type 23 forms change chip data, so chip parameters are recalculated as the form
                // closes.
                GameForm.ReCulcChipParam();
            }
			return true;
		}
		public override bool Resume()
		{
			base.Resume();
			return true;
		}
		/// <summary>
		/// Grows menus_ by exactly one row on every call: a new jagged array one longer is
		/// allocated, the old rows are copied in, and the pair {menuId, state} is appended. A null
		/// menus_ counts as empty, so the first call yields a single-row array. Each call costs
		/// time in proportion to the number of rows already present.
		/// </summary>
		private void AddMenu(int menuId, int state)
		{
			if (menus_ == null)
			{
				menus_ = new int[0][];
			}
			int[][] array = new int[menus_.Length + 1][];
			if (menus_.Length > 0)
			{
				java.lang.JSystem.Arraycopy(menus_, 0, array, 0, menus_.Length);
			}
			array[array.Length - 1] = new int[]{menuId, state};
			menus_ = array;
		}
		/// <summary>
		/// Column 3 of this form type's config row decides whether the form acts as a menu. Only
		/// the value 1 counts.
		/// </summary>
		public bool IsMenu()
		{
			return configData_[type_][3] == 1;
		}
		/// <summary>
		/// Columns 0 and 1 of the config row index the shared soft-label table for the two main
		/// labels.
		/// </summary>
		public void SetSoftlabel()
		{
			int num = configData_[type_][0];
			int num2 = configData_[type_][1];
			SetSoftLabel(main.AppData.softLabels_[num], main.AppData.softLabels_[num2], null, null);
			// This call comes after the config labels, so when the sort menu is shown its labels 0
			// and 1 replace them.
			if (showSortMenu_)
			{
				SetSoftLabel(0, 1);
			}
		}
		/// <summary>
		/// Delegates with an empty argument string, so the news text only gets its built-in tag
		/// substitutions.
		/// </summary>
		public static SubForm MakeNews(int id)
		{
			return MakeNews(id, string.Empty);
		}
		/// <summary>
		/// Builds a type 24 news form. AppData.Replace fills the news text with arg, then &lt;0&gt;
		/// becomes the park name and &lt;1&gt; the rounded user count. The title is also stored in
		/// the static newsTop_.
		/// </summary>
		public static SubForm MakeNews(int id, string arg)
		{
			main.AppData apdat_ = main.AppData.GetInstance();
			string text = apdat_.Replace(apdat_.newsTexts_[id], arg);
			text = StringUtil.Replace(text, "<0>", main.AppData.GetInstance().GetParkName());
			newsTop_ = apdat_.newsTitles_[id];
			text = StringUtil.Replace(text, "<1>", string.Empty + main.AppData.GetInstance().RoundDown2((int)((long)main.AppData.GetInstance().secureUserCount_)));
			SubForm subForm = new SubForm();
			subForm.type_ = 24;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.text_ = text;
			subForm.textLay_ = new TextLayout(false, true);
			// Non-Japanese layouts use line spacing 8 and font size 10; Japanese-style layouts
			// keep spacing 6 and the layout's default font.
			bool flag = main.AppData.IsJapaneseStyleTextLayout();
			int num = 6;
			if (!flag)
			{
				num = 8;
			}
			int num2 = 0;
			// News of type 1 gets one extra 18-pixel row. It raises the box height from 106 to 124
			// and adds one line to NEWS_LINES for every page.
			if (apdat_.newsTypes_[id] == 1)
			{
				num2 = 1;
			}
			subForm.textLay_.SetSize(146f, (float)(106 + num2 * 18));
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(num);
			if (!flag)
			{
				subForm.textLay_.SetFontSize(10);
			}
			subForm.textLay_.SetText(text);
			// Flush runs before GetHeight because the page count below needs the laid-out height.
			subForm.textLay_.Flush();
			subForm.NEWS_LINES += num2;
			subForm.page_ = 0;
			// Divides the laid-out height plus line spacing by an 18-pixel row to get a line
			// count, then rounds up to whole pages of NEWS_LINES. For example, height 100 with
			// spacing 6 gives 106 / 18 = 5 lines, and with NEWS_LINES at 5 that is (5 + 4) / 5 = 1
			// page.
			subForm.pagesNum_ = ((subForm.textLay_.GetHeight() + num) / 18 + (subForm.NEWS_LINES - 1)) / subForm.NEWS_LINES;
			subForm.value1_ = apdat_.newsTypes_[id];
			subForm.object_ = apdat_.newsTitles_[id];
			return subForm;
		}
		/// <summary>
		/// A talk form with no speaker; the character index is -1.
		/// </summary>
		public static SubForm MakeTalkForm(string text)
		{
			return MakeTalkForm(-1, text);
		}
		public static SubForm MakeTalkForm(Talk talk)
		{
			return MakeTalkForm(talk.charaId_, talk.text_);
		}
		/// <summary>
		/// Returns null rather than a form when no Talk is given, so callers must check the result.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, Talk t)
		{
			if (t == null)
			{
				return null;
			}
			return MakeTalkForm(characterIndex, t.text_);
		}
		/// <summary>
		/// Creates a type 0 talk form for a human speaker. It fills in &lt;0&gt; with the park
		/// name, &lt;1&gt; with the rounded user count, &lt;5&gt; with the dig count and &lt;6&gt;
		/// with the term chip name. Each tab-separated segment becomes one page, and the first page
		/// is shown at text speed 2200.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, string text)
		{
			SubForm subForm = new SubForm();
			text = StringUtil.Replace(text, "<0>", main.AppData.GetInstance().GetParkName());
			text = StringUtil.Replace(text, "<1>", string.Empty + main.AppData.GetInstance().RoundDown2((int)((long)main.AppData.GetInstance().secureUserCount_)));
			// The dig count is rounded down to whole hundreds by integer division, so 1234 becomes
			// 1200. When the count is zero, <5> stays in the text unchanged.
			if (GameForm.digBlockCount_ > 0)
			{
				int num = GameForm.digBlockCount_;
				num = (int)(num / 100 * 100);
				text = StringUtil.Replace(text, "<5>", string.Empty + num);
			}
			text = StringUtil.Replace(text, "<6>", string.Empty + GameForm.tempTermChipName_);
			subForm.type_ = 0;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.humanCharaIndex_ = characterIndex;
			subForm.textAry_ = StringUtil.Split(text, "\t", true);
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(2200);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[0]);
			return subForm;
		}
		/// <summary>
		/// Talk form whose speaker comes from the text itself. The first tab-separated segment is
		/// compared with each character's name, and the first match supplies humanCharaIndex_.
		/// </summary>
		public static SubForm MakeTalkForm(string text, string arg)
		{
			main.AppData apdat_ = main.AppData.GetInstance();
			if (arg != null)
			{
				text = StringUtil.Replace(text, arg);
			}
			string[] array = StringUtil.Split(text, "\t");
			string columnText = array[0];
			// With no name match, num stays 0, so the speaker falls back to character id 0.
			int num = 0;
			for (int i = 0; i < main.AppData.characters_.Length; i++)
			{
				data.Character character = main.AppData.characters_.ElementAt(i);
				if (character.name_ == columnText)
				{
					num = character.id_;
					break;
				}
			}
			if (num == -1)
			{
				num = 0;
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 0;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.humanCharaIndex_ = num;
			subForm.textAry_ = StringUtil.Split(text, "\t", true);
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			return subForm;
		}
		public static SubForm MakeTalkForm(int characterIndex, string text, string arg)
		{
			return MakeTalkForm(characterIndex, text, arg, false);
		}
		/// <summary>
		/// Talk form for an animal speaker, or one flagged as such. The index goes to
		/// animalCharaIndex_ instead of humanCharaIndex_, the text uses the darker blue-grey colour
		/// shared with news, and SetTextCheckSize is given -1.
		/// </summary>
		public static SubForm MakeTalkForm(int characterIndex, string text, string arg, bool animal)
		{
			if (arg != null)
			{
				text = StringUtil.Replace(text, arg);
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 0;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.animalCharaIndex_ = characterIndex;
			subForm.nowTalkAnimal_ = animal;
			subForm.textAry_ = StringUtil.Split(text, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(37, 35, 54));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.textLay_.SetTextCheckSize(-1);
			return subForm;
		}
		/// <summary>
		/// Same form as the overload above with the bool moved to the front; it only reorders the
		/// arguments.
		/// </summary>
		public static SubForm MakeTalkForm(bool animal, int characterIndex, string text, string arg)
		{
			return MakeTalkForm(characterIndex, text, arg, animal);
		}
		/// <summary>
		/// Builds a type 5 event form. The tags &lt;2&gt; and &lt;3&gt; are filled from the current
		/// egg or seedling challenge, &lt;4&gt; from the static nowGetDigPoint_, and &lt;5&gt; from
		/// the unrounded dig count. Each tag is filled only when its source is set, meaning not -1
		/// or greater than zero. Otherwise the tag text stays as it is.
		/// </summary>
		public static SubForm MakeEventForm(string var_event, string arg, bool happy)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			subForm.eventHappy_ = happy;
			if (GameForm.nowChallengeEgg_ != -1)
			{
				data.Animal targetAnimal = main.AppData.GetTargetAnimal(GameForm.nowChallengeEgg_);
				var_event = StringUtil.Replace(var_event, "<2>", targetAnimal.GetName());
			}
			if (GameForm.nowChallengeNaegi_ != -1)
			{
				data.Chip targetChip = main.AppData.GetTargetChip(GameForm.nowChallengeNaegi_);
				var_event = StringUtil.Replace(var_event, "<3>", targetChip.name_);
			}
			if (nowGetDigPoint_ > 0)
			{
				var_event = StringUtil.Replace(var_event, "<4>", string.Empty + nowGetDigPoint_);
			}
			if (GameForm.digBlockCount_ > 0)
			{
				var_event = StringUtil.Replace(var_event, "<5>", string.Empty + GameForm.digBlockCount_);
			}
			subForm.talkArg_ = arg;
			subForm.type_ = 5;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			string text = subForm.textAry_[subForm.textIdx_];
			subForm.textLay_.SetText(text);
			// The event animation uses four integer counters, all starting at zero.
			subForm.eventAnim_ = new int[4];
			// Sets the shared jingle that the form will play: 19 for a happy event and 21
			// otherwise. Since it is static, a later factory call before playback replaces it.
			if (happy)
			{
				jingleReserv_ = 19;
			}
			else
			{
				jingleReserv_ = 21;
			}
			return subForm;
		}
		/// <summary>
		/// Type 82 event for a newcomer. It follows the same text setup as MakeEventForm but keeps
		/// the arriving character's id and always reserves jingle 19.
		/// </summary>
		public static SubForm MakeNewComerHumanForm(string var_event, string arg, int comeCharaId)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 82;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.comeCharaId_ = comeCharaId;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			jingleReserv_ = 19;
			return subForm;
		}
		/// <summary>
		/// Development-result event. The caller's flag array is kept by reference in
		/// nowGetChipList_, so later changes to that array show up in the form.
		/// </summary>
		public static SubForm MakeDevelopChipForm(string var_event, string arg, bool[] nowGetChipList)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = TYPE_DEVELOP_CHIP;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.nowGetChipList_ = nowGetChipList;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			jingleReserv_ = 19;
			return subForm;
		}
		/// <summary>
		/// Type 84 event announcing a discovered area, stored in discoverArea_ for the form to use.
		/// </summary>
		public static SubForm MakeDiscoverAreaForm(string var_event, string arg, Area discoverArea)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = 84;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.discoverArea_ = discoverArea;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			jingleReserv_ = 19;
			return subForm;
		}
		/// <summary>
		/// Event announcing a discovered animal, stored in discoverAnimal_. The text setup and
		/// jingle 19 are the same as in the other discovery forms.
		/// </summary>
		public static SubForm MakeDiscoverAnimalForm(string var_event, string arg, data.Animal discoverAnimal)
		{
			if (arg != null)
			{
				var_event = StringUtil.Replace(var_event, arg);
			}
			SubForm subForm = new SubForm();
			subForm.talkArg_ = arg;
			subForm.type_ = TYPE_DISCOVER_ANIMAL;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split(var_event, "\t");
			subForm.textIdx_ = 0;
			subForm.discoverAnimal_ = discoverAnimal;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[subForm.textIdx_]);
			subForm.eventAnim_ = new int[4];
			jingleReserv_ = 19;
			return subForm;
		}
		/// <summary>
		/// Type 63 contest selection form. It rebuilds the shared list of contests the player can
		/// enter and then refreshes the contest point list.
		/// </summary>
		public static SubForm MakeConcourSelectForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 63;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textAry_ = StringUtil.Split("ああああ", "\t");
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.textLay_.SetText(subForm.textAry_[0]);
			tConcSelectVec_.RemoveAllElements();
			// Adds an [index, level] pair for every contest whose level is at least 1. For
			// example, levels {0, 2, 1} produce [1, 2] and [2, 1].
			for (int i = 0; i < GameForm.allConcourLv_.Length; i++)
			{
				if (GameForm.allConcourLv_[i] >= 1)
				{
					int[] obj=new int[2];
					obj[0] = i;
					obj[1] = GameForm.allConcourLv_[i];
					tConcSelectVec_.AddElement(obj);
				}
			}
			GameForm.CulcConcPointList();
			concInfoHuman_.RemoveAllElements();
			return subForm;
		}
		/// <summary>
		/// Type TYPE_CONCOUR contest form. It reads the entry from save slots 12 and 13 and sets up
		/// the static cast: three judges, two rivals and a clerk. It then computes the player's
		/// capped points and the rivals' jittered scores, and sums the park's age-group appeal. All
		/// of these are static, so only one contest form can be in use at a time.
		/// </summary>
		public static SubForm MakeConcourForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_CONCOUR;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			nowEntryId = main.AppData.GetInstance().save_.ints[12];
			nowEntryLv = main.AppData.GetInstance().save_.ints[13];
			nowConcour_ = main.AppData.GetTargetAward(nowEntryId);
			Log.Print("挑戦コンクールID : " + nowEntryId);
			Rival rival = Rival.GetRandomRival();
			// The second rival is picked with the first rival's id passed in.
			Rival rival2 = Rival.GetRandomRival(rival.id_);
			// The judges use characters 0, 1 and 2 and the clerk uses character 5. All six start
			// in state 13.
			Judge_1 = new Human();
			Judge_1.exist_ = true;
			data.Character baseChara = main.AppData.GetInstance().GetCharaData(0);
			Judge_1.SetCharacter(baseChara);
			Judge_1.state_ = 13;
			Judge_2 = new Human();
			Judge_2.exist_ = true;
			data.Character baseChara2 = main.AppData.GetInstance().GetCharaData(1);
			Judge_2.SetCharacter(baseChara2);
			Judge_2.state_ = 13;
			Judge_3 = new Human();
			Judge_3.exist_ = true;
			data.Character baseChara3 = main.AppData.GetInstance().GetCharaData(2);
			Judge_3.SetCharacter(baseChara3);
			Judge_3.state_ = 13;
			Rival_1 = new Human();
			Rival_1.exist_ = true;
			data.Character baseChara4 = main.AppData.GetInstance().GetCharaData(Rival.GetCharaId(rival.id_));
			Rival_1.SetCharacter(baseChara4);
			Rival_1.state_ = 13;
			Rival_2 = new Human();
			Rival_2.exist_ = true;
			data.Character baseChara5 = main.AppData.GetInstance().GetCharaData(Rival.GetCharaId(rival2.id_));
			Rival_2.SetCharacter(baseChara5);
			Rival_2.state_ = 13;
			Clerk_1 = new Human();
			Clerk_1.exist_ = true;
			data.Character baseChara6 = main.AppData.GetInstance().GetCharaData(5);
			Clerk_1.SetCharacter(baseChara6);
			Clerk_1.state_ = 13;
			// The clerk and the two rivals stand in a row at y 112 with x values 5, 23 and 41. The
			// judges stand at y 105 and face direction 3, opposite the row's direction 2.
			Clerk_1.x_ = 41f;
			Rival_2.x_ = 23f;
			Rival_1.x_ = 5f;
			Clerk_1.y_ = 112f;
			Rival_2.y_ = 112f;
			Rival_1.y_ = 112f;
			Judge_1.y_ = 105f;
			Judge_2.y_ = 105f;
			Judge_3.y_ = 105f;
			Judge_1.direction_ = 3;
			Judge_2.direction_ = 3;
			Judge_3.direction_ = 3;
			Clerk_1.direction_ = 2;
			Rival_1.direction_ = 2;
			Rival_2.direction_ = 2;
			InitConcourAudience();
			SetConcAudVec();
			com_my_end_a = 0;
			com_my_end_b = 0;
			com_my_end_c = 0;
			GameForm.CulcConcPointList();
			comPoint_A = GameForm.GetConcPointA(nowConcour_);
			comPoint_B = GameForm.GetConcPointB(nowConcour_);
			comPoint_C = GameForm.GetConcPointC(nowConcour_);
			// Audience gain falls as the contest gets harder: 5 minus the integer mean of the
			// three difficulties. For example, difficulties 2, 3 and 4 give 5 - 9 / 3 = 2.
			audienceGetMy_ = 5 - (nowConcour_.diff_1 + nowConcour_.diff_2 + nowConcour_.diff_3) / 3;
			// The player's three category points are capped at 100, while the rival scores below
			// are capped at 99.
			if (comPoint_A >= 100)
			{
				comPoint_A = 100;
			}
			if (comPoint_B >= 100)
			{
				comPoint_B = 100;
			}
			if (comPoint_C >= 100)
			{
				comPoint_C = 100;
			}
			int num = 0;
			com_rival_1_end = 0;
			com_rival_2_end = 0;
			// Each rival category starts from a third of winPoint_ with random jitter, in a
			// different direction per category. Then 1.6 times five times the contest level is
			// added. For winPoint_ 240 at level 2, num is 10, so before jitter each score is 80 +
			// 16 = 96.
			rival_1_com_a = nowConcour_.winPoint_ / 3 + main.AppData.Random(10) - 5;
			rival_1_com_b = nowConcour_.winPoint_ / 3 + main.AppData.Random(20) - 10;
			rival_1_com_c = nowConcour_.winPoint_ / 3 - main.AppData.Random(20) + 10;
			num = GameForm.nowConcourLv_;
			num *= 5;
			rival_1_com_a += (int)(num * 1.6);
			rival_1_com_b += (int)(num * 1.6);
			rival_1_com_c += (int)(num * 1.6);
			// Rival audience gain is a third of what winPoint_ exceeds 150 by, with jitter, plus
			// num. For winPoint_ 240 at level 2 that is 30 + 10 = 40 before jitter.
			audienceGet1_ = (nowConcour_.winPoint_ - 150) / 3 + main.AppData.Random(10) - 10;
			audienceGet1_ += num;
			if (rival_1_com_a >= 100)
			{
				rival_1_com_a = 99;
			}
			if (rival_1_com_b >= 100)
			{
				rival_1_com_b = 99;
			}
			if (rival_1_com_c >= 100)
			{
				rival_1_com_c = 99;
			}
			rival_2_com_a = nowConcour_.winPoint_ / 3 - main.AppData.Random(20) + 10;
			rival_2_com_b = nowConcour_.winPoint_ / 3 + main.AppData.Random(20) - 10;
			rival_2_com_c = nowConcour_.winPoint_ / 3 + main.AppData.Random(10) - 5;
			// The second rival gets a steeper level bonus of 1.8 times num. At level 2 that adds
			// 18, compared with 16 for the first rival.
			rival_2_com_a += (int)(num * 1.8);
			rival_2_com_b += (int)(num * 1.8);
			rival_2_com_c += (int)(num * 1.8);
			audienceGet2_ = (nowConcour_.winPoint_ - 150) / 3 + main.AppData.Random(10) - 10;
			audienceGet2_ += num;
			if (rival_2_com_a >= 100)
			{
				rival_2_com_a = 99;
			}
			if (rival_2_com_b >= 100)
			{
				rival_2_com_b = 99;
			}
			if (rival_2_com_c >= 100)
			{
				rival_2_com_c = 99;
			}
			RIVAL_SHOP_NAME_1 = Rival.GetName(rival.id_);
			RIVAL_SHOP_NAME_2 = Rival.GetName(rival2.id_);
			parkAgePopChild_ = 0;
			parkAgePopYoung_ = 0;
			parkAgePopMiddle_ = 0;
			parkAgePopElder_ = 0;
			// Sums each chip's age-group boosts over columns 0 to RESTRICT_AREA_X - 1 and rows
			// RESTRICT_AREA_Y to 59. Empty cells return null and are skipped.
			for (int i = 0; i < GameForm.RESTRICT_AREA_X; i++)
			{
				for (int j = GameForm.RESTRICT_AREA_Y; j < 60; j++)
				{
					data.Chip chip = GameForm.SeekChipAtPos(i, j);
					if (chip != null)
					{
						parkAgePopChild_ += chip.GetBoostAgePopChild();
						parkAgePopYoung_ += chip.GetBoostAgePopYoung();
						parkAgePopMiddle_ += chip.GetBoostAgePopMiddle();
						parkAgePopElder_ += chip.GetBoostAgePopElder();
					}
				}
			}
			// Higher contest levels shrink the park's appeal: each total is divided by 1 + level /
			// 10 and truncated. At level 5 a total of 300 becomes 200.
			parkAgePopChild_ = (int)((double)parkAgePopChild_ / (1.0 + (double)GameForm.nowConcourLv_ / 10.0));
			parkAgePopYoung_ = (int)((double)parkAgePopYoung_ / (1.0 + (double)GameForm.nowConcourLv_ / 10.0));
			parkAgePopMiddle_ = (int)((double)parkAgePopMiddle_ / (1.0 + (double)GameForm.nowConcourLv_ / 10.0));
			parkAgePopElder_ = (int)((double)parkAgePopElder_ / (1.0 + (double)GameForm.nowConcourLv_ / 10.0));
			Log.Print("====================================");
			Log.Print("parkAgePopChild_ : " + parkAgePopChild_);
			Log.Print("parkAgePopYoung_ : " + parkAgePopYoung_);
			Log.Print("parkAgePopMiddle_ : " + parkAgePopMiddle_);
			Log.Print("parkAgePopElder_ : " + parkAgePopElder_);
			// The winner and page are reset so the contest flow starts from its first page with no
			// winner chosen.
			winnerIs_ = 0;
			nowPage_ = 0;
			return subForm;
		}
		/// <summary>
		/// Type 52 challenge result form. It keeps the challenge in the static resultChallenge_ and
		/// decides success by rolling against the clear rate. It then sets up the challenger, up to
		/// four cheerers and, for kind 1, the fish being shown.
		/// </summary>
		public static SubForm MakeChallengeResultForm(Challenge c)
		{
			SubForm subForm = new SubForm();
			resultChallenge_ = new Challenge();
			c.Copy(resultChallenge_);
			subForm.type_ = 52;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			GameForm.GetHumanBaseData(2).CopyHuman(challengeChara_);
			challengeChara_.x_ = 220f;
			challengeChara_.y_ = 126f;
			challengeChara_.direction_ = 3;
			challengeChara_.EraseAura();
			// Success when the clear rate is at least the roll from AppData.Random(100), which is
			// given the challenge's own seed. For example, a clear rate of 70 succeeds on any roll
			// of 70 or below.
			challengeResultSuccess_ = (c.GetClearRate() >= main.AppData.Random(100, true, c.randSeedVal_));
			nowClearRate_ = c.GetClearRate();
			if (challengeResultSuccess_)
			{
				// Sound 20 marks success and 22 failure.
				challengePlaySe = 20;
			}
			else if (!challengeResultSuccess_)
			{
				challengePlaySe = 22;
			}
			// Kind 2 challenges clear the challenge_ flag on every chip once the result is
			// decided.
			if (c.kind_ == 2)
			{
				for (int i = 0; i < GameForm.allChips_.Size(); i++)
				{
					GameForm.allChips_.ElementAt(i).challenge_ = false;
				}
			}
			string text = "あああああああああああ";
			// The result text is wrapped in a colour tag that differs between success and failure,
			// with a suffix mark added after the label.
			if (challengeResultSuccess_)
			{
				text = "<co=FF2222>";
				text += MyFormBase.LT("成功");
				text += "！！</co>";
			}
			else
			{
				text = "<co=2222FF>";
				text += MyFormBase.LT("失敗");
				text += "…</co>";
			}
			subForm.textLay_.SetText(text);
			// All four cheerers are reset first, so slots above cheerAmount stay null.
			cheer1_ = null;
			cheer2_ = null;
			cheer3_ = null;
			cheer4_ = null;
			int num = 14;
			int cheerAmount = c.GetCheerAmount();
			// Each cheerer slot is filled when cheerAmount reaches it. The cheerers stand 14
			// pixels apart from x 142, so cheer1 through cheer4 are at 142, 156, 170 and 184. An
			// amount of 2 creates only cheer1 and cheer2.
			if (cheerAmount >= 4)
			{
				cheer4_ = new Human();
				GameForm.GetHumanBaseData(6).CopyHuman(cheer4_);
				cheer4_.direction_ = 3;
				cheer4_.x_ = 142 + num * 3;
				cheer4_.y_ = 117f;
				cheer4_.state_ = 1;
			}
			if (cheerAmount >= 3)
			{
				cheer3_ = new Human();
				GameForm.GetHumanBaseData(7).CopyHuman(cheer3_);
				cheer3_.direction_ = 3;
				cheer3_.x_ = 142 + num * 2;
				cheer3_.y_ = 117f;
				cheer3_.state_ = 1;
			}
			if (cheerAmount >= 2)
			{
				cheer2_ = new Human();
				GameForm.GetHumanBaseData(8).CopyHuman(cheer2_);
				cheer2_.direction_ = 3;
				cheer2_.x_ = 142 + num * 1;
				cheer2_.y_ = 117f;
				cheer2_.state_ = 1;
			}
			if (cheerAmount >= 1)
			{
				cheer1_ = new Human();
				GameForm.GetHumanBaseData(9).CopyHuman(cheer1_);
				cheer1_.direction_ = 3;
				cheer1_.x_ = 142 + num * 0;
				cheer1_.y_ = 117f;
				cheer1_.state_ = 1;
			}
			data.Animal animal = null;
			// For kind 1, the shared challengeFish_ takes its rarity, sprite ids and kind from the
			// target animal and is placed at (101, 136) facing direction 2.
			if (c.kind_ == 1)
			{
				animal = main.AppData.GetTargetAnimal(c.targetId_);
				challengeFish_.rare_ = animal.rare_;
				challengeFish_.x_ = 101.0;
				challengeFish_.y_ = 136.0;
				challengeFish_.kind_ = c.targetId_;
				challengeFish_.dir_ = 2;
				challengeFish_.type_ = 2;
				challengeFish_.sebId_ = animal.sebId_;
				challengeFish_.imgId_ = animal.imgId_;
			}
			// Result egg objects from an earlier result are cleared here.
			ResultEggObj_.RemoveAllElements();
			return subForm;
		}
		/// <summary>
		/// Type 47 form with only the standard text layout and animation counters set.
		/// </summary>
		public static SubForm MakeParkKindForm()
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 47;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			return subForm;
		}

		/// <summary>
		/// The chip being unlocked is kept in the static nowUnlockChip_, not on the form instance.
		/// </summary>
		public static SubForm MakeChipUnlockForm(data.Chip c)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_CHIP_UNLOCK;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			nowUnlockChip_ = c;
			return subForm;
		}

		/// <summary>
		/// The area being unlocked is kept in the static nowUnlockArea_, so a later call replaces
		/// it.
		/// </summary>
		public static SubForm MakeAreaUnlockForm(Area a)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = TYPE_AREA_UNLOCK;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = 0;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			subForm.eventAnim_ = new int[4];
			nowUnlockArea_ = a;
			return subForm;
		}
		
		/// <summary>
		/// Type 48 quest detail form, opened with the caller's selection. The BBS entry and quest
		/// kind go into static fields that DeleteNewFlag later reads.
		/// </summary>
		public static SubForm MakeQuestDetailForm(BBSData bd, int questKind, int select)
		{
			SubForm subForm = new SubForm();
			subForm.type_ = 48;
			subForm.x_ = 0;
			subForm.y_ = 0;
			subForm.select_ = select;
			subForm.textIdx_ = 0;
			subForm.textLay_ = new TextLayout();
			subForm.textLay_.SetSize(172f, 60f);
			subForm.textLay_.SetSpeed(3000);
			subForm.textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 7, 7));
			subForm.textLay_.SetLineSpace(4);
			nowBBSData_ = bd;
			questKind_ = questKind;
			return subForm;
		}
	}
}
