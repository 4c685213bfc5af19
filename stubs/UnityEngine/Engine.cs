// Stand-in for Unity's player loop (not a Unity API): the host, the example or a test, plays
// frames with Engine.playFrame. The clock moves only by that call; nothing sleeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
		}
		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
		}

		public static double time;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();

		// One frame of the given seconds: pending Starts, then coroutines (a yield resumes in the
		// next frame, and only while the object is active), then the Invokes that are due.
		public static void playFrame(float seconds) {
			time += seconds;
			Routine[] waiting = coroutines.ToArray();
			MonoBehaviour starting;
			while((starting = unstarted.Find(m => m.gameObject.activeInHierarchy)) != null) {
				unstarted.Remove(starting);
				call(starting, "Start");
			}
			foreach(Routine r in waiting) {
				if(!coroutines.Contains(r) || !r.owner.gameObject.activeInHierarchy) continue;
				if(!r.body.MoveNext()) coroutines.Remove(r);
			}
			Invocation next;
			while((next = dueInvocation()) != null) {
				if(next.rate < 0) invokes.Remove(next);
				else next.due += next.rate;
				call(next.owner, next.method);
			}
		}

		// Destroys every object and sets the clock back to zero.
		public static void reset() {
			foreach(GameObject go in scene.ToArray()) Object.Destroy(go);
			unstarted.Clear();
			coroutines.Clear();
			invokes.Clear();
			time = 0;
		}

		private static Invocation dueInvocation() {
			Invocation first = null;
			foreach(Invocation i in invokes) {
				if(i.due <= time && (first == null || i.due < first.due)) first = i;
			}
			return first;
		}

		internal static void startCoroutine(MonoBehaviour owner, IEnumerator body) {
			// The compiler names an iterator's class "<method>d__N".
			string typeName = body.GetType().Name;
			Routine r = new Routine { owner = owner, body = body, method = typeName.Substring(1, Math.Max(0, typeName.IndexOf('>') - 1)) };
			if(body.MoveNext()) coroutines.Add(r);
		}

		internal static void forget(Component c) {
			unstarted.Remove(c as MonoBehaviour);
			coroutines.RemoveAll(r => ReferenceEquals(r.owner, c));
			invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
		}

		// Calls a method by name, public or not, declared on the type or a base type.
		internal static void call(MonoBehaviour target, string methodName) {
			for(Type t = target.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if(m != null) {
					m.Invoke(target, null);
					return;
				}
			}
		}
	}
}
