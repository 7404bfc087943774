/*
 * Declares the input and editing state of GameForm: camera and zoom, menu and build-list
 * selection, touch tracking, placement targets, cursor, road drawing, digging and talk timers.
 * Nearly all fields are static, so any GameForm code reads and writes them directly and they
 * outlive one form. The four instance fields (buildPaintMode_, showInfoPopup_, nowAreaAmount_,
 * digAddFrame_) are per form. -1 and int.MaxValue mark "unset" for selections, roads, touches and
 * cursors. For example, cancelling a road in Update sets setRoadModeVal_ and nowSetRoadKind_ back
 * to -1.
 */
using bririlin.unity.form;
using data;
using game;

namespace form
{
	// GameForm の操作状態: カメラ、タッチ、建設モード、道、カーソル
	public partial class GameForm : MyFormBase
	{
		// カメラ・拡大率
		public static float camX_ = 0f;
		public static float camY_ = 0f;
		public static int scale_ = 100;
		public static int pinchScaleValue_ = 130;
		public static int[] getScaleRange_tmp = new int[2];
		public static bool drawScaleInfo_ = false;
		public static bool cameraAutoScrollOn_ = false;
		public static bool resetCameraPosition_ = false;
		public static float scrollCamX_ = 0f;
		public static float scrollCamY_ = 0f;
		public static float scrollValX_ = 0f;
		public static float scrollValY_ = 0f;
		public static float dxSum_ = 0f;
		public static float dySum_ = 0f;

		// メニュー・リスト
		public static new int select_ = -1;
		public static int preSelect_ = -1;
		public static int readyValue_ = -1;
		/// <summary>
		/// Update treats 1 as the build menu. Draw shows the time button only at 0.
		/// </summary>
		public static int menuMode_ = 0;
		public static bool menuOnOff_ = true;
		public static int areaMenuSelect_ = 0;
		public static int buildMode_ = 0;
		public int buildPaintMode_ = 0;
		/// <summary>
		/// Starts at -2. Update builds a preview only when this is 2.
		/// </summary>
		public static int buildSelect_ = -2;
		public static int buildSelectFrame_ = 0;
		public static int buildSortType_ = 0;
		/// <summary>
		/// Update previews a chip only on tabs below 4. Cancelling a road sets this to 6.
		/// </summary>
		public static int tabChipSelect_ = 0;
		public static bool showBuildDetail_ = false;
		public static bool showSortMenu_ = false;
		public static bool sortBuildListFlag_ = true;
		/// <summary>
		/// These start true, so the first Update rebuilds the chip lists and settable positions
		/// once.
		/// </summary>
		public static bool countExistChipFlag_ = true;
		public static bool culcSettablePosFlag_ = true;
		/// <summary>
		/// Counts down in Update; reaching 0 triggers CulcSetablePos.
		/// </summary>
		public static int culcSettablePosWait_ = 0;
		public static int showIndex_ = 0;
		public static int scrollValue_ = 0;
		public static int makeInfoScroll_ = 0;
		public static bool makeInfoDrag_ = false;
		public static float nowSlide_ = 0f;
		public static bool bottomInfoShow_ = true;
		public static bool cantTouchBottomInfo_ = false;
		public int showInfoPopup_ = 0;
		public static bool noHaveDontShowCursor_ = false;
		public static bool alphaEnable_ = true;

		// タッチ
		public static int beforeTouchType_ = 0;
		public static bool nowDrag_ = false;
		public static bool nowTouchRect_ = false;
		public static bool touchBuildDrag_ = false;
		public static bool touchDragCamera_ = false;
		public static bool touchAreaActionEnable_ = false;
		public static bool blockTouchCantUse_ = false;
		public static int touchChipFocusOffReady_ = 0;
		public static int touchChipProductId_1_ = -1;
		public static int touchChipProductId_2_ = -1;
		/// <summary>
		/// int.MaxValue marks that no touch position has been recorded.
		/// </summary>
		public static int touchStartX_ = int.MaxValue;
		public static int touchStartY_ = int.MaxValue;
		public static int touchEndX_ = int.MaxValue;
		public static int touchEndY_ = int.MaxValue;
		public static int oldTouchX_ = -1;
		public static int oldTouchY_ = -1;
		public static Human touchHuman_ = null;
		public static Animal touchAnimal_ = null;
		public static Chip touchChip_ = null;
		public static int testTouchX = 0;
		public static int testTouchY = 0;
		public static int testAnimalX = 0;
		public static int testAnimalY = 0;
		public static int testAnimalW = 0;
		public static int testAnimalH = 0;
		public static int testHumanX = 0;
		public static int testHumanY = 0;
		public static int testHumanW = 0;
		public static int testHumanH = 0;

