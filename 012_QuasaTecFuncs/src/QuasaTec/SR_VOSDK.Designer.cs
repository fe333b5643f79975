namespace QuasaTec
{
    using System;
    using System.Reflection;
    using System.Resources;

	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	internal sealed class SR_VOSDK {
		
		private global::System.Resources.ResourceManager rm;

		protected SR_VOSDK() {
			rm = new global::System.Resources.ResourceManager("QuasaTec.VOStringResources", typeof(SR_VOSDK).Assembly);
		}

        private static SR_VOSDK _loader = null;

        private static SR_VOSDK GetLoader()
        {
            if (_loader == null)
            {
                lock (InternalSyncObject)
                {
                    if (_loader == null)
                        _loader = new SR_VOSDK();
                }
            }

            return _loader;
        }

        public static string GetString(string name, params Object[] args)
        {
            SR_VOSDK rm = GetLoader();
            string res;
            if (rm == null)
                return null;
            res = rm.rm.GetString(name, Culture);
            if (args != null && args.Length > 0)
                return String.Format(
                    System.Globalization.CultureInfo.CurrentCulture, res, args);
            return res;
        }

		public static string GetString(string name) {
            SR_VOSDK rm = GetLoader();
            
            if (rm == null)
				return null;
			return rm.rm.GetString(name, Culture);
		}

        public static string GetString(string name, System.Globalization.CultureInfo culture) {
            
            SR_VOSDK rm = GetLoader();
            if (rm == null)
                return null;
            return rm.rm.GetString(name, culture);
        }
        private static Object _internalSyncObject;
        private static Object InternalSyncObject
        {
            get
            {
                if (_internalSyncObject == null)
                {
                    Object o = new Object();
                    System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, o, null);
                }
                return _internalSyncObject;
            }
        }

		public static object GetObject(string name) {
            SR_VOSDK rm = GetLoader();
            if (rm == null)
				return null;
			return rm.rm.GetObject(name, Culture);
		}
        private static System.Globalization.CultureInfo Culture
        {
            get
            {
                return null;
            }
        }


		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		public static global::System.Resources.ResourceManager Resources() {
            return  GetLoader().rm;
		}
	}
}
