/*
 * Output target for log messages, with one write method per severity, each taking zero or more
 * string tags.
 */
namespace AccessDataConverter.Core
{
	/// <summary>
	/// Represents a logging target
	/// </summary>
	public interface ILogger
	{
		void WriteDebug(string message, params string[] tags);

		void WriteInfo(string message, params string[] tags);

		void WriteWarning(string message, params string[] tags);

		void WriteError(string message, params string[] tags);
	}
}
