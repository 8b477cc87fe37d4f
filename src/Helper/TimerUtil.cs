using System;
using System.Threading.Tasks;

namespace HardwarePack.MockSystem.Helper
{
	public static class TimerUtil
	{
		public static System.Threading.Timer Start(int msInterval, int msDelay, Action action)
		{
			return new System.Threading.Timer(state => action(), null, msDelay, msInterval);
		}

		public static void Stop(this System.Threading.Timer timer)
		{
			// Disposes the timer, so a stopped timer is released and never fires again.
			timer?.Dispose();
		}

		public static void RunDelayed(int msDelay, Action action)
		{
			if (msDelay > 0)
			{
				// Fire and forget: exceptions in action stay in the unobserved task.
				Task.Delay(msDelay).ContinueWith(_ => action());
			}
			else
			{
				Task.Run(action);
			}
		}
	}
}
