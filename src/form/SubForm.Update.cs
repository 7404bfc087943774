/*
 * Runs one frame of a SubForm, a multi-purpose popup whose behaviour is chosen by the integer
 * type_. Types include menus, choice dialogs, text pagers, shop and composition lists, contest and
 * challenge result animations, summon screens and save screens. Update runs the per-frame body
 * frameSkipSubForm_ times. Each pass does shared housekeeping (wait countdown, counters, clearing
 * keys while the touch lock is on) and then one type branch. That branch reads canvas_ key checks
 * and apdat_ soft-label presses, changes fields and state on GameForm and main.AppData, and opens
 * or closes forms through Push, Pop, fm.Pop, RemoveAllMenuForms or RemoveAllForms. Confirmations
 * take two passes: a branch stores a dialog in dialog_, sets dialogId_, pushes it, and on a later
 * pass reads result_ and dialogId_ and nulls dialog_ before acting.
 */
using bririlin.unity.ui;
using java.util;
using bririlin.unity.util;
using bririlin.unity;
using bririlin.common.cfg;
using Assets.Scripts.data;
using bririlin.common;
using bririlin.unity.form;
using StringUtil = bririlin.unity.util.StringUtil;
using GameDefines = main.GameDefines;
namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Returns true while the form keeps running. Early exits instead return whatever Pop,
        /// Push, fm.Pop, RemoveAllMenuForms, RemoveAllForms or UpdatePumpkinShop returned. It
        /// returns false only right after the SDK quit call on the quit paths of types 11 and 18.
        /// Any return inside the loop ends the call at once, so the remaining passes, the
        /// SetSoftlabel call and the pending jingle are skipped for that call.
        /// </summary>
        public override bool Update()
        {
            // base.Update runs once per call, outside the frame-skip loop, so the base class's
            // per-frame work is not repeated when the loop below runs several passes.
            base.Update();
            // For types that are not frame-skip OK, frameSkipSubForm_ is overwritten with 1, and
            // that value stays in the field for later calls. For skip-OK types, whatever value the
            // field holds sets how many logical frames run per call. For example, 2 makes every
            // frame_ counter and timeline in the branches below advance twice per Update.
            if(!IsFrameSkipOKType()){
                frameSkipSubForm_ = 1;//TouchCanvasの16fps対応  タッチ動作するメニューはFrameSkip対象にしない
            }
            // Each iteration is one full logical frame: housekeeping, one type branch, then
            // SetSoftlabel. A return from any branch leaves both the loop and the method, so with
            // frameSkipSubForm_ 3 a form closed on the first pass runs no second or third pass.
            for (int fsCounter = 0; fsCounter < frameSkipSubForm_; fsCounter++)
            {
            // reduceEffectBoost_ is set to true on every pass of every type, and nothing in this
            // method sets it back to false.
            reduceEffectBoost_ = true;
            // The vertical offset centres a box of height WALL_RIGHT_X in the game height and then
            // shifts it up by 10. For example, a gap of 100 between GetGameHeight() and
            // WALL_RIGHT_X gives 100 / 2 - 10 = 40. Integer division drops the half when the gap
            // is odd.
            boxOffY_ALL_ = (view_.GetGameHeight() - WALL_RIGHT_X) / 2-10;
            // GameForm.noHaveDontShowCursor_ is cleared at the start of every pass, so any code
            // that sets it must do so again on each frame for it to stay set.
            GameForm.noHaveDontShowCursor_ = false;
            // fm is fetched once per pass. The branches use fm.Pop() where the pass should
            // continue to SetSoftlabel after closing, and return Pop() where the whole Update
            // should end at once.
            FormManager fm = FormManager.GetInstance();
            // (x + 1) % int.MaxValue keeps the counter in 0..int.MaxValue-1 without overflow. At
            // int.MaxValue - 1, adding 1 gives int.MaxValue, and the modulo turns it into 0.
            this.loopCounter_ = (this.loopCounter_ + 1) % (int.MaxValue);
            this.untilActiveHide_ = false;
            // wait_ holds the form in a draw-only state. With wait_ 2, the first pass draws, drops
            // it to 1 and returns. The next pass draws, drops it to 0 and falls through to input
            // and branch logic on that same pass.
            if (this.wait_ > 0)
            {
                // DrawAllForms is called directly while waiting, so every form keeps being drawn
                // on frames where no input or branch logic runs.
                formMan_.DrawAllForms();
                this.wait_--;
                if (this.wait_ > 0)
                {
                    return true;
                }
            }

            // loopCounter_ is advanced a second time here, so a pass that gets past the wait adds
            // 2 in total, while a pass that returns during the wait adds 1.
            this.loopCounter_ = (this.loopCounter_ + 1) % (int.MaxValue);
            // seb[7] and seb[8] advance on every pass of every type once the wait is over. seb[4]
            // and seb[21] advance only inside the text and sort branches that call them below.
            apdat_.resCom_.seb[7].Frame();
            apdat_.resCom_.seb[8].Frame();
            // While touchInvalidTime_ is non-zero and less than 500 ms old, the key buffer is
            // cleared before any branch reads it, so key checks in this pass are made on an
            // emptied buffer. A zero stamp turns the check off. With a stamp at t, a pass at t +
            // 499 clears and one at t + 500 does not.
            if (touchInvalidTime_ != 0 && java.lang.JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500)
            {
                canvas_.ClearKeyBuffer();
            }

            // Types 1, 2, 3, 4, TYPE_INVEST_DIALOG and TYPE_DIALOG_LOCK share one choice-dialog
            // handler. It moves select_ across selectButtons_ and closes with fm.Pop(), leaving
            // result_ on this form. Branches that opened such a dialog and kept it in dialog_ read
            // that value on their own next pass.
            if (this.type_ == 1 || this.type_ == TYPE_INVEST_DIALOG || this.type_ == TYPE_DIALOG_LOCK || this.type_ == 2
                || this.type_ == 3 || this.type_ == 4)
            {
                // The 262144 repeat steps select_ forward and wraps at selectButtons_.Length: with
                // length 2, 1 becomes 2 % 2 = 0. selectButtons_ must be non-empty, because the
                // modulo divides by its length.
                if (canvas_.CheckKeyRepeat(262144))
                {
                    select_++;
                    select_ %= selectButtons_.Length;
                }
                else if (canvas_.CheckKeyRepeat(65536))
                {
                    // Adding Length before the modulo keeps the result non-negative: with length
                    // 3, select_ 0 becomes (0 - 1 + 3) % 3 = 2 rather than -1.
                    select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
                }
                else if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                {

                    // Reached on a 1048576 pulse, or on the state of key 64 when Config.DEBUG_CMD
                    // is set. For type 2, choices 0 and 1 close the dialog and return true without
                    // writing result_, so whoever opened a type 2 dialog sees result_ at its
                    // earlier value. Any other choice falls through to the common close below.
                    if (this.type_ == 2)
                    {
                        if (select_ == 0)
                        {
                            fm.Pop();
                            return true;
                        }
                        else if (select_ == 1)
                        {
                            fm.Pop();
                            return true;
                        }
                    }
                    // どんな選択肢を押しても閉じる
                    result_ = select_;
                    // result_ is written before fm.Pop(), so it is already in place when the
                    // opener reads dialog_.result_. No return follows, so the pass carries on to
                    // SetSoftlabel.
                    fm.Pop();
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    // 戻る backs out (callers read -1)
                    result_ = -1;
                    // As with the choice path, fm.Pop() is called without returning, so this pass
                    // still reaches SetSoftlabel.
                    fm.Pop();
                }
            }
            else if (this.type_ == 0)
            {
                // Type 0 pages through textAry_ with textLay_, advancing the layout once per pass.
                // A 1048576 pulse on a finished page shows the next string, and on the last page
                // it closes the form. On an unfinished page the pulse calls Flush instead, so one
                // press never both completes a page and skips past it.
                textLay_.Frame();
                apdat_.resCom_.seb[4].Frame();
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (textLay_.IsEnd())
                    {
                        // With three strings, a press on finished page 2 moves textIdx_ to 3,
                        // which is not below 3, so Pop() is returned and nothing after it runs in
                        // this call.
                        this.textIdx_++;
                        if (this.textIdx_ < textAry_.Length)
                        {
                            textLay_.SetText(textAry_[this.textIdx_]);
                        }
                        else
                        {
                            return Pop();
                        }
                    }
                    else
                    {
                        textLay_.Flush();
                    }
                }
                // Here frame_ is advanced after input handling, while most branches advance it
                // first. The modulo wraps it to 0 after int.MaxValue - 1 instead of overflowing.
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);
            }
            else if (this.type_ == TYPE_SORT)
            {
                // TYPE_SORT moves animalSortType_ with the 524288 and 131072 pulses. Either the
                // 1048576 pulse or soft label 1 closes the form by returning Pop().
                this.frame_ = this.frame_ + 1;
                textLay_.Frame();
                apdat_.resCom_.seb[21].Frame();
                if (canvas_.CheckKeyPulse(524288))
                {
                    animalSortType_++;
                }
                if (canvas_.CheckKeyPulse(131072))
                {
                    animalSortType_--;
                }
                // The sort type is clamped, not wrapped, to 0..2: a 524288 press at 2 makes 3,
                // which is pulled back to 2 here, and a 131072 press at 0 makes -1, which is
                // raised to 0 below.
                if (animalSortType_ >= 3)
                {
                    animalSortType_ = 2;
                }
                if (animalSortType_ < 0)
                {
                    animalSortType_ = 0;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 5)
            {
                // Type 5 is the type 0 pager with a lead-in. frame_ and frame2_ both count, but
                // only frame_ gates input. A press advances only when the page is finished and
                // frame_ has passed 35; any other press, including one on a finished page before
                // frame 36, goes to Flush.
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);
                this.frame2_ = (this.frame2_ + 1) % (int.MaxValue);
                textLay_.Frame();
                apdat_.resCom_.seb[4].Frame();
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (textLay_.IsEnd() && this.frame_ > 35)
                    {
                        this.textIdx_++;
                        if (this.textIdx_ < textAry_.Length)
                        {
                            textLay_.SetText(textAry_[this.textIdx_]);
                        }
                        else
                        {
                            return Pop();
                        }
                    }
                    else
                    {
                        textLay_.Flush();
                    }
                }
            }
            else if (this.type_ == 7)
            {
                // Types 7, 8, 9, 14, 15, 17, 29, 33 and 34 follow one shape. A 1048576 pulse
                // returns Pop() and ends Update. Soft label 1 calls fm.Pop() and lets the pass run
                // on to SetSoftlabel. Both checks are made on the same pass, and the pulse wins if
                // both are seen.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 8)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 9)
            {
                // Type 9 only keeps frame_ counting for its drawing and closes on the same two
                // inputs as type 7.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 10)
            {
                // Type 10 moves select_ with the 131072 and 524288 repeats. Nothing in this branch
                // bounds select_, and only the 1048576 pulse closes it; soft label 1 is not
                // checked here.
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyRepeat(131072))
                {
                    select_--;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    select_++;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 14)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 15)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                // CulcCompositionEstimateList is rerun on every pass while a type 15 form is up,
                // before its input is checked.
                CulcCompositionEstimateList();
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 22)
            {
                // On passes where the 1048576 pulse is set, all other input is ignored. Otherwise
                // the 65536 and 262144 repeats step scrollPageNow_ and soft label 1 closes with
                // fm.Pop(). The checks below wrap the page within 0..scrollMax_ inclusive: with
                // scrollMax_ 4, -1 becomes 4 and 5 becomes 0.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (!canvas_.CheckKeyPulse(1048576))
                {
                    if (canvas_.CheckKeyRepeat(65536))
                    {
                        scrollPageNow_--;
                    }
                    else if (canvas_.CheckKeyRepeat(262144))
                    {
                        scrollPageNow_++;
                    }
                    else if (apdat_.IsPushSoftLabel(1))
                    {
                        fm.Pop();
                    }
                }
                if (scrollPageNow_ < 0)
                {
                    scrollPageNow_ = scrollMax_;
                }
                else if (scrollPageNow_ > scrollMax_)
                {
                    scrollPageNow_ = 0;
                }
            }
            else if (this.type_ == 16)
            {
                // Type 16 has no confirm action. Soft label 1 closes it only on passes where the
                // 1048576 pulse is not also set.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (!canvas_.CheckKeyPulse(1048576) && apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 17)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 27)
            {
                // Type 27 edits the touch settings. The 131072 and 524288 repeats choose a row of
                // CONFIG_NAMES with wrap-around, and the 65536 and 262144 repeats step that row's
                // value. CONFIG_VALUES, CONFIG_VALUE_REVERSE and CONFIG_VALUE_MAX are indexed by
                // the same select_, so each needs at least CONFIG_NAMES.Length entries.
                if (canvas_.CheckKeyRepeat(131072))
                {
                    select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    select_ = (select_ + 1) % CONFIG_NAMES.Length;
                }
                // The stored value is read with default 0. For rows marked in
                // CONFIG_VALUE_REVERSE, (v + 1) % 2 swaps 0 and 1, so those rows are edited in
                // flipped form: a stored 1 is handled as 0.
                int configValue = GetTouchValue(CONFIG_VALUES[select_], 0);
                if (CONFIG_VALUE_REVERSE[select_])
                {
                    configValue = (configValue + 1) % 2;
                }
                // oldConfigValue keeps the flipped value, so the change test below compares values
                // in the same space as the edit.
                int oldConfigValue = configValue;
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // The value wraps within 0..CONFIG_VALUE_MAX[row]-1. With a maximum of 3,
                    // stepping down from 0 gives (0 - 1 + 3) % 3 = 2, and stepping up from 2 gives
                    // 0.
                    configValue = (configValue - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    configValue = (configValue + 1) % CONFIG_VALUE_MAX[select_];
                }
                if (oldConfigValue != configValue)
                {
                    // The value is flipped back before storing. For a reversed row with stored 1
                    // (handled as 0) and maximum 2, one 262144 step gives 1, which is stored as 0.
                    // SetTouchValue is called only when the value changed, so plain row movement
                    // writes nothing.
                    if (CONFIG_VALUE_REVERSE[select_])
                    {
                        configValue = (configValue + 1) % 2;
                    }
                    SetTouchValue(CONFIG_VALUES[select_], configValue);
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    // Soft label 1 saves the system data and closes. An exception from SaveSystem
                    // is caught, logged only when Config.PRINT is set, and the form closes either
                    // way.
                    try
                    {
                        apdat_.SaveSystem();
                    }
                    catch (System.Exception e)
                    {
                        if (Config.PRINT)
                        {
                            Log.Info(e);
                        }
                    }
                    return Pop();
                }
            }
            else if (this.type_ == 11)
            {
                // Type 11 is the two-level main menu, and select_ is copied from showMainMenuVal_
                // on every pass. A pending dialog_ here is the quit confirmation from main 4, sub
                // 3. Result -1 drops the menu forms, 0 removes every form, and any other result
                // clears dialog_ and nowDialog_ and leaves the menu open.
                select_ = showMainMenuVal_;
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    this.dialog_ = null;
                    nowDialog_ = false;
                    if (dialogResult == -1)
                    {
                        nowDialog_ = false;
                        return apdat_.RemoveAllMenuForms();
                    }
                    else if (dialogResult == 0)
                    {
                        nowDialog_ = false;
                        return formMan_.RemoveAllForms();
                    }
                }

                // FrameMenu returns null until a choice is made. The switch runs only when a
                // result exists and nowSubMenuSelectOK_ is set, and it dispatches on
                // showMainMenuVal_ and showSubMenuVal_, not on the returned array. Unmatched
                // sub-indices, and main 0, push nothing. Every path that does not return early
                // ends in RemoveAllMenuForms below.
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null && nowSubMenuSelectOK_) 
                {//サブメニュー選択完了
                    switch (showMainMenuVal_)
                    {
                        case 0:
                            break;
                        case 1:
                            // Under main 1, sub 0 opens TYPE_RESEARCH and sub 1 opens form 30. Sub
                            // 2 opens form 28 only when menu flag 3 is enabled; otherwise it
                            // pushes the talk saying the place is under construction and opens up
                            // as the game progresses.
                            if (showSubMenuVal_ == 0)
                            {
                                Push(new SubForm(TYPE_RESEARCH));
                            }
                            if (showSubMenuVal_ == 1)
                            {
                                Push(new SubForm(30));
                            }
                            if (showSubMenuVal_ == 2)
                            {
                                Push(GameForm.GetMenuEnableFlag(3) ? new SubForm(28) : MakeTalkForm(-1, "こちらは現在工事中です。ゲームを進めていくと開放されますよ。"));
                            }
                            break;
                        case 2:
                            if (showSubMenuVal_ == 0)
                            {
                                // An entry already held (GetNowEntryConcour not -1) blocks a new
                                // one. The menus are removed first, then the talk saying a contest
                                // is entered and departs at 14:00 is pushed, and its result is
                                // returned.
                                if(GameForm.GetNowEntryConcour() != -1){
                                    apdat_.RemoveAllMenuForms();
                                    return Push(MakeTalkForm(-1, "エントリー中のｺﾝｸｰﾙがあります。14:00に出発しますよ。"));
                                }
                                Push(MakeConcourSelectForm());
                            }
                            if (showSubMenuVal_ == 1)
                            {
                                // With flag 4 off, MakeTalkForm2 is called with 10519 and no form
                                // is pushed here, but the menus are still removed after the
                                // switch.
                                if(!GameForm.GetMenuEnableFlag(4)){
                                    GameForm.MakeTalkForm2(10519);
                                }else{
                                    Push(MakeMakeForm());//実験室
                                }
                            }
                            if (showSubMenuVal_ == 2)
                            {
                                Push(MakeItemCompositionForm());
                            }
                            if (showSubMenuVal_ == 3)
                            {
                                // The friend form opens on its list when FriendData reports a
                                // registration, and on name input otherwise.
                                Push(new system.form.FriendForm(system.friend.FriendData.GetInstance().IsRegist() ? system.form.FriendForm.TYPE_FRIEND_LIST : system.form.FriendForm.TYPE_INPUT_NAME));
                            }
                            if (showSubMenuVal_ == 4)
                            {
                                Push(new system.form.MatchForm(system.form.MatchForm.TYPE_RANKING));
                            }
                            break;
                        case 3:
                            if (showSubMenuVal_ == 0)
                            {
                                Push(new SubForm(31));
                            }
                            if (showSubMenuVal_ == 1)
                            {
                                // SortChipForList runs before form 44 is built and pushed, so the
                                // chip list is already ordered when that form first shows it.
                                GameForm.SortChipForList();
                                Push(new SubForm(44));
                            }
                            if (showSubMenuVal_ == 2)
                            {
                                Push(MakeHaveItemForm());
                            }
                            if (showSubMenuVal_ == 3)
                            {
                                // CulcConcPointList and CulcUpkeepAll run right after form 34 is
                                // constructed and pushed, in the same pass.
                                Push(new SubForm(34));
                                GameForm.CulcConcPointList();
                                GameForm.CulcUpkeepAll();
                            }
                            if (showSubMenuVal_ == 4)
                            {
                                Push(new SubForm(50));
                            }
                            break;
                        case 4:
                            if (showSubMenuVal_ == 0)
                            {
                                Push(new SubForm(19));
                            }
                            if (showSubMenuVal_ == 1)
                            {
                                Push(new SubForm(27));
                            }
                            if (showSubMenuVal_ == 2)
                            {
                                Push(new SubForm(41));
                            }
                            if (showSubMenuVal_ == 3)
                            {
                                // When GameDefines.B_NeedCallSDKQuit is set, the SDK quit call
                                // takes the place of the dialog and Update returns false at once.
                                // Otherwise nowDialog_ is set, the quit confirmation is stored in
                                // dialog_, and its Push result is returned. This skips
                                // RemoveAllMenuForms, so the menu is still there when the answer
                                // is read at the top of this branch.
                                if (GameDefines.B_NeedCallSDKQuit)
                                {
                                    TalkingDataGA.DoSDKCallQuit();
                                    return false;
                                }
                                nowDialog_ = true;
                                dialog_ = MakeDialog(LT("ゲームを終了します"), BUTTONSTR_HAI_IIE, 1);
                                return Push(dialog_);
                            }
                            if (showSubMenuVal_ == 4)
                            {
                                Push(new system.form.BillingForm(system.form.BillingForm.TYPE_SHOP_CHOICE));
                            }
                            break;
                    }

                    // Forms pushed in the switch go onto the stack before this call, and its
                    // return value becomes Update's result.
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(14))
                {
                    // Soft label 14 opens form 19 from the menu without any menu choice and then
                    // removes the menu forms.
                    Push(new SubForm(19));
                    return apdat_.RemoveAllMenuForms();
                }
            }
            else if (this.type_ == 18)
            {
                // Type 18 is another top-level menu. When its dialog returns 0, dialogId_ 99 opens
                // GameDefines.URL_SITE, dialogId_ 100 does nothing more, and any other id removes
                // every form. The quit confirmation pushed below keeps the dialogId_ that
                // MakeDialog gives it. Any other result only clears dialog_.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        if (dialog_.dialogId_ == 99)
                        {
                            dialog_ = null;
                            Canvas.OpenBrowser(GameDefines.URL_SITE);
                        }
                        else if (dialog_.dialogId_ != 100)
                        {
                            return formMan_.RemoveAllForms();
                        }
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    // tmpResult_[0] is the chosen item id. After Pop(), 7 opens form 19, 15 loads
                    // slot 0, 8 opens form 27 and 29 opens form 41. 11 asks to quit, and any other
                    // id only removes the menu forms.
                    int select = tmpResult_[0];
                    if (select == 7)
                    {
                        Pop();
                        Push(new SubForm(19));
                    }
                    else if (select == 15)
                    {
                        Pop();
                        // LoadGame(0) runs right after Pop() and before RemoveAllMenuForms is
                        // returned, all in the same pass.
                        apdat_.LoadGame(0);
                    }
                    else if (select == 8)
                    {
                        Pop();
                        Push(new SubForm(27));
                    }
                    else if (select == 29)
                    { //ヘルプ
                        Pop();
                        Push(new SubForm(41));
                    }
                    else if (select == 11)
                    { //"終了"
                        // The same quit handling as main 4, sub 3 of type 11, except that
                        // nowDialog_ is not touched.
                        if (GameDefines.B_NeedCallSDKQuit)
                        {
                            TalkingDataGA.DoSDKCallQuit();
                            return false;
                        }
                        dialog_ = MakeDialog(LT("ゲームを終了します"), BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(10))
                {
                    // Soft label 10 opens the site and returns true without changing the form
                    // stack.
                    Canvas.OpenBrowser(GameDefines.URL_SITE);
                    return true;
                }
            }
            else if (this.type_ == 64)
            {
                // Type 64 is a small menu. Id 34 opens form 51, 35 opens the contest selection and
                // 37 opens the summon selection, each after Pop(). Other ids only remove the menu
                // forms, and soft label 1 returns Pop().
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    int select = tmpResult_[0];
                    if (select == 34)
                    {
                        Pop();
                        Push(new SubForm(51));
                    }
                    else if (select == 35)
                    {
                        Pop();
                        // Choosing 35 returns the Push result directly, so unlike 34 and 37 it
                        // never reaches RemoveAllMenuForms.
                        return Push(MakeConcourSelectForm());
                    }else if (select == 37)
                    {
                        Pop();
                        Push(MakeAnimalSummonSelectForm());
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 12)
            {
                // On a 1048576 pulse, SubHaveBlock is tried with 9 and then with 10, each with 3.
                // The first call that returns true adds one Chip(1, 10, 38) to GameForm.allChips_
                // and closes the form. If neither returns true, the form stays open.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (GameForm.SubHaveBlock(9, 3))
                    {
                        data.Chip chip = new data.Chip(1, 10, 38);
                        GameForm.allChips_.AddElement(chip);
                        return Pop();
                    }
                    if (GameForm.SubHaveBlock(10, 3))
                    {
                        data.Chip chip = new data.Chip(1, 10, 38);
                        GameForm.allChips_.AddElement(chip);
                        return Pop();
                    }
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 13)
            {
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 19)
            {
                //セーブ処理
                if (saveState_ == 0)
                {
                    // saveState_ moves 0 → 1 → 2 across passes. The first pass only advances it,
                    // so SaveGame runs one pass after the form starts updating.
                    saveState_ = 1;
                }
                else if (saveState_ == 1)
                {
                    //2回目はセーブデータを書き込む
                    try
                    {
                        // Any exception from SaveGame is caught and turned into the failure text.
                        // In both cases text_ holds the message to show and saveState_ moves to 2,
                        // so the form waits for a close input whether or not the save worked.
                        this.apdat_.SaveGame();
                        text_ = "ゲームセーブ完了";
                    }
                    catch (System.Exception)
                    {
                        text_ = "セーブに失敗しました";
                    }
                    saveState_ = 2;
                }
                else if (saveState_ == 2 && this.apdat_.IsPushSoftLabel(1, 1048576))
                {
                    //書き込み終了後に画面を閉じる
                    return Pop();
                }
            }
            else if (this.type_ == 20)
            {
                // Type 20 is the composition shop list. frame_ counts for drawing, page_ is moved
                // with the 65536 and 262144 repeats, and a 1048576 pulse on the entry at
                // equipSelect_ opens either an out-of-stock dialog or the item's info form.
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);
                // pageAdjust_ uses -1 as "none". A value written by the type 21 branch
                // (equipSelect_ / 6) is applied to page_ once, and the field is then reset so
                // later passes do not override page moves.
                if (pageAdjust_ != -1)
                {
                    this.page_ = pageAdjust_;
                    pageAdjust_ = -1;
                }

                // Pages wrap within 0..pageMaxNow_ inclusive, and only when pageMaxNow_ is above
                // 0. With pageMaxNow_ 2, going down from 0 gives 2 and going up from 2 gives 0.
                // With 0, page_ is left as it is.
                if (canvas_.CheckKeyRepeat(65536))
                {
                    if (pageMaxNow_ > 0)
                    {
                        this.page_--;
                        if (this.page_ < 0)
                        {
                            this.page_ = pageMaxNow_;
                        }
                    }
                }
                else if (canvas_.CheckKeyRepeat(262144))
                {
                    if (pageMaxNow_ > 0)
                    {
                        this.page_++;
                        if (this.page_ > pageMaxNow_)
                        {
                            this.page_ = 0;
                        }
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {

                    // The press reads the estimate list again and picks the entry at equipSelect_,
                    // so equipSelect_ must be a valid index into it. The item id taken from there
                    // indexes haveCompItemAll_ and is passed to GetTargetCompItem.
                    int[] infoResearchRecipeId_ = CompItem.GetCompositionEstimateList();

                    int tmpItemId_ = infoResearchRecipeId_[equipSelect_];
                    CompItem ci = main.AppData.GetTargetCompItem(tmpItemId_);
                    int haveAmount = GameForm.haveCompItemAll_[tmpItemId_];
                    // buyLimit_ 5 with 5 held gives 0 and the out-of-stock dialog. buyLimit_ 5
                    // with 3 held gives 2, and the info form for the item id is pushed. This
                    // branch never reads dialog_ back, so the dialogId_ -1 is not tested here.
                    int buyAmmount = ci.buyLimit_ - haveAmount;
                    if (buyAmmount == 0)
                    {
                        dialog_ = MakeDialog("在庫がありません");
                        dialog_.dialogId_ = -1;
                        return Push(dialog_);
                    }
                    else
                    {
                        return Push(MakeItemCompositionInfoForm(tmpItemId_));
                    }
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }            
            else if (this.type_ == 21)
            {
                // Type 21 is the composition info screen. The 65536 and 262144 pulses step
                // equipSelect_ through the estimate list with wrap-around and keep compInfoItemId_
                // and pageAdjust_ in step. A 1048576 pulse composes compInfoItemId_ when the
                // materials suffice.
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);

                int[] estimateItem_ = CompItem.GetCompositionEstimateList();

                if (canvas_.CheckKeyPulse(65536))
                {
                    equipSelect_--;
                    if (equipSelect_ < 0)
                    {
                        // With 8 entries, stepping down from 0 gives 7. Then compInfoItemId_ is
                        // the eighth entry's id and pageAdjust_ is 7 / 6 = 1, the page the list
                        // form uses with six entries per page.
                        equipSelect_ = CompItem.GetCompositionEstimateListAmount() - 1;
                    }
                    compInfoItemId_ = estimateItem_[equipSelect_];
                    pageAdjust_ = equipSelect_ / 6;
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    equipSelect_++;
                    if (equipSelect_ >= CompItem.GetCompositionEstimateListAmount())
                    {
                        equipSelect_ = 0;
                    }
                    compInfoItemId_ = estimateItem_[equipSelect_];
                    pageAdjust_ = equipSelect_ / 6;
                }
                else if (canvas_.CheckKeyPulse(1048576))
                {
                    // GetNeedItemList is read as three (item id, count) pairs at indices 0/1, 2/3
                    // and 4/5. A pair is checked only when its id is at least 0 and its count is
                    // above 0, so a pair like (-1, 0) counts as satisfied.
                    CompItem compositionInfo = main.AppData.GetTargetCompItem(compInfoItemId_);
                    int[] tmpNeedId = compositionInfo.GetNeedItemList();
                    bool ableComposition = true;
                    // Example: need {5, 2, 7, 1, -1, 0} with 3 of item 5 and 0 of item 7. The
                    // first pair passes (3 >= 2), the second fails (0 < 1), and the third is
                    // skipped, so ableComposition ends false and nothing happens.
                    if (tmpNeedId[0] >= 0 && tmpNeedId[1] > 0)
                    {
                        if (GameForm.haveItemAll_[tmpNeedId[0]] < tmpNeedId[1])
                        {
                            ableComposition = false;
                        }
                    }
                    if (tmpNeedId[2] >= 0 && tmpNeedId[3] > 0)
                    {
                        if (GameForm.haveItemAll_[tmpNeedId[2]] < tmpNeedId[3])
                        {
                            ableComposition = false;
                        }
                    }
                    if (tmpNeedId[4] >= 0 && tmpNeedId[5] > 0)
                    {
                        if (GameForm.haveItemAll_[tmpNeedId[4]] < tmpNeedId[5])
                        {
                            ableComposition = false;
                        }
                    }
                    // Composition also needs fewer than 99 of the result already held. With 99
                    // held, or with missing materials, the press is ignored and the form stays
                    // open.
                    if (ableComposition && GameForm.haveCompItemAll_[compInfoItemId_] < 99)
                    {
                        // Items 33, 34 and 35 are not added to the held stock; their effect is
                        // applied further down instead.
                        if (compInfoItemId_ != 33 && compInfoItemId_ != 34 && compInfoItemId_ != 35)
                        {
                            GameForm.AddNewCompItem(compInfoItemId_);
                        }
                        // Materials are taken off only for pairs with a count above 0, after the
                        // checks above and before the result message is built.
                        if (tmpNeedId[1] > 0)
                        {
                            GameForm.SubHaveItem(tmpNeedId[0], tmpNeedId[1]);
                        }
                        if (tmpNeedId[3] > 0)
                        {
                            GameForm.SubHaveItem(tmpNeedId[2], tmpNeedId[3]);
                        }
                        if (tmpNeedId[5] > 0)
                        {
                            GameForm.SubHaveItem(tmpNeedId[4], tmpNeedId[5]);
                        }

                        // LT fetches the template and StringUtil.Replace fills its <0> with the
                        // item name. The coloured tag and the line break belong to the display
                        // text.
                        string tmpLabel = MyFormBase.LT("<co=2222FF><0></co>\nを合成しました!!");
                        tmpLabel = StringUtil.Replace(tmpLabel, compositionInfo.name_);

                        // Item 33 closes this form, builds the inherit data with MakeInheritData
                        // and returns a special event form, so the generic result message below is
                        // not shown for it.
                        if (compInfoItemId_ == 33)
                        {
                            Pop();
                            apdat_.MakeInheritData();
                            return Push(MakeEventForm("<co=2222FF>周回プレイデータ</co>を\n作成しました", string.Empty, true));
                        }
                        else if (compInfoItemId_ == 34)
                        {//掘りﾎﾟｲﾝﾄ
                            // Items 34 and 35 read their own effVal_ from their CompItem: 34 adds
                            // it as dig points and 35 as medals. Both then share the generic close
                            // and message below.
                            int itemId = 34;
                            CompItem compItem = main.AppData.GetTargetCompItem(itemId);
                            GameForm.AddDigPoint(compItem.effVal_);
                        }else
                        if (compInfoItemId_ == 35)
                        {
                            int itemId = 35;
                            CompItem compItem = main.AppData.GetTargetCompItem(itemId);
                            GameForm.AddMedal(compItem.effVal_);
                        }
                        // For every item except 33 the info form closes and an event form with the
                        // composed-name message is pushed; its Push result ends Update.
                        Pop();
                        return Push(MakeEventForm(tmpLabel, string.Empty, true));
                    }
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 23)
            {
                // Type 23 is the make screen. Each pass hides the money display, forces selMenu_
                // to 2, shows build detail and runs the make updates. The only ways out are soft
                // label 1, which closes, and soft label 19, which gives objects back without
                // closing.
                GameForm.showMoney_ = false;
                this.selMenu_ = 2;
                GameForm.showBuildDetail_ = true;
                UpdateMakeExp();

                // waitKaisyuu_, showLvupStatus_ and, further down, pushInvalidTime_ are countdowns
                // that stop at 0. Each drops by 1 per pass while above 0.
                if (this.waitKaisyuu_ > 0)
                {
                    this.waitKaisyuu_--;
                }
                if (showLvupStatus_ > 0)
                {
                    showLvupStatus_--;
                }
                // The chip tab is 6 while makeUseObject_ holds anything. When the list empties
                // while tab 6 is showing, it drops back to tab 4. An empty list on any other tab
                // leaves the tab unchanged.
                if (makeUseObject_.Size() == 0 && GameForm.tabChipSelect_ == 6)
                {
                    GameForm.tabChipSelect_ = 4;
                }
                else if (makeUseObject_.Size() > 0)
                {
                    GameForm.tabChipSelect_ = 6;
                }

                // PlayBgm(0) is requested on every pass while the make screen is up.
                int bgmNo = 0;
                bgmNo = 0;
                this.apdat_.PlayBgm(bgmNo);
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);
                UpdateMakeUseObject();
                UpDateMakeEffect();
                UpdateMakeInfo(this.selMenu_);
                if (this.pushInvalidTime_ > 0)
                {
                    this.pushInvalidTime_--;
                }
                nowSlideDone_ = false;
                // A slide faster than 5 in either direction sets readyValue_ to -1. nowSlideDone_
                // is cleared just above, so only nowSlideReduce_ decides whether the inertia step
                // below runs.
                if (nowSlide_ > 5 || nowSlide_ < -5){
                    readyValue_ = -1;
                }
                // Inertia scrolling: the slide is subtracted from both makeInfoScroll_ and
                // scrollValue_, AdjustScrollValue is called, and the speed decays by 0.8 per pass.
                // A slide of 10 moves 10, then 8, then 6 (the (int) cast of 6.4), and so on.
                // nowSlideDone_ stays true while the speed is non-zero.
                if (nowSlideReduce_ && nowSlideDone_ == false)
                {
                    GameForm.makeInfoScroll_ -= (int)nowSlide_;
                    scrollValue_ -= (int)nowSlide_;
                    AdjustScrollValue();
                    nowSlide_ = (float)0.8 * nowSlide_;
                    if (nowSlide_ != 0)
                    {
                        nowSlideDone_ = true;
                    }
                }

                // makeInfoScroll_ is kept at 0 or above after the inertia step, whatever
                // AdjustScrollValue did.
                if (GameForm.makeInfoScroll_ < 0)
                {
                    GameForm.makeInfoScroll_ = 0;
                }

                if (apdat_.IsPushSoftLabel(1))
                {
                    // Closing the make screen gives the used objects back with GetAllObject,
                    // resets the make type, returns the chip tab to 0, empties makeUseObject_ and
                    // shows money again. These steps run before Pop() so the shared GameForm state
                    // is restored when the screen goes.
                    GetAllObject();
                    this.ResetMakeType();
                    GameForm.tabChipSelect_ = 0;
                    makeUseObject_.RemoveAllElements();
                    GameForm.showMoney_ = true;
                    return Pop();
                }
                else if (apdat_.IsPushSoftLabel(19))
                {
                    // Soft label 19 gives the objects back and resets the make type but keeps the
                    // screen open. The soft-label choice after the loop picks which of the two
                    // labels is offered.
                    GetAllObject();
                    this.ResetMakeType();
                }
            }
            else if (this.type_ == 24)
            {
                // Type 24 pages through pagesNum_ pages. frame_ wraps at 20 for its animation.
                // Page stepping wraps both ways, and a press, or the state of key 64 when
                // Config.DEBUG_CMD is set, moves forward and closes past the last page.
                frame_ = (frame_ + 1) % 20;
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // With pagesNum_ 3, going down from 0 gives (0 + 3 - 1) % 3 = 2. Going up adds
                    // pagesNum_ as well, which leaves the modulo unchanged: (2 + 1 + 3) % 3 = 0.
                    page_ = (page_ + pagesNum_ - 1) % pagesNum_;
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1 + pagesNum_) % pagesNum_;
                }
                // With pagesNum_ 3 on page 2, a press makes 3, which is not below 3, so Pop() is
                // returned. Unlike the repeat keys, this path does not wrap.
                if (canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
                {
                    page_++;
                    if (page_ >= pagesNum_)
                        return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 25)
            {
                // Type 25 is the contest score tally. While addRestPoint is above 0, one point
                // goes to AddContestPoint per pass. Input is accepted only once frame_ passes
                // CONTEST_END_FRAME.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (addRestPoint > 0)
                {
                    AddContestPoint(1);
                    addRestPoint--;
                }
                if (frame_ > CONTEST_END_FRAME)
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        if (nowPage_ == 0)
                        {
                            // The first press after the tally flips to page 1 and restarts frame_
                            // at 0. Since input needs frame_ above CONTEST_END_FRAME, page 1
                            // accepts input again only after a full CONTEST_END_FRAME more passes.
                            nowPage_ = 1;
                            frame_ = 0;
                        }
                        else if (nowPage_ == 1)
                        {
                            // On page 1 the tally closes, the ranking form is pushed, and the talk
                            // announcing the ranking is pushed after it, so the talk comes above
                            // the ranking form.
                            Pop();
                            Push(MakeRankingForm());
                            return Push(MakeTalkForm("続いて順位発表です！この<co=2222FF>合計点</co>が使われますよ。ドキドキしますね。"));
                        }
                    }
                    if (apdat_.IsPushSoftLabel(1))
                    {
                        return Pop();
                    }
                }
            }
            else if (this.type_ == 26)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                frame2_ = (frame2_ + 1) % (int.MaxValue);
                textLay_.Frame();
                apdat_.resCom_.seb[4].Frame();
                if (canvas_.CheckKeyPulse(1048576) && frame_ > 35)
                {
                    if (textLay_.IsEnd())
                    {
                        textIdx_++;
                        if (textIdx_ < textAry_.Length)
                        {
                            textLay_.SetText(textAry_[textIdx_]);
                        }
                        else
                        {
                            int comeX = 9;
                            int comeY = 52;
                            GameForm.allAnimal_.AddElement(new data.Animal(comeAnimalKind_, comeX, comeY, GameForm.depthMap_[comeX][comeY], (data.Chip)null));
                            return Pop();
                        }
                    }
                    else
                    {
                        textLay_.Flush();
                    }
                }
            }
            else if (this.type_ == TYPE_RANKING)
            {
                // TYPE_RANKING shows the contest rank and accepts input only after frame 50. A
                // 1048576 pulse or soft label 1 records nowRank in
                // allAwardResult_[contestClearCount_] before any reward, then closes with Pop().
                frame_ = (frame_ + 1) % (int.MaxValue);
                frame2_ = (frame2_ + 1) % (int.MaxValue);
                if (frame_ > 50)
                {
                    if (canvas_.CheckKeyPulse(1048576) || apdat_.IsPushSoftLabel(1))
                    {
                        GameForm.allAwardResult_[GameForm.contestClearCount_] = nowRank;
                        if (nowRank == 1)
                        {
                            // First place gives talk 64 for the first four clears
                            // (contestClearCount_ 0..3). From the fifth on it gives talk 65 and
                            // runs event 10046 once.
                            if (GameForm.contestClearCount_ < 4)
                            {
                                GameForm.MakeTalkForm2(64);
                            }
                            else
                            {
                                GameForm.MakeTalkForm2(65);
                                // One-shot event pattern used throughout this method: the flag
                                // sits at ExEventFlag_[id - 10000], so 10046 checks index 46. The
                                // event runs and SetExEventFlagTrue(id) marks it, so later clears
                                // skip it.
                                int tmpEvId = 10046;
                                if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                                {
                                    data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                    fe.ExeEvent();
                                    GameForm.SetExEventFlagTrue(tmpEvId);
                                }
                            }
                            // The chip set opened depends on how many contests were won before
                            // this one: clears 0..4 each open one set. From the sixth win on no
                            // case matches and nothing opens, though the count still rises.
                            switch (GameForm.contestClearCount_)
                            {
                                case 0:
                                    GameForm.OpenSetChip(152);
                                    break;
                                case 1:
                                    GameForm.OpenSetChip(148);
                                    break;
                                case 2:
                                    GameForm.OpenSetChip(TYPE_CHIP_UNLOCK);
                                    break;
                                case 3:
                                    GameForm.OpenSetChip(90);
                                    break;
                                case 4:
                                    GameForm.OpenSetChip(94);
                                    break;
                            }
                            // contestClearCount_ rises only on first place, and only after it has
                            // been used above as both the result slot and the reward index.
                            GameForm.contestClearCount_++;
                        }
                        else
                        {
                            // Any rank other than 1 makes a talk whose id is the value of
                            // TYPE_SUMMON_ANIMAL_SELECT, adds 10 medals, and posts a popup using
                            // TYPE_INVITE as its second argument.
                            GameForm.MakeTalkForm2(TYPE_SUMMON_ANIMAL_SELECT);
                            int rewardMedal = 10;
                            GameForm.AddMedal(10);
                            // The medal name and the count are passed as one tab-joined string,
                            // filling <0> and <1> of the template in order. This is the same form
                            // used for every multi-value template in this method.
                            string tmpLabel = StringUtil.Replace(MyFormBase.LT("<0>を<1>枚もらいました!!"), GameForm.wanpakuName_ + "\t" + rewardMedal);
                            apdat_.AddPopup(tmpLabel, TYPE_INVITE);
                        }
                        return Pop();
                    }
                }
            }
            else if (this.type_ == TYPE_RANKING_INVITATION)
            {
                // TYPE_RANKING_INVITATION only counts frames and closes on a 1048576 pulse, with
                // no delay and no soft-label exit.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 53)
            {
                // Type 53 is the type 26 pager without the arrival at the end. A press is taken
                // only after frame 35, and past the last string the form simply closes.
                frame_ = (frame_ + 1) % (int.MaxValue);
                frame2_ = (frame2_ + 1) % (int.MaxValue);
                textLay_.Frame();
                apdat_.resCom_.seb[4].Frame();
                if (canvas_.CheckKeyPulse(1048576) && frame_ > 35)
                {
                    if (textLay_.IsEnd())
                    {
                        textIdx_++;
                        if (textIdx_ < textAry_.Length)
                        {
                            textLay_.SetText(textAry_[textIdx_]);
                        }
                        else
                        {
                            return Pop();
                        }
                    }
                    else
                    {
                        textLay_.Flush();
                    }
                }
            }
            else if (this.type_ == 36)
            {
                // Types 36, 37 and 38 are submenus with a shared shape. A dialog_ answered with 0
                // removes every form, and any other answer just clears dialog_. A FrameMenu choice
                // is dispatched and then the menu forms are removed, and soft label 1 returns
                // Pop().
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return formMan_.RemoveAllForms();
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    int select = tmpResult_[0];
                    if (select == 18)
                    {
                        // Choices 18, 31 and 19 set GameForm.buildSelect_ to 0, 1 and 2 and
                        // menuMode_ to 1 for the caller. 31 and 19 also reset GameForm.select_ to
                        // -1, while 18 leaves it unchanged.
                        GameForm.buildSelect_ = 0;
                        GameForm.menuMode_ = 1;
                        Pop();
                    }
                    else if (select == 31)
                    {
                        GameForm.buildSelect_ = 1;
                        GameForm.select_ = -1;
                        GameForm.menuMode_ = 1;
                        Pop();
                    }
                    else if (select == 19)
                    {
                        GameForm.buildSelect_ = 2;
                        GameForm.select_ = -1;
                        GameForm.menuMode_ = 1;
                        Pop();
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 37)
            {
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return formMan_.RemoveAllForms();
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    int select = tmpResult_[0];
                    // 20 opens form 28, 21 opens form 29, and 22 only closes this menu. Each first
                    // calls Pop(), then falls into RemoveAllMenuForms.
                    if (select == 20)
                    {
                        Pop();
                        Push(new SubForm(28));
                    }
                    else if (select == 21)
                    {
                        Pop();
                        Push(new SubForm(29));
                    }
                    else if (select == 22)
                    {
                        Pop();
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 39)
            {
                // Type 39 has no choice handling. FrameMenu still runs each pass, and soft label 1
                // closes the form only on passes where FrameMenu returned null.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return formMan_.RemoveAllForms();
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ == null && apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 38)
            {
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return formMan_.RemoveAllForms();
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    int select = tmpResult_[0];
                    // Each choice pops this menu and opens one view: 26 → form 34, 32 → held
                    // items, 33 → form 50, 23 → form 31, 24 → form 32, 30 → form 44. Unlike the
                    // main menu path, 30 does not call SortChipForList first.
                    if (select == 26)
                    {
                        Pop();
                        Push(new SubForm(34));
                    }
                    else if (select == 32)
                    {
                        Pop();
                        Push(MakeHaveItemForm());
                    }
                    else if (select == 33)
                    {
                        Pop();
                        Push(new SubForm(50));
                    }
                    else if (select == 23)
                    {
                        Pop();
                        Push(new SubForm(31));
                    }
                    else if (select == 24)
                    {
                        Pop();
                        Push(new SubForm(32));
                    }
                    else if (select == 30)
                    {
                        Pop();
                        Push(new SubForm(44));
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 40)
            {
                // 更新処理なし
            }
            else if (this.type_ == 28)
            {
                // Type 28 is the quest board. A press on an entry opens either a hand-over dialog
                // (dialogId_ 1) or a caption-only dialog (dialogId_ 0). Only a 0 answer to
                // dialogId_ 1 pays out the reward.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    // The reward text is built before FinishBBSData runs, so GetRewardName is read
                    // from the quest as it was. restTime_ is then zeroed and UpdateBbsdataAll
                    // refreshes the lists before the event form is pushed.
                    if (dialogResult == 0 && dialogId == 1)
                    {
                        string tmpLabel = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらった!!"), nowBBSData_.GetRewardName());
                        FinishBBSData(nowBBSData_);
                        nowBBSData_.restTime_ = 0;
                        GameForm.UpdateBbsdataAll();
                        return Push(MakeEventForm(tmpLabel, string.Empty, true));
                    }
                }
                // The press needs selMenu_ 0 and select_ inside bbsDataQuest_. It picks the quest,
                // records its kind_, and calls DeleteNewFlag(-1, true) before building the dialog.
                if (canvas_.CheckKeyPulse(1048576) && selMenu_ == 0 && select_ >= 0 && select_ < bbsDataQuest_.Size())
                {
                    nowBBSData_ = bbsDataQuest_.ElementAt(select_);
                    questKind_ = nowBBSData_.kind_;
                    DeleteNewFlag(-1, true);
                    // For achieved quests the dialog asks whether to hand over the needed item
                    // (kind_ 0, named from itemData_) or block (any other kind_, named from
                    // blockData_). Otherwise it shows the caption. dialogId_ 1 or 0 marks which
                    // was shown.
                    dialog_ = nowBBSData_.GetAchieve() ? MakeDialog(StringUtil.Replace(LT("<0>\nを渡しますか？"), nowBBSData_.kind_ == 0 ? main.AppData.itemData_[nowBBSData_.needItem_].GetName() : main.AppData.blockData_[nowBBSData_.needBlock_].GetName()), BUTTONSTR_HAI_IIE) : MakeDialog(nowBBSData_.GetCaption());
                    dialog_.dialogId_ = nowBBSData_.GetAchieve() ? 1 : 0;
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 29)
            {
                // Type 29 follows the same two-exit shape as type 7, with frame_ counted for
                // drawing.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == TYPE_AREA_UNLOCK)
            {
                // TYPE_AREA_UNLOCK confirms unlocking nowUnlockArea_. A press opens the lock
                // dialog, and a 0 answer pays the unlock cost and clears the lock. A -1 answer
                // drops all menu forms, and any other answer only clears dialog_.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    dialog_ = null;
                    if (dialogResult == 0)
                    {
                        // The requirement is checked again after the answer, not when the dialog
                        // was opened. If it now fails, a dialog naming the first lock requirement
                        // as short is pushed.
                        if (!GameForm.CheckAchieveLockArea(nowUnlockArea_))
                        {
                            // That shortage dialog is pushed without being stored in dialog_, so
                            // its answer is never read back here.
                            return Push(MakeDialog(StringUtil.Replace(LT("<0>が足りません"), nowUnlockArea_.GetLockName(0))));
                        }
                        // The cost is paid with UseUnlockNeed before the lock is cleared. Pop()
                        // runs between the two, and the menu forms are removed last.
                        GameForm.UseUnlockNeed(nowUnlockArea_);
                        Pop();
                        GameForm.SetLockArea(nowUnlockArea_.tagId_, false);
                        return apdat_.RemoveAllMenuForms();
                    }
                    if (dialogResult == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    dialog_ = MakeLockDialog("エリアのロックを解除しますか？", BUTTONSTR_HAI_IIE);
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == TYPE_CHIP_UNLOCK)
            {
                // TYPE_CHIP_UNLOCK is the facility version of the area unlock: the same dialog
                // flow, checked with CheckAchieveLockChip and cleared with SetLockChip on
                // nowUnlockChip_.kind_.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    dialog_ = null;
                    if (dialogResult == 0)
                    {
                        if (!GameForm.CheckAchieveLockChip(nowUnlockChip_))
                        {
                            // The shortage message names lock_kind_1_ of the chip through
                            // GameForm.GetLockName. Like the area case, this dialog is not kept in
                            // dialog_.
                            return Push(MakeDialog(StringUtil.Replace(LT("<0>が足りません"), GameForm.GetLockName(nowUnlockChip_.lock_kind_1_))));
                        }
                        GameForm.UseUnlockNeed(nowUnlockChip_);
                        Pop();
                        GameForm.SetLockChip(nowUnlockChip_.kind_, false);
                        return apdat_.RemoveAllMenuForms();
                    }
                    if (dialogResult == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    string tmpLabel = "施設のロックを解除しますか？";
                    dialog_ = MakeLockDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 51 || this.type_ == TYPE_CHALLENGE_FISH || this.type_ == TYPE_CHALLENGE_PLANT)
            {
                // Types 51, TYPE_CHALLENGE_FISH and TYPE_CHALLENGE_PLANT pick a challenge from
                // GetNowAvailChallenge, which is fetched again on every pass. selectMax_ follows
                // its size, and nowSelectChallenge_ is the entry at select_.
                Vector<Challenge> availChallenges = GameForm.GetNowAvailChallenge();
                frame_ = (frame_ + 1) % (int.MaxValue);
                selectMax_ = availChallenges.Size();
                // With no challenge available, the form closes itself at once and pushes the talk
                // saying no tournament can be held.
                if (selectMax_ == 0)
                {
                    Pop();
                    return Push(MakeTalkForm(-1, "開催できる大会がありません。"));
                }
                // ElementAt uses select_ as left by the wrap at the end of the previous pass. If
                // the list has shrunk since then, select_ can lie past its end.
                nowSelectChallenge_ = availChallenges.ElementAt(select_);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    // dialogId_ 1 is the "skip this challenge?" dialog from soft label 1; a 0
                    // answer closes the form and drops the menus. Any other id is the confirm
                    // dialog from the press: 0 starts the challenge and -1 drops the menus.
                    if (dialogId == 1)
                    {
                        if (dialogResult == 0)
                        {
                            Pop();
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                    else
                    {
                        if (dialogResult == 0)
                        {
                            Pop();
                            int challengeCost = nowSelectChallenge_.GetCost();
                            // The cost is taken off by reading the plain value, subtracting and
                            // casting back to SecureLong. No money check is repeated here; the
                            // press path checked it before opening the dialog.
                            apdat_.secureMoney_ = (SecureLong)(apdat_.secureMoney_.Get() - challengeCost);
                            GameForm.challengeNew_[nowSelectChallenge_.tagId_] = false;
                            GameForm.dontChallenge_ = false;
                            GameForm.dontChallengeCount_ = 0;
                            // Starting a challenge clears its "new" mark and the dont-challenge
                            // counters. It then makes one talk per kind: kind 1 also posts a popup
                            // shown for 90, kind 3 calls SetEggMode(true) and kind 2 calls
                            // SetNaegiMode(true). SetNowChallenge records the tagId_ for every
                            // kind.
                            switch (nowSelectChallenge_.kind_)
                            {
                                case 1:
                                    GameForm.MakeTalkForm2(34);
                                    apdat_.AddPopup("ﾁｬﾚﾝｼﾞが始まりました", 90);
                                    break;
                                case 3:
                                    GameForm.MakeTalkForm2(35);
                                    GameForm.SetEggMode(true);
                                    break;
                                case 2:
                                    GameForm.MakeTalkForm2(36);
                                    GameForm.SetNaegiMode(true);
                                    break;
                            }
                            GameForm.SetNowChallenge(nowSelectChallenge_.tagId_);
                            return apdat_.RemoveAllMenuForms();
                        }
                        if (dialogResult == -1)
                        {
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    bool enoughMoney = false;
                    int challengeCost = nowSelectChallenge_.GetCost();
                    if (apdat_.secureMoney_.Get() >= challengeCost)
                    {
                        enoughMoney = true;
                    }
                    // An active challenge (nowChallenge_.kind_ not 0) blocks a new one with a
                    // talk, whether or not money is enough. With no active challenge and too
                    // little money, the press does nothing at all.
                    if (GameForm.nowChallenge_.kind_ != 0)
                    {
                        Push(MakeTalkForm(-1, "現在他のﾁｬﾚﾝｼﾞに挑戦中です。終わるまで待ちましょう。"));
                    }
                    else if (enoughMoney)
                    {
                        string tmpLabel = StringUtil.Replace(MyFormBase.LT("<co=2222FF><0></co>\nに挑戦しますか？"), nowSelectChallenge_.GetName());
                        dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                }
                else
                {
                    // Soft label 1 and the 65536 and 262144 pulses are read only on passes without
                    // a 1048576 pulse. The selection wraps over selectMax_: with 3 entries, going
                    // down from 0 gives 2.
                    if (apdat_.IsPushSoftLabel(1))
                    {
                        string tmpLabel = "今回のﾁｬﾚﾝｼﾞは見送りますか？";
                        dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                        dialog_.dialogId_ = 1;
                        return Push(dialog_);
                    }
                    if (canvas_.CheckKeyPulse(65536))
                    {
                        select_--;
                        if (select_ < 0)
                        {
                            select_ = selectMax_ - 1;
                        }
                    }
                    else if (canvas_.CheckKeyPulse(262144))
                    {
                        select_++;
                        if (select_ >= selectMax_)
                        {
                            select_ = 0;
                        }
                    }
                }
            }
            else if (this.type_ == 52)
            {
                // Type 52 plays the challenge result as a frame_ timeline per
                // resultChallenge_.kind_: 1, 2 or 3. challengeChara_ and challengeFish_ are moved
                // and their states set for drawing, and input is accepted only after the kind's
                // end frame plus 60.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (resultChallenge_.kind_ == 1)
                {
                    challengeFish_.frame_++;
                    // For the first 62 frames the character walks left 1.7 per frame in state 15.
                    // On the frame equal to the constant TYPE_CONCOUR its animation restarts and
                    // an aura may be lit.
                    if (frame_ < 63)
                    {
                        challengeChara_.x_ -= 1.7f;
                        challengeChara_.state_ = 15;
                        if (frame_ == TYPE_CONCOUR)
                        {
                            challengeChara_.frame_ = 0;
                            // The aura comes from nowClearRate_ and the challenge's fixed
                            // randSeedVal_. Above TYPE_DIALOG_LOCK, a seed with remainder 1 mod 20
                            // gives the rainbow aura. Otherwise a rate above 20 and a seed with
                            // remainder 1 mod 10 gives the yellow one. The same seed always gives
                            // the same result.
                            if (nowClearRate_ > TYPE_DIALOG_LOCK)
                            {
                                if (resultChallenge_.randSeedVal_ % 20 == 1)
                                {
                                    challengeChara_.fireNowRainbow_ = true;
                                }
                            }
                            else if (nowClearRate_ > 20 && resultChallenge_.randSeedVal_ % 10 == 1)
                            {
                                challengeChara_.fireNowYellow_ = true;
                            }
                        }
                        // These fish moves are nested inside frame_ < 63. The fish moves left 1 on
                        // even frames before frame 34 and right 1 on even frames from 34 to 62, so
                        // the frame_ < 100 bound is never reached from here.
                        if (frame_ < 34)
                        {
                            challengeFish_.dir_ = 0;
                            if (frame_ % 2 == 0)
                            {
                                challengeFish_.x_ -= 1.0;
                            }
                        }
                        else if (frame_ < 100)
                        {
                            challengeFish_.dir_ = 2;
                            if (frame_ % 2 == 0)
                            {
                                challengeFish_.x_++;
                            }
                        }
                    }
                    else
                    {
                        challengeChara_.state_ = 17;
                        challengeChara_.fishDir_ = 3;
                    }
                    challengeChara_.frame_ = (challengeChara_.frame_ + 1) % (int.MaxValue);
                    // After frame 274 a successful catch lifts the fish out of the water along
                    // fishingJump_, one entry per pass until the table runs out. After that
                    // fishingFrame_ keeps counting but y_ stops changing. A failed catch swims
                    // left 1 per pass.
                    if (frame_ > 274)
                    {
                        if (challengeResultSuccess_)
                        {
                            challengeFish_.nothingWater_ = true;
                            if (challengeFish_.fishingFrame_ < fishingJump_.Length)
                            {
                                challengeFish_.y_ += fishingJump_[challengeFish_.fishingFrame_];
                            }
                            challengeFish_.fishingFrame_++;
                        }
                        else
                        {
                            challengeFish_.x_ -= 1.0;
                        }
                    }
                    else if (frame_ == 274)
                    {
                        // Frame 274 itself only marks a successful fish as out of the water, one
                        // pass before the jump starts.
                        if (challengeResultSuccess_)
                        {
                            challengeFish_.nothingWater_ = true;
                        }
                    }
                    else if (challengeFish_ != null)
                    {
                        // Before frame 274 the fish is kept in the water. Its motion is scripted
                        // relative to biteFrame 231, and this part is guarded by a null check on
                        // challengeFish_.
                        challengeFish_.nothingWater_ = false;
                        int biteFrame = 231;
                        // In the window from biteFrame - TYPE_DIALOG_LOCK to biteFrame - 25 the
                        // fish bobs by 0.1, with frame_ / 2 % 4 choosing the direction. Frame 180
                        // gives 90 % 4 = 2, so y_ rises by 0.1 and dir_ 2. Frame 176 gives 88 % 4
                        // = 0, so it falls back.
                        if (frame_ >= biteFrame - TYPE_DIALOG_LOCK && frame_ < biteFrame - 24)
                        {
                            switch (frame_ / 2 % 4)
                            {
                                case 0:
                                case 1:
                                    challengeFish_.y_ -= 0.1;
                                    challengeFish_.dir_ = 0;
                                    break;
                                case 2:
                                case 3:
                                    challengeFish_.y_ += 0.1;
                                    challengeFish_.dir_ = 2;
                                    break;
                            }
                        }
                        // From frame 208 (biteFrame - 23) to 237 (biteFrame + 6) each frame
                        // applies one scripted nudge and sets dir_ to the way it moved. Every
                        // +0.1, +0.3 and +0.5 step in x or y is matched by an equal opposite step,
                        // so the fish ends where the sequence began, apart from float rounding.
                        if (frame_ == biteFrame - 23)
                        {
                            challengeFish_.x_ -= 0.1;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 22)
                        {
                            challengeFish_.x_ -= 0.1;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 21)
                        {
                            challengeFish_.x_ -= 0.1;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 20)
                        {
                            challengeFish_.x_ += 0.1;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 19)
                        {
                            challengeFish_.x_ += 0.1;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 18)
                        {
                            challengeFish_.x_ += 0.1;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 17)
                        {
                            challengeFish_.x_ += 0.3;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 16)
                        {
                            challengeFish_.x_ -= 0.3;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 15)
                        {
                            challengeFish_.x_ += 0.3;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 14)
                        {
                            challengeFish_.x_ -= 0.3;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 13)
                        {
                            challengeFish_.y_ += 0.3;
                            challengeFish_.dir_ = 2;
                        }
                        if (frame_ == biteFrame - 12)
                        {
                            challengeFish_.y_ -= 0.3;
                            challengeFish_.dir_ = 0;
                        }
                        if (frame_ == biteFrame - 11)
                        {
                            challengeFish_.x_ += 0.3;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 10)
                        {
                            challengeFish_.x_ -= 0.3;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 9)
                        {
                            challengeFish_.x_ += 0.3;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 8)
                        {
                            challengeFish_.x_ -= 0.3;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 7)
                        {
                            challengeFish_.y_ += 0.3;
                            challengeFish_.dir_ = 2;
                        }
                        if (frame_ == biteFrame - 6)
                        {
                            challengeFish_.y_ -= 0.3;
                            challengeFish_.dir_ = 0;
                        }
                        if (frame_ == biteFrame - 5)
                        {
                            challengeFish_.x_ += 0.3;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 4)
                        {
                            challengeFish_.x_ -= 0.3;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 3)
                        {
                            challengeFish_.x_ += 0.3;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame - 2)
                        {
                            challengeFish_.x_ -= 0.3;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame - 1)
                        {
                            challengeFish_.y_ += 0.3;
                            challengeFish_.dir_ = 2;
                        }
                        if (frame_ == biteFrame)
                        {
                            challengeFish_.y_ -= 0.3;
                            challengeFish_.dir_ = 0;
                        }
                        // The last six frames use the larger 0.5 step for the final tug around the
                        // bite, following the same pattern of paired moves.
                        if (frame_ == biteFrame + 1)
                        {
                            challengeFish_.x_ += 0.5;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame + 2)
                        {
                            challengeFish_.x_ -= 0.5;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame + 3)
                        {
                            challengeFish_.x_ += 0.5;
                            challengeFish_.dir_ = 1;
                        }
                        if (frame_ == biteFrame + 4)
                        {
                            challengeFish_.x_ -= 0.5;
                            challengeFish_.dir_ = 3;
                        }
                        if (frame_ == biteFrame + 5)
                        {
                            challengeFish_.y_ += 0.5;
                            challengeFish_.dir_ = 2;
                        }
                        if (frame_ == biteFrame + 6)
                        {
                            challengeFish_.y_ -= 0.5;
                            challengeFish_.dir_ = 0;
                        }
                    }
                }
                else if (resultChallenge_.kind_ == 2)
                {
                    // Kind 2 runs the same walk-in and aura roll as kind 1, with easier odds: the
                    // rainbow on seeds with remainder 1 mod 10, the yellow on remainder 1 mod 6.
                    // The character then steps through states by frame range, and the fish is not
                    // moved.
                    challengeFish_.frame_++;
                    if (frame_ < 63)
                    {
                        challengeChara_.x_ -= 1.7f;
                        challengeChara_.state_ = 15;
                        if (frame_ == TYPE_CONCOUR)
                        {
                            challengeChara_.frame_ = 0;
                            if (nowClearRate_ > TYPE_DIALOG_LOCK)
                            {
                                if (resultChallenge_.randSeedVal_ % 10 == 1)
                                {
                                    challengeChara_.fireNowRainbow_ = true;
                                }
                            }
                            else if (nowClearRate_ > 20 && resultChallenge_.randSeedVal_ % 6 == 1)
                            {
                                challengeChara_.fireNowYellow_ = true;
                            }
                        }
                    }
                    else if (frame_ < 103)
                    {
                        // Frames 63 to 102 use state 11 and 103 to 132 state 13, all facing
                        // direction 3. From 133 to 218 the aura is erased each pass and the state
                        // shows the result: 12 on success, 14 on failure. From 219 on it settles
                        // in state 13.
                        challengeChara_.state_ = 11;
                        challengeChara_.direction_ = 3;
                    }
                    else if (frame_ < 133)
                    {
                        challengeChara_.state_ = 13;
                        challengeChara_.direction_ = 3;
                    }
                    else if (frame_ < 219)
                    {
                        challengeChara_.EraseAura();
                        if (challengeResultSuccess_)
                        {
                            challengeChara_.state_ = 12;
                            challengeChara_.direction_ = 3;
                        }
                        else
                        {
                            challengeChara_.state_ = 14;
                            challengeChara_.direction_ = 3;
                        }
                    }
                    else
                    {
                        challengeChara_.state_ = 13;
                        challengeChara_.direction_ = 3;
                    }
                    challengeChara_.frame_ = (challengeChara_.frame_ + 1) % (int.MaxValue);
                }
                else if (resultChallenge_.kind_ == 3)
                {
                    // Kind 3 walks in at 1.6 per frame with the kind 2 aura odds. Here the
                    // character's frame counter is advanced before the timeline, so the resets to
                    // 0 below take effect on the same pass.
                    challengeFish_.frame_++;
                    challengeChara_.frame_ = (challengeChara_.frame_ + 1) % (int.MaxValue);
                    if (frame_ < 63)
                    {
                        challengeChara_.x_ -= 1.6f;
                        challengeChara_.state_ = 15;
                        if (frame_ == TYPE_CONCOUR)
                        {
                            challengeChara_.frame_ = 0;
                            if (nowClearRate_ > TYPE_DIALOG_LOCK)
                            {
                                if (resultChallenge_.randSeedVal_ % 10 == 1)
                                {
                                    challengeChara_.fireNowRainbow_ = true;
                                }
                            }
                            else if (nowClearRate_ > 20 && resultChallenge_.randSeedVal_ % 6 == 1)
                            {
                                challengeChara_.fireNowYellow_ = true;
                            }
                        }
                    }
                    else if (frame_ < 103)
                    {
                        challengeChara_.state_ = 13;
                        challengeChara_.direction_ = 3;
                    }
                    else if (frame_ < 233)
                    {
                        challengeChara_.state_ = 13;
                        challengeChara_.direction_ = 3;
                        // From 180 to 232 the character is held in state 12 with its frame reset
                        // to 0 on every pass. The line setting state 13 just above is overridden
                        // there, and the frame 232 reset is already covered by this one.
                        if (frame_ == 232)
                        {
                            challengeChara_.frame_ = 0;
                        }
                        if (frame_ > 179)
                        {
                            challengeChara_.frame_ = 0;
                            challengeChara_.state_ = 12;
                        }
                    }
                    else if (frame_ < 349)
                    {
                        // From 233 to 348 the aura is erased and the result state is shown. The
                        // animation restarts at frame 242, and at frame 278 the hatch effect is
                        // created, once.
                        if (frame_ == 242)
                        {
                            challengeChara_.frame_ = 0;
                        }
                        challengeChara_.EraseAura();
                        if (challengeResultSuccess_)
                        {
                            challengeChara_.state_ = 12;
                            challengeChara_.direction_ = 3;
                        }
                        else
                        {
                            challengeChara_.state_ = 14;
                            challengeChara_.direction_ = 3;
                        }
                        if (frame_ == 278)
                        {
                            // Twelve egg fragments start at (112, 118). Each float[5] holds x, y,
                            // a side flag from Random(2), a horizontal speed from Random(20)/100 +
                            // Random(10)/10, and a vertical speed from -Random(5)/10 - 1. A side
                            // flag of 1 flips the horizontal speed.
                            for (int eggIdx = 0; eggIdx < 12; eggIdx++)
                            {
                                float[] egg = new float[5];
                                egg[0] = 112f;
                                egg[1] = 118f;
                                egg[2] = main.AppData.Random(2);
                                // Example: Random(20) giving 7 and Random(10) giving 3 make 0.07 +
                                // 0.3 = 0.37 horizontal. Random(5) giving 2 makes -0.2 - 1 = -1.2
                                // vertical, so that fragment starts moving up. The side flag is a
                                // float, so it is compared with 1f.
                                egg[3] = main.AppData.Random(20) / 100f + main.AppData.Random(10) / 10f;
                                egg[4] = -main.AppData.Random(5) / 10f - 1f;
                                if (egg[2] == 1f)
                                {
                                    egg[3] *= -1f;
                                }
                                ResultEggObj_.AddElement(egg);
                            }
                            // ResultAnimal_ is made from the challenge's targetId_ and placed at
                            // (99, 125). From then on its animation frame advances every pass
                            // below.
                            ResultAnimal_ = new data.Animal(resultChallenge_.targetId_);
                            ResultAnimal_.x_ = 99;
                            ResultAnimal_.y_ = 125;
                        }
                    }
                    else
                    {
                        challengeChara_.state_ = 13;
                        challengeChara_.direction_ = 3;
                    }
                    // Each fragment moves by its speeds and then gains 0.1 of downward speed per
                    // pass. Starting at -1.2 it rises for 12 passes, peaks, then falls with no
                    // floor, so fragments keep moving for as long as this form is shown.
                    for (int eggIdx = 0; eggIdx < ResultEggObj_.Size(); eggIdx++)
                    {
                        ResultEggObj_.ElementAt(eggIdx)[0] += ResultEggObj_.ElementAt(eggIdx)[3];
                        ResultEggObj_.ElementAt(eggIdx)[1] += ResultEggObj_.ElementAt(eggIdx)[4];
                        ResultEggObj_.ElementAt(eggIdx)[4] += 0.1f;
                    }
                    if (ResultAnimal_ != null)
                    {
                        ResultAnimal_.frame_ = (ResultAnimal_.frame_ + 1) % (int.MaxValue);
                    }
                }
                // Input opens at the end frame plus 60. That is after frame 231 for kind 1 and
                // after 238 for kinds 2 and 3. Any other kind leaves the end frame at 0, so input
                // opens after frame 60.
                int resultEndFrame = 0;
                switch (resultChallenge_.kind_)
                {
                    case 1:
                        resultEndFrame = 171;
                        break;
                    case 2:
                        resultEndFrame = 178;
                        break;
                    case 3:
                        resultEndFrame = 178;
                        break;
                }
                if (frame_ > resultEndFrame + 60)
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        int talkId = 0;
                        // fm.Pop() closes the result first, and the talk and any events below are
                        // made after it. No return follows, so the pass runs on to SetSoftlabel.
                        fm.Pop();
                        if (challengeResultSuccess_)
                        {
                            GameForm.challengeClearCount_++;
                            if (resultChallenge_.kind_ == 1)
                            {
                                talkId = 275;
                            }
                            else if (resultChallenge_.kind_ == 2)
                            {
                                talkId = 280;
                                // A plant success clears challenge_ on every chip whose
                                // IsChallengeNow is true, and queues each of them with
                                // AddUpdateDijkstraMapList. This runs before the success events
                                // below.
                                for (int chipIdx = 0; chipIdx < GameForm.allChips_.Size(); chipIdx++)
                                {
                                    data.Chip chip = GameForm.allChips_.ElementAt(chipIdx);
                                    if (chip.IsChallengeNow())
                                    {
                                        chip.challenge_ = false;
                                        Log.Print("■■■■ c.kind_ : " + chip.kind_);
                                        GameForm.AddUpdateDijkstraMapList(chip);
                                    }
                                }
                            }
                            // The first success of each kind runs a one-shot event: kind 1 runs
                            // 10030, kind 2 runs 10031 and kind 3 runs 10032, each guarded by its
                            // ExEventFlag_ at id - 10000.
                            int tmpEvId = 0;
                            switch (resultChallenge_.kind_)
                            {
                                case 1:
                                    tmpEvId = 10030;
                                    if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                                    {
                                        data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                        fe.ExeEvent();
                                        GameForm.SetExEventFlagTrue(tmpEvId);
                                    }
                                    break;
                                case 2:
                                    tmpEvId = 10031;
                                    if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                                    {
                                        data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                        fe.ExeEvent();
                                        GameForm.SetExEventFlagTrue(tmpEvId);
                                    }
                                    break;
                                case 3:
                                    tmpEvId = 10032;
                                    if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                                    {
                                        data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                        fe.ExeEvent();
                                        GameForm.SetExEventFlagTrue(tmpEvId);
                                    }
                                    break;
                            }
                        }
                        else if (resultChallenge_.kind_ == 1)
                        {
                            talkId = 285;
                        }
                        else if (resultChallenge_.kind_ == 2)
                        {
                            talkId = 290;
                        }
                        // talkId is 275 or 280 on success and 285 or 290 on failure for kinds 1
                        // and 2. Kind 3 leaves it at 0 either way, and MakeTalkForm2 is still
                        // called with it.
                        GameForm.MakeTalkForm2(talkId);
                        // Only the failure talks of kinds 1 and 2 give the 3-medal consolation.
                        // The first such failure also runs one-shot event 10037.
                        if (talkId == 285 || talkId == 290)
                        {
                            GameForm.AddMedal(3);
                            int tmpEvId = 10037;
                            if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                            {
                                data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                fe.ExeEvent();
                                GameForm.SetExEventFlagTrue(tmpEvId);
                            }
                        }
                    }
                    else if (apdat_.IsPushSoftLabel(1))
                    {
                        fm.Pop();
                    }
                }
            }
            else if (this.type_ == 31)
            {
                // Type 31 steps selMenu_ through 5 tabs (0..4) with wrap-around and resets
                // scrollValue_ on each change. Press, soft label and display-toggle input are read
                // only on passes where no tab key was pulsed.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(65536))
                {
                    selMenu_--;
                    scrollValue_ = 0;
                    if (selMenu_ < 0)
                    {
                        selMenu_ = 4;
                    }
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    selMenu_++;
                    scrollValue_ = 0;
                    if (selMenu_ >= 5)
                    {
                        selMenu_ = 0;
                    }
                }
                else
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        // The detail form gets the selected person's productId_ set directly, and
                        // GameForm.touchHuman_ is pointed at the same person before the Push
                        // result ends Update.
                        SubForm tmpForm = new SubForm(TYPE_CUSTOMER_DATA_2);
                        tmpForm.humanProductId_ = selectHuman_.productId_;
                        GameForm.touchHuman_ = selectHuman_;
                        return Push(tmpForm);
                    }
                    if (apdat_.IsPushSoftLabel(1))
                    {
                        fm.Pop();
                    }
                    else if (apdat_.IsPushSoftLabel(22))
                    {
                        // Soft label 22 toggles showChange_ between 0 and 1.
                        showChange_ = (showChange_ + 1) % 2;
                    }
                }
            }
            else if (this.type_ == 32)
            {
                // Type 32 has no confirm action. Soft label 1 closes it only when no 1048576 pulse
                // is set on the same pass.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (!canvas_.CheckKeyPulse(1048576) && apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 33)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 34)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 6)
            {
                // Type 6 is handled entirely by UpdatePumpkinShop, whose result is returned at
                // once. The rest of this pass, SetSoftlabel and the jingle are skipped on every
                // call for this type.
                return UpdatePumpkinShop();
            }
            else if (this.type_ == 50)
            {
                // Type 50 closes on a 1048576 pulse and steps select_ over spotSelectMax_ entries
                // with wrap-around. Soft label 1 is read only when neither step key was pulsed.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                if (canvas_.CheckKeyPulse(65536))
                {
                    select_--;
                    if (select_ < 0)
                    {
                        select_ = spotSelectMax_ - 1;
                    }
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    select_++;
                    if (select_ >= spotSelectMax_)
                    {
                        select_ = 0;
                    }
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 35)
            {
                // Type 35 turns to page 1 on a press while select_ is 0 or more. This branch never
                // returns page_ to 0.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ >= 0)
                    {
                        page_ = 1;
                    }
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 41)
            {
                // Type 41 shows the manual. frame_ wraps at 20, and page_ wraps over
                // apdat_.manualTexts_: the 1048576 pulse or the 262144 repeat moves forward, the
                // 65536 repeat moves back.
                frame_ = (frame_ + 1) % 20;
                int oldPage = page_;
                if (canvas_.CheckKeyPulse(1048576) || canvas_.CheckKeyRepeat(262144))
                {
                    page_ = (page_ + 1) % apdat_.manualTexts_.Length;
                }
                if (canvas_.CheckKeyRepeat(65536))
                {
                    page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
                }
                // The text is reloaded and flushed only when the page changed. With several manual
                // pages, a forward press on the last page wraps to page 0 and reloads it.
                if (oldPage != page_)
                {
                    textLay_.SetText(apdat_.manualTexts_[page_]);
                    textLay_.Flush();
                }
                // The debug key 64 path bounds page_ by pagesNum_, not by the manual length, and
                // closes the form once page_ reaches it.
                if (Config.DEBUG_CMD && canvas_.CheckKeyState(64))
                {
                    page_++;
                    if (page_ >= pagesNum_)
                        return Pop();
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 42)
            {
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 43)
            {
                if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 44)
            {
                // Type 44 opens the next detail view for nowDetailChip_ at the same x_ and y_.
                // Chips whose baseFlag_ is false open form 45, and others open form 54.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (!nowDetailChip_.baseFlag_)
                    {
                        return Push(new SubForm(45, x_, y_));
                    }
                    return Push(new SubForm(54, x_, y_));
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 45)
            {
                // Type 45 only counts frames and closes through fm.Pop() on soft label 1.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == TYPE_ENFORCE)
            {
                // TYPE_ENFORCE upgrades nowDetailChip_. A press checks the materials and opens a
                // confirm dialog with dialogId_ 1. A 0 answer pays and applies the upgrade chosen
                // by selMenu_. The shortage dialog uses dialogId_ -1, so its answer only clears
                // dialog_.
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    if (dialogId == 1)
                    {
                        if (dialogResult == 0)
                        {
                            // The cost is taken from staticSelMenu_, while the upgrade and its
                            // message follow selMenu_. Both fields must name the same upgrade for
                            // the price paid to match what is applied.
                            int[] enforceCost = GetEnforceCost(staticSelMenu_, nowDetailChip_);
                            int costGrass = enforceCost[0];
                            int costWater = enforceCost[1];
                            int costStone = enforceCost[2];
                            int costMetal = enforceCost[3];
                            nowDetailChip_.pGrass_ -= costGrass;
                            nowDetailChip_.pWater_ -= costWater;
                            nowDetailChip_.pStone_ -= costStone;
                            nowDetailChip_.pMetal_ -= costMetal;
                            string tmpLabel = string.Empty;
                            switch (selMenu_)
                            {
                                case 0:
                                    // A level-up raises lv_ on both nowDetailChip_ and its AppData
                                    // record. It also adds 10 to each of the four stock params of
                                    // the chip's landmark and raises that landmark's lv_.
                                    nowDetailChip_.lv_++;
                                    main.AppData.GetTargetChip(nowDetailChip_.id_).lv_++;
                                    data.LandMark lvUpLandMark = main.AppData.GetTargetLandMarkFromChip(nowDetailChip_);
                                    lvUpLandMark.stockParam_1 += 10;
                                    lvUpLandMark.stockParam_2 += 10;
                                    lvUpLandMark.stockParam_3 += 10;
                                    lvUpLandMark.stockParam_4 += 10;
                                    lvUpLandMark.lv_++;
                                    tmpLabel = "Lv " + main.AppData.GetTargetChip(nowDetailChip_.id_).lv_ + "にUP!!\n所持材料の最大数が10UP!!";
                                    break;
                                case 1:
                                    nowDetailChip_.aroundEffMass_++;
                                    main.AppData.GetTargetChip(nowDetailChip_.id_).aroundEffMass_++;
                                    tmpLabel = "採集範囲が" + nowDetailChip_.aroundEffMass_ + "マスにUP!!";
                                    // After the gather range grows, CulcGatherMap recomputes the
                                    // gather map so the new range takes effect at once.
                                    GameForm.CulcGatherMap();
                                    break;
                                case 2:
                                    // sellMoneyMag_ is kept in hundredths, so each upgrade adds
                                    // 0.1 to the shown multiplier: 110 shows as ×1.1 and becomes
                                    // 120, shown as ×1.2.
                                    nowDetailChip_.sellMoneyMag_ += 10;
                                    main.AppData.GetTargetChip(nowDetailChip_.id_).sellMoneyMag_ += 10;
                                    tmpLabel = "買取金額倍率が×" + nowDetailChip_.sellMoneyMag_ / 100f + "にUP!!";
                                    break;
                                case 3:
                                    nowDetailChip_.rareBoost_ += 10;
                                    main.AppData.GetTargetChip(nowDetailChip_.id_).rareBoost_ += 10;
                                    tmpLabel = "周囲で採集時の\nレア発見確率がUP!!";
                                    break;
                                case 4:
                                    // Cases 4 to 7 mark sub-skills 1 to 4 of the chip's landmark
                                    // as mastered, and the message names the skill via its
                                    // skillID. The costs were already taken off above for every
                                    // case.
                                    main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).masterSkillLv_1 = true;
                                    data.BaseSubSkill subSkill1 = main.AppData.GetTargetBaseSubSkill(main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).skillID_1);
                                    tmpLabel = "ｻﾌﾞｽｷﾙ「" + subSkill1.GetName() + "」\nを習得!!";
                                    break;
                                case 5:
                                    main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).masterSkillLv_2 = true;
                                    data.BaseSubSkill subSkill2 = main.AppData.GetTargetBaseSubSkill(main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).skillID_2);
                                    tmpLabel = "ｻﾌﾞｽｷﾙ「" + subSkill2.GetName() + "」\nを習得!!";
                                    break;
                                case 6:
                                    main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).masterSkillLv_3 = true;
                                    data.BaseSubSkill subSkill3 = main.AppData.GetTargetBaseSubSkill(main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).skillID_3);
                                    tmpLabel = "ｻﾌﾞｽｷﾙ「" + subSkill3.GetName() + "」\nを習得!!";
                                    break;
                                case 7:
                                    main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).masterSkillLv_4 = true;
                                    data.BaseSubSkill subSkill4 = main.AppData.GetTargetBaseSubSkill(main.AppData.GetTargetLandMarkFromChip(nowDetailChip_).skillID_4);
                                    tmpLabel = "ｻﾌﾞｽｷﾙ「" + subSkill4.GetName() + "」\nを習得!!";
                                    break;
                            }
                            // The result event form is pushed before the menu forms are removed,
                            // and the removal's result ends Update.
                            Push(MakeEventForm(tmpLabel, string.Empty, true));
                            return apdat_.RemoveAllMenuForms();
                        }
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                frame_ = (frame_ + 1) % (int.MaxValue);
                // A press compares GetBaseParam (grass, water, stone, metal) with the cost, one
                // material at a time. If any single material is short, the shortage dialog is
                // shown and no confirmation is asked.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    string tmpLabel = string.Empty;
                    data.Chip chip = nowDetailChip_;
                    int[] enforceCost = GetEnforceCost(staticSelMenu_, nowDetailChip_);
                    int needGrass = enforceCost[0];
                    int needWater = enforceCost[1];
                    int needStone = enforceCost[2];
                    int needMetal = enforceCost[3];
                    int[] baseParam = nowDetailChip_.GetBaseParam();
                    if (baseParam[0] < needGrass || baseParam[1] < needWater || baseParam[2] < needStone || baseParam[3] < needMetal)
                    {
                        dialog_ = MakeDialog("所持材料が足りません");
                        dialog_.dialogId_ = -1;
                        return Push(dialog_);
                    }
                    // The confirm text shows the current and next value for cases 0 to 3. For
                    // cases 4 to 7 it asks whether to learn the sub-skill.
                    switch (selMenu_)
                    {
                        case 0:
                            tmpLabel = "LV " + (chip.GetLv() + 1) + " →  LV " + (chip.GetLv() + 2) + "\nに強化しますか？";
                            break;
                        case 1:
                            tmpLabel = "収集ﾏｽ " + chip.aroundEffMass_ + "マス →  " + (chip.aroundEffMass_ + 1) + "マス\nに強化しますか？";
                            break;
                        case 2:
                            tmpLabel = "買取金額 ×" + chip.sellMoneyMag_ / 100f + " →  × " + (chip.sellMoneyMag_ + 10) / 100f + "\nに強化しますか？";
                            break;
                        case 3:
                            tmpLabel = "レア発見 " + chip.rareBoost_ + " →  LV " + (chip.rareBoost_ + 1) + "\nに強化しますか？";
                            break;
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            tmpLabel = "このｻﾌﾞｽｷﾙを習得しますか？";
                            break;
                    }
                    dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                    dialog_.dialogId_ = 1;
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 54)
            {
                // Type 54 is the base chip menu. Page 0 offers upgrade (select_ 1), skill use
                // (select_ 2) and other pages. Page 2 lists rebuild targets from baseSuggestList.
                // landMark is looked up again on every pass.
                frame_ = (frame_ + 1) % (int.MaxValue);
                data.LandMark landMark = main.AppData.GetTargetLandMarkFromChip(nowDetailChip_);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    // dialogId_ 3 is the material shortage notice, and any answer drops the menu
                    // forms. dialogId_ 2 is the skill confirmation: 0 runs the skill and takes its
                    // cost from the chip, and anything else drops the menus.
                    if (dialogId == 3)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                    if (dialogId == 2)
                    {
                        if (dialogResult == 0)
                        {
                            landMark.ExeSkill(nowDetailChip_);
                            nowDetailChip_.SubBaseParam(landMark);
                            return fm.Pop();
                        }
                        return apdat_.RemoveAllMenuForms();
                    }
                    // Any other dialogId_ is the rebuild confirmation from page 2. 0 turns the
                    // chip into the landmark at baseSuggestList[select_], and -1 drops the menus.
                    if (dialogResult == 0)
                    {
                        Pop();
                        // The chosen landmark's targetChip_ copies nowDetailChip_. The chip is
                        // marked unfinished with constFinish_ false, and ResetOffscreenId(8, 1) is
                        // called before the menus are removed.
                        data.LandMark newLandMark = main.AppData.landmarkData_[baseSuggestList[select_]];
                        newLandMark.targetChip_.Copy(nowDetailChip_);
                        nowDetailChip_.constFinish_ = false;
                        GameForm.ResetOffscreenId(8, 1);
                        return apdat_.RemoveAllMenuForms();
                    }
                    if (dialogResult == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (page_ == 0)
                    {
                        if (select_ == 1)
                        {
                            return Push(new SubForm(TYPE_ENFORCE));
                        }
                        if (select_ == 2)
                        {
                            bool skillUseOk = CheckSkillUseOk(nowDetailChip_);
                            if (skillUseOk)
                            {
                                dialog_ = MakeDialog("スキルを発動しますか？", BUTTONSTR_HAI_IIE);
                                dialog_.dialogId_ = 2;
                                return Push(dialog_);
                            }
                            dialog_ = MakeDialog("材料が足りません");
                            dialog_.dialogId_ = 3;
                            return Push(dialog_);
                        }
                        // Any other page-0 choice turns to the page of that number, so select_ 0
                        // stays on page 0.
                        page_ = select_;
                    }
                    else if (page_ == 2)
                    {
                        data.LandMark suggestLandMark = main.AppData.landmarkData_[baseSuggestList[select_]];
                        dialog_ = MakeDialog("この基地を" + suggestLandMark.GetName() + "\nに改築しますか？", BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                }
                // On page 2, select_ steps over selectMax_ rebuild targets with wrap-around;
                // selectMax_ must match the length of baseSuggestList.
                if (page_ == 2)
                {
                    if (canvas_.CheckKeyPulse(65536))
                    {
                        select_--;
                    }
                    else if (canvas_.CheckKeyPulse(262144))
                    {
                        select_++;
                    }
                    if (select_ < 0)
                    {
                        select_ = selectMax_ - 1;
                    }
                    if (select_ >= selectMax_)
                    {
                        select_ = 0;
                    }
                }
                // Soft label 1 closes from page 0 and otherwise returns to page 0. Soft label 24
                // jumps straight to the rebuild list on page 2.
                if (apdat_.IsPushSoftLabel(1))
                {
                    if (page_ == 0)
                    {
                        fm.Pop();
                    }
                    else
                    {
                        page_ = 0;
                    }
                }
                else if (apdat_.IsPushSoftLabel(24))
                {
                    page_ = 2;
                }
            }
            else if (this.type_ == 46)
            {
                // A type 46 form whose nowDetailBlock_ has kind_ 46 is closed at once with
                // fm.Pop(), and the pass still continues below.
                if (nowDetailBlock_.kind_ == 46)
                {
                    fm.Pop();
                }
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (!canvas_.CheckKeyPulse(1048576) && apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 47)
            {
                // Type 47 picks one of three course choices. needMoney is the price of the next
                // level, read fresh on every pass. A select_ outside 0..2 leaves it at 0.
                int needMoney = 0;
                int nextLevel = 0;
                switch (select_)
                {
                    case 0:
                        nextLevel = GameForm.challengeLevel_[0] + 1;
                        // Example: challengeLevel_[0] of 2 gives nextLevel 3 and the price
                        // chNeedCostData_[0][3]. Each row must have an entry one past the current
                        // level.
                        needMoney = GameForm.chNeedCostData_[select_][nextLevel];
                        break;
                    case 1:
                        nextLevel = GameForm.challengeLevel_[1] + 1;
                        needMoney = GameForm.chNeedCostData_[select_][nextLevel];
                        break;
                    case 2:
                        nextLevel = GameForm.challengeLevel_[2] + 1;
                        needMoney = GameForm.chNeedCostData_[select_][nextLevel];
                        break;
                }
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    if (dialogId == 1)
                    {
                        if (dialogResult == 0)
                        {
                            // SubMoney's return decides the outcome. On true the course is set as
                            // nowSouhyouType_, a popup saying the course is decided is shown for
                            // 60, and the menus are removed. On false a money-shortage dialog is
                            // pushed, and since its dialogId_ is not set here, its answer is not
                            // handled by the id 1 path.
                            if (apdat_.SubMoney(needMoney))
                            {
                                Pop();
                                apdat_.AddPopup("方針を決定しました", 60);
                                GameForm.nowSouhyouType_ = select_;
                                return apdat_.RemoveAllMenuForms();
                            }
                            dialog_ = MakeDialog("お金が足りません");
                            return Push(dialog_);
                        }
                        if (dialogResult == -1)
                        {
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                }
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    string tmpLabel = string.Empty;
                    // The price line is built in a different order for zh-CN; every other language
                    // code gets the same suffix form.
                    string languageCode = Language.GetLanguageCode();
                    if ("zh-CN".Equals(languageCode))
                    {
                        tmpLabel = "支付了" + needMoney + "币\n";
                    }
                    else
                    {
                        tmpLabel = needMoney + "Ｇを支払って\n";
                    }
                    switch (select_)
                    {
                        case 0:
                            tmpLabel += "<co=0000FF>運動公園</co>を目指しますか？";
                            break;
                        case 1:
                            tmpLabel += "<co=0000FF>自然公園</co>を目指しますか？";
                            break;
                        case 2:
                            tmpLabel += "<co=0000FF>児童公園</co>を目指しますか？";
                            break;
                    }
                    dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                    dialog_.dialogId_ = 1;
                    return Push(dialog_);
                }
                if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == 63)
            {
                // Type 63 is the contest entry list over tConcSelectVec_, where each element is
                // [award id, level]. An empty list closes the form and pushes the talk saying
                // there is no contest to enter.
                if (tConcSelectVec_.Size() == 0)
                {
                    Pop();
                    return Push(MakeTalkForm("挑戦できるコンクールはありません。"));
                }
                // The first visit finds ExEventFlag_[3] false and sets the countdown to 1.
                // SetExEventFlagTrue(10003) then sets that flag under the id - 10000 indexing used
                // elsewhere in this method. The countdown reaches 0 on the same pass and talk 22
                // is made once.
                if (!GameForm.ExEventFlag_[3])
                {
                    GameForm.showTalk22_ = 1;
                }
                GameForm.SetExEventFlagTrue(10003);
                if (GameForm.showTalk22_ > 0)
                {
                    GameForm.showTalk22_--;
                    if (GameForm.showTalk22_ == 0)
                    {
                        GameForm.MakeTalkForm2(22);
                    }
                }
                // The award and tempEntryId_ follow select_ as left by the wrap at the end of the
                // previous pass.
                Award award = main.AppData.GetTargetAward(tConcSelectVec_.ElementAt(select_)[0]);
                tempEntryId_ = select_;
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    if (dialogId == 999)
                    {
                        int fee = award.GetFee();
                        if (dialogResult == 0)
                        {
                            Pop();
                            string tmpLabel = string.Empty;
                            // The fee is checked again against apdat_.GetMoney() after Pop(). On
                            // success the new mark and the dont-contest counters are cleared, the
                            // fee is taken, and the contest level is recorded.
                            if (fee <= apdat_.GetMoney())
                            {
                                GameForm.contestNew_[award.id_] = false;
                                GameForm.dontConcour_ = false;
                                GameForm.dontConcourCount_ = 0;
                                int nowTime = apdat_.GetTime();
                                // apdat_.GetTime() below 50660 picks the message departing at
                                // 14:00 today; otherwise the message says next month at 14:00.
                                if (nowTime < 50660)
                                {
                                    tmpLabel = "では応募しておきますね。\n<co=2222FF>14:00</co>に出発しましょう。";
                                }
                                else
                                {
                                    tmpLabel = "では応募しておきますね。\n来月の<co=2222FF>14:00</co>に出発しましょう。";
                                }
                                apdat_.AddPopup("コンクールに応募しました", 60);
                                apdat_.SubMoney(fee);
                                Push(MakeTalkForm(tmpLabel));
                                GameForm.nowConcourLv_ = tConcSelectVec_.ElementAt(select_)[1];
                                // save_.ints[12] keeps the entry's index in tConcSelectVec_, and
                                // save_.ints[13] keeps its level. TYPE_CONCOUR later reads
                                // ints[12] as eventId and resets it to -1.
                                apdat_.save_.ints[12] = tempEntryId_;
                                apdat_.save_.ints[13] = GameForm.nowConcourLv_;
                            }
                            else
                            {
                                Push(MakeTalkForm("所持金が足りません"));
                            }
                            return apdat_.RemoveAllMenuForms();
                        }
                        if (dialogResult == -1)
                        {
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                }
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(65536))
                {
                    concInfoHuman_.RemoveAllElements();
                    select_--;
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    concInfoHuman_.RemoveAllElements();
                    select_++;
                }
                else
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        string tmpLabel = string.Empty;
                        int fee = award.GetFee();
                        // A press shows a plain shortage dialog with dialogId_ 0 when the fee is
                        // above the money held; otherwise it shows the entry confirmation with
                        // dialogId_ 999. Only 999 is acted on when the dialog returns.
                        if (fee > apdat_.GetMoney())
                        {
                            dialog_ = MakeDialog("所持金が足りません");
                            dialog_.dialogId_ = 0;
                        }
                        else
                        {
                            tmpLabel = StringUtil.Replace(MyFormBase.LT("<co=0000FF><0></co>\nに応募しますか？"), award.GetName());
                            dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                            dialog_.dialogId_ = 999;
                        }
                        return Push(dialog_);
                    }
                    if (apdat_.IsPushSoftLabel(1))
                    {
                        fm.Pop();
                    }
                }
                // The wrap runs after input, so a step past either end takes effect in the lookups
                // at the top of the next pass. With 4 entries, -1 becomes 3 and 4 becomes 0.
                if (select_ < 0)
                {
                    select_ = tConcSelectVec_.Size() - 1;
                }
                if (select_ > tConcSelectVec_.Size() - 1)
                {
                    select_ = 0;
                }
            }
            else if (this.type_ == TYPE_CONCOUR)
            {
                // TYPE_CONCOUR runs the contest vote show on a frame_ timeline. With concourTurbo_
                // on, frame_ advances twice per pass and the vote timing and audience shots run
                // twice. The result is then taken without waiting for a press.
                frame_ = (frame_ + 1) % (int.MaxValue);

                if (concourTurbo_)
                {
                    frame_ = (frame_ + 1) % (int.MaxValue);
                }
                UpdateVoteUpEff();
                UpdateVoteInEff();
                if (concourTurbo_)
                {
                    for (int tfi = 0; tfi < 2; tfi++)
                    {
                        // The same frame_ is passed on both turbo runs; the vote timing update is
                        // simply applied twice.
                        ChangePreVoteTIme(frame_);

                    }
                }
                else
                {
                    ChangePreVoteTIme(frame_);
                }
                UpdateConcEffect();
                UpdateNowUpEff();
                if (fukidashiConcFrame_ > 0)
                {
                    --fukidashiConcFrame_;
                }
                UpdateConcFukidashi();
                // Audience shots run from frame 591 up to 590 + WALL_RIGHT_X - 1, with the index
                // counted from 590. In turbo frame_ moves by 2, so every other index is skipped,
                // and each visited index is shot twice.
                int tmp_timing_onset = 590;
                if (frame_ > tmp_timing_onset && frame_ < tmp_timing_onset + WALL_RIGHT_X)
                {
                    int vote_movement_timing_idx = frame_ - tmp_timing_onset;
                    ShootConcourAudience(vote_movement_timing_idx);
                    if (concourTurbo_)
                    {
                        ShootConcourAudience(vote_movement_timing_idx);
                    }
                }
                // After frame 910 InitNowUpEff is called on every pass. After frame 950 the result
                // can be taken.
                if (frame_ > tmp_timing_onset + 320)
                {
                    InitNowUpEff();
                }
                if (frame_ > tmp_timing_onset + 360)
                {
                    if (canvas_.CheckKeyPulse(1048576) || concourTurbo_)
                    {
                        // eventId is the entry index saved at application time. It is cleared to
                        // -1 before use, so the result is handed out only once, and it indexes
                        // both tConcSelectVec_ and allConcourLv_.
                        int eventId = main.AppData.GetInstance().save_.ints[12];
                        main.AppData.GetInstance().save_.ints[12] = -1;

                        // winnerIs_ 3 counts as a win; any other value takes the participation
                        // path.
                        if (winnerIs_ == 3)
                        {
                            Award award = main.AppData.GetTargetAward(tConcSelectVec_.ElementAt(eventId)[0]);
                            Push(MakeEventForm(award.GetName() + "\n優勝しました！", string.Empty, true));
                            // A first win at level 1 runs the award's reward event once for each
                            // entry of its moveScript_, with ExeEvent(true).
                            if (GameForm.allConcourLv_[eventId] == 1)
                            {
                                data.FixEvent fixeventFirstWin = main.AppData.GetTargetEvent(award.rewardEvent_);
                                for (int tfi = 0; tfi < fixeventFirstWin.moveScript_.Length; tfi++)
                                {
                                    fixeventFirstWin.ExeEvent(true);
                                }
                            }
                            else
                            if (GameForm.allConcourLv_[eventId] == 2)
                            {
                                // Level-2 wins give dig points equal to the sum of the three diffs
                                // × 2 × 10, so diffs 1, 2 and 3 give 6 × 20 = 120. Level 3 uses ×
                                // 3 × 10, which gives 180 for the same award.
                                int winPoint = (award.diff_1 + award.diff_2 + award.diff_3) * 2 * 10;
                                GameForm.AddDigPoint(winPoint);
                                string tmpLabel = MyFormBase.LT("掘りﾎﾟｲﾝﾄ <co=2222FF><0>P</co>をもらった!!");
                                tmpLabel = StringUtil.Replace(tmpLabel, string.Empty + winPoint);
                                Push(MakeEventForm(tmpLabel, string.Empty, true));
                            }
                            else
                            if (GameForm.allConcourLv_[eventId] == 3)
                            {
                                int winPoint = (award.diff_1 + award.diff_2 + award.diff_3) * 3 * 10;
                                GameForm.AddDigPoint(winPoint);
                                string tmpLabel = MyFormBase.LT("掘りﾎﾟｲﾝﾄ <co=2222FF><0>P</co>をもらった!!");
                                tmpLabel = StringUtil.Replace(tmpLabel, string.Empty + winPoint);
                                Push(MakeEventForm(tmpLabel, string.Empty, true));
                            }
                            // The entry's level rises after every win, and the win count and
                            // AddFever(9999) follow. A level-4 or higher win shows only the win
                            // message.
                            GameForm.allConcourLv_[eventId]++;
                            GameForm.coucourWinCount_++;

                            GameForm.AddFever(9999);          
                        }
                        else
                        {
                            // The participation prize is Random(2) + 1 medals. The prize event
                            // form is pushed first and the talk form after it, and the medals are
                            // added once both are on the stack.
                            int tmp_prize_point = main.AppData.Random(2) + 1;
                            string tmpLabel = MyFormBase.LT("参加賞として <co=2222FF><0></co>\nを<1>枚もらいました");
                            tmpLabel = StringUtil.Replace(tmpLabel, GameForm.wanpakuName_ + "\t" + tmp_prize_point);
                            Push(MakeEventForm(tmpLabel, string.Empty, false));
                            Talk talk = main.AppData.GetTargetTalk(TYPE_CUSTOMER_DATA_2);
                            Push(MakeTalkForm(talk));
                            GameForm.AddMedal(tmp_prize_point);
                        }
                        return Pop();
                    }

                }
                // In debug builds with adjustVoteFlag_ set, the 65536 and 262144 pulses tune
                // adjustVote_ within 1..15.
                if (Config.DEBUG && adjustVoteFlag_)
                {
                    if (canvas_.CheckKeyPulse(65536))
                    {
                        adjustVote_--;
                    }
                    else if (canvas_.CheckKeyPulse(262144))
                    {
                        adjustVote_++;
                    }
                    if (adjustVote_ < 1)
                    {
                        adjustVote_ = 1;
                    }
                    if (adjustVote_ > 15)
                    {
                        adjustVote_ = 15;
                    }
                }
            }
            else if (this.type_ == 60)
            {
                // Type 60 shows the job change result. After JOBCHANGE_END_FRAME a press applies a
                // success to both GameForm's base data and nowJobChangeHuman, then closes. A
                // failure closes without changing anything.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (frame_ > JOBCHANGE_END_FRAME && canvas_.CheckKeyPulse(1048576))
                {
                    if (nowJobChangeSuccess == true)
                    {
                        GameForm.GetHumanBaseData(nowJobChangeHuman.id_).jobId_ = nowChallengeJob.id_;
                        nowJobChangeHuman.jobId_ = nowChallengeJob.id_;
                    }
                    return Pop();
                }
            }
            else if (this.type_ == TYPE_JOBCHANGE_CHALLENGE)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);

                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 0)
                    {
                        // The success is decided here, before this form closes and the type 60
                        // form is pushed. The type 60 branch only applies nowJobChangeSuccess,
                        // nowJobChangeHuman and nowChallengeJob, so they must be set before it
                        // runs.
                        nowJobChangeSuccess = GetJobChangeSuccess(nowJobChangeHuman, nowChallengeJob);
                        Pop();
                        SubForm tmpForm = new SubForm(60);
                        return Push(tmpForm);
                    }
                    else if (select_ == 1)
                    {
                        return Pop();
                    }
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == TYPE_SUMMON_ANIMAL_MENU)
            {
                // TYPE_SUMMON_ANIMAL_MENU opens the category summon list when select_ is 0 and the
                // single-animal list otherwise. The press pushes without returning and leaves this
                // menu open.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 0)
                    {
                        Push(MakeAnimalSummonDefSelectForm());
                    }
                    else
                    {
                        Push(MakeAnimalSummonSelectForm());
                    }
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == TYPE_SUMMON_ANIMAL || this.type_ == TYPE_SUMMON_ANIMAL_DEF)//動物召喚演出
            {

                // The summon animation waits until JOBCHANGE_END_FRAME. Then, on a failed summon,
                // summonAnimalMoveY_ rises by 1 every 10 frames: 25 frames past the end gives -(25
                // / 10) = -2.
                frame_ = (frame_ + 1) % (int.MaxValue);

                if (frame_ > JOBCHANGE_END_FRAME)
                {
                    int frame_sub = frame_ - JOBCHANGE_END_FRAME;
                    if(nowSummonAnimalSuccess_==false)
                    {
                        summonAnimalMoveY_ = -(frame_sub / 10);
                    }
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        // A success places nowSummonAnimal_ in the area with product id
                        // nowSummonAreaProductId_, adds its entrance fee and 30 fever, and pushes
                        // talk 41.
                        if (nowSummonAnimalSuccess_)
                        {//召喚成功
                            Push(MakeTalkForm(main.AppData.GetTargetTalk(41)));
                            GameForm.MakeAnimalToArea(nowSummonAreaProductId_, nowSummonAnimal_.id_);
                            GameForm.AddEntranceFee(nowSummonAnimal_.entranceFee_);
                            GameForm.AddFever(30);
                        }
                        else
                        {//召喚失敗
                            Push(MakeTalkForm(main.AppData.GetTargetTalk(42)));
                            // A failure refunds half of nowUseAnimalMedal_ as dig points, rounded
                            // down and at least 1. Medals 5 give 2, and medals 1 give 0, which is
                            // raised to 1.
                            int beauty = nowUseAnimalMedal_;
                            beauty /= 2;
                            if (beauty <= 0)
                            {
                                beauty = 1;
                            }
                            string tmpLabel = MyFormBase.LT("掘ﾎﾟｲﾝﾄを <co=2222FF><0>P</co> ｹﾞｯﾄ!!");
                            tmpLabel = StringUtil.Replace(tmpLabel, string.Empty + beauty);
                            Push(MakeEventForm(tmpLabel, string.Empty, true));

                            GameForm.AddDigPoint(beauty);
                        }
                        return Pop();
                    }
                }
            }
            else if (this.type_ == TYPE_JOBCHANGE_LIST)
            {
                // TYPE_JOBCHANGE_LIST clears invalidKey_ on its first pass after the customer form
                // set it. A press opens the challenge form only when the job is not the current
                // one and neither the gender nor the age is out of range.
                frame_ = (frame_ + 1) % (int.MaxValue);

                if (invalidKey_)
                {
                    invalidKey_ = false;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (!nowJobSame && !nowJobGenderOut && !nowJobAgeOut)
                    {
                        SubForm tmpForm = new SubForm(TYPE_JOBCHANGE_CHALLENGE);
                        Push(tmpForm);
                    }
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    ++page_;
                }
                else if (canvas_.CheckKeyPulse(65536))
                {
                    --page_;
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
                else if (apdat_.IsPushSoftLabel(22))
                {
                    if(selMenu_==0){
                        selMenu_ = 1;
                    }else{
                        selMenu_ = 0;
                    }
                }
                // page_ wraps over 0..pageMaxNow_-1: with 3 pages, -1 becomes 2 and 3 becomes 0.
                if (page_ < 0)
                {
                    page_ = pageMaxNow_ - 1;
                }
                if (page_ >= pageMaxNow_)
                {
                    page_ = 0;
                }
            }
            else if (this.type_ == 49 || this.type_ == TYPE_CUSTOMER_DATA_2)
            {
                // Types 49 and TYPE_CUSTOMER_DATA_2 show a person's data. nowSelect_ wraps over
                // tHumanList_. Soft label 25 records touchHuman_ as the person to follow and
                // closes.
                frame_ = (frame_ + 1) % (int.MaxValue);

                // selMenu_ 1 hands over to the job list. It is reset to 0 first, so returning to
                // this form does not reopen the list, and invalidKey_ is set before the list is
                // pushed.
                if (selMenu_ == 1)
                {
                    selMenu_ = 0;
                    SubForm tmpForm = new SubForm(TYPE_JOBCHANGE_LIST);
                    invalidKey_ = true;
                    return Push(tmpForm);
                }


                if (canvas_.CheckKeyPulse(65536))
                {
                    nowSelect_--;
                    if (nowSelect_ < 0)
                    {
                        nowSelect_ = tHumanList_.Size() - 1;
                    }
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    nowSelect_++;
                    if (nowSelect_ >= tHumanList_.Size())
                    {
                        nowSelect_ = 0;
                    }
                }
                else
                {
                    // Press and soft-label input are read only on passes where neither step key
                    // was pulsed.
                    if(canvas_.CheckKeyPulse(1048576))
                    {
                        return Pop();
                    }
                    else if (apdat_.IsPushSoftLabel(1))
                    {
                        fm.Pop();
                    }
                    else if (apdat_.IsPushSoftLabel(25))
                    {
                        GameForm.nowPursuitHumanProductId_ = GameForm.touchHuman_.productId_;
                        fm.Pop();
                    }
                }
            }
            else if (this.type_ == TYPE_ITEM_LIST)
            {
                // 更新処理なし
            }
            else if (this.type_ == TYPE_SUMMON_ANIMAL_DEF_SELECT)
            {
                // TYPE_SUMMON_ANIMAL_DEF_SELECT summons from a category. Confirming picks an
                // animal with GetSummonAnimalKind, then pays the category's medal price
                // summonAnimalCategoryMedal_[select_].
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    dialog_ = null;
                    if (dialogResult == 0)
                    {
                        nowSummonAnimal_ = null;
                        nowSummonAnimal_ = GameForm.GetSummonAnimalKind(summonAnimalCategory_, animalSummonDataAll_);
                        // The animal is turned to dir_ 3 before it is shown arriving.
                        nowSummonAnimal_.dir_ = 3;//召喚するときは左向き！
                        int SUMMON_CATEGORY_MEDAL = data.Animal.summonAnimalCategoryMedal_[select_];
                        // When SubMedal returns false, this form and the menu forms are removed
                        // first, and then the medal-shortage dialog is pushed and returned. Its
                        // dialogId_ -1 keeps it from being read as a confirmation.
                        if (GameForm.SubMedal(SUMMON_CATEGORY_MEDAL) == false)
                        {
                            Pop();
                            apdat_.RemoveAllMenuForms();
                            string tmpLabel = MyFormBase.LT("<0>が足りません");
                            tmpLabel = StringUtil.Replace(tmpLabel, GameForm.wanpakuName_);
                            dialog_ = MakeDialog(tmpLabel);
                            dialog_.dialogId_ = -1;
                            return Push(dialog_);
                        }
                        else
                        {
                            // On payment, the summon form gets the price and the hint talk is
                            // pushed above it. summonAnimalMoveY_ is reset to 0 before the menus
                            // go.
                            Pop();
                            Push(MakeSummonAnimalDefForm(SUMMON_CATEGORY_MEDAL));
                            Push(MakeTalkForm(-1, "やって来るかどうかは動物の気分次第ですよ。"));
                            summonAnimalMoveY_ = 0;
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                    else if (dialogResult == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                // While the sort overlay is open, only soft label 1 (close overlay) and the sort
                // keys are read. The sort type is clamped to 0..2, and the page and press input
                // below is skipped.
                if(showSortMenu_){
                    if (apdat_.IsPushSoftLabel(1))
                    {
                        showSortMenu_ = false;
                    }
                    if (canvas_.CheckKeyPulse(524288))
                    {
                        animalSortType_++;
                    }
                    if (canvas_.CheckKeyPulse(131072))
                    {
                        animalSortType_--;
                    }
                    if (animalSortType_ >= 3)
                    {
                        animalSortType_ = 2;
                    }
                    if (animalSortType_ < 0)
                    {
                        animalSortType_ = 0;
                    }
                }else
                if (canvas_.CheckKeyPulse(65536))
                {
                    // Pages wrap over 0..pageMaxNow_-1 in the same way as the job list.
                    page_--;
                    if (page_ < 0)
                    {
                        page_ = pageMaxNow_ - 1;
                    }
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    page_++;
                    if (page_ >= pageMaxNow_)
                    {
                        page_ = 0;
                    }
                }
                else
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        // The confirmation names the medal, the category price and the category
                        // name, passed tab-joined for <0>, <1> and <2>. Its dialogId_ is left as
                        // MakeDialog sets it, since this branch reads only result_.
                        int SUMMON_CATEGORY_MEDAL = data.Animal.summonAnimalCategoryMedal_[select_];
                        string tmpLabel = MyFormBase.LT("<co=FF2222><0><1>枚</co>を消費して\n<co=2222FF><2></co>を呼びますか？");
                        tmpLabel = StringUtil.Replace(tmpLabel,
                        GameForm.wanpakuName_ + "\t" + SUMMON_CATEGORY_MEDAL + "\t" + data.Animal.summonAnimalCategoryName_[select_]);
                        dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                    else if (apdat_.IsPushSoftLabel(1))
                    {
                        fm.Pop();
                    }
                    else if (apdat_.IsPushSoftLabel(27))//順逆ソート
                    {
                        showSortMenu_ = true;
                    }
                }
            }
            else if (this.type_ == TYPE_SUMMON_ANIMAL_SELECT)
            {
                // TYPE_SUMMON_ANIMAL_SELECT is the single-animal version of the category summon.
                // The price comes from nowSummonAnimal_.GetSummonCost, and nowSummonAnimal_ is not
                // chosen again here.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    dialog_ = null;
                    if (dialogResult == 0)
                    {
                        // The flow after a yes matches the category version: a failed SubMedal
                        // removes the forms and shows a shortage dialog, and a successful one
                        // pushes the summon form with its price and then the hint talk.
                        int SUMMON_ANIMAL_COST = nowSummonAnimal_.GetSummonCost();
                        if (GameForm.SubMedal(SUMMON_ANIMAL_COST) == false)
                        {
                            Pop();
                            apdat_.RemoveAllMenuForms();
                            string tmpLabel = MyFormBase.LT("<0>が足りません");
                            tmpLabel = StringUtil.Replace(tmpLabel, GameForm.wanpakuName_);
                            dialog_ = MakeDialog(tmpLabel);
                            dialog_.dialogId_ = -1;
                            return Push(dialog_);
                        }
                        else
                        {
                            Pop();
                            Push(MakeSummonAnimalForm(SUMMON_ANIMAL_COST));
                            Push(MakeTalkForm(-1, "やって来るかどうかは動物の気分次第ですよ。"));
                            summonAnimalMoveY_ = 0;
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                    else if (dialogResult == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                if(showSortMenu_){
                    if (apdat_.IsPushSoftLabel(1))
                    {
                        showSortMenu_ = false;
                    }
                    if (canvas_.CheckKeyPulse(524288))
                    {
                        animalSortType_++;
                    }
                    if (canvas_.CheckKeyPulse(131072))
                    {
                        animalSortType_--;
                    }
                    if (animalSortType_ >= 3)
                    {
                        animalSortType_ = 2;
                    }
                    if (animalSortType_ < 0)
                    {
                        animalSortType_ = 0;
                    }
                }else
                if (canvas_.CheckKeyPulse(65536))
                {
                    page_--;
                    if (page_ < 0)
                    {
                        page_ = pageMaxNow_ - 1;
                    }
                }
                else if (canvas_.CheckKeyPulse(262144))
                {
                    page_++;
                    if (page_ >= pageMaxNow_)
                    {
                        page_ = 0;
                    }
                }
                else
                {
                    if (canvas_.CheckKeyPulse(1048576))
                    {
                        string tmpLabel = MyFormBase.LT("<0>を呼びますか？");
                        tmpLabel = StringUtil.Replace(tmpLabel,
                        nowSummonAnimal_.GetName());
                        dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }
                    else if (apdat_.IsPushSoftLabel(1))
                    {
                        fm.Pop();
                    }
                    else if (apdat_.IsPushSoftLabel(27))//順逆ソート
                    {
                        showSortMenu_ = true;
                    }
                }
            }
            else if (this.type_ == 65)
            {
                // Type 65 shows an animal in the park. A 1048576 pulse closes it, soft label 1
                // closes it with fm.Pop(), and soft label 28 asks whether to release
                // GameForm.touchAnimal_ with dialogId_ 1.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    if (dialogId == 1)
                    {
                        if (dialogResult == 0)
                        {
                            // Releasing decreases the count of the first areaAnimalAmount_ entry
                            // whose area product id matches the animal's, then takes off its
                            // entrance fee and the total. The animal is removed only after its
                            // areaProductId_ has been saved.
                            for (int c = 0; c < GameForm.areaAnimalAmount_.Size(); c++)
                            {
                                int[] animalAmountData = GameForm.areaAnimalAmount_.ElementAt(c);
                                if (animalAmountData[0] == GameForm.touchAnimal_.GetAreaProductId())
                                {
                                    animalAmountData[1]--;
                                    break;
                                }
                            }
                            int areaProductIdBuff = GameForm.touchAnimal_.areaProductId_;
                            GameForm.SubEntranceFee(GameForm.touchAnimal_.entranceFee_);
                            GameForm.animalAmountSum_--;
                            GameForm.RemoveAnimal(GameForm.touchAnimal_.productId_);
                            int[] okArray = new int[GameForm.ANIMAL_OK_ALL];
                            // The first scan goes from row TYPE_JOBCHANGE_CHALLENGE down to 0. In
                            // each row it records the first matching column and stops that row,
                            // but the outer loop keeps going, so the value kept comes from the
                            // lowest matching row. It is stored under ANIMAL_OK_Y.
                            for (int ry = TYPE_JOBCHANGE_CHALLENGE; ry >= 0; ry--)
                            {
                                for (int rx = 0; rx < 60; rx++)
                                {
                                    if (GameForm.GetAreaProductId(ry, rx) == areaProductIdBuff)
                                    {
                                        okArray[GameForm.ANIMAL_OK_Y] = rx;
                                        break;
                                    }
                                }
                            }
                            // The second scan swaps the roles: columns from
                            // TYPE_JOBCHANGE_CHALLENGE down, rows also descending. The row of the
                            // lowest matching column is kept under ANIMAL_OK_X. If nothing
                            // matches, both stay 0.
                            for (int rx = TYPE_JOBCHANGE_CHALLENGE; rx >= 0; rx--)
                            {
                                for (int ry = TYPE_JOBCHANGE_CHALLENGE; ry >= 0; ry--)
                                {
                                    if (GameForm.GetAreaProductId(ry, rx) == areaProductIdBuff)
                                    {
                                        okArray[GameForm.ANIMAL_OK_X] = ry;
                                        break;
                                    }
                                }
                            }
                            okArray[GameForm.ANIMAL_OK_PID] = areaProductIdBuff;

                            // The OK icon is placed at the two scanned values with the saved area
                            // product id. okArray also stores that id, but only the X and Y slots
                            // are passed on.
                            GameForm.MakeAnimalOKIcon(okArray[GameForm.ANIMAL_OK_X], okArray[GameForm.ANIMAL_OK_Y], areaProductIdBuff);

                            fm.Pop();

                            string messageStr = string.Empty;
                            // One of talks 1090 to 1094 is chosen by Random(5). The farewell talk
                            // is pushed after fm.Pop(), and the pass continues without returning.
                            switch (main.AppData.Random(5))
                            {
                                case 0:
                                    messageStr = main.AppData.GetTargetTalkString(1090);
                                    break;
                                case 1:
                                    messageStr = main.AppData.GetTargetTalkString(1091);
                                    break;
                                case 2:
                                    messageStr = main.AppData.GetTargetTalkString(1092);
                                    break;
                                case 3:
                                    messageStr = main.AppData.GetTargetTalkString(1093);
                                    break;
                                case 4:
                                    messageStr = main.AppData.GetTargetTalkString(1094);
                                    break;
                            }

                            Push(MakeTalkForm(true, GameForm.touchAnimal_.kind_, messageStr, string.Empty));
                        }
                        else if (dialogResult == -1)
                        {
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
                else if (apdat_.IsPushSoftLabel(28))//外に出して逃がす
                {
                    string tmpLabel = string.Empty;
                    // The release question is worded differently for zh-CN; every other language
                    // code gets the same text, ending with a line break and a yes/no question.
                    string Platform = Language.GetLanguageCode();
                    if ("zh-CN".Equals(Platform))
                    {
                        tmpLabel = "要让<co=1616ff>" + GameForm.touchAnimal_.GetName() + "</co>回到大自然吗？";

                    }
                    else
                    {

                        tmpLabel = GameForm.touchAnimal_.GetName() + "\nを野生に戻しますか？";
                    }
                    dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                    dialog_.dialogId_ = 1;
                    return Push(dialog_);
                }
            }
            else if (this.type_ == 48)
            {
                // 更新処理なし
            }
            else if (this.type_ == TYPE_IDEA)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                // TYPE_IDEA and TYPE_INVITE only count frames and close on soft label 1 when no
                // 1048576 pulse is set.
                if (!canvas_.CheckKeyPulse(1048576) && apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == TYPE_INVITE)
            {
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (!canvas_.CheckKeyPulse(1048576) && apdat_.IsPushSoftLabel(1))
                {
                    fm.Pop();
                }
            }
            else if (this.type_ == TYPE_DEVELOP_MENU)
            {
                // TYPE_DEVELOP_MENU: a dialog_ answered 0 removes every form. Choices are 42 for
                // research, 22 for investing and 27 for the make screen; anything else only
                // removes the menu forms.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        // 「はい」
                        return formMan_.RemoveAllForms();
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    int select = tmpResult_[0];
                    if (select == 42)//研究へ
                    {

                        Pop();
                        Push(new SubForm(TYPE_RESEARCH));
                    }
                    else if (select == 22)//投資へ
                    {
                        // A running investment blocks choice 22 with a talk, returned without
                        // popping the menu.
                        if (GameForm.CheckInvestDoing() == true)
                        {
                            return Push(MakeTalkForm(-1, "現在進行中の投資があります。終わるまで待ちましょう。"));
                        }
                        Pop();
                        Push(new SubForm(30));
                    }
                    else if (select == 27)
                    {
                        // Choice 27 is blocked by a talk while flag 4 is off. Otherwise the make
                        // form is pushed and returned directly, so this menu is neither popped nor
                        // removed.
                        if (!GameForm.GetMenuEnableFlag(4))
                        {
                            return Push(MakeTalkForm(-1, "こちらは現在工事中です。ゲームを進めていくと開放されますよ。"));
                        }
                        return Push(MakeMakeForm());
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == TYPE_ACT_MENU)
            {
                // TYPE_ACT_MENU follows the same shape: 35 goes to contest selection behind flag 1
                // and 37 to the summon list behind flag 2. Blocked choices push the
                // under-construction talk and leave the menu open.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        // 「はい」
                        return formMan_.RemoveAllForms();
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    int select = tmpResult_[0];
                    if (select == 35)//コンクール
                    {
                        if (!GameForm.GetMenuEnableFlag(1))
                        {
                            return Push(MakeTalkForm(-1, "こちらは現在工事中です。ゲームを進めていくと開放されますよ。"));
                        }
                        Pop();
                        return Push(MakeConcourSelectForm());
                    }
                    else if (select == 37)//動物召喚
                    {
                        if (!GameForm.GetMenuEnableFlag(2))
                        {
                            return Push(MakeTalkForm(-1, "こちらは現在工事中です。ゲームを進めていくと開放されますよ。"));
                        }
                        Pop();
                        Push(MakeAnimalSummonSelectForm());
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == 30)
            {
                // Type 30 lists investments from bbsDataInvest_. A press on an in-range select_
                // opens the investment dialog with dialogId_ 1, and a 0 answer starts the
                // investment if money suffices.
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    if (dialogId == 1)
                    {
                        if (dialogResult == 0)
                        {
                            // The money check uses nowBBSData_ as chosen when the dialog opened.
                            // The entry is then read again at select_, and its needAmount_ is used
                            // as the index into GameForm.nowInvestIdOrder_ to pick the Invest to
                            // run.
                            if (apdat_.GetMoney() >= nowBBSData_.GetNeedMoneyInvest())
                            {
                                nowBBSData_ = bbsDataInvest_.ElementAt(select_);
                                int selectInvest = nowBBSData_.needAmount_;
                                Invest tmpInvest = new Invest(GameForm.nowInvestIdOrder_[selectInvest]);
                                tmpInvest.Act();
                                Pop();
                                string tmpLabel = "投資を開始します。楽しみに待ちましょう！";
                                // The talk template gets its <0> replaced with the translated
                                // investment name. CheckActCondition is called after Pop() with
                                // the order index and the investment's required money.
                                tmpLabel = StringUtil.Replace(LT(tmpLabel), "<0>", LT(tmpInvest.name_));
                                tmpInvest.CheckActCondition(selectInvest, nowBBSData_.GetNeedMoneyInvest());
                                return Push(MakeTalkForm(tmpLabel));
                            }
                            else
                            {
                                // The shortage dialog stores itself in dialog_ without setting
                                // dialogId_, so the id 1 path does not act on its answer.
                                dialog_ = MakeDialog("お金が足りません");
                                return Push(dialog_);
                            }
                        }
                        else if (dialogResult == -1)
                        {
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                }

                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ < bbsDataInvest_.Size() && select_ >= 0)
                    {
                        nowBBSData_ = bbsDataInvest_.ElementAt(select_);
                        dialog_ = MakeInvestDialog(nowBBSData_.GetCaption(), BUTTONSTR_HAI_IIE);
                        dialog_.dialogId_ = 1;
                        return Push(dialog_);
                    }
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == TYPE_RESEARCH)
            {
                // closeWindowFlag_ is a one-shot request to close: it is cleared and Pop() is
                // returned before anything else runs.
                if (closeWindowFlag_)
                {
                    closeWindowFlag_ = false;
                    return Pop();
                }
                frame_ = (frame_ + 1) % (int.MaxValue);
                if (dialog_ != null)
                {
                    int dialogResult = dialog_.result_;
                    int dialogId = dialog_.dialogId_;
                    dialog_ = null;
                    if (dialogId == 1)
                    {
                        if (dialogResult == 0)
                        {
                            // TYPE_RESEARCH pays with SubMedal, using the entry's needMoney_. On a
                            // false return a shortage dialog naming the medal is pushed instead of
                            // running the research.
                            if (GameForm.SubMedal(nowBBSData_.needMoney_))
                            {
                                string tmpLabel = string.Empty;
                                string tmpLabel2 = string.Empty;
                                // The reward message depends on rewardKind_. Kind 0 is money with
                                // YEN_STR_LAN. Kind 7 covers vehicles (rewardVal_ 10000 and above;
                                // 10003 means vehicle 3), the park expansion (999) and the
                                // composition workshop (1000). Kinds 11, 10 and 8 are new areas,
                                // facilities and recreations. Any other kind is a named buildable.
                                if (nowBBSData_.rewardKind_ == 0)
                                {
                                    tmpLabel = nowBBSData_.rewardVal_ + main.AppData.YEN_STR_LAN;
                                    tmpLabel2 = StringUtil.Replace(LT("<co=2222FF><0></co>\nをもらった!!"), tmpLabel);
                                }
                                else if (nowBBSData_.rewardKind_ == 7)
                                {
                                    // A kind 7 rewardVal_ that is below 10000 and neither 999 nor
                                    // 1000 leaves tmpLabel2 empty, so the event form below gets an
                                    // empty message.
                                    if (nowBBSData_.rewardVal_ >= 10000)
                                    {
                                        data.Vehicle tmpData = main.AppData.GetTargetVehicle(nowBBSData_.rewardVal_ - 10000);
                                        tmpLabel = tmpData.name_;
                                        tmpLabel2 = StringUtil.Replace(LT("<co=2222FF><0></co>\nの貸出を開始します!!"), tmpLabel);

                                    }
                                    else if (nowBBSData_.rewardVal_ == 999)
                                    {
                                        tmpLabel2 = "公園の敷地が拡張されます!!";
                                    }
                                    else if (nowBBSData_.rewardVal_ == 1000)
                                    {
                                        tmpLabel2 = "<co=2222FF>ｱｲﾃﾑ合成所</co>が\n使用可能になりました!!";
                                    }
                                }
                                else if (nowBBSData_.rewardKind_ == 11)
                                {
                                    tmpLabel2 = "新しいエリアが\n追加されました!!";
                                }
                                else if (nowBBSData_.rewardKind_ == 10)
                                {
                                    tmpLabel2 = "新しい施設が\n追加されました!!";
                                    // Facility reward 5 also runs one-shot event 10041 the first
                                    // time.
                                    if (nowBBSData_.rewardVal_ == 5)
                                    {
                                        int tmpEvId = 10041;
                                        if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                                        {
                                            data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                            fe.ExeEvent();
                                            GameForm.SetExEventFlagTrue(tmpEvId);
                                        }
                                    }
                                }
                                else if (nowBBSData_.rewardKind_ == 8)
                                {
                                    tmpLabel2 = "新しいﾚｸﾘｴｰｼｮﾝが\n追加されました!!";
                                }
                                else
                                {
                                    tmpLabel = nowBBSData_.GetRewardName();
                                    tmpLabel2 = StringUtil.Replace(LT("<co=2222FF><0></co>\nが建築可能になりました!!"), tmpLabel);
                                }
                                // 開発登場時の小会話
                                int talkId = 0;
                                // The short talk is 37 for kind 2. For kind 7 it is 38 for the
                                // expansion and 39 for vehicles, and for kind 8 it is 40.
                                // Everything else leaves 0, and MakeTalkForm2 is still called with
                                // it.
                                if (nowBBSData_.rewardKind_ == 2)
                                {
                                    talkId = 37;
                                }else if (nowBBSData_.rewardKind_ == 7)
                                {
                                    if (nowBBSData_.rewardVal_ == 999)
                                    {//公園の敷地拡張
                                        talkId = 38;
                                    }
                                    else if (nowBBSData_.rewardVal_ >= 10000)
                                    {//車種解禁
                                        talkId = 39;
                                    }
                                }
                                else if (nowBBSData_.rewardKind_ == 8)
                                {//レクの台詞
                                    talkId = 40;
                                }
                                GameForm.MakeTalkForm2(talkId);

                                // Facility rewards push a develop form with the chip set opened by
                                // rewardVal_; all other kinds push a plain event form with
                                // tmpLabel2.
                                if (nowBBSData_.rewardKind_ == 10)
                                {
                                    Push(MakeDevelopChipForm(tmpLabel2, string.Empty, GameForm.GetOpenChipSet(nowBBSData_.rewardVal_)));
                                }
                                else
                                {
                                    Push(MakeEventForm(tmpLabel2, string.Empty, true));
                                }

                                // The first vehicle unlock also runs event 10047 and talk 10517,
                                // and the first facility unlock runs event 10027 and talk 51. Both
                                // are guarded by their ExEventFlag_ at id - 10000.
                                if (talkId == 39)
                                {
                                    int tmpEvId = 10047;
                                    if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                                    {
                                        data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                        fe.ExeEvent();
                                        GameForm.SetExEventFlagTrue(tmpEvId);
                                        GameForm.MakeTalkForm2(10517);
                                    }
                                }

                                if (nowBBSData_.rewardKind_ == 10)
                                {
                                    int tmpEvId = 10027;
                                    if (GameForm.ExEventFlag_[tmpEvId - 10000] == false)
                                    {
                                        data.FixEvent fe = main.AppData.GetTargetEvent(tmpEvId);
                                        fe.ExeEvent();
                                        GameForm.SetExEventFlagTrue(tmpEvId);
                                        GameForm.MakeTalkForm2(51);
                                    }
                                }

                                // FinishBBSData runs first. restTime_ is zeroed only for entries
                                // whose infinity_ is false, LvUp advances the entry, and the lists
                                // are refreshed before the lab clear count rises. No return
                                // follows, so the pass goes on to the press check below.
                                FinishBBSData(nowBBSData_);
                                if (nowBBSData_.infinity_ == false)
                                {
                                    nowBBSData_.restTime_ = 0;
                                }
                                nowBBSData_.LvUp();
                                GameForm.UpdateBbsdataAll();

                                apdat_.AddLaboClearCount();
                            }
                            else
                            {
                                string tmpLabel = MyFormBase.LT("<0>が足りません");
                                tmpLabel = StringUtil.Replace(tmpLabel, GameForm.wanpakuName_);
                                dialog_ = MakeDialog(tmpLabel);
                                return Push(dialog_);
                            }
                        }
                        else if (dialogResult == -1)
                        {
                            return apdat_.RemoveAllMenuForms();
                        }
                    }
                }
                // A press on an in-range select_ asks whether to start researching the entry's
                // name_, with dialogId_ 1.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ < bbsDataResearch_.Size() && select_ >= 0)
                    {
                        nowBBSData_ = bbsDataResearch_.ElementAt(select_);
                        string tmpLabel = StringUtil.Replace(LT("<0>\nの研究を開始しますか？"), nowBBSData_.name_);
                        dialog_ = MakeDialog(tmpLabel, BUTTONSTR_HAI_IIE);
                        dialog_.dialogId_ = 1;
                        return Push(dialog_);
                    }
                }
                else if (apdat_.IsPushSoftLabel(1))
                {
                    return Pop();
                }
            }
            else if (this.type_ == TYPE_SAVE_MENU)
            {
                // TYPE_SAVE_MENU picks a save action and leaves it in result_ for the caller.
                // Choice 43 sets result_ 0 and closes at once. Choice 44 (result_ 1) and choice 45
                // (result_ 2) first confirm that the current save will be overwritten or erased.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        // A 0 answer closes the menu with result_ already set by the choice. Any
                        // other answer keeps the menu open, and result_ keeps its 1 or 2 until
                        // another choice replaces it.
                        return Pop();
                    }
                    dialog_ = null;
                }
                int[] tmpResult_ = FrameMenu();
                if (tmpResult_ != null)//選択完了
                {
                    int select = tmpResult_[0];
                    if (select == 43)
                    {
                        this.result_ = 0;
                        return Pop();
                    }
                    else if (select == 44)
                    {
                        this.result_ = 1;
                        dialog_ = MakeDialog("今のセーブデータに\n上書きされます", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    else if (select == 45)
                    {
                        this.result_ = 2;
                        dialog_ = MakeDialog("今のセーブデータは\n消えてしまいます", BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                }
            }
            else if (this.type_ == 82)
            {
                // Type 82 ignores input for the first 65 frames; after that a 1048576 pulse closes
                // it.
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);
                if (this.frame_ > 65 && canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
            }
            else if (this.type_ == TYPE_DEVELOP_CHIP || this.type_ == 84 || this.type_ == TYPE_DISCOVER_ANIMAL)
            {
                // TYPE_DEVELOP_CHIP, type 84 and TYPE_DISCOVER_ANIMAL add a text layout step but
                // share the same 65-frame input delay.
                this.frame_ = (this.frame_ + 1) % (int.MaxValue);
                textLay_.Frame();
                if (this.frame_ > 65 && canvas_.CheckKeyPulse(1048576))
                {
                    return Pop();
                }
            }

            // SetSoftlabel runs at the end of every pass that reached it, after the branch has had
            // its chance to change state.
            SetSoftlabel();
            // For the make screen this overrides the general labels: with more than one used
            // object, SetSoftLabel(0, 0) is applied; with one or none, soft label 19 is offered in
            // slot 1.
            if (this.type_ == 23)
            {
                if (makeUseObject_.Size() > 1)
                {
                    SetSoftLabel(0, 0);
                }
                else
                {
                    SetSoftLabel(19, 1);
                }
            }
            }//fsCounter ループ

            // jingle_ uses -1 as "none". A jingle queued during the passes plays once after the
            // loop and is then cleared, but a branch that returned inside the loop leaves it
            // queued for a later call.
            if (jingle_ != -1)
            {
                apdat_.PlayJingle(jingle_);
            }
            // Clearing here makes sure the same jingle is not played again on the next call.
            jingle_ = -1;
            return true;
        }
    }
}
