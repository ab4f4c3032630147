namespace obdebex
{
    /// <summary>
    /// Per-platform service that returns the full storage path for a database file name.
    /// </summary>
    public interface ISQLite
    {
        string GetDatabasePath(string filename);
    }
}
