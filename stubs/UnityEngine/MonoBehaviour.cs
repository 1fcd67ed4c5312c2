// Stand-in for the engine's script base class (UnityEngine.MonoBehaviour): coroutines, Invoke and print,
// run by the frame loop in Engine.cs.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		/// <summary>Runs the named method (private ones too): a void method once, an IEnumerator method as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!Engine.Call(this, methodName, value, value != null, out Coroutine co))
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return co;
		}

		/// <summary>Calls the named method after that many seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.timeD + time }); }

		public static void print(object message) { Debug.Log(message); }
	}
}
