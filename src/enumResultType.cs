namespace Classic
{
	/// <summary>
	/// What the data classes' methods return
	/// </summary>
	public enum enumResultType
	{
		Success = 0,
		Error = 1
	}
}
