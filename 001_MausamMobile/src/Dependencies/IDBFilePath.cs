namespace Mausam.Mobile.Dependencies
{
    /// <summary>
    /// Where the platform keeps the app's database file.
    /// </summary>
    public interface IDBFilePath
    {
        string GetDBFilePath(string dbName);
    }
}
