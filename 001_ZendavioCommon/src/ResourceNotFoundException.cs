/*
 * Exception thrown by Utils.GetResourceStream when an assembly has no manifest resource of the
 * requested name; the two-argument constructor builds the message from that name and the
 * assembly's full name.
 */
using System;
using System.Reflection;

namespace Zendavio.Common
{
    public class ResourceNotFoundException : System.Exception
    {
        public ResourceNotFoundException()
            : base()
        {
        }

        public ResourceNotFoundException(string message)
            : base(message)
        {
        }

        public ResourceNotFoundException(string aResourceName, Assembly aAssembly)
            : base(String.Format("Resource {0} not found in assembly {1}", aResourceName, aAssembly.FullName))
        {
        }
    }
}
