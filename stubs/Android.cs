// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the phone's activity behind
// it, with its ad and analytics services: each call is logged with its values. UTAshowQQqun is answered as the
// activity would, by sending getQQ to the named object with the QQ-group number from QQ_GROUP ("0" when unset).
using System;

namespace UnityEngine {

	public class AndroidJavaObject {
		public void Call(string methodName, params object[] args) {
			Debug.Log("phone: " + methodName + " " + string.Join(" ", args));
			if (methodName == "UTAshowQQqun") {
				GameObject.Find((string)args[0])?.SendMessage("getQQ", Environment.GetEnvironmentVariable("QQ_GROUP") ?? "0");
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }

		// The one static the game reads is the current activity.
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}
}
