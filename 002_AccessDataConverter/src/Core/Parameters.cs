/*
 * Describes named input values that expose a string Value over a typed TypedValue; the subclasses
 * only add hints for file and folder pickers.
 */
using System;

namespace AccessDataConverter.Core
{
	public class TypedParameter<T> : IParameter
	{
		public string Key { get; }
		public string Name { get; set; }

		/// <summary>
		/// Every get and set goes through the virtual converters, so a subclass can change the text
		/// format by overriding them.
		/// </summary>
		public string Value
		{
			get { return ConvertTypedToString(TypedValue); }
			set { TypedValue = ConvertStringToTyped(value); }
		}

		public T TypedValue { get; set; }

		/// <summary>
		/// Name starts equal to Key and can be replaced with a display label.
		/// </summary>
		public TypedParameter(string key)
		{
			Key = key;
			Name = key;
		}

		public virtual string ConvertTypedToString(T typedValue)
		{
			return typedValue == null ? null : typedValue.ToString();
		}

		/// <summary>
		/// Convert.ChangeType uses the current culture, and a null string fails when T is a
		/// non-nullable value type.
		/// </summary>
		public virtual T ConvertStringToTyped(string strValue)
		{
			return (T)Convert.ChangeType(strValue, typeof(T));
		}
	}

	public class StringParameter : TypedParameter<string>, IParameter
	{
		public StringParameter(string key)
			: base(key)
		{
		}
	}

	public class OpenFileParameter : TypedParameter<string>, IParameter
	{
		// See FileDialog.Filter
		public string FileFilters { get; set; }

		public OpenFileParameter(string key)
			: base(key)
		{
		}
	}

	public class SaveFileParameter : TypedParameter<string>, IParameter
	{
		// See FileDialog.Filter
		public string FileFilters { get; set; }
		public string DefaultFileName { get; set; }
		public bool OverwritePrompt { get; set; }

		public SaveFileParameter(string key)
			: base(key)
		{
		}
	}

	public class FolderBrowserParameter : TypedParameter<string>, IParameter
	{
		public string Description { get; set; }

		public FolderBrowserParameter(string key)
			: base(key)
		{
		}
	}
}
