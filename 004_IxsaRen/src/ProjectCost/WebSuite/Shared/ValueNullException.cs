/*
 * A serializable exception type that only passes its message and inner exception to Exception.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    class ValueNullException : Exception
    {
        internal ValueNullException()
            : base()
        {
        }

        internal ValueNullException(String message)
            : base(message)
        {
        }

        internal ValueNullException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The binary serializer calls this constructor to rebuild the exception from its
        /// serialized fields.
        /// </summary>
        protected ValueNullException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
