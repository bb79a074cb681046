using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace CaldeRex
{
	public class LogSystem
	{
		/// <summary>
		/// Starts as All, so every category shows until one is removed.
		/// </summary>
		private static LogCategory m_LogMask = LogCategory.All;

		public static void AddCategoryToMask(LogCategory category)
		{
			m_LogMask |= category;
		}


		public static void RemoveCategoryFromMask(LogCategory category)
		{
			// Removing All clears every bit, which silences all messages and warnings.
			m_LogMask &= ~category;
		}


		private static bool IsCategoryActive(LogCategory category)
		{
			// True if any bit of category is enabled, so a combined category shows while even one
			// of its bits is on. None is never active.
			return (m_LogMask & category) != LogCategory.None;
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console using LogCategory.General
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Message(string message, Object obj = null)
		{
			// With the symbol undefined, the compiler removes the call and its argument evaluation
			// at every call site.
			ShowMessage(LogCategory.General, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Message(LogCategory category, string message, Object obj = null)
		{
			ShowMessage(category, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console
		/// </summary>
		/// <remarks>Checks if <paramref name="condition"/> is false before trying to log</remarks>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Message(LogCategory category, bool condition, string message, Object obj = null)
		{
			// Logs only when condition is false, matching Assert, not when it is true.
			if (condition == false)
				ShowMessage(category, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console using LogCategory.General
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Warning(string message, Object obj = null)
		{
			ShowWarning(LogCategory.General, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Warning(LogCategory category, string message, Object obj = null)
		{
			ShowWarning(category, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console
		/// </summary>
		/// <remarks>Checks if <paramref name="condition"/> is false before trying to log</remarks>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Warning(LogCategory category, bool condition, string message, Object obj = null)
		{
			if (condition == false)
				ShowWarning(category, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console using LogCategory.General
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Error(string message, Object obj = null)
		{
			ShowError(LogCategory.General, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Error(LogCategory category, string message, Object obj = null)
		{
			ShowError(category, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console using LogCategory.General
		/// </summary>
		/// <remarks>Checks if <paramref name="condition"/> is false before trying to log</remarks>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Assert(bool condition, string message, Object obj = null)
		{
			if (condition == false)
				ShowError(LogCategory.General, message, obj);
		}


		/// <summary>
		/// Logs <paramref name="message"/> to the Unity Console
		/// </summary>
		/// <remarks>Checks if <paramref name="condition"/> is false before trying to log</remarks>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Assert(LogCategory category, bool condition, string message, Object obj = null)
		{
			if (condition == false)
				ShowError(category, message, obj);
		}


		/// <summary>
		/// Logs Exception <paramref name="e"/> to the Unity Console using LogCategory.General
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Exception(System.Exception e, Object obj = null)
		{
			// ToString includes the exception type, message and stack trace. A null e throws here.
			ShowError(LogCategory.General, e.ToString(), obj);
		}


		/// <summary>
		/// Logs Exception <paramref name="e"/> to the Unity Console.
		/// </summary>
		[Conditional("DORRETIX_NOT_FINAL")]
		public static void Exception(LogCategory category, System.Exception e, Object obj = null)
		{
			ShowError(category, e.ToString(), obj);
		}


		/// <summary>
		/// Returns the log time stamp in format HH:mm:ss.fff;
		/// </summary>
		private static string GetTimeStamp()
		{
			// Uses local time. The trailing ": " is part of the stamp, e.g. "09:05:02.310: ".
			return System.DateTime.Now.ToString("HH:mm:ss.fff: ");
		}

		private static string GetLogMessage(LogCategory category, string message, Object obj)
		{
			string objectName = obj != null ? obj.name + ": " : string.Empty;
			// Example output: "14:03:07.045: [Audio] Player: clip missing". When obj is null, the
			// name prefix is left out.
			return GetTimeStamp() + "[" + GetLogCategoryString(category) + "] " + objectName + message;
		}


		private static string GetLogCategoryString(LogCategory category)
		{
			// LogCategory has no [Flags] attribute, so a combined value such as Gameplay | Audio
			// has no name. GetName then returns null and the tag prints as "[]". All still prints
			// as "All" because it is a named value.
			return System.Enum.GetName(typeof(LogCategory), category);
		}


		private static void ShowMessage(LogCategory category, string message, Object obj)
		{
			// A message whose category is masked out is dropped before any string is built.
			if (IsCategoryActive(category) == false)
				return;

			// Passing obj as the context lets the Unity Console highlight that object when the
			// entry is clicked.
			Debug.Log(GetLogMessage(category, message, obj), obj);
		}


		private static void ShowWarning(LogCategory category, string message, Object obj)
		{
			if (IsCategoryActive(category) == false)
				return;

			Debug.LogWarning(GetLogMessage(category, message, obj), obj);
		}


		private static void ShowError(LogCategory category, string message, Object obj)
		{
			// Errors are always logged, regardless of the category mask
			Debug.LogError(GetLogMessage(category, message, obj), obj);
		}
	}


	/// <summary>
	/// Each value is a distinct single bit so categories can be OR-combined. All sets bits 0 to 30,
	/// covering any new category added below 2^31.
	/// </summary>
	public enum LogCategory
	{
		None = 0,			// No Debugging enabled
		Gameplay = 1,		// Gameplay Logic messages
		Animation = 2,		// Animation Logic messages
		Audio = 4,			// Audio verbose messages
		Camera = 8,			// Camera Logic messages
		Physics = 16,		// Physics verbose messages
		Loading = 32,		// Loading Logic messages
		PostFX = 64,		// PostFX verbose messages
		BuildSystem = 128,	// BuildSystem verbose messages
		Editor = 256,		// Custom Editor messages
		Wwise = 512,		// Wwise messages
		PlayMaker = 1024,	// Play Maker messages
		Engine = 2048,		// Engine messages
		SaveGame = 4096,	// SaveGame messages
		General = 8192,		// General messages
		All = int.MaxValue	// All messages
	}
}
