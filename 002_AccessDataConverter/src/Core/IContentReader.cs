/*
 * Contract for sources that yield their content as rows of string values.
 */
using System.Collections.Generic;

namespace AccessDataConverter.Core
{
	public interface IContentReader
	{
		IEnumerable<string[]> ReadLines();
	}
}
