/*
 * Named setting with a read-only key plus a settable name and value.
 */
namespace AccessDataConverter.Core
{
	public interface IParameter
	{
		string Key { get; }
		string Name { get; set; }
		string Value { get; set; }
	}
}
