// Replacement for Keysight's API core library: the exception type of every refused call.
using System;

namespace Keysight.ApiCoreLibraries.Exceptions
{
    public class KapiException : Exception
    {
        public KapiException(string message)
            : base(message)
        {
        }
    }
}
