
/*
 * ExInt stores an int through ExSecureNumber's long storage. Add wraps on int overflow, since C#
 * arithmetic is unchecked by default.
 */
namespace ext.util
{
    public sealed class ExInt : ExSecureNumber
    {
        public ExInt()
            : base(0)
        {
        }

        public ExInt(int value)
            : base(value)
        {
        }

        public void Set(int value)
        {
            SetLong(value);
        }

        public int Get()
        {
            return (int)GetLong();
        }

        public void Add(int value)
        {
            Set(Get() + value);
        }
    }

}
