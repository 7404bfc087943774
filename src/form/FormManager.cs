/*
 * Runs the app's form loop as a lazily created singleton on top of FormManagerBase, targeting 20
 * updates per second. Each PreUpdate compares the current top form with the one seen on the
 * previous frame, using the remembered id, type and chara fields, and adjusts a SubForm's wait or
 * touch-block time. Updated runs AppData's real-time processing before the base update.
 * Termination either hands off to the SDK or asks the user.
 */
using bririlin.unity;
using bririlin.unity.form;
using bririlin.unity.ui;
using main;
using java.lang;

namespace form
{
    // シーン情報
    public class FormManager : FormManagerBase
    {
        private int lastTopFormId_;                 // 最後のフォームID
        private int lastTopFormType_;               // 最後のフォーム種類
        private int lastTopFormChara_;              // 最後のフォームキャラ


        // インスタンス
        private static FormManager instance_ = null;
        /// <summary>
        /// Creates the instance on first call and returns that same object afterwards.
        /// </summary>
        public static FormManager GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new FormManager();
            }
            return instance_;
        }

        // ループカウンタ
        public int loopCounter_;

        private int selectKeyWait_;

        // コンストラクタ
        internal FormManager()
            : base()
        {
            SetTargetFps(20);
            // -1 keeps the first frame's top form from matching a remembered id or type.
            lastTopFormId_ = -1;
            lastTopFormType_ = -1;
        }

        public override void Resume()
        {
            base.Resume();
        }

        protected override void PreUpdate()
        {
            base.PreUpdate();
            FormBase top_form = GetTopForm();
            if (top_form.GetId() == 8)
            {
                SubForm sub_form = (SubForm)top_form;

                // Sets a 5 wait when the same SubForm stays on top with type 0 but its chara index
                // changed since last frame.
                if (top_form.GetId() == lastTopFormId_ &&
                    sub_form.type_ == 0 &&
                    sub_form.type_ == lastTopFormType_ &&
                    sub_form.humanCharaIndex_ != lastTopFormChara_)
                {
                    sub_form.wait_ = 5;
                }

                // Stamps the current time when the previous top form had id 2.
                if (lastTopFormId_ == 2 &&
                    sub_form.type_ == 0)
                {
                    sub_form.touchInvalidTime_ = JSystem.CurrentTimeMillis();
                }
                lastTopFormType_ = sub_form.type_;
                lastTopFormChara_ = sub_form.humanCharaIndex_;
            }
            // Stored last, because the checks above need the previous frame's id.
            lastTopFormId_ = top_form.GetId();
        }

        protected override void Updated()
        {
			AppData app = AppData.GetInstance();
            app.RealTimeProcess();

            // Wraps to 0 instead of overflowing: at int.MaxValue - 1, adding 1 gives int.MaxValue,
            // and the modulo makes it 0.
            loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
            base.Updated();
        }

        protected override void PreDraw()
        {
            base.PreDraw();
        }

        protected override void Drawn()
        {
            base.Drawn();
        }

        protected override bool DoTerminationDialog()
        {
            // Returns false without showing the dialog.
            if (GameDefines.B_NeedCallSDKQuit)
            {
                //SDKに対してキル
                TalkingDataGA.DoSDKCallQuit();
                return false;
            }

            Dialog dialog = new Dialog(3, "確認");
            dialog.SetText("ゲームを終了します");
            // Only a result of 4 confirms termination.
            if (dialog.Show() == 4)
            {
                return true;
            }
            return false;
        }
    }
}
