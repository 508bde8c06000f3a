/*
 * Marker attribute without data, applicable to assemblies only.
 */
using System;

namespace Zendavio.Common
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ZendavioAssemblyAttribute : Attribute
    {
        public ZendavioAssemblyAttribute()
        {
        }
    }
}
