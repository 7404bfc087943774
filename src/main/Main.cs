/*
 * Application class that the form framework drives through its lifecycle callbacks. OnCreate sets
 * up plugins, the host and background loads, fixes the viewport, shows the boot form and then
 * loads the soft key and text tables from a stored archive. OnUpdate runs form logic on each tick,
 * times out the current jingle, chooses the frame rate and turns uncaught exceptions into an error
 * dialog before clearing the form stack. OnDraw draws the forms unless QRCode is set. SetJingle
 * shares jingle_ and jingleWait_ with OnUpdate and mutes or restores sound channel 0 to match.
 */
using analytics;
using Assets.Scripts.data;
using data;
using form;
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using System;

namespace main
{
    public class Main : IApplication
    {
        /// <summary>
        /// Tick countdown that OnUpdate uses to release the current jingle. SetJingle resets it.
        /// </summary>
        public static int jingleWait_;
        /// <summary>
        /// When true, OnDraw skips all form drawing.
        /// </summary>
        public static bool QRCode = false;
        internal AppData apdat_;

        public Main()
        {
            Init(this);
        }

        public static SoundBase jingle_ = null;

        /// <summary>
        /// Casts the framework's current app, so it only works while a Main instance is the current
        /// application.
        /// </summary>
        public static Main GetInstance()
        {
            return (Main)IApplication.GetCurrentApp();
        }
        protected override void OnCreate()
        {
            base.OnCreate();

            AppPlugin.Init(Language.Get(), Config.PRINT, Config.BASE64_PUBLIC_KEY);
            ext.util.Lib.SetHost(Config.HOST);
            // The coroutines below start loading in the background while setup continues, so their
            // data may not be ready when OnCreate returns.
            Starter.CreateGlobalScript();

			data.StreamingData sd = data.StreamingData.GetInstance();
			StartCoroutine(sd.LoadBanWordData());
            StartCoroutine(MonkeyForBanhao.GetInstance().FirstTimeCopyStorage());

            SetViewport(240, 280);

            AppData apdat = AppData.GetInstance();

            /* get singleton instance */
            Canvas cvs = Canvas.GetInstance();
            /* init */
            cvs.SetBackground(Graphics.GetColorOfRGB(0, 0, 0));
            /* set current form */
            FormManager fmng = FormManager.GetInstance();
            /* current application */
            cvs.SetDisplayCurrent(this);
            // The boot form is made current before the language tables are loaded below, and a
            // failure in that load does not stop it from showing.
            fmng.ChangeCurrentForm(apdat.frmBoot_, false);

            JarInflater ji = null;
            /* load language */
            try
            {
                String[] strsSoft = null, strsText = null;
                String[][] data = null;
                // The text tables come from record 14 of store 1, opened as an archive.
                ji = new JarInflater(RecordStore.ReadRecord(1, 14));
                strsSoft = StringUtil.LoadStringArray(ji, "softkey.txt");
                if (strsSoft != null)
                {
                    data = new String[strsSoft.Length][];
                    for (int i = 0; i < data.Length; ++i)
                    {
                        // Each soft key line is split on tabs into one row of the label table.
                        data[i] = StringUtil.Split(strsSoft[i], "\t",
                                                   false, false, false);
                    }
                    Language.SetSoftLabelTable(data);
                }
                strsText = StringUtil.LoadStringArray(ji, "text.txt");
                if (strsText != null)
                {
                    data = new String[strsText.Length][];
                    for (int i = 0; i < data.Length; ++i)
                    {
                        // The literal two-character sequence backslash-n is turned into a real
                        // newline before splitting, so table text can hold line breaks.
                        strsText[i] = StringUtil.Replace(strsText[i], "\\n", "\n");
                        data[i] = StringUtil.Split(strsText[i], "\t",
                                                   false, false, false);
                    }
                    Language.SetTextTable(data);
                }
            }
            catch (Exception ex)
            {
                if (Config.PRINT)
                {
                    Log.Info(ex);
                }
            }
            finally
            {
                if (ji != null)
                {
                    ji.Close();
                }
            }
        }
        /// <summary>
        /// Runs once per framework tick. A NotPermitException or any other exception from the form
        /// logic ends in a dialog and usually in termination.
        /// </summary>
        protected override void OnUpdate()
        {
            AppData apdat = AppData.GetInstance();
            /* get singleton instance */
            Canvas cvs = Canvas.GetInstance();
            
            FormManager fmng = FormManager.GetInstance();
            try
            {
                /* target fps : 20 */
                fmng.SetTargetFps(20);
                // While the code is "zh-CN", YEN_STR_LAN is set again on every tick.
                String lang = Language.GetLanguageCode();
                if ("zh-CN".Equals(lang))
                {
                    AppData.YEN_STR_LAN = "币";
                }
                /* execute logic */
                fmng.Execute();
                /* jingle new ! */
                if (jingle_ != null)
                {
                    // The countdown only runs while the jingle reports state 3 or 0. The
                    // post-decrement means a wait of 2 clears on the third such tick, so the
                    // jingle is held for wait + 1 ticks.
                    if (jingle_.GetState() == 3
                        || jingle_.GetState() == 0)
                    {
                        if (jingleWait_-- <= 0)
                        {
                            // Clearing through SetJingle, rather than nulling the field, also
                            // restores the channel 0 volume.
                            SetJingle(null);
                        }
                    }
                }
				if (Config.FPS_UNLIMITED)
				{
					fmng.SetTargetFps(120);
				}
				if (Config.DEBUG && form.GameForm.gameNow_ && cvs.CheckKeyPulse(2048))
				{
					fmng.Push(new form.DebugForm());
				}
				if (Config.DEBUG_FAST && cvs.CheckKeyState(16))
				{
					fmng.SetTargetFps(400);
				}
				if (Config.DEBUG_SLOW && cvs.CheckKeyState(1024))
				{
					fmng.SetTargetFps(5);
				}
                // The rate handed to Unity below is the last one set in this block: 25 while
                // fps30Now_ is set, otherwise 20.
                if (form.SubForm.fps30Now_)
                {
                    fmng.SetTargetFps(25);
                }
                else
                {
                    fmng.SetTargetFps(20);
                }

                // vSync is turned off because Unity ignores targetFrameRate while vSync is on.
                UnityEngine.QualitySettings.vSyncCount = 0;
                UnityEngine.Application.targetFrameRate = fmng.GetTargetFps();
            }
            catch (NotPermitException ne)
            {
                // A NotPermitException shows its DisplayMessage in a dialog, then all forms are
                // removed and the app terminates once the stack is empty.
                Dialog dialog = new Dialog(0, "確認");
                dialog.SetText(Language.LT("起動できません。", string.Empty) + "<br>"
                               + ne.DisplayMessage);
                dialog.Show();
                fmng.RemoveAllForms();
                if (fmng.GetFormsNum() == 0)
                {
                    this.Terminate();
                }
            }
            catch (Exception ex)
            {
                if (Config.PRINT)
                {
                    Log.Info(ex);
                }
                Boolean spFlag = false;
                // Without a loaded save_, only the dialog is shown and nothing is written to the
                // system save.
                if (apdat.save_ == null)
                {
                    Dialog dlgErr = new Dialog(0, "ｴﾗｰ");
                    dlgErr.SetText("エラーが発生しました。"
                                   + ((Config.DEBUG) ? "\n" + ex : String.Empty));
                    dlgErr.Show();
                    if ((cvs.GetKeypadState() & 2048) != 0)
                    {
                        spFlag = true;
                    }
                }
                else
                {
                    // Builds a list of every form on the stack, one per line, to record next to
                    // the exception text.
                    String str = String.Empty;
                    for (int i = 0; i < fmng.GetFormsNum(); ++i)
                    {
                        str += fmng.GetForm(i) + "\n";
                    }
                    apdat.sysSave_.strs[10] += ex.ToString() + ":" + str;
                    // The log in strs[10] is trimmed so it starts 1024 characters before its end,
                    // so new entries push out older ones.
                    if (StringEx.Length(apdat.sysSave_.strs[10])
                        > 1024)
                    {
                        apdat.sysSave_.strs[10]
                            = StringEx.SubstringJ(apdat.sysSave_.strs[10],
                                                  StringEx.Length(apdat.sysSave_.strs[10]) - 1024);
                    }
                    // Failure to save the log is ignored, so the error dialog still appears.
                    try
                    {
                        apdat.SaveSystem();
                    }
                    catch (Exception) { /*何もしない*/ }
                    Dialog dlgErr = new Dialog(0, "ｴﾗｰ");
                    dlgErr.SetText("エラーが発生しました。"
                                   + ((Config.DEBUG) ? "\n" + ex : String.Empty));
                    dlgErr.Show();
                    // If keypad bit 2048 is held when the error is handled, the stack is replaced
                    // by an SpForm carrying the exception. Otherwise the stack is emptied, which
                    // leads to Terminate below.
                    if ((cvs.GetKeypadState() & 2048) != 0)
                    {
                        spFlag = true;
                    }
                }
                if (spFlag)
                {
                    fmng.RemoveAllForms();
                    fmng.Push(new SpForm(ex));
                }
                else
                {
                    fmng.RemoveAllForms();
                }
                if (fmng.GetFormsNum() == 0)
                {
                    this.Terminate();
                }
            }
        }

