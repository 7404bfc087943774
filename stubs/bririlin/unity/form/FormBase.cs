// Stand-in for the maker's bririlin FormBase (bririlin.unity.form): one screen on the form stack.
// The FormManagerBase calls Init once, then Update and Draw each frame, Resume when the form
// is on top again, and Finish when it leaves the stack.

using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.surface;

namespace bririlin.unity.form
{
	public class FormBase
	{
		private int id_;
		internal bool inited_;
		internal bool needResume_;
		internal FormManagerBase manager_;
		private string softLabelL_ = string.Empty;
		private string softLabelR_ = string.Empty;
		private Dictionary<int, int> touchValues_ = new Dictionary<int, int>();

		public FormBase(int id)
		{
			id_ = id;
		}

		public int GetId()
		{
			return id_;
		}

		public virtual bool Init()
		{
			return true;
		}

		public virtual bool Update()
		{
			return true;
		}

		public virtual void Draw(Graphics g)
		{
		}

		public virtual bool Resume()
		{
			ApplySoftLabel();
			return true;
		}

		public virtual bool Finish()
		{
			return true;
		}

		public virtual bool OnTouchEvent(TouchEvent e)
		{
			return true;
		}

		// value kept for a touch type (upper 16 bits of a touch value)
		public virtual int GetTouchValue(int type, int index)
		{
			int v;
			if (touchValues_.TryGetValue(type & -65536, out v))
			{
				return v;
			}
			return -1;
		}

		public virtual void SetTouchValue(int type, int value)
		{
			touchValues_[type & -65536] = value;
		}

		// pushes a form on the stack above this one
		public bool Push(FormBase form)
		{
			return GetManager().Push(this, form);
		}

		// takes this form off the stack
		public bool Pop()
		{
			return GetManager().Remove(this);
		}

		public void SetSoftLabel(string left, string right, Image leftImage, Image rightImage)
		{
			softLabelL_ = left;
			softLabelR_ = right;
			FormManagerBase fm = GetManager();
			if (fm.GetTopForm() == this || fm.GetTopForm() == null)
			{
				ApplySoftLabel();
			}
		}

		internal void ApplySoftLabel()
		{
			Canvas.GetInstance().SetSoftLabel(softLabelL_, softLabelR_, null, null);
		}

		private FormManagerBase GetManager()
		{
			if (manager_ != null)
			{
				return manager_;
			}
			return IApplication.GetCurrentApp().GetFormManager();
		}
	}
}
