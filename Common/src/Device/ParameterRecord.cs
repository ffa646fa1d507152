using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RalveTor;

namespace Common.Device
{
	/// <summary>
	/// One device register (one 16-bit word): its value, default, scaling, range and text map.
	/// </summary>
	public class ParameterRecord : IParameter
	{
		/// <summary>
		/// The last value read from the device; null until the first read, when edits are
		/// measured against DefaultData instead.
		/// </summary>
		private byte[] _deviceData;

		/// <summary>
		/// Set by LoadData: a value from a file is to be written whatever the device holds.
		/// </summary>
		private bool _loaded;

		#region プロパティ

		/// <summary>
		/// NO値を取得または設定します。
		/// </summary>
		public int ReferenceCode { get; set; }
		/// <summary>
		/// 読み込み時のコマンドを取得または設定します。
		/// </summary>
		public byte? ReadCode { get; set; }
		/// <summary>
		/// 書き込み時のコマンドを取得または設定します。
		/// </summary>
		public byte? WriteCode { get; set; }
		/// <summary>
		/// Current value, two bytes with the low byte first.
		/// </summary>
		public byte[] Data { get; set; } = new byte[2];
		/// <summary>
		/// Factory default, in the same layout as Data.
		/// </summary>
		public byte[] DefaultData { get; set; } = new byte[2];
		/// <summary>
		/// True when the value was changed here (edit, paste, file) since the last device read.
		/// </summary>
		[XmlIgnore]
		public bool IsEdited
		{
			get { return _loaded || !Data.SequenceEqual(_deviceData ?? DefaultData); }
		}

		/// <summary>
		/// The raw register: signed when AllowMinus, otherwise unsigned; no decimal scaling.
		/// </summary>
		[XmlIgnore]
		public int DigitValue
		{
			get { return AllowMinus ? BitConverter.ToInt16(Data, 0) : BitConverter.ToUInt16(Data, 0); }
		}
		/// <summary>
		/// The register scaled by DecimalPlace; setting it stores the bytes and raises ValueChanged.
		/// </summary>
		[XmlIgnore]
		public double Value
		{
			get { return DigitValue / Math.Pow(10, DecimalPlace); }
			set { SetValue(value); }
		}

		/// <summary>
		/// 小数点以下の桁数を取得または設定します。
		/// </summary>
		public int DecimalPlace { get; set; }
		/// <summary>
		/// 負の値を許可する場合は true。
		/// </summary>
		public bool AllowMinus { get; set; }
		/// <summary>
		/// 範囲を検証する場合は true。
		/// </summary>
		public bool AllowValidate { get; set; }
		/// <summary>
		/// 最小値を取得または設定します。
		/// </summary>
		public double Minimum { get; set; }
		/// <summary>
		/// 最大値を取得または設定します。
		/// </summary>
		public double Maximum { get; set; }

		/// <summary>
		/// The register whose value gives this record's decimal places.
		/// </summary>
		public int? DecimalReference { get; set; }
		/// <summary>
		/// The register whose value is this record's minimum.
		/// </summary>
		public int? MinimumReference { get; set; }
		/// <summary>
		/// The register whose value is this record's maximum.
		/// </summary>
		public int? MaximumReference { get; set; }
		/// <summary>
		/// The register whose changes raise StatusChanged on this record.
		/// </summary>
		public int? StatusReference { get; set; }

		/// <summary>
		/// Display texts by raw bytes; keys are compared by content.
		/// </summary>
		[XmlIgnore]
		public Dictionary<byte[], string> DataMap { get; set; }
		/// <summary>
		/// 表示名を取得または設定します。
		/// </summary>
		public string DataName { get; set; }

		#endregion

		#region イベント

		/// <summary>
		/// Raised with this record as sender when its value changes; may come from the
		/// communication thread.
		/// </summary>
		public event EventHandler ValueChanged;
		/// <summary>
		/// Raised when the record at StatusReference changes; the event value is that record.
		/// </summary>
		public event EventHandler<EventArgs<ParameterRecord>> StatusChanged;

		#endregion

		/// <summary>
		/// Raises ValueChanged.
		/// </summary>
		public void OnValueChanged()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises StatusChanged for a change of the given status record.
		/// </summary>
		public void OnStatusChanged(ParameterRecord status)
		{
			StatusChanged?.Invoke(this, new EventArgs<ParameterRecord>(status));
		}

		/// <summary>
		/// Stores the value scaled by DecimalPlace, rounded to the nearest step.
		/// </summary>
		public void SetValue(double value)
		{
			var raw = (int)Math.Round(value * Math.Pow(10, DecimalPlace), MidpointRounding.AwayFromZero);
			Data = AllowMinus ? BitConverter.GetBytes((short)raw) : BitConverter.GetBytes((ushort)raw);
			OnValueChanged();
		}

		/// <summary>
		/// 値を取得します。
		/// </summary>
		public object GetValue()
		{
			return Value;
		}

		/// <summary>
		/// Throws when AllowValidate is set and the value lies outside Minimum to Maximum.
		/// </summary>
		public void Validate(double value)
		{
			// Compared at the record's own precision, so a limit computed as 100 + 0.1 still
			// accepts 100.1.
			var digits = Math.Min(Math.Max(DecimalPlace, 0), 15);
			var rounded = Math.Round(value, digits);
			if (AllowValidate && (rounded < Math.Round(Minimum, digits) || Math.Round(Maximum, digits) < rounded))
			{
				var format = "F" + digits;
				throw new ArgumentOutOfRangeException(null, string.Format(
					"{0} is out of range. Enter a value from {1} to {2}.",
					value.ToString(format), Minimum.ToString(format), Maximum.ToString(format)));
			}
		}

		/// <summary>
		/// Takes a value read from the device: it becomes the unedited state.
		/// </summary>
		public void SetData(byte[] data)
		{
			Data = data.ToArray();
			_deviceData = data.ToArray();
			_loaded = false;
			OnValueChanged();
		}

		/// <summary>
		/// Takes a value from a saved file: it stays edited until it is written and read back.
		/// </summary>
		public void LoadData(byte[] data)
		{
			Data = data.ToArray();
			_loaded = true;
			OnValueChanged();
		}

		/// <summary>
		/// Sets the value back to the factory default.
		/// </summary>
		public void ResetValue()
		{
			Data = DefaultData.ToArray();
			OnValueChanged();
		}

		/// <summary>
		/// A snapshot of this register for sending to the device.
		/// </summary>
		public IParameter CreateParameterEntry()
		{
			return new ParameterEntry(ReferenceCode, ReadCode, WriteCode) { Data = Data.ToArray() };
		}

		/// <summary>
		/// The DataMap text for the current bytes, or the value in the given format
		/// (F with DecimalPlace digits when empty).
		/// </summary>
		public string ToString(string format)
		{
			var text = DataMap?.FirstOrDefault(r => r.Key.SequenceEqual(Data)).Value;
			if (text != null)
			{
				return text;
			}

			return Value.ToString(string.IsNullOrEmpty(format) ? "F" + DecimalPlace : format);
		}

		/// <summary>
		/// The DataMap text or the value with DecimalPlace digits.
		/// </summary>
		public override string ToString()
		{
			return ToString(null);
		}
	}
}
