/*
 * Issues the next id for a table by calling the GetNextId stored procedure that
 * DatabaseInitializer creates, over the DatabaseContext's own connection. The wrappers at the end
 * pass the three table names that DatabaseInitializer seeds.
 */
using System;
using System.Data;
using System.Data.Common;
using Classic.Models;

namespace Classic._Utils
{
    public static class IdGeneratorService
    {
        /// <summary>
        /// گرفتن ID بعدی برای یک جدول از Stored Procedure مرکزی
        /// </summary>
        /// <param name="tableName">نام جدول (مثلاً tbl_factor_item)</param>
        /// <param name="db">DbContext نهایی</param>
        /// <returns>ID بعدی</returns>
        public static decimal GetNextId(string tableName, DatabaseContext db)
        {
            decimal nextId = 0;

            var conn = db.Database.Connection;
            if (conn.State != ConnectionState.Open)
                conn.Open();

            // The serializable transaction wraps the procedure's own inner transaction, whose
            // changes become durable only at this outer Commit.
            using (var transaction = conn.BeginTransaction(IsolationLevel.Serializable))
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    cmd.CommandText = "GetNextId";
                    cmd.CommandType = CommandType.StoredProcedure;

                    var pTable = cmd.CreateParameter();
                    pTable.ParameterName = "@TableName";
                    pTable.Value = tableName;
                    cmd.Parameters.Add(pTable);

                    var pNext = cmd.CreateParameter();
                    pNext.ParameterName = "@NextId";
                    pNext.DbType = DbType.Decimal;
                    pNext.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(pNext);

                    // If CentralIds holds 120 for the table, the procedure stores 121 and returns
                    // it through @NextId.
                    cmd.ExecuteNonQuery();

                    // Read after ExecuteNonQuery, once output parameters have been filled in.
                    nextId = Convert.ToDecimal(pNext.Value);
                }

                // If the call throws, Commit is skipped, and disposing the transaction rolls back
                // the counter update.
                transaction.Commit();
            }

            return nextId;
        }

        // توابع کمکی برای جداول خاص
        public static decimal GetNextFactorItemId(DatabaseContext db)
        {
            return GetNextId("tbl_factor_item", db);
        }

        public static decimal GetNextFactorId(DatabaseContext db)
        {
            return GetNextId("tbl_factor", db);
        }

        public static decimal GetNextHesabId(DatabaseContext db)
        {
            return GetNextId("tbl_hesab", db);
        }
    }
}
