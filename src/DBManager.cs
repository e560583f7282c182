public partial class DBManager : CSingleton<DBManager>
{
	/// <summary>
	/// Adds no initialization of its own beyond the base class constructor.
	/// </summary>
	public DBManager()
	{
	}
}
