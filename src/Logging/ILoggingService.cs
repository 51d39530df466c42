using System;

using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Logging
{
	/// <summary>
	/// Logs the interactions to the configured log sinks.
	/// </summary>
	internal interface ILoggingService : IDisposable
	{
		/// <summary>
		/// While false, each Get…Logger method returns null.
		/// </summary>
		bool IsLoggingEnabled { get; }

		/// <summary>
		/// The Load… methods record which assembly and class were loaded for the interactor with
		/// this id.
		/// </summary>
		void LogLoadDtm(uint interactorId, String assemblyName, String className);

		void LogLoadDtmInformation(uint interactorId, String assemblyName, String className);

		void LogLoadDtmUi(uint interactorId, String assemblyName, String className);

		void LogLoadStaticFunction(uint interactorId, String assemblyName, String className);

		/// <returns>The logger, or <see langword="null"/> when logging is disabled.</returns>
		Loggers.IMethodLogger GetMethodLogger(InvokeInteractorBase invokeInteractor);

		/// <returns>The logger, or <see langword="null"/> when logging is disabled.</returns>
		Loggers.IPropertyLogger GetPropertyLogger(InvokeInteractorBase invokeInteractor);

		/// <returns>The logger, or <see langword="null"/> when logging is disabled.</returns>
		Loggers.IEventLogger GetEventLogger(InvokeInteractorBase invokeInteractor);

		/// <returns>The logger, or <see langword="null"/> when logging is disabled.</returns>
		Loggers.IAsyncMethodLogger GetAsyncMethodLogger(InvokeInteractorBase invokeInteractor);
	}
}
