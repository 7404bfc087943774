/*
 * Describes one placed event area on a grid. The constructor stores the origin and kind, then
 * FirstSetData fills in a size plus human slots and option points from per-kind tables. capacity_
 * and maxAmount_ are both taken from the number of human slots. Each slot is an int[TEMP_ALL] read
 * through the TEMP_ indices, with coordinates already offset by the origin, and an attend id is
 * just an index into humanPoint_. Callers read targets, facing, action state and time per attend
 * id and mark slots ready, and IsStartOk reports when enough are ready. Serialize and Deserialize
 * share one field order.
 */
using main;
using System;
using form;
using java.io;
using java.util;
using bririlin.unity.util;

namespace data
{
	public class EventArea : BaseData
	{
		// イベントの種類
		public const int KIND_SOCCER = 0;
		public const int KIND_SOCCER_R = 1;
		public const int KIND_TAIKYOKU = 2;
		public const int KIND_HANABI = 3;
		public const int KIND_HANABI_R = 4;
		public const int KIND_NAWATOBI = 5;
		public const int KIND_DRONE = 6;
		public const int KIND_CAR = 9;
		public const int KIND_CAMERA = 10;
		public const int KIND_SHABON = 12;
		public const int KIND_ALL = 13;
		
		// 人の種類
		public const int HUMAN_TYPE_NORMAL = 0;
		public const int HUMAN_TYPE_HOST = 1;
		public const int HUMAN_TYPE_GUEST = 2;

		// 利用できるかチェック
		public const int AVAIL_OK = 0;
		public const int AVAIL_NG = 1;	// 使用中エラー

		// 準備
		public const int READY_OK= 0;
		public const int READY_NG= 1;
		
		// AddHumanPointに渡す値(実態はint[]の配列の添え字)
		public const int TEMP_TYPE = 0;
		public const int TEMP_X = 1;
		public const int TEMP_Y = 2;
		public const int TEMP_AVAIL = 3;
		public const int TEMP_DIRECTION = 5;
		public const int TEMP_READY = 6;
		public const int TEMP_ACT_STATE = 7;
		public const int TEMP_ACT_TIME = 8;
		public const int TEMP_ALL = 9;
		
		// オプションポイント
		public const int OPTION_SOCCER_BALL = 0;
		public const int OPTION_DRONE = 1;
		public const int OPTION_CAR = 2;
		public const int OPTION_ALL = 3;

		// オプションの動き
		public const int OPTION_MOVE_SOCCER_BALL = 0;
		public const int OPTION_MOVE_DRONE = 1;
		public const int OPTION_MOVE_CAR= 2;
		public const int OPTION_MOVE_All= 3;

		public int productId_;
		public int x_;
		public int y_;
		public int capacity_;	// イベントエリアの収容数
		public int attendId_;	// 参加するID

		/// <summary>
		/// Each element is an int[TEMP_ALL]; AddHumanPoint and AddEventOption leave index 4 at 0.
		/// </summary>
		public Vector<int[]> humanPoint_ = new Vector<int[]>();
		public Vector<int[]> optionPoint_ = new Vector<int[]>();

		public int w_;
		public int h_;

		public int kind_; 

		public int maxAmount_;

		/// <summary>
		/// Result buffer of GetEventExp, holding type at [0] and amount at [1]; each call returns
		/// this same array, so a later call overwrites values a caller still holds.
		/// </summary>
		public int[] tExp = new int[2];

		public EventArea()
		{
			Init();
		}

		public EventArea(int kind, int x, int y)
		{
			Init();
			x_ = x;
			y_ = y;
			kind_ = kind;
			// Must follow setting x_ and y_, because each added point is offset by the origin;
			// capacity is read afterwards since it counts the points just added.
			FirstSetData();
			capacity_ = GetCapacityAmount();
			SetProductId();
			maxAmount_ = capacity_;
		}

		/// <summary>
		/// Does not clear humanPoint_ or optionPoint_, so a second call on a filled area keeps its
		/// points.
		/// </summary>
		public void Init()
		{
			x_= 0;
			y_ = 0;
			w_ = 0;
			h_ = 0;
			kind_ = KIND_SOCCER;
			attendId_ = 0;
			maxAmount_ = 0; 
		}

