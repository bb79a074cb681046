// A plain stand-in for the Unity engine, which can't be had here: only the members that LogSystem
// calls. Debug writes each entry as one line to standard output, its level in front.
namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}


	public static class Debug
	{
		public static void Log(object message, Object context)
		{
			System.Console.WriteLine("Log: " + message);
		}


		public static void LogWarning(object message, Object context)
		{
			System.Console.WriteLine("Warning: " + message);
		}


		public static void LogError(object message, Object context)
		{
			System.Console.WriteLine("Error: " + message);
		}
	}
}
