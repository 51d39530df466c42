/*
 * Wraps IDeviceCustomConfiguration in an interactor that subscribes to no events, so both handler
 * hooks stay empty.
 */
using Cynorix.Dtm.AccessControl;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DeviceCustomConfigurationInteractor:
		  Interactor<IDeviceCustomConfiguration>
		, IDeviceCustomConfiguration
	{
		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
