// Stand-in for the Unity engine (Debug, ILogger): not Unity's code. Log lines go to standard output and to
// Application.logMessageReceived, as the engine's console would show them.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public partial interface ILogHandler
	{
		void LogFormat(LogType logType, Object context, string format, params object[] args);
		void LogException(Exception exception, Object context);
	}

	public partial interface ILogger : ILogHandler
	{
		bool logEnabled { get; set; }
		void Log(LogType logType, object message);
	}

	public partial class Logger : ILogger
	{
		public Logger(ILogHandler handler) { logHandler = handler; }
		public bool logEnabled { get; set; } = true;
		public LogType filterLogType { get; set; } = LogType.Log;
		public ILogHandler logHandler { get; set; }
		public bool IsLogTypeAllowed(LogType t) { return logEnabled && (t == LogType.Exception || t <= filterLogType); }
		public void Log(LogType logType, object message) { if (IsLogTypeAllowed(logType)) { logHandler.LogFormat(logType, null, "{0}", message); } }
		public void LogFormat(LogType logType, Object context, string format, params object[] args) { if (IsLogTypeAllowed(logType)) { logHandler.LogFormat(logType, context, format, args); } }
		public void LogException(Exception exception, Object context) { if (logEnabled) { logHandler.LogException(exception, context); } }
	}

	public static partial class Debug
	{
		sealed class ConsoleHandler : ILogHandler
		{
			public void LogFormat(LogType logType, Object context, string format, params object[] args)
			{
				Write(logType, args == null || args.Length == 0 ? format : string.Format(format, args));
			}
			public void LogException(Exception exception, Object context) { Write(LogType.Exception, exception.ToString()); }
		}

		static readonly ILogger s_logger = new Logger(new ConsoleHandler());
		[Obsolete] public static ILogger logger { get { return s_logger; } }
		/// <summary>
		/// This is always true in this stub, whatever the build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, string message)
		{
			string prefix = type == LogType.Log ? string.Empty : type + ": ";
			Console.Out.WriteLine(prefix + message);
			Application.RaiseLog(message, type);
		}

		public static void Log(object message) { s_logger.Log(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { s_logger.LogFormat(LogType.Log, null, format, args); }
		public static void LogWarning(object message) { s_logger.Log(LogType.Warning, message); }
		public static void LogError(object message) { s_logger.Log(LogType.Error, message); }
		public static void LogException(Exception exception) { s_logger.LogException(exception, null); }
		public static void LogException(Exception exception, Object context) { s_logger.LogException(exception, context); }
		/// <summary>
		/// All the DrawLine and DrawRay overloads do nothing here, so nothing is drawn for any
		/// duration.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public partial class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
