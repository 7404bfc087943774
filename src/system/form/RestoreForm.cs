/*
 * Runs the billing restore flow on a background thread and closes itself once a result arrives.
 * Init clears the soft labels, sets result_ to -1 and starts the thread, which stores 1 or 0 and
 * may set message_ through its out parameter. Draw shows a connecting image while result_ is -1.
 * Update then pushes next_ and the message, if present, and pops this form.
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.surface;
using form;
using java.lang;
using main;
using system.billing;
using system.billing.ui;

namespace system.form {
    /// <summary>
    /// 復元結果。
    /// </summary>
    public class RestoreForm : MyFormBase {

        /// <summary>
        /// フォームID。
        /// </summary>
        public const int FORMID_RESTORE = 906;

        /// <summary>
        /// 'true'遷移時の次のフォーム。
        /// 'null'の場合はフォームバック。
        /// </summary>
        private FormBase next_;

        /// <summary>
        /// 'false'遷移時のメッセージ。
        /// </summary>
        private string message_;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public RestoreForm(FormBase next = null)
            : base(FORMID_RESTORE) {
            next_ = next;
        }

        /// <summary>
        /// 情報出力用。
        /// </summary>
        /// <returns>フォーム名</returns>
        public override string ToString() {
            return "RestoreForm";
        }

        /// <summary>
        /// 初回に一度だけ呼ばれる。
        /// </summary>
        /// <returns></returns>
        public override bool Init() {
            base.Init();
            SetSoftLabel("", "", null, null);
            // -1 means the flow is still running; the thread writes 1 or 0, and Update reacts to
            // any value other than -1.
            result_ = -1;
            new JThread(
                delegate() {
                    BillingManager manager = BillingManager.GetInstance();
                    // message_ is filled through the out parameter before result_ changes, so
                    // Update reads it after the result is set.
                    result_ = manager.CallRestoreFlow(out message_) ? 1 : 0;
                }
            ).Start();
            return true;
        }

        /// <summary>
        /// 描画。
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g) {
            base.Draw(g);
            // 復元中のメッセージ。
            if (result_ == -1) {
                ConnectForm.DrawConnect(g);
            }
        }

        /// <summary>
        /// 更新メソッド。
        /// </summary>
        /// <returns></returns>
        public override bool Update() {
            base.Update();
            // 復元結果処理。
            if (result_ != -1) {
                // next_ is pushed before the message, and this form pops itself whether or not
                // either was pushed.
                if (next_ != null) {
                    Push(next_);
                }
                if (message_ != null) {
                    Push(message_);
                }
                return Pop();
            }
            return true;
        }

        /// <summary>
        /// 選択状態の時にボタンが押された場合に呼ばれるメソッド。
        /// </summary>
        /// <returns>処理がされればtrue、なければfalseを返すこと</returns>
        public override bool CheckMainWindow() {
            return false;
        }
    }
}
