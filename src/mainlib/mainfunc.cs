/*
 * Runs parameterized SQL against the MainDB connection string from the application configuration,
 * opening a new connection for each database call and disposing it when the call returns. Every
 * query goes through Open and then Command, which binds the extra arguments in order as @p0, @p1
 * and so on. The query then runs as a scalar, a reader or a non-query. The calls count a user's
 * menu entries, read and copy procedure texts, and log status rows.
 */
using System;
using System.Configuration;
using System.Data.Common;

namespace mainlib
{
    public class mainfunc
    {
        public int CheckUserMenu(string userId, string sel)
        {
            using (DbConnection cn = Open())
            {
                // Gives the number of matching rows, so 0 means the user has no entry for that
                // menu URL.
                return Convert.ToInt32(Command(cn, "SELECT COUNT(*) FROM SYS_USERMENU WHERE USER_ID = @p0 AND MENU_URL = @p1", userId, sel).ExecuteScalar());
            }
        }

        public string GetNewID()
        {
            return Guid.NewGuid().ToString();
        }

        public dblib.cSYS_PROCDAT GetProcText(string menuUrl)
        {
            dblib.cSYS_PROCDAT SP = new dblib.cSYS_PROCDAT();
            using (DbConnection cn = Open())
            {
                // Only the first matching row is read; when nothing matches, SP comes back with
                // its empty strings.
                DbDataReader dr = Command(cn, "SELECT MsgId, PROC_TEXT FROM SYS_PROCDAT WHERE PROC_URL = @p0", menuUrl).ExecuteReader();
                if (dr.Read())
                {
                    SP.MsgId = dr.GetString(0);
                    SP.PROC_TEXT = dr.GetString(1);
                }
            }
            return SP;
        }

        public int SYS_MENUUPD()
        {
            using (DbConnection cn = Open())
            {
                // The outer IN limits the update to menus whose URL_KEY matches some MsgId, so
                // other menus keep their text; the result is the count of rows changed.
                return Command(cn, "UPDATE SYS_MENU SET MENU_TEXT = (SELECT PROC_TEXT FROM SYS_PROCDAT WHERE SYS_PROCDAT.MsgId = SYS_MENU.URL_KEY) WHERE URL_KEY IN (SELECT MsgId FROM SYS_PROCDAT)").ExecuteNonQuery();
            }
        }

        public void SystemStatusRecord(string sel, string message)
        {
            using (DbConnection cn = Open())
            {
                Command(cn, "INSERT INTO SYS_STATUS (STATUS_TIME, PROC_URL, STATUS_TEXT) VALUES (@p0, @p1, @p2)", DateTime.Now, sel, message).ExecuteNonQuery();
            }
        }

        private DbConnection Open()
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["MainDB"];
            DbConnection cn = DbProviderFactories.GetFactory(cs.ProviderName).CreateConnection();
            cn.ConnectionString = cs.ConnectionString;
            cn.Open();
            return cn;
        }

        private DbCommand Command(DbConnection cn, string sql, params object[] values)
        {
            DbCommand cmd = cn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                p.Value = values[i];
                cmd.Parameters.Add(p);
            }
            return cmd;
        }
    }
}
