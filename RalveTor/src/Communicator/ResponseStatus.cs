namespace RalveTor.Communicator
{
	/// <summary>
	/// Exception codes a device answers with; a NAK with SYSTEM asks the master to retry.
	/// </summary>
	public enum ResponseStatus : byte
	{
		SYSTEM = 0x07
	}
}