		// 設置対象
		public static Block cursorBlock_ = null;
		/// <summary>
		/// Update prefers this block over cursorBlock_ for the preview. EndReplaceArea swaps it out
		/// temporarily.
		/// </summary>
		public static Block targetBlock_ = null;
		public static Block targetBlockTemp_ = null;
		public static Block placeBlock_ = null;
		public static Block reservBreakBlock_ = null;
		public static Block nowSetBlock_ = null;
		public static Chip nowSetChip_ = null;
		public static Chip targetChip_ = null;
		public static Chip targetChipTemp_ = null;
		public static Item buryItemNow_ = null;
		/// <summary>
		/// -1 means no area is being placed, which the build preview needs. StartReplaceArea sets
		/// this to the old area's kind.
		/// </summary>
		public static int nowSetArea_ = -1;
		public int nowAreaAmount_ = 0;
		public static int[] targetBlockDragStart_ = new int[] { int.MaxValue, int.MaxValue };
		public static bool targetBlockNullFlag_ = false;
		public static int tempBlock_x_temp = -1;
		public static int tempBlock_y_temp = -1;
		/// <summary>
		/// Toggled by Update between 3 and 2, and copied onto each new preview chip.
		/// </summary>
		public static int tempChipDir_ = 3;
		public static int replaceChipDir_ = -1;
		public static int replaceChipPID_ = -1;
		/// <summary>
		/// Decremented each frame while it is 0 or more, ending at -1.
		/// </summary>
		public static int invalidReplace_ = -1;
		public static double reservePlaceBlockX_ = -1;
		public static double reservePlaceBlockY_ = -1;
		public static double reservePlaceBlockZ_ = -1;
		public static int reservePlaceBlockArrayX_ = -1;
		public static int reservePlaceBlockArrayY_ = -1;
		public static int reservePlaceBlockArrayZ_ = -1;
		public static bool dontSetChip_ = false;
		public static bool dontdontSetChip_ = false;
		public static bool dontSetArea_ = false;
		public static bool dontBreakTargetChip_ = false;
		public static bool dontChangeTargetBlock_ = false;
		public static bool setAreaNG_ = false;
		public static bool setHakkutuArea_ = false;
		public static bool setOnlyEat_ = false;
		public static bool setOnlyPlay_ = false;
		public static int setChipFrame_ = 0;
		public static bool showChipArea_ = false;
		public static bool changePaintModeRect_ = false;
		public static int crashPerFrame_ = 1;
		public static bool constNow_ = false;
		public static int constX_ = 0;
		public static int constY_ = 0;

		// カーソル
		public static bool cantSelectCursor_ = false;
		public static bool enableCursorMove_ = true;
		public static bool showCursorFlag_ = false;
		/// <summary>
		/// int.MaxValue marks no dummy cursor position.
		/// </summary>
		public static int dummyCursorX_ = int.MaxValue;
		public static int dummyCursorY_ = int.MaxValue;
		public static int cursorDrawFrame_ = 0;
		public static int touchCursorDrawFrame_ = 0;

		// 道
		public static int nowSetRoadKind_ = -1;
		public static int setRoadModeVal_ = -1;
		public static int setRoadStartX_ = -1;
		public static int setRoadStartY_ = -1;
		public static int setRoadEndX_ = -1;
		public static int setRoadEndY_ = -1;
		public static bool setRoadEndFlag_ = false;
		public static bool inTouchRoad_ = false;
		public static bool touchRoadPoint_ = false;
		public static bool reservTouchRoadPoint_ = false;
		public static bool resetRoad_ = false;
		public static int resetRoadX_ = -1;
		public static int resetRoadY_ = -1;
		public static bool dontSetRoad_ = false;
		public static bool dontSetRoad2_ = false;
		public static int needSetRoadDig = 1;

		// 掘る
		public static int digFrame_ = 0;
		public int digAddFrame_ = 0;
		/// <summary>
		/// 0 is the shovel. Tools 1 to 4 are bombs: odd tools are size 3, even tools size 5, and
		/// tools from 3 up are rare.
		/// </summary>
		public static int nowSelectDigTool_ = 0;
		public static int needDigAreaPower_ = 5;
		public static int showDigPower_ = 0;
		public static int useDigPoint_ = 0;
		public static int showUseDigPointFrame_ = 0;

		// 会話・表示
		public static int showTalk3_ = 0;
		public static int showTalk4_ = 0;
		public static int showTalk5_ = 0;
		public static int showTalk6_ = 0;
		public static int showTalk22_ = 0;
		public static int showTalk30_ = 0;
		public static int showTalk31_ = 0;
		public static int showSpotInfoTime_ = 0;
	}
}
