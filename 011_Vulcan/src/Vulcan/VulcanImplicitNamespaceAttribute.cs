/*
 * Marks an assembly with a single namespace name, given to the constructor and read back unchanged
 * through the read-only Namespace property.
 */
using System;

namespace Vulcan
{
    [AttributeUsage(AttributeTargets.Assembly)]
        public sealed class VulcanImplicitNamespaceAttribute : Attribute
        {
            private string _namespace;

        public VulcanImplicitNamespaceAttribute(string Namespace)
        {
            _namespace = Namespace;
        }

        public string Namespace
        {
            get
            {
                return _namespace;
            }
        }
    }
	}