		/// <summary>
		/// With the area at (10, 5), offset (4, 0) is stored as (14, 5), marked available and not
		/// yet ready.
		/// </summary>
		public void AddHumanPoint(int humanType, int x, int y, int dir, int act_state, int act_time)
		{
			int[] temp = new int[TEMP_ALL];
			temp[TEMP_TYPE]= humanType;
			temp[TEMP_X] = x_ + x;
			temp[TEMP_Y] = y_ + y;
			temp[TEMP_AVAIL] = AVAIL_OK;
			temp[TEMP_DIRECTION] = dir;
			temp[TEMP_READY] = READY_NG;
			temp[TEMP_ACT_STATE] = act_state;
			temp[TEMP_ACT_TIME] = act_time;
			humanPoint_.AddElement(temp);
		}


		public void SetArea(int w, int h)
		{
			w_ = w;
			h_ = h;
		}

		// 方角(0-3)
		// 北 ⇒ 3
		// 東 ⇒ 0
		// 南 ⇒ 1
		// 西 ⇒ 2
		public void FirstSetData()
		{
			// Cases are raw kind numbers matching the KIND_ constants. Kinds with no case, such as
			// 7, 8, 11 or KIND_ALL, get no size and no points, so capacity_ is 0 and
			// EnableEventArea returns false.
			switch (kind_)
			{
				case 0://サッカー
					{
						SetArea(4, 1);
						// After the offset come facing (0-3, as in the table above), action state
						// and action time.
						AddHumanPoint(HUMAN_TYPE_NORMAL, 4, 0, 3, 7, 170);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 0, 1, 7, 170);
						AddEventOption(OPTION_SOCCER_BALL, 4, 0, OPTION_MOVE_SOCCER_BALL, 160, 9999);
						break;
					}
				case 1://サッカー
					{
						// Same layout as kind 0 turned on its side: width and height swap and the
						// offsets move to the y axis.
						SetArea(1, 4);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 4, 0, 7, 170);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 0, 2, 7, 170);
						AddEventOption(OPTION_SOCCER_BALL, 0, 4, OPTION_MOVE_SOCCER_BALL, 160, 9999);
						break;
					}
				case 2://太鼓
					{
						SetArea(4, 4);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 2, 0, 2, 29, 160);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 3, 0, 29, 160);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 1, 3, 0, 29, 160);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 2, 3, 0, 29, 160);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 3, 3, 0, 29, 160);
						break;
					}
				case 5://スーパーボールすくい
					{
						SetArea(1, 1);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 0, 1, 25, 220);
						break;
					}

				case 10:// 写真撮影
					{
						SetArea(1, 1);
						// Facing is drawn once when the area is built and then stays fixed for
						// this slot.
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 0, AppData.Random(4), 26, 120);
						break;
					}
				case 12:// シャボン玉
					{
						SetArea(1, 1);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 0, 0, 27, 100);
						break;
					}
				case 9: // 車のレース
					{
						SetArea(4, 4);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 3, 0, 3, 28, 130);
						AddEventOption(OPTION_CAR, 3, 0, OPTION_MOVE_CAR, 120, 9999);
						break;
					}
				// 花火エリア
				case 3:	
					{

						SetArea(2, 1);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 0, 1, 21, 170);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 1, 0, 3, 21, 170);
						break;
					}				
				case 4:	// 花火エリア
					{

						SetArea(1, 2);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 1, 0, 21, 170);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0, 0, 2, 21, 170);
						break;
					}
				case 6://ドローンレース
					{
						SetArea(3, 3);
						AddHumanPoint(HUMAN_TYPE_NORMAL, 0	, 3, 1, 28, 220);
						AddEventOption(OPTION_DRONE, 0, 3, OPTION_MOVE_DRONE, 220, 9999);
						break;
					}

				default:
					break;
			}
		}


		public void AddEventOption(int type, int x, int y, int moveType, int time, int dammy)
		{
			int[] temp = new int[EventArea.TEMP_ALL];
			temp[EventArea.TEMP_TYPE] = type;
			temp[EventArea.TEMP_X] = x_ + x;
			temp[EventArea.TEMP_Y] = y_ + y;
			temp[EventArea.TEMP_AVAIL] = EventArea.AVAIL_OK;
			// Options have no facing, ready flag or action state, so those entries hold -1.
			temp[EventArea.TEMP_DIRECTION] = -1;
			temp[EventArea.TEMP_READY] = -1;
			temp[EventArea.TEMP_ACT_STATE] = -1;
			temp[EventArea.TEMP_ACT_TIME] = time;
			optionPoint_.AddElement(temp);

		}


		// return true: 実行できる
		public bool EnableEventArea()
		{
			bool flag = false;
			
			if (capacity_ > 0)
			{
				flag = true;
			}
			return flag;
		}

		public int GetCapacityAmount()
		{
			int capacity = humanPoint_.Size();
			return capacity;
		}

		public void SetProductId()
		{	
			// Takes the next id from the game-wide counter, then advances it; the modulo takes the
			// counter from int.MaxValue - 1 back to 0.
			productId_ = GameForm.totalEventAreaProductId_;
			GameForm.totalEventAreaProductId_ = (++GameForm.totalEventAreaProductId_) % int.MaxValue;
		}


		// true:　選択させるイベントがある false: 選択させないイベント
		public bool CheckHaveOption()
		{
			if(optionPoint_.Size() >0){
				return true;
			}
			return false;
		}


		// シリアライズ
		public void Serialize(OutputStream os)
		{
			// Layout: an int productId; bytes x, y, w and h; a short kind; an int count with
			// TEMP_ALL ints per human point; the same for option points; then bytes maxAmount,
			// capacity and attendId. The byte casts keep only the low 8 bits of those values.
			StreamUtil.WriteInt(os, productId_);
			StreamUtil.WriteByte(os, (byte)x_);
			StreamUtil.WriteByte(os, (byte)y_);
			StreamUtil.WriteByte(os, (byte)w_);
			StreamUtil.WriteByte(os, (byte)h_);
			StreamUtil.WriteShort(os, (short)kind_);

			StreamUtil.WriteInt(os, humanPoint_.Size());

			for (int j = 0; j < humanPoint_.Size(); j++)
			{
				int[] selected = humanPoint_.ElementAt(j);
				for (int i = 0; i < EventArea.TEMP_ALL; i++)
				{
					StreamUtil.WriteInt(os, selected[i]);
				}
			}

			StreamUtil.WriteInt(os, optionPoint_.Size());
			for (int j = 0; j < optionPoint_.Size(); j++)
			{
				for (int i = 0; i < TEMP_ALL; i++)
				{
					int[] selected = optionPoint_.ElementAt(j);
					StreamUtil.WriteInt(os, selected[i]);
				}
			}

			StreamUtil.WriteByte(os, (byte)maxAmount_);
			StreamUtil.WriteByte(os, (byte)capacity_);
			StreamUtil.WriteByte(os, (byte)attendId_);
		}

		// デシリアライズ
		public void Deserialize(InputStream stream)
		{

			// The point lists are not cleared first, so points read here join any already present;
			// the parameterless constructor leaves them empty.
			productId_ = StreamUtil.ReadInt(stream);

			x_ = StreamUtil.ReadByte(stream);
			y_ = StreamUtil.ReadByte(stream);
			w_ = StreamUtil.ReadByte(stream);
			h_ = StreamUtil.ReadByte(stream);
			kind_ = StreamUtil.ReadShort(stream);

			int pointSize = 0;
			pointSize = StreamUtil.ReadInt(stream);

			for (int j = 0; j < pointSize; j++)
			{
				int[] temp = new int[EventArea.TEMP_ALL];
				for (int i = 0; i < EventArea.TEMP_ALL; i++)
				{
					temp[i] = StreamUtil.ReadInt(stream);
				}
				humanPoint_.InsertElementAt(temp, j);
			}

			//option
			pointSize = 0;
			pointSize = StreamUtil.ReadInt(stream);
			for (int j = 0; j < pointSize; j++)
			{
				int[] temp = new int[EventArea.TEMP_ALL];
				for (int i = 0; i < EventArea.TEMP_ALL; i++)
				{
					temp[i] = StreamUtil.ReadInt(stream);
				}
				optionPoint_.InsertElementAt(temp, j);
			}

			maxAmount_ = StreamUtil.ReadByte(stream);
			capacity_ = StreamUtil.ReadByte(stream);
			attendId_ = StreamUtil.ReadByte(stream);

		}

		// 指定した参加IDの目的地の座標を返す
		public int[] GetHumanArrivePos(int attendId)
		{
			// attendId indexes humanPoint_ directly; a new array with the stored absolute x and y
			// is returned on each call.
			int[] pos = new int[2];
			int[] point = humanPoint_.ElementAt(attendId);

			pos[0] = point[TEMP_X];
			pos[1] = point[TEMP_Y];

			return pos;
		}
		// 指定した参加IDの目的地での向きを返す
		public int GetHumanArriveDir(int attendId)
		{
			int dir = 0;
			int[] point;
			point = humanPoint_.ElementAt(attendId);
			dir = point[TEMP_DIRECTION];

			return dir;
		}

		// 準備状態を設定
		public int SetHumanArriveReady(int attendId, int ready)
		{
			int arg = 0;
			
			// Writes into the stored slot array itself; the return value is always 0.
			humanPoint_.ElementAt(attendId)[TEMP_READY] = ready;

			return arg;
		}

		// 全員が用意ができ次第開始する処理
		public bool IsStartOk()
		{
			bool flag = false;
			int readyCount = 0;
			int[] point;
			for (int i = 0; i < humanPoint_.Size(); i++)
			{
				point = humanPoint_.ElementAt(i);
				if (point[EventArea.TEMP_READY] == EventArea.READY_OK)
				{
					readyCount++;
				}
			}
			// maxAmount_ equals the slot count at construction, so with 5 drum slots all 5 must
			// hold READY_OK; any other ready value counts as not ready.
			if (readyCount == maxAmount_)
			{
				flag = true;
			}
			return flag;
		}

		// イベント中の状態を返す
		public int GetEventState(int attendId)
		{
			int[] point = humanPoint_.ElementAt(attendId);
			return point[TEMP_ACT_STATE];
		}

		public int GetEventTime(int attendId)
		{
			int[] point = humanPoint_.ElementAt(attendId);
			return point[TEMP_ACT_TIME];
		}

		// オプションの時間を返す
		public int GetOptionTime()
		{
			// Reads only the first option point, so at least one must exist; CheckHaveOption tells
			// whether one does.
			int[] point = optionPoint_.ElementAt(0);
			return point[TEMP_ACT_TIME];
		}
		// オプションの種類を返す
		public int GetOptionKind()
		{
			int[] point = optionPoint_.ElementAt(0);
			return point[TEMP_TYPE];
		}

		// 経験値
		public int[] GetEventExp()
		{
			// Every case writes type 0 and only the amount differs; kinds with no case get 20.
			switch (kind_)
			{
			case KIND_SOCCER:
				{
					SetExp(0, 20);
					break;
				}
			case KIND_SOCCER_R:
				{
					SetExp(0, 20);
					break;
				}
			case KIND_TAIKYOKU:
				{
					SetExp(0, 50);
					break;
				}
			case KIND_NAWATOBI:
				{
					SetExp(0, 20);
					break;
				}
			case KIND_DRONE:
				{
					SetExp(0, 100);
					break;
				}
			case KIND_CAMERA:
				{
					SetExp(0, 30);
					break;
				}
			case KIND_HANABI:
				{
					SetExp(0, 20);
					break;
				}
			case KIND_HANABI_R:
				{
					SetExp(0, 20);
					break;
				}
			case KIND_CAR:
				{
					SetExp(0, 80);
					break;
				}
			case KIND_SHABON:
				{
					SetExp(0, 50);
					break;
				}
			default:
				{
					SetExp(0, 20);
					break;
				}
			}
		
			return tExp;
		}

		public void SetExp(int type, int amount)
		{
			tExp[0] = type;
			tExp[1] = amount;
		}

	}
}
