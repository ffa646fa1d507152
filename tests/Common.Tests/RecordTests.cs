/*
 * Follows one record through device reads (SetData), user edits (Value) and file loads (LoadData)
 * to show which of them mark it edited. It then links a record to others in its collection for
 * decimals, limits and status, and checks that it tracks their changes.
 */
using System.Collections.Generic;
using Common.Device;
using Xunit;

namespace Common.Tests
{
	/// <summary>
	/// Edited state of a record and the references between records of a collection.
	/// </summary>
	public class RecordTests
	{
		[Fact]
		public void DeviceValueIsNotEditedWhileFileValueIs()
		{
			var record = new ParameterRecord { ReferenceCode = 40002, DecimalPlace = 1 };
			// Little-endian 0x010C is 268, and one decimal place gives 26.8.
			record.SetData(new byte[] { 0x0C, 0x01 });
			Assert.False(record.IsEdited);
			Assert.Equal(26.8, record.Value);

			record.Value = 30;
			Assert.True(record.IsEdited);
			// 30 at one decimal is stored as 300 = 0x012C, low byte first.
			Assert.Equal(new byte[] { 0x2C, 0x01 }, record.CreateParameterEntry().Data);

			// A file value is written even where it equals what the device holds.
			record.SetData(new byte[] { 0x0C, 0x01 });
			record.LoadData(new byte[] { 0x0C, 0x01 });
			Assert.True(record.IsEdited);

			record.SetData(new byte[] { 0x0C, 0x01 });
			Assert.False(record.IsEdited);
		}

		[Fact]
		public void DecimalPlacesLimitsAndStatusFollowTheReferencedRecords()
		{
			var target = new ParameterRecord
			{
				ReferenceCode = 40201, AllowValidate = true, Maximum = 800,
				DecimalReference = 40008, MinimumReference = 40004, MaximumReference = 40005, StatusReference = 40001,
			};
			var collection = new ParameterCollection();
			collection.Initialize(new List<ParameterRecord>
			{
				new ParameterRecord { ReferenceCode = 40001 },
				new ParameterRecord { ReferenceCode = 40004, DecimalPlace = 1 },
				new ParameterRecord { ReferenceCode = 40005, DecimalPlace = 1 },
				new ParameterRecord { ReferenceCode = 40008 },
				null,
				target,
			});
			ParameterRecord status = null;
			target.StatusChanged += (sender, ev) => status = ev.Value;

			// 40008 sets the target's decimals to 2 and 40004 its minimum to 10.5. 40005's 0x03E8
			// = 1000 at one decimal gives a maximum of 100, replacing the 800 set directly.
			collection[40008].SetData(new byte[] { 2, 0 });
			collection[40004].Value = 10.5;
			collection[40005].SetData(new byte[] { 0xE8, 0x03 });
			collection[40001].SetData(new byte[] { 3, 0 });

			Assert.Equal(2, target.DecimalPlace);
			Assert.Equal(10.5, target.Minimum);
			Assert.Equal(100, target.Maximum);
			Assert.Same(collection[40001], status);
			Assert.Throws<System.ArgumentOutOfRangeException>(() => target.Validate(100.01));
			// 40002 was never added, so the indexer throws.
			Assert.Throws<KeyNotFoundException>(() => collection[40002]);
		}
	}
}
