/*
 * Runs one of two screens built on the tapjoy_ singleton. The reward type reads the balance, loads
 * effect resources into the static resBilling_ and plays a frame-counted animation; on confirm it
 * adds the balance as medals, saves, subtracts it from the singleton and pops. The offer-wall type
 * opens the wall and pops once the wall reports closed or failed. Finish disposes the shared
 * resources, and the static AcquireBalance and ShowOfferwall push a new form only if no form of
 * the same type is already stacked.
 */
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.io;
using bririlin.unity.graph;
using form;
using surface;
using main;
using system.tapjoy;
using system.tapjoy.ui;

namespace system.form {
    /// <summary>
    /// Tapjoyフォーム。
    /// </summary>
    public class TapjoyForm : MyFormBase {

        /// <summary>
        /// フォームID。
        /// </summary>
        public const int FORMID_TAPJOY = 907;

        /// <summary>
        /// 処理タイプ(アイテム付与)。
        /// </summary>
        public const int TYPE_GET_TAP_JOY = 0;

        /// <summary>
        /// 処理タイプ(OfferWall)。
        /// </summary>
        public const int TYPE_OFFERWALL = 1;

        /// <summary>
        /// アイテム取得メッセージ表示完了フレーム
        /// </summary>
        private const int MAKET_ITEM_GET_END_FRAME = 25;

        /// <summary>
        /// 戻れるようになるフレーム
        /// </summary>
        private const int MAKET_ITEM_GET_END_FRAME2 = 50;

        /// <summary>
        /// 処理タイプ。
        /// </summary>
        public int type_;

        /// <summary>
        /// 'system.tapjoy.MyTapjoy'のシングルトンインスタンス。
        /// </summary>
        private MyTapjoy tapjoy_;

        /// <summary>
        /// Tapjoy残高。
        /// </summary>
        private int balance_;

        /// <summary>
        /// アニメーションフレーム(TYPE_GET_TAP_JOY)。
        /// </summary>
        private int frame_;

        /// <summary>
        /// アイテム取得演出リソース。
        /// </summary>
        internal static ResourceManager resBilling_ = null;

        /// <summary>
        /// アイテム取得演出リソースのSEBの保存先。
        /// </summary>
        internal static int RESBILLING_OWNER_L = 0;
        internal static int RESBILLING_OWNER_R = 1;
        internal static int RESBILLING_TICKET = 2;
        internal static int RESBILLING_TALK_ASSIST00R = 3;
        internal static int RESBILLING_TALK_ASSIST01R = 4;
        internal static int RESBILLING_FOUNDATION = 5;
        internal static int RESBILLING_JUMP_ASSIST00 = 6;
        internal static int RESBILLING_JUMP_ASSIST01 = 7;
        internal static int RESBILLING_GET = 8;
        internal static int RESBILLING_EFFECT00 = 9;

        /// <summary>
        /// コンストラクタ(フォーム遷移時に使用する)。
        /// </summary>
        public TapjoyForm(int type)
            : base(FORMID_TAPJOY) {
            this.type_ = type;
        }

        /// <summary>
        /// configデータ。
        /// </summary>
        private static readonly int[][] configData_ = {
            new int[2],
            new int[2],
        };

        /// <summary>
        /// 情報出力用。
        /// </summary>
        /// <returns>フォーム名</returns>
        public override string ToString() {
            return "TapjoyForm";
        }

        /// <summary>
        /// 初回に一度だけ呼ばれる。
        /// </summary>
        /// <returns></returns>
        public override bool Init() {
            base.Init();
            tapjoy_ = MyTapjoy.GetInstance();
            if (type_ == TYPE_GET_TAP_JOY) {
                balance_ = tapjoy_.GetBalance();
                if (balance_ <= 0) {
                    // With nothing to collect the form pops during Init, before any resources
                    // load, which is why Finish checks resBilling_ for null.
                    return Pop();
                }
                // リソースの用意。
                resBilling_ = new ResourceManager(null, null, null, null, null, null, null).SetRecordNameBits(0);
                // Resources go into a static field that Finish disposes and clears.
                resBilling_.Load(Storage.Read(3, false, "billing.dat"), 3);
            } else if (type_ == TYPE_OFFERWALL) {
                tapjoy_.ShowOffers();
            }
            return true;
        }

