/*
 * Wraps an IInstanceCustomConfiguration object; both event hook overrides are empty, so nothing is
 * subscribed on the wrapped object.
 */
namespace Cynorix.InteractionManagement.Interactors
{
    internal class InstanceCustomConfigurationInteractor : Interactor<Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration>, Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration
    {
        protected override void AddEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }
    }
}
