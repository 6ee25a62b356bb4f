// Stand-in for Unity's Android bridge (AndroidJNI, AndroidJavaObject, AndroidJavaClass) behind the
// LeadBolt, Appnext and AirPlay ads. There is no Java VM: handles name the class they stand for,
// and each Java method call prints one line with its class, method and arguments.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct jvalue {
		public IntPtr l;
	}

	public static class AndroidJNI {
		// A handle is an index into this list of class names, plus one.
		internal static List<string> handles = new List<string>();

		internal static IntPtr handle (string className) {
			handles.Add(className.Replace('/', '.'));
			return (IntPtr)handles.Count;
		}

		internal static string className (IntPtr handle) {
			return handles[(int)handle - 1];
		}

		public static int AttachCurrentThread () {
			return 0;
		}

		public static IntPtr FindClass (string name) {
			return handle(name);
		}

		public static IntPtr GetStaticFieldID (IntPtr clazz, string name, string sig) {
			return handle(sig.Trim('L', ';'));
		}

		public static IntPtr GetStaticObjectField (IntPtr clazz, IntPtr fieldID) {
			return fieldID;
		}

		public static IntPtr GetMethodID (IntPtr clazz, string name, string sig) {
			return clazz;
		}

		public static IntPtr NewObject (IntPtr clazz, IntPtr methodID, jvalue[] args) {
			return clazz;
		}
	}

	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
		}

		public AndroidJavaObject (IntPtr jobject) {
			className = AndroidJNI.className(jobject);
		}

		public void Call (string methodName, params object[] args) {
			Engine.print(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		// Only object fields are read; each stands for an object named after its class and field.
		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject {
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {
		}
	}
}
