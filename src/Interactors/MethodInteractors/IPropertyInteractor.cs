using System;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Carries out a property access: logs it and wraps the value.
    /// </summary>
    internal interface IPropertyInteractor
    {
        /// <summary>
        /// propertyName is used for the log. The getter and setter are what actually touch the
        /// wrapped object.
        /// </summary>
        T PropertyGet<T>(string propertyName, Func<T> getter);

        void PropertySet<T>(string propertyName, Action<T> setter, T value);
    }
}
