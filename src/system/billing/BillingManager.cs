/*
 * Keeps a queue of pending grants, locked because several threads may use it. The queue is drained
 * either by showing a receipt screen for each grant or by granting at once. Restore walks the
 * store's purchases, queues each one not yet received, and then drains the queue with screens.
 */
using appstore;
using bririlin.unity.ui;
using form;
using java.util;
using system.form;

namespace system.billing
{
	// 付与待ち(ApplyTask)と復元
	public class BillingManager
	{
		private static readonly BillingManager instance_ = new BillingManager();

		private readonly Vector tasks_ = new Vector();

		public static BillingManager GetInstance()
		{
			return instance_;
		}

		public void AddApplyTask(ApplyTask task)
		{
			lock (tasks_)
			{
				tasks_.AddElement(task);
			}
		}

		// 付与待ちを片付ける: showなら受け取りの画面(閉じると付与)、でなければすぐ付与
		public void UpdateApplyTask(bool show)
		{
			lock (tasks_)
			{
				for (int i = 0; i < tasks_.Size(); i++)
				{
					ApplyTask task = (ApplyTask)tasks_.ElementAt(i);
					if (show)
					{
						// Each task pushes its own form, so several pending grants stack several
						// screens.
						FormManager.GetInstance().Push(new BillingForm(BillingForm.TYPE_RECEIVED_MARKET, task));
					}
					else
					{
						MyBilling.GetInstance().Provisioning(task);
					}
				}
				// All tasks are removed under the same lock, so a task added by another thread
				// waits until the loop ends and is kept for the next drain.
				tasks_.RemoveAllElements();
			}
		}

		// ストアが持つ購入のうち未受け取りのものを受け取る
		public bool CallRestoreFlow(out string message)
		{
			int num = 0;
			foreach (string[] p in AppStore.GetInstance().GetPurchases())
			{
				if (MyBilling.GetInstance().Receive(p[0], p[1]))
				{
					num++;
				}
			}
			UpdateApplyTask(true);
			// A null message means something was received; the text is only for the case where
			// nothing new came in.
			message = num > 0 ? null : BririlinText.LT("復元できる購入はありませんでした");
			return num > 0;
		}
	}
}
