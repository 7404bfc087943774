/*
 * Shows either a list of up to USER_MAX randomly picked registered players to visit, or a visitor
 * ranking, and fetches both from the online service on a background thread. Init starts the first
 * request. Run does the network work, stores results in userList_ or rankList_, then sets
 * threadState_ to success or failure. _update polls that state each frame to clear it, show an
 * error dialog, or, after a download, initialise the game form again and pop. Touch regions
 * registered in _draw feed select_ and command_ back through GetTouchValue and SetTouchValue.
 */
using System;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.io;
using bririlin.unity.util;
using bririlin.common.cfg;
using form;
using surface;
using java.lang;
using java.util;

namespace system.form {

    /// <summary>
    /// 対戦・ランキングフォーム。
    /// </summary>
    public class MatchForm : MyFormBase, JRunnable {

        /// <summary>
        /// フォームID。
        /// </summary>
        public const int FORMID_MATCH = 904;

        /// <summary>
        /// 画面のタイプ(対戦)。
        /// </summary>
        public const int TYPE_MATCHING = 0;

        /// <summary>
        /// 画面のタイプ(ランキング)。
        /// </summary>
        public const int TYPE_RANKING = 1;

        /// <summary>
        /// スレッドのタイプ(対戦)。
        /// </summary>
        private const int THTYPE_MATCHING = 0;

        /// <summary>
        /// スレッドのタイプ(ランキング)。
        /// </summary>
        private const int THTYPE_RANKING = 1;

        /// <summary>
        /// スレッドのタイプ(ダウンロード)。
        /// </summary>
        private const int THTYPE_DOWNLOAD = 2;

        /// <summary>
        /// スレッドの状態(なし)。
        /// </summary>
        private const int THSTATE_NONE = 0;

        /// <summary>
        /// スレッドの状態(実行中)。
        /// </summary>
        private const int THSTATE_RUN = 1;

        /// <summary>
        /// スレッドの状態(完了)。
        /// </summary>
        private const int THSTATE_SUCCESS = 2;

        /// <summary>
        /// スレッドの状態(失敗)。
        /// </summary>
        private const int THSTATE_FAILURE = 3;

        /// <summary>
        /// 表示するタイプ。
        /// </summary>
        public int type_;

        /// <summary>
        /// 次のアップデートで画面を遷移した時に、
        /// Draw()で表示されないようにするためのフラグ。
        /// フォーム'0'(ゲームフォーム)遷移時は、'Game#Init()'の後にDraw(表示)されてしまうため必要。
        /// </summary>
        public bool untilActiveHide_;

        /// <summary>
        /// 現在選択している位置。
        /// typeマッチングのときはuserリストのインデックス。USER_MAXのときはコマンドを選択している。
        /// </summary>
        private int select_;

        /// <summary>
        /// 現在のコマンド位置(type == TYPE_MATCHING)。
        /// </summary>
        private int command_;

        /// <summary>
        /// 描画起点(コントローラで移動させるためにフィールドとしている)。
        /// </summary>
        private int x_, y_;

        /// <summary>
        /// アニメーション等、フォームのループを管理するカウンター。
        /// </summary>
        private int loopCounter_;

        /// <summary>
        /// このフレームで描画を行ったか。
        /// 各画面の移行のタイミングで、見えない描画が行われるので必要。
        /// </summary>
        private bool draw_;

        /// <summary>
        /// 対戦する相手のオブジェクト。
        /// </summary>
        private UserRecord dlUser_;

        /// <summary>
        /// スレッドのタイプ。
        /// </summary>
        private int threadType_;

        /// <summary>
        /// スレッドの状態。
        /// </summary>
        private int threadState_;

        /// <summary>
        /// スレッドが投げたエラー文字列。
        /// </summary>
        private string error_;

        /// <summary>
        /// 使用中の通信用スレッド。
        /// </summary>
        private JThread th_;

        /// <summary>
        /// アップロードするセーブデータ。
        /// </summary>
        private static byte[] upload_ = null;

        /// <summary>
        /// 対戦相手リスト。
        /// </summary>
        private UserRecord[] userList_ = new UserRecord[0];

        /// <summary>
        /// 対戦相手リスト最大数。
        /// </summary>
        internal int USER_MAX = 3;

        /// <summary>
        /// ランキングリスト最大数。
        /// </summary>
        internal int TOPRANK_MAX = 7;

