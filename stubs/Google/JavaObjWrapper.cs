// Stand-in for the Google JNI wrapper base and the Play services Java proxies: CreateInstance records the class and arguments under a fresh handle, as the JVM would create the object.
using System;
using System.Threading;

namespace Google.Developers
{
	public class JavaObjWrapper
	{
		static long s_lastHandle;

		protected JavaObjWrapper() { }
		public JavaObjWrapper(IntPtr rawObject) { RawObject = rawObject; }

		public IntPtr RawObject { get; private set; }
		public string ClassName { get; private set; }
		public object[] Arguments { get; private set; }

		protected void CreateInstance(string clazz, params object[] args)
		{
			ClassName = clazz;
			Arguments = args ?? new object[0];
			RawObject = new IntPtr(Interlocked.Increment(ref s_lastHandle));
		}
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result { }

	public class GoogleApiClient : global::Google.Developers.JavaObjWrapper
	{
		public GoogleApiClient(IntPtr ptr) : base(ptr) { }
	}
}
