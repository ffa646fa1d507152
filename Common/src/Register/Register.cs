namespace Common.Register
{
	/// <summary>
	/// レジスタです。
	/// </summary>
	public class Register
	{
	}
}
