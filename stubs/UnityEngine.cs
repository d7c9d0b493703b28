// Stand-in for the Unity engine (UnityEngine): only the members this project calls. The host here is a
// console program, so logs and opened URLs are printed, and a coroutine runs to its end at once.
using System;
using System.Collections;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>A release player by default; a test may set it.</summary>
		public static bool isDebugBuild { get; set; }

		public static void Log (object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>A player, not the editor, by default; a test may set it.</summary>
		public static bool isEditor { get; set; }

		public static void OpenURL (string url)
		{
			Console.WriteLine("Application.OpenURL(" + url + ")");
		}
	}

	public class MonoBehaviour
	{
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}

	public class ScriptableObject
	{
		public static T CreateInstance<T> () where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	/// <summary>Holds the image's bytes as they were downloaded; drawing it is the engine's work.</summary>
	public class Texture2D
	{
		public readonly byte[] bytes;

		public Texture2D (byte[] newBytes)
		{
			bytes = newBytes;
		}
	}
}
