namespace Cynorix.InteractionManagement.InvocationThreads
{
	/// <summary>
	/// A job that an invoke job thread executes.
	/// </summary>
	internal interface IInvokeJob
	{
		/// <summary>
		/// Runs once for each dequeue, on the invoke job thread or, for a blocked handler, on the
		/// watchdog's thread group.
		/// </summary>
		void DoExecute();
	}
}