        /// <summary>
        /// ランキングリスト。
        /// rankList_[0] : TOPランキングリスト。
        /// rankList_[1] : 自分のランキングリスト。
        /// </summary>
        private UserRecord[][] rankList_ = JTool.MakeArray<UserRecord[][]>(2, 0);

        /// <summary>
        /// デフォルトコンストラクタ(遷移時にDeserializeした為)。
        /// </summary>
        public MatchForm()
            : base(FORMID_MATCH) {
            // Starts hidden so nothing is drawn until the first Update clears the flag; type_
            // keeps its default 0, which is TYPE_MATCHING.
            this.untilActiveHide_ = true;
        }

        /// <summary>
        /// コンストラクタ(フォーム遷移時に使用する)。
        /// </summary>
        public MatchForm(int type)
            : base(FORMID_MATCH) {
            this.type_ = type;
            this.select_ = 0;
            // Keeps Draw from showing this form before _update has run once.
            this.untilActiveHide_ = true;
        }

        /// <summary>
        /// 設定情報。{'SoftLabelのNo.(左)', 'SoftLabelのNo.(右)', '描画Y軸のOffset値'}
        /// </summary>
        private static readonly int[][] configData_ = {
			new int[]{      0,      1,      13}, // TYPE_MATCHING
			new int[]{      0,      1,      13}, // TYPE_RANKING
		};

        /// <summary>
        /// 情報出力用。
        /// </summary>
        /// <returns>フォーム名 + type_</returns>
        public override string ToString() {
            return "MatchForm:" + type_;
        }

        /// <summary>
        /// 初回に一度だけ呼ばれる。
        /// </summary>
        /// <returns></returns>
        public override bool Init() {
            base.Init();
            // The first request starts at once: a ranking form fetches ranks and any other type
            // fetches the match list, and until Run ends _draw shows only the connecting image.
            ThreadStart(type_ == TYPE_RANKING ? THTYPE_RANKING : THTYPE_MATCHING);
            return true;
        }

        /// <summary>
        /// 描画。
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g) {
            base.Draw(g);
            // 座標の原点を移動する。
            int x = x_;
            int y = y_;
            // The extra vertical offset from configData_ applies only while form 0 is the game
            // form; it is 13 pixels for either type.
            if (this.formMan_.GetForm(0) == this.apdat_.frmGame_) {
                y += configData_[type_][2];
            }
            // The layout is 240 by 240 and is centred on a larger game area, so a 320 by 400 area
            // moves the origin by (320 - 240) / 2 = 40 and (400 - 240) / 2 = 80.
            if (this.view_.GetGameWidth() > 240 || this.view_.GetGameHeight() > 240) {
                x += (this.view_.GetGameWidth() - 240) / 2;
                y += (this.view_.GetGameHeight() - 240) / 2;
            }
            g.SetOrigin(x, y);
            // Any exception from _draw is swallowed, and finally resets the origin so later forms
            // draw from 0, 0.
            try {
                _draw(g);
            } catch (System.Exception) {
                // 原因不明のエラーは無視する。
            } finally {
                // 座標の原点元に戻す。
                g.SetOrigin(0, 0);
            }
        }

