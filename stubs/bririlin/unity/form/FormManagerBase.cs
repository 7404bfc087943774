// Stand-in for the maker's bririlin FormManagerBase (bririlin.unity.form): the form stack.
// Execute runs the top form (PreUpdate, Update, Updated); OnDraw draws the stack from the
// bottom up (PreDraw, Draw, Drawn).

using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormManagerBase
	{
		// the screen's touch check, run on the top form before its update
		public static System.Action<FormBase> TouchCheck;

		private List<FormBase> forms_ = new List<FormBase>();
		private FormBase current_;
		private int targetFps_ = 30;
		private bool pause_;
		private bool drawing_;

		public FormManagerBase()
		{
		}

		// the app is in the background
		public bool IsPause()
		{
			return pause_;
		}

		internal void Suspend()
		{
			pause_ = true;
		}

		// the app is back: the top form resumes
		public virtual void Resume()
		{
			pause_ = false;
			FormBase top = GetTopForm();
			if (top != null && top.inited_)
			{
				top.Resume();
			}
		}

		// replaces the whole stack with one form
		public void ChangeCurrentForm(FormBase form, bool finish)
		{
			for (int i = forms_.Count - 1; i >= 0; --i)
			{
				FormBase f = forms_[i];
				forms_.RemoveAt(i);
				if (finish && f.inited_)
				{
					f.Finish();
				}
			}
			Push(form);
		}

		// the form starts (Init) when it first comes to the top
		public bool Push(FormBase form)
		{
			form.manager_ = this;
			form.inited_ = false;
			forms_.Add(form);
			return true;
		}

		// puts the form just above the given one (on top when that one is not on the stack)
		public bool Push(FormBase below, FormBase form)
		{
			int idx = forms_.IndexOf(below);
			if (idx < 0)
			{
				return Push(form);
			}
			form.manager_ = this;
			form.inited_ = false;
			forms_.Insert(idx + 1, form);
			return true;
		}

		// takes the top form off
		public bool Pop()
		{
			FormBase top = GetTopForm();
			if (top == null)
			{
				return false;
			}
			return Remove(top);
		}

		internal bool Remove(FormBase form)
		{
			int idx = forms_.IndexOf(form);
			if (idx < 0)
			{
				return false;
			}
			bool wasTop = idx == forms_.Count - 1;
			forms_.RemoveAt(idx);
			if (form.inited_)
			{
				form.Finish();
			}
			FormBase top = GetTopForm();
			if (wasTop && top != null)
			{
				top.needResume_ = true;
			}
			return true;
		}

		public bool RemoveAllForms()
		{
			while (forms_.Count > 0)
			{
				Remove(forms_[forms_.Count - 1]);
			}
			return true;
		}

		public FormBase GetForm(int index)
		{
			return forms_[index];
		}

		public int GetFormsNum()
		{
			return forms_.Count;
		}

		public FormBase GetTopForm()
		{
			if (forms_.Count == 0)
			{
				return null;
			}
			return forms_[forms_.Count - 1];
		}

		// the form being updated or drawn now
		public FormBase GetCurrentForm()
		{
			return current_ != null ? current_ : GetTopForm();
		}

		public void SetTargetFps(int fps)
		{
			targetFps_ = fps;
		}

		public int GetTargetFps()
		{
			return targetFps_;
		}

		// one frame of logic for the top form
		public void Execute()
		{
			Canvas cvs = Canvas.GetInstance();
			if (cvs.BackPressed)
			{
				cvs.BackPressed = false;
				if (DoTerminationDialog())
				{
					RemoveAllForms();
				}
			}
			FormBase top = GetTopForm();
			if (top == null)
			{
				IApplication.GetCurrentApp().Terminate();
				return;
			}
			PreUpdate();
			top = GetTopForm();
			if (top != null)
			{
				current_ = top;
				try
				{
					if (!top.inited_)
					{
						top.inited_ = true;
						top.needResume_ = false;
						top.Init();
						top.ApplySoftLabel();
					}
					else if (top.needResume_)
					{
						top.needResume_ = false;
						top.Resume();
					}
					if (GetTopForm() == top && TouchCheck != null)
					{
						TouchCheck(top);
					}
					if (GetTopForm() == top)
					{
						top.Update();
					}
				}
				finally
				{
					current_ = null;
				}
			}
			Updated();
		}

		public void OnDraw()
		{
			PreDraw();
			DrawAllForms();
			Drawn();
		}

		// draws every started form from the bottom of the stack up
		// (called again by a form while the stack is drawn, it draws nothing: the forms under that one are drawn already)
		public void DrawAllForms()
		{
			if (drawing_)
			{
				return;
			}
			Graphics g = Graphics.GetFrameGraphics();
			FormBase[] forms = forms_.ToArray();
			FormBase current = current_;
			drawing_ = true;
			try
			{
				for (int i = 0; i < forms.Length; ++i)
				{
					if (!forms[i].inited_)
					{
						continue;
					}
					current_ = forms[i];
					try
					{
						g.SetOrigin(0, 0);
						forms[i].Draw(g);
					}
					finally
					{
						// a form that draws the stack in its update is still the current form after
						current_ = current;
					}
				}
			}
			finally
			{
				drawing_ = false;
			}
		}

		protected virtual void PreUpdate()
		{
		}

		protected virtual void Updated()
		{
		}

		protected virtual void PreDraw()
		{
		}

		protected virtual void Drawn()
		{
		}

		// asked when the host sends "back"; true ends the app
		protected virtual bool DoTerminationDialog()
		{
			return true;
		}
	}
}
