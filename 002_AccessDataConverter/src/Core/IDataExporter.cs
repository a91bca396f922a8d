/*
 * Contract for exporters, known by id and name, that write tabulated data using a conversion
 * context.
 */
namespace AccessDataConverter.Core
{
	using System.Collections.Generic;

	public interface IDataExporter
	{
		string Id { get; }
		string Name { get; }
		IEnumerable<IParameter> GetRequiredParameters();

		void ExporData(ConversionContext context, IEnumerable<TabulatedData> sourceData);
	}
}
