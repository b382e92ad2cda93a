// Stand-in for the engine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable): the activity, its context and package name, toasts and runOnUiThread.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        private readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args)
        {
            // runOnUiThread runs the runnable at once on the calling thread, where Android queues
            // it for the UI thread.
            if (methodName == "runOnUiThread")
                ((AndroidJavaRunnable)args[0])();
            else if (methodName == "show" && className == "android.widget.Toast")
                EngineHost.Print("[toast] " + this.args[1]);
            else
                throw Unsupported(methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getApplicationContext")
                return (T)(object)new AndroidJavaObject("android.content.Context");
            if (methodName == "getPackageName")
                return (T)(object)Application.identifier;
            throw Unsupported(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (methodName != "ToastText")
                throw Unsupported(methodName);
            EngineHost.Print("[toast] " + args[0]);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (methodName == "makeText" && className == "android.widget.Toast")
                return (T)(object)new AndroidJavaObject(className, args);
            throw Unsupported(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && className == "com.unity3d.player.UnityPlayer")
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            throw Unsupported(fieldName);
        }

        /// <summary>
        /// Frees nothing here; the engine's AndroidJavaObject releases its Java reference.
        /// </summary>
        public void Dispose()
        {
        }

        private Exception Unsupported(string member)
        {
            return new NotSupportedException("the Android stand-in has no " + className + "." + member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
