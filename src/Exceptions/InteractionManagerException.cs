using System;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// This exception is thrown, when within a prepared situation an unexpected error occurred within the interaction manager library.
    /// </summary>
    [Serializable]
    public class InteractionManagerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class.
        /// </summary>
        public InteractionManagerException() {}

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class.
        /// </summary>
        /// <param name="message">The message explaining the reason for the exception.</param>
        public InteractionManagerException(String message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class.
        /// </summary>
        /// <param name="message">The message explaining the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception</param>
        public InteractionManagerException(String message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class.
        /// </summary>
        /// <param name="info">The one that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected InteractionManagerException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
