// Stand-in for the maker's bririlin IApplication (bririlin.unity.ui): the app that the engine
// drives. The host calls Start once, then Update once a frame (input, coroutines, OnUpdate,
// OnDraw); Pause and Quit give OnSuspend/OnResume and OnDestroy.

using System.Collections;
using System.Collections.Generic;
using bririlin.unity.form;

namespace bririlin.unity.ui
{
	public abstract class IApplication
	{
		private static IApplication current_;
		private List<Stack<IEnumerator>> coroutines_ = new List<Stack<IEnumerator>>();
		private int viewportW_ = 240;
		private int viewportH_ = 240;
		private bool terminated_;
		private int orientation_;

		public static IApplication GetCurrentApp()
		{
			return current_;
		}

		protected void Init(IApplication app)
		{
			current_ = app;
		}

		protected virtual void OnCreate()
		{
		}

		protected virtual void OnUpdate()
		{
		}

		protected virtual void OnDraw()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnSuspend()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		public virtual FormManagerBase GetFormManager()
		{
			return null;
		}

		public string GetPackageName()
		{
			return "jp.bririlin.park";
		}

		// runs the routine a step per frame; a yielded IEnumerator runs to its end first
		public void StartCoroutine(IEnumerator routine)
		{
			Stack<IEnumerator> st = new Stack<IEnumerator>();
			st.Push(routine);
			coroutines_.Add(st);
		}

		public void SetViewport(int width, int height)
		{
			viewportW_ = width;
			viewportH_ = height;
		}

		public int GetViewportWidth()
		{
			return viewportW_;
		}

		public int GetViewportHeight()
		{
			return viewportH_;
		}

		// 0: portrait
		public int GetOrientation()
		{
			return orientation_;
		}

		public void SetOrientation(int orientation)
		{
			orientation_ = orientation;
		}

		public void Terminate()
		{
			terminated_ = true;
		}

		public bool IsTerminated()
		{
			return terminated_;
		}

		// host: first frame
		public void Start()
		{
			OnCreate();
		}

		// host: one frame
		public void Update()
		{
			Canvas.GetInstance().BeginFrame();
			StepCoroutines();
			OnUpdate();
			Graphics.BeginFrame();
			OnDraw();
		}

		// host: the app goes to the background (true) or comes back (false)
		public void Pause(bool pause)
		{
			FormManagerBase fm = GetFormManager();
			if (pause)
			{
				if (fm != null)
				{
					fm.Suspend();
				}
				OnSuspend();
			}
			else
			{
				if (fm != null)
				{
					fm.Resume();
				}
				OnResume();
			}
		}

		// host: the app ends
		public void Quit()
		{
			OnDestroy();
		}

		private void StepCoroutines()
		{
			for (int i = 0; i < coroutines_.Count; ++i)
			{
				Stack<IEnumerator> st = coroutines_[i];
				while (st.Count > 0)
				{
					IEnumerator e = st.Peek();
					if (!e.MoveNext())
					{
						st.Pop();
						continue;
					}
					if (e.Current is IEnumerator)
					{
						st.Push((IEnumerator)e.Current);
						continue;
					}
					break;
				}
			}
			coroutines_.RemoveAll(s => s.Count == 0);
		}
	}
}
