/*
 * Builds logger targets from a configuration string; each factory has an id.
 */
namespace AccessDataConverter.Core
{
	public interface ILoggerFactory
	{
		string Id { get; }

		ILogger Create(string configString);
	}
}
