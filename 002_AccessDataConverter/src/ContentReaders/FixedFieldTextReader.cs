/*
 * Splits each line of a text stream into trimmed fixed-width fields, lazily yielding one array per
 * line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AccessDataConverter.ContentReaders
{
	internal class FixedFieldTextReader : Core.IContentReader
	{
		private readonly StreamReader _reader;
		private readonly int[] _fieldWidths;

		public FixedFieldTextReader(StreamReader reader, params int[] fieldWidths)
		{
			_reader = reader;
			_fieldWidths = fieldWidths;
		}

		public IEnumerable<string[]> ReadLines()
		{
			var values = new string[_fieldWidths.Length];
			string line = _reader.ReadLine();
			while (line != null)
			{
				int firstIndex = 0;
				for (int i = 0; i < _fieldWidths.Length; i++)
				{
					// With widths 3,4 the line "ab" gives ["ab", null]: the first field is cut
					// short, then the offset passes the end.
					if (firstIndex < line.Length)
					{
						int length = Math.Min(_fieldWidths[i], line.Length - firstIndex);
						values[i] = line.Substring(firstIndex, length).Trim();
						firstIndex += _fieldWidths[i];
					}
					else
					{
						values[i] = null;
					}
				}
				// Copy, because the same buffer is refilled for every line.
				yield return values.ToArray();
				line = _reader.ReadLine();
			}
		}
	}
}
