/*
 * The base for the Ex number wrappers holds its value in a SecureLong. Each SetLong replaces it
 * with a new SecureLong, and GetLong reads it back.
 */
using bririlin.unity.util;

namespace ext.util
{
    public abstract class ExSecureNumber
    {
        private SecureLong value_;

        public ExSecureNumber(long value)
        {
            this.SetLong(value);
        }

        public override string ToString()
        {
            return "" + GetLong();
        }

        internal void SetLong(long value)
        {
            this.value_ = new SecureLong(value);
        }

        internal long GetLong()
        {
            return value_.Get();
        }

        /// <summary>
        /// The hash comes from object identity, not from the stored value.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
