/*
 * Exposes a wrapped IDataSubsetDictionary through interactor calls. Enumeration, adding, removing,
 * clearing and key lookups are each forwarded by a synchronous call interactor that
 * InfrastructureService creates for this instance. Results such as the enumerator, the new
 * IDataSubset or the bool flags are returned as MethodCall gives them back. The string indexer
 * stands apart: it reads the wrapped dictionary directly and only passes the found subset through
 * Wrap. No events are relayed, so the handler overrides do nothing.
 */
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class DataSubsetDictionaryInteractor

	internal class DataSubsetDictionaryInteractor
		: Interactor<Cynorix.Frame.Storage.IDataSubsetDictionary>
		, Cynorix.Frame.Storage.IDataSubsetDictionary
    {
		#region Implementation of Cynorix.Frame.Storage.IDataSubsetDictionary

		/// <summary>ReturnTypeName[System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string,Cynorix.Frame.Storage.IDataSubset>>]</summary>
		public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, Cynorix.Frame.Storage.IDataSubset>> GetEnumerator()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string,Cynorix.Frame.Storage.IDataSubset>>>(WrappedObject.GetEnumerator);
		}
		/// <summary>ReturnTypeName[System.Collections.IEnumerator]</summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The explicit IEnumerable implementation routes non-generic enumeration, such as a
			// foreach over a plain IEnumerable, through the interactor as well.
			return interactor.MethodCall<System.Collections.IEnumerator>(WrappedObject.GetEnumerator);
		}
		/// <summary>ReturnTypeName[Cynorix.Frame.Storage.IDataSubset]</summary>
		public Cynorix.Frame.Storage.IDataSubset Add(string key, byte[] data)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The two-argument Add creates a subset from a key and bytes; the data array is passed
			// on as received, and this method makes no copy of it.
			return interactor.MethodCall<
				string,
				byte[],
				Cynorix.Frame.Storage.IDataSubset>(
					WrappedObject.Add,
					key,
					data);
		}
		/// <summary>ReturnTypeName[Cynorix.Frame.Storage.IDataSubset]</summary>
		public Cynorix.Frame.Storage.IDataSubset Add(string key, byte[] data, string descriptor)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The overload with a descriptor string uses four type arguments, the last one being
			// the returned IDataSubset.
			return interactor.MethodCall<
				string,
				byte[],
				string,
				Cynorix.Frame.Storage.IDataSubset>(
					WrappedObject.Add,
					key,
					data,
					descriptor);
		}
		/// <summary>ReturnTypeName[bool]</summary>
		public bool Remove(string key)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<
				string,
				bool>(
					WrappedObject.Remove,
					key);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void Clear()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			interactor.MethodCall(WrappedObject.Clear);
		}
		/// <summary>ReturnTypeName[bool]</summary>
		public bool ContainsKey(string key)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<
				string,
				bool>(
					WrappedObject.ContainsKey,
					key);
		}
		/// <summary>ReturnTypeName[bool]</summary>
		public bool TryGetValue(string key, out Cynorix.Frame.Storage.IDataSubset dataSubset)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The out parameter is threaded through MethodCall, so dataSubset gets whatever value
			// that call assigns, including the case where the key is absent.
			return interactor.MethodCall<
				string,
				Cynorix.Frame.Storage.IDataSubset,
				bool>(
					WrappedObject.TryGetValue,
					key,
					out dataSubset);
		}
		public Cynorix.Frame.Storage.IDataSubset this[string key]
		{
			get
			{
				// The lookup runs directly on WrappedObject and not through a call interactor, so
				// a missing key is handled only by the wrapped indexer.
				var value = WrappedObject[key];

				// Wrap receives the interface type and InfrastructureService, and its result is
				// cast back to IDataSubset. The cast throws if Wrap returns an object that does
				// not implement that interface.
				return (Cynorix.Frame.Storage.IDataSubset)Wrap(
					value,
					typeof(Cynorix.Frame.Storage.IDataSubset),
					InfrastructureService);
			}
		}

		/// <summary>
		/// AM event, subscription
		/// </summary>
		protected override void AddEventHandlers()
		{
		}

		/// <summary>
		/// AM event, unsubscription
		/// </summary>
		protected override void RemoveEventHandlers()
		{
		}
		#endregion
	}

	#endregion
}
