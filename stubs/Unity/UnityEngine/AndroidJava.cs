// Stand-in for the engine's Java bridge (AndroidJavaClass/AndroidJavaObject): off-device only java.util.Locale answers, from the host's culture; other calls throw as the bridge does without a JVM.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly object value;

        internal AndroidJavaObject(object value) { this.value = value; }

        /// <summary>
        /// args is ignored here, whereas the real bridge passes the arguments on to the Java
        /// method.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            CultureInfo locale = value as CultureInfo;
            if (locale != null)
            {
                // java.util.Locale: two-letter codes, "" when unknown.
                if (methodName == "getCountry") return (T)(object)Country(locale);
                if (methodName == "getLanguage") return (T)(object)(locale.Equals(CultureInfo.InvariantCulture) ? "" : locale.TwoLetterISOLanguageName);
                if (methodName == "toString") return (T)(object)locale.Name.Replace('-', '_');
            }
            throw new Exception("JNI: Unable to find method " + methodName + " (no Java VM on this platform)");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (value as string == "java.util.Locale" && methodName == "getDefault")
                return (T)(object)new AndroidJavaObject(CultureInfo.CurrentCulture);
            throw new Exception("JNI: Unable to find static method " + methodName + " (no Java VM on this platform)");
        }

        static string Country(CultureInfo c)
        {
            if (c.IsNeutralCulture || c.Equals(CultureInfo.InvariantCulture)) return "";
            try { return new RegionInfo(c.Name).TwoLetterISORegionName; }
            catch (ArgumentException) { return ""; }
        }

        /// <summary>
        /// Does nothing here; the real one releases its reference to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base((object)KnownClass(className)) { }

        static string KnownClass(string className)
        {
            if (className != "java.util.Locale")
                throw new Exception("JNI: Unable to find class " + className + " (no Java VM on this platform)");
            return className;
        }
    }
}
