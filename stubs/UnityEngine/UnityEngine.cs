// Stands in for Unity's UnityEngine: plain stand-ins for the few members the game calls; nothing engine-like.
// Logs go to standard error; there is no browser, no touch screen and no Android Java VM on this host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
		}
	}

	public static class Application
	{
		// Frames per second the app asks for; the host reads it for its frame clock.
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			Console.Error.WriteLine("OpenURL: " + url);
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class Input
	{
		// The host sends one pointer at a time, so there is never a multi-touch.
		public static int touchCount
		{
			get { return 0; }
		}
	}

	// Unity's saved preferences, kept for the run.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> prefs_ = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			lock (prefs_)
			{
				return prefs_.ContainsKey(key);
			}
		}

		public static void SetInt(string key, int value)
		{
			lock (prefs_)
			{
				prefs_[key] = value;
			}
		}
	}

	public class Material
	{
	}

	// Unity's bridge to Android Java objects; this host has no Java VM, so making one fails as it does off-device.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw NoJavaVm(className);
		}

		protected AndroidJavaObject()
		{
		}

		protected static Exception NoJavaVm(string what)
		{
			return new Exception("AndroidJavaObject: no Java VM on this host (" + what + ")");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			throw NoJavaVm(methodName);
		}

		public void Call(string methodName, params object[] args)
		{
			throw NoJavaVm(methodName);
		}

		public T Get<T>(string fieldName)
		{
			throw NoJavaVm(fieldName);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			throw NoJavaVm(className);
		}

		public T GetStatic<T>(string fieldName)
		{
			throw NoJavaVm(fieldName);
		}
	}
}

