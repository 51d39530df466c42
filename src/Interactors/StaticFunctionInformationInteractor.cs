/*
 * Relays the query for the static functions of a given type to a wrapped
 * IStaticFunctionInformation through a synchronous call interactor made for each call. There are
 * no events to relay.
 */
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Network;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for IStaticFunctionInformation
	/// </summary>
	internal class StaticFunctionInformationInteractor : Interactor<IStaticFunctionInformation>, IStaticFunctionInformation
	{
		#region IStaticFunctionInformation Members
		
		public StaticFunctionInfo GetStaticFunctions( TypeInfo type )
		{
			// The TypeInfo is passed through unchanged, and the StaticFunctionInfo that MethodCall
			// returns is returned as is.
			return InfrastructureService.CreateSynchronousCallInteractor(
				this ).MethodCall<TypeInfo,StaticFunctionInfo>( WrappedObject.GetStaticFunctions, type );

		}

		#endregion

		#region Interactor Overrides

		protected override void AddEventHandlers()
		{ /* no events to add */
		}

		protected override void RemoveEventHandlers()
		{ /* no events to remove */
		}

		#endregion
	}
}
