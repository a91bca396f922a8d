/*
 * Logging front end that takes ILogger targets, creates named sub-logs, and accepts tagged
 * messages at four severity levels.
 */
namespace AccessDataConverter.Core
{
	/// <summary>
	/// Logger
	/// </summary>
	public interface ILog
	{
		void AddLogger(ILogger logger);

		ILog CreateSubLog(string name);

		void Debug(string message, params string[] tags);

		void Info(string message, params string[] tags);

		void Warning(string message, params string[] tags);

		void Error(string message, params string[] tags);
	}
}
