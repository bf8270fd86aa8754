// Stand-in for the configurator host: helpers for key assignment.
using System;

namespace Ixtelin.Synapse3.ButtonAssignmentFunctionHelper
{
    public class KeyHelper : IDisposable
    {
        public string GetAssignmentText(Contract.MappingsLib.Mapping mapping) { return string.Empty; }

        public void Dispose() { }
    }
}