        /// <summary>
        /// When QRCode is set, no form is drawn. Exceptions while drawing are logged and not
        /// rethrown, so one failed frame does not stop the app.
        /// </summary>
        protected override void OnDraw()
        {
            try
            {
                if (!QRCode)
                {
                    FormManager fmng = FormManager.GetInstance();
                    fmng.OnDraw();
                }
            }
            catch (Exception e)
            {
                Log.Info(e);
            }
        }
        protected override void OnResume()
        {
            system.form.TapjoyForm.AcquireBalance();
        }

        protected override void OnSuspend()
        {
            AnalyticsTracker.DispatchPageView();
        }

        protected override void OnDestroy()
        {
            AppPlugin.Finish();
        }

        /// <summary>
        /// Stores the jingle and its wait. A null sound restores channel 0 to the saved setting
        /// times 51, so a setting of 3 gives 153. Any non-null sound mutes channel 0 until the
        /// jingle is cleared.
        /// </summary>
        public static void SetJingle(SoundBase sound, int wait = 20)
        {
            AppData apdat = AppData.GetInstance();
            SoundPlayer sp = SoundPlayer.GetInstance();
            jingle_ = sound;
            jingleWait_ = wait;
            if (jingle_ == null)
            {
                sp.SetVolume(0, apdat.sysSave_.ints[3] * 51);
            }
            else
            {
                sp.SetVolume(0, 0);
            }
        }

        public static SoundBase GetJingle()
        {
            return jingle_;
        }

        public override FormManagerBase GetFormManager()
        {
            return FormManager.GetInstance();
        }
    }
}
