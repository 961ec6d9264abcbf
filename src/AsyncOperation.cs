/*
 * Simulates slow work: DoSomething blocks its thread for DURATION milliseconds, then returns a
 * fixed string.
 */
using System.Threading;

namespace WebTests.Async
{
	public class AsyncOperation
	{
		/// <summary>
		/// 25000 ms is 25 seconds.
		/// </summary>
		public const int DURATION = 25000;

		public AsyncOperation()
		{
		}
		
		public delegate string AsyncHandler(object data);

		public string DoSomething(object data)
		{
			Thread.Sleep(DURATION);
            return "finished";
		}
	}
}