        /// <summary>
        /// 描画。
        /// </summary>
        /// <param name="g"></param>
        private void _draw(Graphics g) {
            // untilActiveHide_がtrueの間は描画しない。
            if (untilActiveHide_) {
                return;
            }
            // 自分が最前面で表示されていない時は
            if (!apdat_.IsTopForm(this)) {
                // 前面フォームがSubFormか調べる。
                FormBase top = formMan_.GetTopForm();
                // Only forms with id 8 are treated as SubForm; any other form on top stops this
                // one from drawing.
                if (top.GetId() != 8) {
                    return;
                }
                // 前面がメニュー、又は自分がシーンなら描画してよい。
                SubForm topSub = (SubForm)top;
                // A SubForm on top still allows drawing when it is a menu or when its type_ equals
                // this form's type_.
                if (!topSub.IsMenu() && topSub.type_ != type_) {
                    return;
                }
                // さらに前面にメニューがあるなら何もしない。
                for (int i = formMan_.GetFormsNum() - 2; i >= 0; i--) {
                    top = formMan_.GetForm(i);
                    // 自分まで走査が到達したら何もしない。
                    if (top == this) {
                        break;
                    }
                    // 他のフォームがメニューなら何もしない。
                    if (top.GetId() != 8 || !((SubForm)top).IsMenu()) {
                        return;
                    }
                }
            }
            // 自分がActiveではないなら何もしない。
            if (!Active()) {
                return;
            }
            // 通信中はconnect画像だけを描画して終了。
            if (threadState_ != THSTATE_NONE && !draw_) {
                // Reached only while a request runs before the first full frame; once draw_ is set
                // below, later requests draw the whole screen and add the connecting image at the
                // end.
                ConnectForm.DrawConnect(g);
                return;
            }
            // draw_ is never reset, so after the first full frame the screen stays visible through
            // later refreshes.
            draw_ = true;
            // typeによって処理が異なる。
            if (type_ == TYPE_MATCHING) {
                // 枠線
                int[] ret0 = DrawWindow(g,  226, 220, "全国の旅館", 8, 24, 21, 0);
                g.SetColor(0x3c, 0x64, 0xc8);
                g.DrawString("訪問する旅館を選びましょう", 120, GetBoxHeaderY(ret0[WNDRET_BOX_TOP]), Graphics.HCENTER);
                // リスト表示
                int left, top, axis;
                left = ret0[WNDRET_BOX_LEFT];
                // The list starts 2 pixels below the box top.
                top = ret0[WNDRET_BOX_TOP] + 2;
                int width = ret0[WNDRET_BOX_RIGHT] - left;
                // Rows are 51 pixels apart and the last one is 54 high, so three rows give (3 - 1)
                // * 51 + 54 = 156 pixels.
                int height = (USER_MAX - 1) * 51 + 54;
                // Three stacked fills, each one pixel smaller, leave a dark edge at right and
                // bottom, then a mid tone, then the lighter face inset by one pixel.
                g.SetColor(0x33, 0x19, 0x12);
                g.FillRect(left, top, width, height);
                g.SetColor(0x6c, 0x39, 0x2e);
                g.FillRect(left, top, width - 1, height - 1);
                g.SetColor(0xa8, 0x5f, 0x50);
                g.FillRect(left + 1, top + 1, width - 2, height - 2);
                for (int i = 0; i < USER_MAX; i++) {
                    // Slots past the fetched list get null and are drawn as empty placeholders, so
                    // USER_MAX rows always show.
                    UserRecord user = i < userList_.Length ? userList_[i] : null;
                    // 画像
                    g.SetColor(0x83, 0x44, 0x37);
                    g.FillRect(left + 2, top + 2, 50, 50);
                    if (user != null) {
                        // The image sits one pixel inside its 50 by 50 frame.
                        g.DrawImage(userList_[i].image_, left + 3, top + 3);
                    } else {
                        g.SetColor(0xee, 0xce, 0x95);
                        g.FillRect(left + 3, top + 3, 48, 48);
                    }
                    // 情報
                    axis = left + 54 - 1;
                    // The info panel starts one pixel left of the image frame's right edge and
                    // runs to 2 pixels short of the box's right side.
                    g.SetColor(0x83, 0x44, 0x37);
                    g.FillRect(axis, top + 2, ret0[WNDRET_BOX_RIGHT] - axis - 2, 50);
                    if (user != null) {
                        g.SetColor(0xfe, 0xf2, 0xde);
                        g.FillRect(axis + 1, top + 3, ret0[WNDRET_BOX_RIGHT] - axis - 4, 48);
                        int axisL = axis + 10;
                        int axisR = ret0[WNDRET_BOX_RIGHT] - 4 - 10;
                        int axisY = top + 5;
                        g.SetColor(0x3c, 0x64, 0xc8);
                        g.DrawString(user.innName_, axisL, axisY);
                        g.SetColor(0x1e, 0x1e, 0x1e);
                        // The owner name is right-aligned 15 pixels left of the country, which is
                        // right-aligned at axisR.
                        g.DrawString(user.name_, axisR - 15, axisY, Graphics.RIGHT);
                        g.SetColor(0x3c, 0xc8, 0x64);
                        g.DrawString(user.country_, axisR, axisY, Graphics.RIGHT);
                        axisY += 16;
                        g.SetColor(0x1e, 0x1e, 0x1e);
                        // Year and month are shown one higher than stored, each formatted with
                        // width 2.
                        g.DrawString(Format(user.year_ + 1, 2) + "年" + Format(user.month_ + 1, 2) + "月", axisL, axisY);
                        g.DrawString(YEN(user.money_), axisR, axisY, Graphics.RIGHT);
                        axisY += 16;
                        g.SetColor(0x3c, 0x64, 0xc8);
                        g.DrawString("訪問者", axisL, axisY);
                        g.SetColor(0x1e, 0x1e, 0x1e);
                        g.DrawString(user.visitor_ + " 人", axisR, axisY, Graphics.RIGHT);
                        // タッチパネル
                        if (threadState_ == THSTATE_NONE) {
                            // Touch regions exist only while no request runs, so taps during a
                            // request do nothing; each row's value 0x00020000 | i carries its
                            // index, which SetTouchValue stores into select_.
                            GameView.AddTouch(g, 0x0A,
                                    left, top, width, 54,
                                    0x00020000 | i,
                                    TouchOption.Create(0x10));
                        }
                    } else {
                        g.SetColor(0xee, 0xce, 0x95);
                        g.FillRect(axis + 1, top + 3, ret0[WNDRET_BOX_RIGHT] - axis - 4, 48);
                    }
                    // コマンドカーソル
                    if (i == select_ && threadState_ == THSTATE_NONE) {
                        // The cursor marks the selected row and is hidden while a request runs.
                        apdat_.resCom_.seb[7].Draw(g,
                                ret0[WNDRET_RIGHT] - 12, top + 10,
                                apdat_.resCom_.img, -1);
                    }
                    // Steps to the next row with the same 51 pixel spacing used for height.
                    top += 51;
                }
                // コマンド
                top = GetBoxFooterY(ret0[WNDRET_BOX_BOTTOM]);
                // The two commands sit on the footer line below the box.
                int[] ret1 = null;
                g.SetColor(0, 0, 0);
                // A command is highlighted only when select_ is on the command row (USER_MAX),
                // command_ points at it and no request runs.
                ret1 = DrawCommand(g, "リストを更新", 65, top, Graphics.HCENTER, select_ == USER_MAX && command_ == 0 && threadState_ == THSTATE_NONE, 10, select_ == USER_MAX && command_ == 0 && threadState_ == THSTATE_NONE);
                if (threadState_ == THSTATE_NONE) {
                    // Both buttons set select_ to USER_MAX and carry an extra value in the
                    // 0x00030000 category, which GetTouchValue and SetTouchValue map to command_:
                    // 0 for refresh, 1 for ranking.
                    GameView.AddTouch(g, 0x02,
                            ret1[0], ret1[1], ret1[2], ret1[3],
                            0x00020000 | USER_MAX,
                            TouchOption.Create().ExtendValues(0x00030000));
                }
                ret1 = DrawCommand(g, "ランキング", 175, top, Graphics.HCENTER, select_ == USER_MAX && command_ == 1 && threadState_ == THSTATE_NONE, 10, select_ == USER_MAX && command_ == 1 && threadState_ == THSTATE_NONE);
                if (threadState_ == THSTATE_NONE) {
                    GameView.AddTouch(g, 0x02,
                            ret1[0], ret1[1], ret1[2], ret1[3],
                            0x00020000 | USER_MAX,
                            TouchOption.Create().ExtendValues(0x00030001));
                }
                // 通信中メッセージ。
                if (threadState_ != THSTATE_NONE) {
                    // During a refresh the old list stays visible under the connecting image.
                    ConnectForm.DrawConnect(g);
                }
            } else if (type_ == TYPE_RANKING) {
                // 枠線
                int[] ret0 = DrawWindow(g, 
                        226, 220,
                        "訪問者ランキング",
                        8, 24, 21,
                        WNDFLAG_BOX);
                // Header and rows share a left edge 10 pixels inside the box; the owner column is
                // centred at 133 pixels from it.
                int axisL = ret0[WNDRET_BOX_LEFT] + 10;
                int axisT = GetBoxHeaderY(ret0[WNDRET_BOX_TOP]);
                g.SetColor(0x3c, 0x64, 0xc8);
                g.DrawString("人気の旅館TOP" + TOPRANK_MAX,
                        axisL, axisT);
                g.DrawString("女将",
                        axisL + 115 + 18, axisT, Graphics.HCENTER);
                g.DrawString("訪問者",
                        ret0[WNDRET_BOX_RIGHT] - 5, axisT, Graphics.RIGHT);
                // Rows start 11 pixels below the box top and are 21 pixels apart, with a separator
                // 12 pixels under each row's text.
                axisT = ret0[WNDRET_BOX_TOP] + 11;
                for (int i = 0; i < TOPRANK_MAX; i++) {
                    // Slots past the fetched ranking stay empty but still get their separator
                    // line.
                    UserRecord user = i < rankList_[0].Length ? rankList_[0][i] : null;
                    g.SetColor(0xce, 0xbb, 0x99);
                    g.DrawLine(axisL - 1, axisT + 12,
                            ret0[WNDRET_BOX_RIGHT] - 10, axisT + 12, 1f);
                    if (user != null) {
                        g.SetColor(0x3c, 0x64, 0xc8);
                        // The rank label appears only when it differs from the previous row, so
                        // ranks 1, 2, 2, 4 show as 1位, 2位, blank, 4位.
                        if (i == 0 || rankList_[0][i - 1].rank_ != user.rank_) {
                            g.DrawString(user.rank_ + "位", axisL, axisT);
                        }
                        g.SetColor(0x1e, 0x1e, 0x1e);
                        g.DrawString(user.innName_,
                                axisL + 24 + 42, axisT, Graphics.HCENTER);
                        g.SetColor(0x3c, 0x64, 0xc8);
                        g.DrawString(user.name_,
                                axisL + 115 + 18, axisT, Graphics.HCENTER);
                        g.SetColor(0x1e, 0x1e, 0x1e);
                        g.DrawString(user.visitor_ + "人",
                                ret0[WNDRET_BOX_RIGHT] - 10, axisT, Graphics.RIGHT);
                    }
                    axisT += 21;
                }
                // 下部メッセージ
                axisT = GetBoxFooterY(ret0[WNDRET_BOX_BOTTOM]);
                // The player's own entry is the first record of the second list and is shown only
                // if the ranking returned one.
                if (rankList_[1].Length > 0) {
                    UserRecord user = rankList_[1][0];
                    g.SetColor(0, 0, 0);
                    g.DrawString2("貴方の旅館は <co=60,100,200>" + Comma(user.visitor_) + "人</co>に訪問され <co=60,100,200>" + user.rank_ + "位</co>です",
                            120, axisT, Graphics.HCENTER);
                }
                // 通信中メッセージ。
                if (threadState_ != THSTATE_NONE) {
                    // Ranking rows drawn so far stay visible under the connecting image while a
                    // request runs.
                    ConnectForm.DrawConnect(g);
                }
            }
        }

