using System;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Names a type whose members an interactor wraps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class SourceClassMemberAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SourceClassMemberAttribute"/> class.
        /// </summary>
        /// <param name="sourceType">The type whose members the interactor wraps.</param>
        public SourceClassMemberAttribute(Type sourceType)
        {
        }
    }
}
