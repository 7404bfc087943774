/*
 * Base for data records: an id set to -1 and a 32-bit flag word read and changed bit by bit, with
 * every construction also storing the shared AppData instance in a static field.
 */
namespace data
{
    public class BaseData
    {
        //---------------------------------------
        //static
        //---------------------------------------
        internal static main.AppData apdat_;

        //---------------------------------------
        //非static
        //---------------------------------------
        public int id_;						// ID
        public int flag_;					// フラグ

        //---------------------------------------
        public BaseData()
        {
            apdat_ = main.AppData.GetInstance();
            id_ = -1;
            flag_ = 0;
        }

        //---------------------------------------
        /**
         * フラグをチェック
         * @param bit 調べたいビット
         * @return	対応するフラグが立っているならtrue、それ以外はfalse
         */
        //---------------------------------------
        public bool Check(int bit)
        {
            // The argument is a bit position, not a mask: Check(3) tests the value 8.
            return ((this.flag_ & (1 << bit)) != 0);
        }

        //---------------------------------------
        public bool CheckNotFind()
        {
            return false;
        }

        //---------------------------------------
        /**
         * フラグをONに
         * @param bit 変更するビット
         */
        //---------------------------------------
        public void FlagOn(int bit)
        {
            // Masking with 0x1f keeps the shift in 0..31, so FlagOn(33) sets bit 1.
            this.flag_ |= (1 << (bit & 0x1f));
        }

        //---------------------------------------
        /**
         * フラグをOFFに
         * @param bit 変更するビット
         */
        //---------------------------------------
        public void FlagOff(int bit)
        {
            // -1 XOR the bit gives its complement; with flag_ 5, FlagOff(2) leaves 5 & ~4 = 1.
            this.flag_ &= ((-1) ^ (1 << (bit & 0x1f)));
        }
    }
}
