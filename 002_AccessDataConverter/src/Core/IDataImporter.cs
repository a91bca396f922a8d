/*
 * Contract for importers that declare parameters and target ids, then produce tabulated data from
 * a conversion context.
 */
namespace AccessDataConverter.Core
{
	using System.Collections.Generic;

	public interface IDataImporter
	{
		string Id { get; }
		string Name { get; }

		IEnumerable<string> TargetIds { get; }

		IEnumerable<IParameter> GetRequiredParameters();

		IEnumerable<TabulatedData> ImportData(ConversionContext context);
	}
}