        /// <summary>
        /// 終了時に呼ばれる。
        /// </summary>
        /// <returns></returns>
        public override bool Finish() {
            base.Finish();
            return true;
        }

        /// <summary>
        /// 戻った時に呼ばれる。
        /// </summary>
        /// <returns></returns>
        public override bool Resume() {
            base.Resume();
            return true;
        }

        /// <summary>
        /// 更新メソッド。
        /// </summary>
        /// <returns></returns>
        public override bool Update() {
            base.Update();
            // _update runs first so that SetSoftlabel sees the thread state it leaves behind.
            bool result = _update();
            SetSoftlabel();
            return result;
        }

        /// <summary>
        /// 更新メソッド。
        /// </summary>
        /// <returns></returns>
        private bool _update() {
            // 以降のDrawで描画を許可する。
            untilActiveHide_ = false;
            // ThreadStartで起動した通信スレッドが終わるまで、Updateはここで終了。
            if (threadState_ != THSTATE_NONE) {
                // Input handling is skipped for the whole frame while a request runs; a finished
                // request is reset to THSTATE_NONE here, on the form's own update, before input
                // resumes.
                switch (threadState_) {
                    case THSTATE_RUN: {
                        // まだ完了していない。
                        return true;
                    }
                    case THSTATE_SUCCESS: {
                        // 完了した。
                        threadState_ = THSTATE_NONE;
                        // ダウンロードならフォーム0を初期化して対戦着替えを行う。
                        if (threadType_ == THTYPE_DOWNLOAD) {
                            // After a download, whose data Run has written to the record store,
                            // the game form is initialised again and this form pops itself.
                            apdat_.frmGame_.Init();
                            return Pop();
                        }
                        break;
                    }
                    case THSTATE_FAILURE: {
                        // 失敗した。
                        threadState_ = THSTATE_NONE;
                        if (Config.PRINT) {
                            Log.Info(error_, null);
                        }
                        // The error text from Run is shown in a dialog; in matching mode the form
                        // stays open so the list can be refreshed again.
                        Push(SubForm.MakeDialog(error_));
                        // ランキング時はそのままフォームを終了。
                        if (type_ == TYPE_RANKING) {
                            // A ranking form pops itself right after pushing the dialog.
                            return Pop();
                        }
                        break;
                    }
                }
            }
            // アニメーションカウンタ。
            loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
            // The counter above wraps to 0 rather than overflowing: from int.MaxValue - 1 the next
            // value is int.MaxValue % int.MaxValue = 0; these two animations advance once per
            // update.
            apdat_.resCom_.seb[7].Frame();
            apdat_.resCom_.seb[8].Frame();
            // フォームの種類別処理。
            if (type_ == TYPE_MATCHING) {
                // num counts the USER_MAX rows plus the command row, whose index is USER_MAX.
                int num = USER_MAX + 1;
                // コマンド移動
                if (canvas_.CheckKeyRepeat(0x00020000)) {
                    // Selection wraps both ways: with USER_MAX 3, num is 4, so up from 0 gives (0
                    // - 1 + 4) % 4 = 3, the command row, and down from 3 gives 0.
                    select_ = (select_ - 1 + num) % num;
                } else if (canvas_.CheckKeyRepeat(0x00080000)) {
                    select_ = (select_ + 1 + num) % num;
                }
                // 決定
                if (canvas_.CheckKeyPulse(0x00100000)) {
                    // On the command row command_ picks the action: 0 refreshes the list, 1 opens
                    // a ranking form on top.
                    if (select_ == num - 1) {
                        if (command_ == 0) {
                            ThreadStart(THTYPE_MATCHING);
                        } else if (command_ == 1) {
                            return Push(new MatchForm(TYPE_RANKING));
                        }
                    } else if (select_ < userList_.Length) {
                        // Rows past the fetched list are ignored; a filled row becomes the
                        // download target that Run reads.
                        dlUser_ = userList_[select_];
                        ThreadStart(THTYPE_DOWNLOAD);
                    }
                }
                // 戻る
                else if (apdat_.IsPushSoftLabel(1)) {
                    // The back label is checked only when confirm was not pressed in the same
                    // frame.
                    return Pop();
                }
            } else if (type_ == TYPE_RANKING) {
                // 戻る
                if (apdat_.IsPushSoftLabel(1)) {
                    return Pop();
                }
            }
            return true;
        }

