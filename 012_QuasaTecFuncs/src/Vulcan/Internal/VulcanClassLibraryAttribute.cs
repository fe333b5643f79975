/*
 * Declares two attributes that only store their constructor arguments for reflection to read back.
 * One tags an assembly with a global class name and a default namespace, the other gives a
 * parameter a default value and an integer flag.
 */
using System;

namespace Vulcan.Internal
{
	/// <summary>
	/// Marks an assembly as a VO class library.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
    
	public sealed class VulcanClassLibraryAttribute : Attribute
	{
        /// <summary>
        /// The empty initial values are always replaced by the constructor, so passing null leaves
        /// a property null.
        /// </summary>
        private string       _globalClassName = "";
        private string       _defaultNamespace = "";


        public VulcanClassLibraryAttribute( string globalClassName, string defaultNamespace )
        {
            _globalClassName = globalClassName;
            _defaultNamespace = defaultNamespace;

        }

        public string        globalClassName
        {
            get
            {
                return _globalClassName;
            }
        }

        public string        defaultNamespace
        {
            get
            {
                return _defaultNamespace;
            }
        }

    }


	/// <summary>
	/// Each parameter can carry at most one such attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class DefaultParameterValueAttribute : Attribute
	{
		private object _value;
		private int _flag;

		public DefaultParameterValueAttribute( object value, int flag )
		{
			_value = value;
			_flag = flag;
		}

		public int Flag
		{
			get { return _flag; }
		}

		public object Value
		{
			get { return _value; }
		}	
		

	}
	
}
