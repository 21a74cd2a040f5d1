// Stand-in for the host application's Nonlinear.Extensibility SDK: only the interface this plug-in
// implements, with the one member the host calls.
using System;
using System.Collections.Generic;

namespace Nonlinear.Extensibility
{
    /// <summary>
    /// What an export method returns: the host writes one dictionary to it per item, then disposes it.
    /// </summary>
    public interface IExtensibilityDataWriter : IDisposable
    {
        void Write(IDictionary<string, object> data);
    }
}
