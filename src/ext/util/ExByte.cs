
/*
 * ExByte stores an sbyte through ExSecureNumber's long storage and casts it back on Get.
 */
namespace ext.util
{
    public sealed class ExByte : ExSecureNumber
    {
        public ExByte()
            : base((long)0)
        {
        }

        public ExByte(sbyte value)
            : base(value)
        {
        }

        public void Set(sbyte value)
        {
            SetLong(value);
        }

        public sbyte Get()
        {
            return (sbyte)GetLong();
        }

        /// <summary>
        /// The sum is cast to sbyte, so it wraps: 127 + 1 gives -128.
        /// </summary>
        public void Add(sbyte value)
        {
            Set((sbyte)(Get() + value));
        }
    }

}
