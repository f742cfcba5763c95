// Stand-in for System.Web.UI.WebControls.EntityDataSource (System.Web.Entity.dll does not exist in Mono):
// selects, updates and inserts the rows of EntitySetName through the provider factory of its connection string.
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace System.Web.UI.WebControls
{
    [ParseChildren(true)]
    public class EntityDataSource : DataSourceControl
    {
        private ParameterCollection whereParameters = new ParameterCollection();

        public string ConnectionString { get; set; }
        public string EntitySetName { get; set; }
        public string Where { get; set; }
        public string OrderBy { get; set; }
        public bool EnableInsert { get; set; }
        public bool EnableUpdate { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ParameterCollection WhereParameters
        {
            get { return whereParameters; }
        }

        protected override DataSourceView GetView(string viewName)
        {
            return new EntityDataSourceView(this);
        }

        internal int Execute(string sql, IDictionary parameters, DataTable result)
        {
            // Only the name= form is read here, and that entry's own provider runs plain SQL with
            // no entity model, whereas the real control connects through an entity connection.
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[ConnectionString.Replace("name=", "")];
            using (DbConnection cn = DbProviderFactories.GetFactory(cs.ProviderName).CreateConnection())
            {
                cn.ConnectionString = cs.ConnectionString;
                cn.Open();
                DbCommand cmd = cn.CreateCommand();
                cmd.CommandText = sql;
                foreach (DictionaryEntry p in parameters)
                {
                    DbParameter dp = cmd.CreateParameter();
                    dp.ParameterName = "@" + p.Key;
                    dp.Value = p.Value ?? DBNull.Value;
                    cmd.Parameters.Add(dp);
                }
                if (result == null)
                {
                    return cmd.ExecuteNonQuery();
                }
                result.Load(cmd.ExecuteReader());
                return result.Rows.Count;
            }
        }
    }

    public class EntityDataSourceView : DataSourceView
    {
        private EntityDataSource owner;

        public EntityDataSourceView(EntityDataSource owner) : base(owner, "")
        {
            this.owner = owner;
        }

        protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
        {
            string sql = "SELECT * FROM " + owner.EntitySetName;
            if (!string.IsNullOrEmpty(owner.Where))
            {
                sql += " WHERE " + owner.Where;
            }
            if (!string.IsNullOrEmpty(owner.OrderBy))
            {
                sql += " ORDER BY " + owner.OrderBy;
            }
            DataTable table = new DataTable();
            // Where and OrderBy are not parsed as Entity SQL; they run as plain SQL once every
            // "it." is removed, whereas the real control translates them through its entity model.
            owner.Execute(sql.Replace("it.", ""), owner.WhereParameters.GetValues(HttpContext.Current, owner), table);
            return table.DefaultView;
        }

        protected override int ExecuteInsert(IDictionary values)
        {
            if (!owner.EnableInsert)
            {
                throw new NotSupportedException("Insert is not enabled");
            }
            string columns = "", names = "";
            Hashtable parameters = new Hashtable();
            foreach (DictionaryEntry v in values)
            {
                columns += (columns == "" ? "" : ", ") + v.Key;
                names += (names == "" ? "@v" : ", @v") + parameters.Count;
                parameters["v" + parameters.Count] = v.Value;
            }
            return Changed(owner.Execute("INSERT INTO " + owner.EntitySetName + " (" + columns + ") VALUES (" + names + ")", parameters, null));
        }

        protected override int ExecuteUpdate(IDictionary keys, IDictionary values, IDictionary oldValues)
        {
            if (!owner.EnableUpdate)
            {
                throw new NotSupportedException("Update is not enabled");
            }
            string set = "", where = "";
            Hashtable parameters = new Hashtable();
            foreach (DictionaryEntry v in values)
            {
                if (!keys.Contains(v.Key))
                {
                    set += (set == "" ? "" : ", ") + v.Key + " = @v" + parameters.Count;
                    parameters["v" + parameters.Count] = v.Value;
                }
            }
            foreach (DictionaryEntry k in keys)
            {
                where += (where == "" ? "" : " AND ") + k.Key + " = @v" + parameters.Count;
                parameters["v" + parameters.Count] = k.Value;
            }
            return Changed(owner.Execute("UPDATE " + owner.EntitySetName + " SET " + set + " WHERE " + where, parameters, null));
        }

        private int Changed(int affected)
        {
            OnDataSourceViewChanged(EventArgs.Empty);
            return affected;
        }
    }
}
