// Stand-in for the Unity engine's scenes and frames (namespace UnityEngine.SceneManagement): the
// example registers each scene's builder in build order, and this loads scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly List<string> buildOrder = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		/// <summary>
		/// The loaded scene's objects, active or not.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string loadedScene = "";
		static string pending;

		public static void AddToBuild(string name, Action build)
		{
			if (!builders.ContainsKey(name))
			{
				buildOrder.Add(name);
			}
			builders[name] = build;
		}

		/// <summary>
		/// Asks for a load; it completes at the end of the current frame or click.
		/// </summary>
		public static void LoadScene(string name)
		{
			pending = name;
		}

		/// <summary>
		/// Replaces the old scene's objects with the new scene's, then calls Awake and Start.
		/// Static fields live on.
		/// </summary>
		public static void FinishLoad()
		{
			if (pending == null)
			{
				return;
			}
			loadedScene = pending;
			pending = null;
			objects.Clear();
			builders[loadedScene]();
			foreach (MonoBehaviour behaviour in Running())
			{
				behaviour.Call("Awake");
			}
			StartPending();
		}

		/// <summary>
		/// Starts each running behaviour that has not started yet, as Unity does before a frame's
		/// updates and contacts.
		/// </summary>
		public static void StartPending()
		{
			foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
		}

		public static void RunFrame()
		{
			Time.time += Time.deltaTime;
			StartPending();
			foreach (MonoBehaviour behaviour in Running().Where(b => b.started))
			{
				behaviour.Call("Update");
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				behaviour.Tick();
			}
			FinishLoad();
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
		}

		/// <summary>
		/// The enabled behaviours on active objects, checked again as each one is reached.
		/// </summary>
		static IEnumerable<MonoBehaviour> Running()
		{
			return Behaviours().Where(b => b.enabled && b.gameObject.activeSelf);
		}
	}
}
