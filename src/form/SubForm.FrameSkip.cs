using UnityEngine;
using bririlin.unity.form;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        public bool IsFrameSkipOKType()
        {
            if (type_ == 52 ||
                type_ == 5 ||
                type_ == 82 ||
                type_ == 26 ||
                type_ == TYPE_DEVELOP_CHIP ||
                type_ == 84 ||
                type_ == TYPE_DISCOVER_ANIMAL)
            {
                return true;
            }
            return false;
        }
    }
}
