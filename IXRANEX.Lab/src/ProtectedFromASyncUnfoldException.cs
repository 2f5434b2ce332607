using System;
using System.Runtime.Serialization;

namespace IXRANEX.Lab
{
#pragma warning disable 1591
    /// <summary>
    /// Holds the wrapped exception in InternalException rather than InnerException, so code that
    /// walks InnerException chains does not reach it.
    /// </summary>
    public class ProtectedFromASyncUnfoldException : Exception
    {
        #region Properties

        /// <summary>
        ///     Gets the internal exception.
        /// </summary>
        /// <value>The internal exception.</value>
        public Exception InternalException { get; }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProtectedFromASyncUnfoldException" /> class.
        /// </summary>
        public ProtectedFromASyncUnfoldException()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProtectedFromASyncUnfoldException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ProtectedFromASyncUnfoldException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProtectedFromASyncUnfoldException" /> class.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception,
        /// or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
        public ProtectedFromASyncUnfoldException(string message, Exception innerException)
            : base(message)
        {
            // base.InnerException stays null; ToString appends this exception after a separator
            // line instead.
            InternalException = innerException;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProtectedFromASyncUnfoldException" /> class.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public ProtectedFromASyncUnfoldException(Exception innerException) : this(innerException.Message, innerException)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProtectedFromASyncUnfoldException"/> class.
        /// </summary>
        /// <param name="info">The data about the exception being thrown.</param>
        /// <param name="context">Contains contextual information about the source or destination.</param>
        protected ProtectedFromASyncUnfoldException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Creates and returns a string representation of the current exception. 
        /// </summary>
        /// <returns>
        /// A string representation of the current exception.
        /// </returns>
        public override string ToString()
        {
            // When InternalException is null, only the separator line is appended.
            return base.ToString() + Environment.NewLine + Environment.NewLine + @"---------------------" + InternalException;
        }

        #endregion
    }
#pragma warning restore 1591
}
