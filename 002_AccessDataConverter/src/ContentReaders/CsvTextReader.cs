/*
 * Splits CSV text from a StreamReader into rows of string fields, yielding one array per line as
 * the caller enumerates. ReadLines drives the parse and passes each non-empty field to
 * ReadElement, which hands quoted text to ReadElementWithFieldMarkers. All three share one
 * CharReader cursor, so each leaves it just past the comma it used, or on the line break for
 * ReadLines to handle. CharReader buffers 1024 characters, and when it looks for a line break it
 * refills while keeping the current character, so a \r\n pair split across two reads is still
 * found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AccessDataConverter.Core;

namespace AccessDataConverter.ContentReaders
{
	public class CsvTextReader : IContentReader
	{
		private readonly CharReader _reader;

		private const char FieldSeparator = ',';
		private const char FieldMarkerBeg = '"';
		private const char FieldMarkerEnd = '"';

		/// <summary>
		/// Carries a numeric code; GetErrorMessage turns it into the exception text, and any code
		/// other than ERROR_MALFORM gives a generic message.
		/// </summary>
		public class ReadException : Exception
		{
			public const int ERROR_MALFORM = 1;

			public ReadException(int errorCode)
				: base(GetErrorMessage(errorCode))
			{
			}

			public static string GetErrorMessage(int errorCode)
			{
				switch (errorCode)
				{
					case 1: return "Malform csv content.";
					default: return "Unknown error.";
				}
			}
		}

		public CsvTextReader(StreamReader reader)
		{
			_reader = new CharReader(reader);
		}

		/// <summary>
		/// Parse errors surface while the result is being enumerated, not when this is called. An
		/// empty field is null, not an empty string: "a,,b" gives ["a", null, "b"], because
		/// ReadElement consumes the first comma after "a" and the second comma reaches the
		/// separator branch. A blank line yields an empty array.
		/// </summary>
		public IEnumerable<string[]> ReadLines()
		{
			var cols = new List<string>();
			while (!_reader.EOS)
			{
				// Empty element
				if (_reader.PeekChar() == FieldSeparator)
				{
					cols.Add(null);
					_reader.ReadChar();
				}
				// End of line
				else if (_reader.PeekIsNewLine())
				{
					yield return cols.ToArray();
					cols = new List<string>();
					_reader.SkipIfNewLine();
				}
				// Non-empty element
				else
				{
					cols.Add(ReadElement());
				}
			}
			// Emits the last row when the text does not end with a line break.
			if (cols.Count > 0)
			{
				yield return cols.ToArray();
			}
		}

		private string ReadElement()
		{
			var sb = new StringBuilder();
			char c;

			// Elements with markers
			var peek = _reader.ReadChar();
			if (peek == FieldMarkerBeg)
			{
				return ReadElementWithFieldMarkers();
			}
			// Elements without markers (no leading space)
			else
			{
				sb.Append(peek);
				while (!_reader.EOS)
				{
					if (_reader.PeekIsNewLine())
					{
						break;
					}
					if (_reader.PeekChar() == FieldSeparator)
					{
						_reader.ReadChar();
						break;
					}
					c = _reader.ReadChar();
					sb.Append(c);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Runs after the opening quote has been consumed. Line breaks inside the quotes are kept
		/// as field text, because only a closing quote ends the field. For "a""b",x the doubled
		/// quote adds one quote, the field is a"b, and the comma is consumed.
		/// </summary>
		private string ReadElementWithFieldMarkers()
		{
			var sb = new StringBuilder();

			char c;
			while (!_reader.EOS)
			{
				c = _reader.ReadChar();

				if (!_reader.EOS)
				{
					var peek = _reader.PeekChar();

					// Field marker escape - double quote
					if (c == FieldMarkerEnd && peek == FieldMarkerEnd)
					{
						_reader.ReadChar();
						sb.Append(c);
						continue;
					}
					else if (c == FieldMarkerBeg && peek == FieldMarkerEnd)
					{
						_reader.ReadChar();
					}
				}

				// A single quote closes the field. Only whitespace may come after it before the
				// comma or line end; anything else throws ReadException.
				if (c == FieldMarkerEnd)
				{
					while (!_reader.EOS && !_reader.PeekIsNewLine())
					{
						if (_reader.PeekChar() == FieldSeparator)
						{
							_reader.ReadChar();
							break;
						}
						if (char.IsWhiteSpace(_reader.PeekChar()))
						{
							_reader.ReadChar();
							continue;
						}

						throw new ReadException(ReadException.ERROR_MALFORM);
					}
					break;
				}

				sb.Append(c);
			}

			// If the stream ends before a closing quote, the text read so far is returned.
			return sb.ToString();
		}

		/// <summary>
		/// EOS becomes true once FillBuffer's ReadBlock returns no characters; after that PeekChar
		/// and ReadChar return '\0'.
		/// </summary>
		private class CharReader
		{
			private readonly StreamReader _reader;
			private char[] _buffer = new char[1024];
			private int _length = 0;
			private int _index = 0;

			public bool EOS { get { return _length <= 0; } }

			public CharReader(StreamReader reader)
			{
				_reader = reader;
				FillBuffer();
			}

			public bool PeekIsNewLine()
			{
				if (EOS)
				{
					return false;
				}

				// When the current character is the last one in the buffer, it is moved to slot 0
				// and the rest is refilled, so the next character is there for the \r\n check.
				// _length includes the carried character, so it stays at least 1.
				if (_index + 1 >= _length)
				{
					_buffer[0] = _buffer[_index];
					_length = _reader.ReadBlock(_buffer, 1, _buffer.Length - 1) + 1;
					_index = 0;
				}

				if (_buffer[_index] == '\n')
				{
					return true;
				}

				// A lone \r is not a line break and is read as field text.
				if ((_index + 1 < _length) && _buffer[_index] == '\r' && _buffer[_index + 1] == '\n')
				{
					return true;
				}

				return false;
			}

			public bool SkipIfNewLine()
			{
				if (EOS)
				{
					return false;
				}

				if (_index + 1 >= _length)
				{
					_buffer[0] = _buffer[_index];
					_length = _reader.ReadBlock(_buffer, 1, _buffer.Length - 1) + 1;
					_index = 0;
				}

				if (_buffer[_index] == '\n')
				{
					ReadChar();
					return true;
				}

				if ((_index + 1 < _length) && _buffer[_index] == '\r' && _buffer[_index + 1] == '\n')
				{
					ReadChar();
					ReadChar();
					return true;
				}

				return false;
			}

			public char PeekChar()
			{
				if (EOS)
				{
					return '\0';
				}

				return _buffer[_index];
			}

			public char ReadChar()
			{
				if (EOS)
				{
					return '\0';
				}

				var ret = _buffer[_index++];
				if (_index >= _length)
				{
					FillBuffer();
				}
				return ret;
			}

			private void FillBuffer()
			{
				_length = _reader.ReadBlock(_buffer, 0, _buffer.Length);
				_index = 0;
			}
		}
	}
}
