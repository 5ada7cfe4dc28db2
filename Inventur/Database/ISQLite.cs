/*
 * Supplies the async SQLite connection that the database controllers fetch through
 * DependencyService.
 */
using SQLite;

namespace Inventur.Database
{
    public interface ISQLite
    {
        SQLiteAsyncConnection GetConnection();
    }
}