        /// <summary>
        /// 描画。
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g) {
            base.Draw(g);
            // 座標の原点を移動する。
            g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2 + 13);
            try {
                if (type_ == TYPE_GET_TAP_JOY) {
                    string title = BririlinText.LT("報告");
                    int boxFlag = WNDFLAG_BOX;
                    int[] ret = DrawWindow(g, 214, 118, title, 6, 4, 7, boxFlag);
                    resBilling_.DrawSeb(g, ret[WNDRET_BOX_LEFT] + 4, ret[WNDRET_BOX_TOP] + 6, RESBILLING_FOUNDATION, 0);
                    // 女将のログイン
                    int loginAnimStart = 20;
                    int txnR = ret[WNDRET_BOX_LEFT] + 46;
                    int tynR = ret[WNDRET_BOX_TOP] + 70;
                    int effR_A = 0;
                    // Before frame 20 the character animation holds frame 0; afterwards frame_
                    // modulo the animation length picks the frame, so it loops.
                    if (frame_ >= loginAnimStart) {
                        effR_A = frame_;
                    }
                    int maxReR = resBilling_.seb[RESBILLING_JUMP_ASSIST01].GetMaxFrame();
                    resBilling_.seb[RESBILLING_JUMP_ASSIST01].DrawFrame(g, txnR, tynR, resBilling_.img, (effR_A % maxReR), -1);
                    // ログインチケット
                    int txn = ret[WNDRET_BOX_LEFT] + 14 + 10;
                    int tyn = ret[WNDRET_BOX_TOP] + 15;
                    resBilling_.DrawSeb(g, txn, tyn, RESBILLING_TICKET);
                    resBilling_.DrawSeb(g, txn + 20, tyn + 3, RESBILLING_GET);
                    // From frame 4 to 19 the effect advances one image every four frames, indices
                    // 0 to 3, with a sound at frame 4 after the one Update plays at frame 0.
                    if (frame_ >= 4 && frame_ < loginAnimStart) {
                        effR_A = (frame_ - 4) / 4;
                        resBilling_.DrawSeb(g, txn + 8, tyn + 8, RESBILLING_EFFECT00, effR_A);
                        if (frame_ == 4) {
                            apdat_.PlaySe(28);
                        }
                    }
                    // アイテム取得メッセージ
                    int oldY_tn = 0;
                    // The balance line sits 41 - 25 = 16 pixels below the box top.
                    tyn = ret[WNDRET_BOX_TOP] + 41 - MAKET_ITEM_GET_END_FRAME;
                    g.SetColor(0, 128, 255);
                    // For the first 10 frames Graph.Easing, given -80 and 0, offsets the text
                    // horizontally; from frame 10 the offset is 0, and the clip keeps the text
                    // inside a 100 by 16 strip.
                    if (frame_ < 10) {
                        oldY_tn = Graph.Easing(-80, 0, 10, frame_, -80);
                    }
                    g.SetClip(117, tyn, 100, 16);
                    g.DrawString("ﾁｹｯﾄ " + balance_ + "枚", 167 + oldY_tn, tyn, Graphics.HCENTER);
                    g.ClearClip();
                    // ダウンロード完了
                    if (frame_ >= MAKET_ITEM_GET_END_FRAME) {
                        tyn = ret[WNDRET_BOX_TOP] + 41;
                        // The completion text is revealed one pixel per frame from frame 25,
                        // capped at the space left on screen, so at frame 35 ten pixels show.
                        int drawH = frame_ - MAKET_ITEM_GET_END_FRAME;
                        if (drawH > view_.GetGameHeight() - tyn) {
                            drawH = view_.GetGameHeight() - tyn;
                        }
                        g.SetClip(0, tyn, view_.GetGameWidth(), drawH);
                        string str = BririlinText.LT("アイテムが無事に\n届きました");
                        bririlin.unity.ui.TextLayout.Draw(g, str,
                                ret[WNDRET_BOX_LEFT] + 102 - 4, tyn, 100, 30,
                                Graphics.GetColorOfRGB(55, 55, 55), Graphics.RIGHT, 1);
                        g.ClearClip();
                    }
                    // カーソル
                    if (frame_ >= MAKET_ITEM_GET_END_FRAME2) {
                        // The cursor appears from frame 50, when confirm starts awarding the
                        // balance.
                        apdat_.resCom_.seb[21].Draw(g,
                                ret[WNDRET_RIGHT] - 17, ret[WNDRET_BOTTOM] - 14,
                                apdat_.resCom_.img, -1);
                    }
                    // タッチシーンを追加。
                    GameView.AddTouch(0x02);
                } else if (type_ == TYPE_OFFERWALL) {
                    ConnectForm.DrawConnect(g);
                }
            } finally {
                // 座標の原点元に戻す。
                g.SetOrigin(0, 0);
            }
        }

        /// <summary>
        /// 更新メソッド。
        /// </summary>
        /// <returns></returns>
        public override bool Update() {
            base.Update();
            if (type_ == TYPE_GET_TAP_JOY) {
                // SE演出
                if (frame_ == 0) {
                    // Plays once while frame_ is still 0, before it advances.
                    apdat_.PlaySe(28);
                }
                // アニメーション
                frame_ = (frame_ + 1) % int.MaxValue;
                // frame_ wraps at int.MaxValue like the other counters; the cursor animation
                // advances only once it is shown.
                if (frame_ >= MAKET_ITEM_GET_END_FRAME2) {
                    apdat_.resCom_.seb[21].Frame();
                }
                // 戻る
                if (canvas_.CheckKeyPulse(0x00100000)) {
                    // A confirm before frame 50 skips the animation to its end; the next confirm
                    // awards the balance.
                    if (frame_ < MAKET_ITEM_GET_END_FRAME2) {
                        frame_ = MAKET_ITEM_GET_END_FRAME2;
                    } else {
                        // Medals are added and saved before the same amount is subtracted from the
                        // singleton's balance.
                        apdat_.AddMedal(balance_);
                        apdat_.AutoSave();
                        tapjoy_.SubBalance(balance_);
                        return Pop();
                    }
                }
            } else if (type_ == TYPE_OFFERWALL) {
                // Polled every frame; any state other than Failed or Closed keeps the form open.
                Tapjoy.OfferState state = tapjoy_.GetOfferState();
                if (state == Tapjoy.OfferState.Failed) {
                    // On failure this form pops and an error dialog is pushed in its place.
                    Pop();
                    return Push(SubForm.MakeDialog(LT("通信に失敗しました")));
                }
                if (state == Tapjoy.OfferState.Closed) {
                    return Pop();
                }
            }
            return true;
        }

        /// <summary>
        /// 終了時に呼ばれる。
        /// </summary>
        /// <returns></returns>
        public override bool Finish() {
            base.Finish();
            // Releasing and clearing the shared resources makes a later reward form load them
            // again in its Init.
            if (resBilling_ != null) {
                resBilling_.Dispose();
            }
            resBilling_ = null;
            return true;
        }

        /// <summary>
        /// Tapjoyのボーナスを受け取る。
        /// </summary>
        /// <returns>成功した場合にtrue、失敗した場合にfalseを返す。</returns>
        public static bool AcquireBalance() {
            MyTapjoy tapjoy = MyTapjoy.GetInstance();
            // 現在の残高を調べる。
            if (tapjoy.GetBalance() <= 0) {
                return false;
            }
            // 同じフォームがスタックされているかどうか調べる。
            FormManager formMan = FormManager.GetInstance();
            // Scans the whole stack so a second reward form is never pushed; an offer-wall form
            // does not block one.
            for (int i = 0; i < formMan.GetFormsNum(); i++) {
                FormBase form = formMan.GetForm(i);
                if (form is TapjoyForm && ((TapjoyForm)form).type_ == TYPE_GET_TAP_JOY) {
                    return false;
                }
            }
            // TapjoyFormを遷移する。
            formMan.Push(new TapjoyForm(TYPE_GET_TAP_JOY));
            return true;
        }

        /// <summary>
        /// Tapjoyのオファーウォールを表示する。
        /// </summary>
        public static void ShowOfferwall() {
            MyTapjoy tapjoy = MyTapjoy.GetInstance();
            // 同じフォームがスタックされているかどうか調べる。
            FormManager formMan = FormManager.GetInstance();
            // The same duplicate check for the offer wall; a reward form does not block it.
            for (int i = 0; i < formMan.GetFormsNum(); i++) {
                FormBase form = formMan.GetForm(i);
                if (form is TapjoyForm && ((TapjoyForm)form).type_ == TYPE_OFFERWALL) {
                    return; // 既に画面が出ている場合はスルー。
                }
            }
            // TapjoyFormを遷移する。
            formMan.Push(new TapjoyForm(TYPE_OFFERWALL));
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
