/*
 * Forwards ITopology operations to a wrapped topology. Queries for parent, child and sibling
 * nodes, the DTM info list and device ident info run through synchronous call interactors. Every
 * other operation is split into a Begin method and an End method. The Begin method creates an
 * async call interactor, starts the wrapped Begin method through it and returns that interactor as
 * the IAsyncResult. The End method recovers the interactor with CheckAsyncResult, collects the
 * wrapped End result through EndXyz and disposes it, so each Begin call needs its matching End
 * call with the returned object.
 */
using System;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class TopologyInteractor

	internal class TopologyInteractor
		: Interactor<Cynorix.Frame.ITopology>
		, Cynorix.Frame.ITopology
	{
		#region Implementation of ITopology

		/// <summary>ReturnTypeName[ParentTopologyNodes]</summary>
		public Cynorix.Frame.ParentTopologyNodes GetParentNodes()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// GetParentNodes takes no input, so the MethodCall form with only the return type as
			// its type argument is used.
			return interactor.MethodCall<Cynorix.Frame.ParentTopologyNodes>(WrappedObject.GetParentNodes);
		}
		/// <summary>ReturnTypeName[ChildTopologyNodes]</summary>
		public Cynorix.Frame.ChildTopologyNodes GetChildNodes(Cynorix.Communication.ChannelReference channelReference)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The channel reference selects whose child nodes are listed and is forwarded as
			// given.
			return interactor.MethodCall<
				Cynorix.Communication.ChannelReference,
				Cynorix.Frame.ChildTopologyNodes>(
					WrappedObject.GetChildNodes,
					channelReference);
		}
		/// <summary>ReturnTypeName[SiblingTopologyNodes]</summary>
		public Cynorix.Frame.SiblingTopologyNodes GetSiblingNodes(Cynorix.Frame.SiblingFilter filter)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<
				Cynorix.Frame.SiblingFilter,
				Cynorix.Frame.SiblingTopologyNodes>(
					WrappedObject.GetSiblingNodes,
					filter);
		}
		/// <summary>ReturnTypeName[DtmInfoList]</summary>
		public CynorixList<Cynorix.Dtm.DtmInfo> GetDtmInfoList()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<CynorixList<Cynorix.Dtm.DtmInfo>>(WrappedObject.GetDtmInfoList);
		}

		/// <summary>
		/// Unlike the other Begin methods in this class, this one accepts a progress callback and
		/// passes it both when creating the interactor and to BeginXyzPa.
		/// </summary>
		public global::System.IAsyncResult BeginGetSupportedTypes(
			Cynorix.Dtm.DtmInfo dtmInfo, 
			ProgressCallback progress, 
			AsyncCallback callback, 
			object asyncState)
		{
			var interactor = InfrastructureService.CreateAsyncCallInteractor(
				this,
				progress,
				callback,
				asyncState);

			// The DtmInfo type argument matches the leading dtmInfo argument passed ahead of
			// progress, callback and state.
			interactor.BeginXyzPa<Cynorix.Dtm.DtmInfo>(WrappedObject.BeginGetSupportedTypes, dtmInfo, progress, callback, asyncState);

			return interactor;
		}
		/// <summary>
		/// Method for ending the asynchronous call generated from BeginGetSupportedTypes[IAsyncResult]
		/// </summary>
		public CynorixList<Cynorix.Dtm.TypeInfo> EndGetSupportedTypes(global::System.IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);

			// The result is held in returnValue so the interactor can be disposed before the
			// method returns it.
			var returnValue = interactor.EndXyz<CynorixList<Cynorix.Dtm.TypeInfo>>(WrappedObject.EndGetSupportedTypes);

			interactor.Dispose();

			return returnValue;
		}
		/// <summary>ReturnTypeName[DeviceIdentInfoList]</summary>
		public CynorixList<Cynorix.Dtm.DeviceIdentInfo> GetDeviceIdentInfo(System.Guid typeId, BusCategory busCategory)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<
				System.Guid,
				BusCategory,
				CynorixList<Cynorix.Dtm.DeviceIdentInfo>>(
					WrappedObject.GetDeviceIdentInfo,
					typeId,
					busCategory);
		}

		public global::System.IAsyncResult BeginAddChild(
			Cynorix.Dtm.TypeInfo dtmTypeInfo, 
			Cynorix.Communication.ChannelReference destinationChannel, 
			System.Guid dtmSystemTagOfNewPredecessor, 
			AsyncCallback callback, 
			object asyncState)
		{
			// null goes in place of a progress callback because BeginAddChild has no progress
			// parameter; the reposition, remove, move and get-DTM operations below do the same.
			var interactor = InfrastructureService.CreateAsyncCallInteractor(
				this,
				null,
				callback,
				asyncState);

			// BeginXyzA takes the operation's arguments followed by callback and state, with one
			// type argument per operation argument. Here there are three: type info, destination
			// channel and predecessor tag.
			interactor.BeginXyzA<
				Cynorix.Dtm.TypeInfo,
				Cynorix.Communication.ChannelReference,
				System.Guid>(
					WrappedObject.BeginAddChild,
					dtmTypeInfo,
					destinationChannel,
					dtmSystemTagOfNewPredecessor,
					callback,
					asyncState);

			return interactor;
		}
		/// <summary>
		/// Method for ending the asynchronous call generated from BeginAddChild[IAsyncResult]
		/// </summary>
		public System.Guid EndAddChild(global::System.IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);

			// The Guid produced by the wrapped EndAddChild is taken through EndXyz with Guid as
			// the type argument.
			var returnValue = interactor.EndXyz<System.Guid>(WrappedObject.EndAddChild);

			interactor.Dispose();

			return returnValue;
		}

		public global::System.IAsyncResult BeginRepositionChild(
			System.Guid dtmSystemTagOfChildtoReposition, 
			System.Guid dtmSystemTagOfNewPredecessor, 
			AsyncCallback callback, 
			object asyncState)
		{
			var interactor = InfrastructureService.CreateAsyncCallInteractor(
				this,
				null,
				callback,
				asyncState);

			interactor.BeginXyzA<
				System.Guid,
				System.Guid>(
					WrappedObject.BeginRepositionChild,
					dtmSystemTagOfChildtoReposition,
					dtmSystemTagOfNewPredecessor,
					callback,
					asyncState);

			return interactor;
		}
		/// <summary>
		/// Method for ending the asynchronous call generated from BeginRepositionChild[IAsyncResult]
		/// </summary>
		public void EndRepositionChild(global::System.IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);

			// EndRepositionChild returns nothing, so the untyped EndXyz form is used and the
			// interactor is disposed right after it.
			interactor.EndXyz(WrappedObject.EndRepositionChild);

			interactor.Dispose();
		}

		public global::System.IAsyncResult BeginRemoveChild(
			System.Guid dtmSystemTag, 
			Cynorix.Communication.ChannelReference sourceChannel, 
			AsyncCallback callback, 
			object asyncState)
		{
			var interactor = InfrastructureService.CreateAsyncCallInteractor(
				this,
				null,
				callback,
				asyncState);

			interactor.BeginXyzA<
				System.Guid,
				Cynorix.Communication.ChannelReference>(
					WrappedObject.BeginRemoveChild,
					dtmSystemTag,
					sourceChannel,
					callback,
					asyncState);

			return interactor;
		}
		/// <summary>
		/// Method for ending the asynchronous call generated from BeginRemoveChild[IAsyncResult]
		/// </summary>
		public void EndRemoveChild(global::System.IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);

			interactor.EndXyz(WrappedObject.EndRemoveChild);

			interactor.Dispose();
		}

		public global::System.IAsyncResult BeginMoveChild(
			System.Guid dtmSystemTag, 
			Cynorix.Communication.ChannelReference sourceChannel, 
			Cynorix.Communication.ChannelReference destinationChannel, 
			System.Guid dtmSystemTagOfNewPredecessor, 
			AsyncCallback callback, 
			object asyncState)
		{
			var interactor = InfrastructureService.CreateAsyncCallInteractor(
				this,
				null,
				callback,
				asyncState);

			// The four type arguments line up with the moved DTM's tag, source channel,
			// destination channel and new predecessor tag, in the order the wrapped method takes
			// them.
			interactor.BeginXyzA<
				System.Guid,
				Cynorix.Communication.ChannelReference,
				Cynorix.Communication.ChannelReference,
				System.Guid>(
					WrappedObject.BeginMoveChild,
					dtmSystemTag,
					sourceChannel,
					destinationChannel,
					dtmSystemTagOfNewPredecessor,
					callback,
					asyncState);

			return interactor;
		}
		/// <summary>
		/// Method for ending the asynchronous call generated from BeginMoveChild[IAsyncResult]
		/// </summary>
		public void EndMoveChild(global::System.IAsyncResult asyncResult)
		{
			// CheckAsyncResult receives the IAsyncResult that BeginMoveChild returned; the
			// interactor it yields is the one whose EndXyz call completes the move.
			var interactor = CheckAsyncResult(asyncResult);

			interactor.EndXyz(WrappedObject.EndMoveChild);

			interactor.Dispose();
		}

		public global::System.IAsyncResult BeginGetDtm(
			System.Guid dtmSystemTag, 
			AsyncCallback callback, 
			object asyncState)
		{
			var interactor = InfrastructureService.CreateAsyncCallInteractor(
				this,
				null,
				callback,
				asyncState);

			// Only the system tag is needed to request the DTM, so the single-type-argument
			// BeginXyzA form is used.
			interactor.BeginXyzA<System.Guid>(
				WrappedObject.BeginGetDtm,
				dtmSystemTag,
				callback,
				asyncState);

			return interactor;
		}
		/// <summary>
		/// Method for ending the asynchronous call generated from BeginGetDtm[IAsyncResult]
		/// </summary>
		public Cynorix.Frame.IDtmProxy EndGetDtm(global::System.IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);

			// The IDtmProxy is returned as EndXyz yields it from the wrapped EndGetDtm; this
			// method does not wrap it further.
			var returnValue = interactor.EndXyz<Cynorix.Frame.IDtmProxy>(WrappedObject.EndGetDtm);

			interactor.Dispose();

			return returnValue;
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
