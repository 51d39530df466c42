using System;

namespace Cynorix.InteractionManagement.Interactors
{
	/// <summary>
	/// Abstract parent for Interactor class
	/// </summary>
	internal abstract class RootInteractor<T> : Interactor<T>, IDisposable where T : class
	{
		private bool _disposed;

		void IDisposable.Dispose()
		{
			if ( _disposed == false )
			{
				// basic resource deallocation
				try
				{
					// The subclass hook runs first, and the release steps in finally run even if
					// it throws.
					Dispose();
				}
				finally
				{
					ReleaseInvokeJobHandler();
					Terminate();
					ReleaseWrappedObject();
					// Set last; once it is set, further Dispose calls do nothing.
					_disposed = true;
				}
			}
		}

		/// <summary>
		/// This method is used to decrement the reference counter of the InvokeJobHandler.
		/// </summary>
		private void  ReleaseInvokeJobHandler()
		{
			InfrastructureService.InvokeJobHandler.DecrementReferenceCounter();
		}

		protected virtual void Dispose()
		{
		}
	}
}