        /// <summary>
        /// システムコマンド描画。
        /// </summary>
        public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor,
                bool active, int margin, bool cursor) {
            // Passes this form and loopCounter_ to the shared drawer and returns its rectangle,
            // which the AddTouch calls read as x, y, width and height.
            return apdat_.DrawCommand(g, str, x, y, anchor,
                    active, margin, cursor, this, loopCounter_);
        }

        /// <summary>
        /// タッチパネルの値取得。
        /// </summary>
        /// <param name="type">タッチシーンに登録した時の値。(Touch.add()の第2引数)</param>
        /// <param name="index">現在のタッチインデックス。</param>
        /// <returns></returns>
        public override int GetTouchValue(int type, int index) {
            // Only the upper 16 bits pick the category, so 0x00020002 reads select_ and 0x00030001
            // reads command_; any other category goes to the base class.
            type &= unchecked((int)0xFFFF0000);
            switch (type) {
                case 0x00020000:
                    return select_;
                case 0x00030000:
                    return command_;
                default:
                    return base.GetTouchValue(type, index);
            }
        }

        /// <summary>
        /// タッチパネルの値代入。
        /// </summary>
        /// <param name="type">タッチシーンに登録した時の値。(Touch.add()の第2引数)</param>
        /// <param name="value">現在のタッチインデックス。</param>
        public override void SetTouchValue(int type, int value) {
            // The same mask applies on write, so the low bits of type are ignored and value is
            // stored as given.
            type &= unchecked((int)0xFFFF0000);
            switch (type) {
                case 0x00020000:
                    select_ = value;
                    break;
                case 0x00030000:
                    command_ = value;
                    break;
                default:
                    base.SetTouchValue(type, value);
                    break;
            }
        }

        /// <summary>
        /// 選択状態の時にボタンが押された場合に呼ばれるメソッド。
        /// </summary>
        /// <returns>処理がされればtrue、なければfalseを返すこと</returns>
        public override bool CheckMainWindow() {
            return false;
        }

        /// <summary>
        /// ソフトウェアラベル表示。
        /// </summary>
        public void SetSoftlabel() {
            // Labels come from configData_ by type; while a request runs both sides use entry 0.
            int left = configData_[type_][0];
            int right = configData_[type_][1];
            if (threadState_ != THSTATE_NONE) {
                left = right = 0;
            }
            SetSoftLabel(main.AppData.softLabels_[left], main.AppData.softLabels_[right], null, null);
        }

        /// <summary>
        /// 引数の値にしたがってスレッドを起動する。
        /// </summary>
        public void ThreadStart(int type) {
            // The state is set before the thread starts so the next _update already sees
            // THSTATE_RUN; threadType_ and threadState_ describe a single request, and a new call
            // replaces them.
            threadType_ = type;
            threadState_ = THSTATE_RUN;
            error_ = null;
            th_ = new JThread(this);
            th_.Start();
        }

        /// <summary>
        /// 通信用スレッド。
        /// </summary>
        public void Run() {
            try {
                // ログインしていない場合はログインする。
                BririlinService service = BririlinService.GetInstance();
                if (!service.IsLogin()) {
                    service.ConnectLogin(true, false);
                }
                // アップロードデータがあればアップロードする。
                if (upload_ != null) {
                    // A pending save in upload_ is sent first, with the first long of the system
                    // save and record 0, and then cleared so it goes out only once.
                    GameDataRecord up = new GameDataRecord(0, true);
                    up.Add("v0", apdat_.sysSave_.lngs[0]);
                    up.Add("d0", upload_);
                    up.Add("d1", RecordStore.ReadRecord(0, 0));
                    up.Add("is_alive", 1L);
                    service.ConnectGameData(up);
                    upload_ = null;
                }
                if (threadType_ == THTYPE_MATCHING) {
                    string select = "friendid, number, v0";
                    // Only players with matching pid, not banned, alive and registered are
                    // searched, keyed on v0 with the player's own v0 passed as both bounds.
                    string where = "pid=" + Config.PID + ", ban=0, is_alive=1, reg_friend=1";
                    // SQLサーバの仕様上、登録友達は、craeterテーブルのユーザーデータを
                    // 取得できないので別々の処理で取得する。
                    // 登録友達を取得する。
                    GameDataRecord[] regRecords = service.ConnectGameDataSearch(select, where, null, "v0", apdat_.sysSave_.lngs[0], apdat_.sysSave_.lngs[0], 0L, "50,50", 2);
                    // 自分を除いた、対戦相手の候補の重みを作る。
                    int friendId = JInteger.ParseInt(service.GetFriendId());
                    // Each returned record gets weight 100 except the player's own, which stays 0
                    // and can never be picked.
                    int[] weights = new int[regRecords.Length];
                    for (int i = 0; i < regRecords.Length; i++) {
                        int friend = regRecords[i].GetFriendId();
                        if (friend == friendId) {
                            continue;
                        }
                        weights[i] = 100;
                    }

                    // USER_MAX人になるまでランダムに登録友達を選択する。
                    Vector selects = new Vector();
                    // Weighted draw without replacement: sum the weights, draw n below the total,
                    // take the first record whose running sum exceeds n, then zero its weight.
                    // With weights {100, 0, 100} and n = 150 the sums are 100, 100, 200, so index
                    // 2 is chosen. It stops early once all weights are 0, which gives fewer than
                    // USER_MAX entries.
                    for (int i = 0; i < USER_MAX; i++) {
                        int total = 0;
                        for (int j = 0; j < weights.Length; j++) {
                            total += weights[j];
                        }
                        if (total <= 0) {
                            break;
                        }
                        int n = main.AppData.Random(total);
                        total = 0;
                        for (int j = 0; j < weights.Length; j++) {
                            total += weights[j];
                            if (n < total) {
                                selects.AddElement(regRecords[j]);
                                weights[j] = 0;
                                break;
                            }
                        }
                    }
                    // 旅館情報を取得する。
                    GameDataRecord[] instances = new GameDataRecord[selects.Size()];
                    // Each pick becomes a request, by friend id and number, for visitors, inn
                    // name, date string, image, country and user name.
                    for (int i = 0; i < selects.Size(); i++) {
                        GameDataRecord reg = (GameDataRecord)selects.ElementAt(i);
                        int asker = reg.GetFriendId();
                        int asked = reg.GetNumber();
                        GameDataRecord instance = new GameDataRecord(asker, asked, true);
                        instance.Add("v1");
                        instance.Add("s0");
                        instance.Add("s1");
                        instance.Add("d0");
                        instance.Add("country");
                        instance.Add("t_user.name");
                        instances[i] = instance;
                    }
                    // All requests go out in one call, and the returned array replaces the request
                    // array.
                    instances = service.ConnectGameData(instances);
                    // 表示用のデータに変換する。
                    UserRecord[] records = new UserRecord[instances.Length];
                    for (int i = 0; i < records.Length; i++) {
                        GameDataRecord record = instances[i];
                        UserRecord instance = new UserRecord();
                        instance.friendId_ = record.GetFriendId();
                        instance.number_ = record.GetNumber();
                        instance.visitor_ = (int)record.GetValue("v1");
                        instance.innName_ = record.GetString("s0");
                        instance.country_ = record.GetString("country");
                        instance.name_ = record.GetString("t_user.name");
                        instance.image_ = Image.Load(record.GetData("d0"),
                                Image.Format.Default, Image.Filter.Default);
                        // s1 holds comma-separated year, month, week and money, read in that
                        // order.
                        string[] date = StringUtil.Split(record.GetString("s1"), ",");
                        instance.year_ = JInteger.ParseInt(date[0]);
                        instance.month_ = JInteger.ParseInt(date[1]);
                        instance.week_ = JInteger.ParseInt(date[2]);
                        instance.money_ = JLong.ParseLong(date[3]);
                        records[i] = instance;
                    }
                    // The list is replaced in one assignment after every record is built, so _draw
                    // sees either the old list or the new one.
                    userList_ = records;
                } else if (threadType_ == THTYPE_RANKING) {
                    string select = "friendid, number, v0, t_user.name, s0";
                    string where = "pid=" + Config.PID + ", ban=0, is_alive=1";
                    // Each returned array becomes the matching row of rankList_: the top entries
                    // first, then the player's own entry.
                    GameDataRecord[][] results = service.ConnectGameDataRanking(service.GetFriendId(),
                            select, where, "v0", JString.ValueOf(TOPRANK_MAX), true, null);
                    for (int i = 0; i < results.Length; i++) {
                        rankList_[i] = new UserRecord[results[i].Length];
                        for (int j = 0; j < rankList_[i].Length; j++) {
                            GameDataRecord result = results[i][j];
                            UserRecord record = rankList_[i][j] = new UserRecord();
                            record.friendId_ = result.GetFriendId();
                            record.number_ = result.GetNumber();
                            record.visitor_ = (int)result.GetValue("v0");
                            record.name_ = result.GetString("t_user.name");
                            record.innName_ = result.GetString("s0");
                            // _rank comes from the ranking result and drives the tie handling in
                            // _draw.
                            record.rank_ = (int)result.GetValue("_rank");
                            // 名前を取得できなかったら--にする。
                            if (record.name_ == null) {
                                record.name_ = "--";
                            }
                        }
                    }
                } else if (threadType_ == THTYPE_DOWNLOAD) {
                    // 相手のデータをダウンロードする。
                    GameDataRecord download = new GameDataRecord(dlUser_.friendId_, dlUser_.number_, true);
                    // The visit asks the server to store v1+1 in the target's v1 and returns its
                    // d1 data, which is written to record 0.
                    download.Add("v1", "v1+1");
                    download.Add("d1");
                    download.Add("v1");
                    download = service.ConnectGameData(download);
                    byte[] dat = download.GetData("d1");
                    RecordStore.WriteRecord(0, 0, dat);
                }
                // スレッドのステータスを終了にする。
                threadState_ = THSTATE_SUCCESS;
                // Success is set only after the results are stored, so _update sees it once the
                // data is in place.
                return;
            } catch (System.Exception) {
                // The error text is taken from the HTTP layer before the failure state is set, so
                // _update finds error_ ready when it reacts.
                error_ = Http.PopErrorText();
                threadState_ = THSTATE_FAILURE;
                th_ = null;
                return;
            } finally {
                th_ = null;
            }
        }

        /**
         * 対戦用ユーザー情報
         */
        private class UserRecord {
            /// <summary>
            /// One record type serves both modes: matching fills date, money, country and image,
            /// and ranking fills rank_.
            /// </summary>
            public int rank_;
            public int friendId_;
            public int number_;
            public int visitor_;
            public string innName_;
            public int year_;
            public int month_;
            public int week_;
            public long money_;
            public string country_;
            public string name_;
            public Image image_;
        }

        /// <summary>
        /// MyFormBaseクラスで、Equalsがオーバーライドされているので、
        /// HashCodeのエラー回避のため実装する。
        /// </summary>
        /// <returns>Object.GetHashCode()の値</returns>
        public override int GetHashCode() {
            return base.GetHashCode();
        }

    }
}
