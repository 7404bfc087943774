
/*
 * ExLong stores a long through ExSecureNumber. Both Set overloads return this, so calls can be
 * chained. Set(ExLong) copies the other object's current value rather than sharing its storage.
 */
namespace ext.util
{
    public sealed class ExLong : ExSecureNumber
    {
        public ExLong()
            : base(0L)
        {
        }

        public ExLong(long value)
            : base(value)
        {
        }

        public ExLong Set(long value)
        {
            SetLong(value);
            return this;
        }

        public ExLong Set(ExLong value)
        {
            SetLong(value.GetLong());
            return this;
        }

        public long Get()
        {
            return GetLong();
        }

        public void Add(long value)
        {
            Set(Get() + value);
        }
    }
}
