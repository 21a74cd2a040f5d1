/*
 * Exception type with the standard four constructors, including the protected serialization
 * constructor that passes stored state to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace MsmsImportExport
{
    [Serializable]
    internal class MS2FileCreationException : Exception
    {
        public MS2FileCreationException()
        {}

        public MS2FileCreationException(string message)
            : base(message)
        {}

        public MS2FileCreationException(string message, Exception inner)
            : base(message, inner)
        {}

        protected MS2FileCreationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
    }
}
