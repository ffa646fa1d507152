using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Common.Device
{
	/// <summary>
	/// A device's register table, looked up by reference code. A change of a record updates
	/// the records that name it as their decimal, minimum, maximum or status reference.
	/// </summary>
	public class ParameterCollection
	{
		/// <summary>
		/// Every record, in table order.
		/// </summary>
		public List<ParameterRecord> Collection { get; set; } = new List<ParameterRecord>();

		/// <summary>
		/// Records by reference code; null until InitializeDictionary (e.g. after deserializing).
		/// </summary>
		[XmlIgnore]
		public Dictionary<int, ParameterRecord> Dictionary { get; private set; }

		/// <summary>
		/// Gets the record with the given code; throws KeyNotFoundException for an unknown one.
		/// </summary>
		public ParameterRecord this[int code]
		{
			get { return this.Dictionary[code]; }
		}

		/// <summary>
		/// Takes the table, skipping null rows, and builds the dictionary.
		/// </summary>
		/// <param name="records">パラメーター。</param>
		public void Initialize(IEnumerable<ParameterRecord> records)
		{
			this.Collection = records.Where(r => r != null).ToList();
			this.InitializeDictionary();
		}

		/// <summary>
		/// Builds the dictionary from Collection and wires the references between records.
		/// </summary>
		public void InitializeDictionary()
		{
			this.Dictionary = this.Collection.ToDictionary(r => r.ReferenceCode);

			foreach (var record in this.Collection)
			{
				var target = record;
				this.Follow(target.DecimalReference, source => target.DecimalPlace = source.DigitValue);
				this.Follow(target.MinimumReference, source => target.Minimum = source.Value);
				this.Follow(target.MaximumReference, source => target.Maximum = source.Value);
				this.Follow(target.StatusReference, source => target.OnStatusChanged(source));
			}
		}

		/// <summary>
		/// 指定したNO値が存在するかどうかを判定します。
		/// </summary>
		public bool ContainsKey(int code)
		{
			return this.Dictionary.ContainsKey(code);
		}

		/// <summary>
		/// Runs the action whenever the referenced record changes.
		/// </summary>
		private void Follow(int? code, Action<ParameterRecord> action)
		{
			if (code.HasValue)
			{
				var source = this.Dictionary[code.Value];
				source.ValueChanged += (sender, ev) => action(source);
			}
		}
	}
}
