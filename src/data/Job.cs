using java.io;
using java.lang;
using bririlin.unity.util;
namespace data
{
	//職業
	public class Job:BaseData
	{
		public int hp_;            //現状意味のないパラメータ
		public string name_;
		public int income_;
		public int staminaBoost_;
		public int vehicleId_;      //移動に利用する乗り物
		public int needGender_;    //#依頼主の性別
		public int needAge_;      //#依頼主の年齢
		public int needParam1_;    //必要項目1
		public int needParam2_;    //必要項目2
		public int needParam3_;    //必要項目3
		public int needParam4_;    //必要項目4
		public string explain_;    //説明文
		public int speedBoost_;    //速度補正
		public bool firstDiscover_;   //初めての条件で発見した時true
		public int lv_;            //現在のレベル
		
		/// <summary>
		/// Leaves apdat_ unset and all fields at their defaults. Load is not called.
		/// </summary>
		public Job()
		{}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="data.Job"/> class.
		/// </summary>
		public Job(int id, string src)
		{
			Init();
			id_ = id;
			Load(src);
		}
		
		/// <summary>
		/// Load the specified src.
		/// </summary>
		public void Load(string src)
		{
			// There are 13 columns: id, name, income, stamina boost, vehicle id, gender, age, four
			// need params, explanation and a discovery flag. A short row fails on the index.
			int pointer = 0;
			string[] tokens = StringUtil.Split(src, "\t");
			
			id_ = JInteger.ParseInt(tokens[pointer++]);
			
			name_ = tokens[pointer++];
			
			income_ = JInteger.ParseInt(tokens[pointer++]);
			
			staminaBoost_ = JInteger.ParseInt(tokens[pointer++]);
			
			vehicleId_ = JInteger.ParseInt(tokens[pointer++]);
			
			needGender_ = JInteger.ParseInt(tokens[pointer++]);
			needAge_ = JInteger.ParseInt(tokens[pointer++]);
			
			needParam1_ = JInteger.ParseInt(tokens[pointer++]);
			needParam2_ = JInteger.ParseInt(tokens[pointer++]);
			needParam3_ = JInteger.ParseInt(tokens[pointer++]);
			needParam4_ = JInteger.ParseInt(tokens[pointer++]);
			
			explain_ = tokens[pointer++];
			
			// Any non-empty text in the last column sets the flag. Only an empty column clears it.
			if (tokens[pointer++] != string.Empty) {
				firstDiscover_ = true;
			} else {
				firstDiscover_ = false;
			}
		}
		
		/// <summary>
		/// Loads the reward.
		/// </summary>
		/// <returns>
		/// The reward.
		/// </returns>
		public int[] LoadReward(string str_1, string str_2, string str_3, string str_4)
		{
			int[] reward;
			int rewardCheck = 0;
			int specialCheck = 0;
			
			rewardCheck = JInteger.ParseInt(str_1);
			
			// A zero or negative first value returns null, so callers must check. Otherwise the
			// two rewards are read from str_3 and str_4.
			if (rewardCheck <= 0) {
				reward = null;
			} else {
				int rewardNum = 2;
				reward = new int[rewardNum];
				for (int i = 0; i < rewardNum; i++) {
					reward[i] = - 1;
				}
				
				specialCheck = JInteger.ParseInt(str_2);
				
				reward[0] = JInteger.ParseInt(str_3);
				reward[1] = JInteger.ParseInt(str_4);
				
			}
			return reward;
		}
		
		
		
		
		private void Init()
		{
			if (BaseData.apdat_ == null) {
				BaseData.apdat_ = main.AppData.GetInstance();
			}
			
			hp_ = 0;
			lv_ = 0;
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>
		/// The name.
		/// </returns>
		public string GetName()
		{
			string ret = string.Empty;
			// Reads the name from the shared job table by id_, not this instance's name_.
			// Concatenating with Empty turns a null name into "".
			ret += main.AppData.GetTargetJob(id_).name_;
			return ret;
		}
		
		
		
		public void Copy(Job j)
		{
			// The need fields, id_ and lv_ are not copied.
			j.hp_ = hp_;
			j.name_ = name_;
			j.income_ = income_;
			j.staminaBoost_ = staminaBoost_;
			j.vehicleId_ = vehicleId_;
			j.explain_ = explain_;    //説明文
			j.speedBoost_ = speedBoost_;    //速度補正
			j.firstDiscover_ = firstDiscover_;   //初めての条件で発見した時true
		}
		
		
		
		public void Serialize(OutputStream os)
		{
			// lv_ is the only saved field, stored as a short. Deserialize must read it the same
			// way.
			StreamUtil.WriteShort(os, (short)lv_);
		}
		
		public void Deserialize(InputStream stream)
		{
			lv_ = StreamUtil.ReadShort(stream);
		}
		
		
		/// <summary>
		/// Gets the income.
		/// </summary>
		/// <returns>
		/// The income.
		/// </returns>
		public int GetIncome()
		{
			int ret = income_;
			return ret;
		}
		
		/// <summary>
		/// Gets the lv.
		/// </summary>
		/// <returns>
		/// The lv.
		/// </returns>
		public int GetLv()
		{
			int ret = lv_;
			return ret;
		}
		
		/// <summary>
		/// Gets the stamina boost.
		/// </summary>
		/// <returns>
		/// The stamina boost.
		/// </returns>
		public int GetStaminaBoost()
		{
			return staminaBoost_;
		}
		
		/// <summary>
		/// Gets the vehicle identifier.
		/// </summary>
		/// <returns>
		/// The vehicle identifier.
		/// </returns>
		public int GetVehicleId()
		{
			return vehicleId_;
		}
		
		/// <summary>
		/// Gets the need parameter.
		/// </summary>
		/// <returns>
		/// The need parameter.
		/// </returns>
		public int[] GetNeedParam()
		{
			// Returns a new array each call, in the order param 1 to 4.
			int[] param = new int[4];
			param[0] = needParam1_;
			param[1] = needParam2_;
			param[2] = needParam3_;
			param[3] = needParam4_;
			return param;
		}
		
		/// <summary>
		/// Discover vehicle
		/// </summary>
		/// <returns>
		/// The vehicle avail.
		/// </returns>
		public bool GetVehicleAvail()
		{
			bool ret = false;
			// -1 means no vehicle is needed. Any other value must be a valid index into
			// discoverVehicleList_.
			if(vehicleId_ == -1) {
				ret = true;
			} else if (form.GameForm.discoverVehicleList_[vehicleId_]) {
				ret = true;
			}
			return ret;
		}
		
		public string GetVehicleName()
		{
			Vehicle vehicle = main.AppData.GetTargetVehicle(vehicleId_);
			return vehicle.name_;
		}
		
		
	}
}
