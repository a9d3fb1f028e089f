// Stand-in for the Android side reached through Unity's AndroidJNI (not the Android side itself):
// classes, methods and fields resolve to handles by name, and each call is recorded and printed as
// javaMethod(args) with its strings decoded. Booleans answer false, strings "" and ints 0 unless
// a test sets an answer. Billing answers unpaid: startInAppDialogSpark(item) sends
// CallbackItemPurchaseCancel(item) to the callback object at the next frame, as the Android side's
// message to Unity would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		private static readonly Dictionary<string, IntPtr> handles = new Dictionary<string, IntPtr>();
		private static readonly Dictionary<IntPtr, string> names = new Dictionary<IntPtr, string>();
		private static readonly Dictionary<IntPtr, string> strings = new Dictionary<IntPtr, string>();

		/// <summary>Answers by Java method or static field name; set by tests only.</summary>
		public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
		/// <summary>Every call made, as javaMethod(args).</summary>
		public static readonly List<string> calls = new List<string>();

		// Handles start far above the small ints that the callers pass in the same slots.
		private static IntPtr Handle(string _key, string _name)
		{
			IntPtr handle;
			if(!handles.TryGetValue(_key, out handle))
			{
				handle = new IntPtr(0x10000000L + handles.Count);
				handles[_key] = handle;
				names[handle] = _name;
			}
			return handle;
		}

		public static IntPtr FindClass(string _name) { return Handle("class " + _name, _name); }
		public static IntPtr GetMethodID(IntPtr _class, string _name, string _signature) { return Handle(names[_class] + "." + _name + _signature, _name); }
		public static IntPtr GetStaticFieldID(IntPtr _class, string _name, string _signature) { return Handle(names[_class] + "." + _name, _name); }
		public static IntPtr GetStaticObjectField(IntPtr _class, IntPtr _fieldID) { return Handle("object " + names[_class] + "." + names[_fieldID], names[_fieldID]); }
		public static int GetStaticIntField(IntPtr _class, IntPtr _fieldID) { return Answer(names[_fieldID], 0); }

		public static IntPtr NewStringUTF(string _text)
		{
			IntPtr handle = Handle("string " + _text, _text);
			strings[handle] = _text;
			return handle;
		}

		// References here never lapse: a global reference is the same handle, and a deleted
		// string is no longer shown as its text.
		public static IntPtr NewGlobalRef(IntPtr _object) { return _object; }
		public static void DeleteLocalRef(IntPtr _object) { strings.Remove(_object); }

		public static void CallVoidMethod(IntPtr _object, IntPtr _methodID, jvalue[] _args) { Call(_methodID, _args, 0); }
		public static string CallStringMethod(IntPtr _object, IntPtr _methodID, jvalue[] _args) { return Call(_methodID, _args, ""); }
		public static bool CallBooleanMethod(IntPtr _object, IntPtr _methodID, jvalue[] _args) { return Call(_methodID, _args, false); }
		public static int CallIntMethod(IntPtr _object, IntPtr _methodID, jvalue[] _args) { return Call(_methodID, _args, 0); }

		private static T Answer<T>(string _name, T _default)
		{
			object answer;
			return answers.TryGetValue(_name, out answer) ? (T)answer : _default;
		}

		private static T Call<T>(IntPtr _methodID, jvalue[] _args, T _default)
		{
			string method = names[_methodID];
			List<string> args = new List<string>();
			foreach(jvalue arg in _args)
				args.Add(strings.ContainsKey(arg.l) ? "\"" + strings[arg.l] + "\"" : arg.l.ToInt64().ToString());
			string call = method + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			EngineHost.Print("jni", call);

			if(method == "startInAppDialogSpark")
			{
				string item = strings[_args[0].l];
				EngineHost.Post(delegate {
					GameObject callbackObject = GameObject.Find("ZaltevikWrapperCallbackManager");
					if(callbackObject != null)
						callbackObject.SendMessage("CallbackItemPurchaseCancel", item);
				});
			}
			return Answer(method, _default);
		}
	}
}
