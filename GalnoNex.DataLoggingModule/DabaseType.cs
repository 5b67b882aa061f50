/*
 * The kind of database a log writes to. MySQL picks MySQLCreate.sql; the others SQLCreate.sql
 * (DatabaseDataLog) or the Access connection string (HybridDataLog).
 */
namespace GalnoNex.DataLoggingModule
{
    public enum DabaseType
    {
        MySQL,
        SQL,
        Access2007,
        Access
    }
}
