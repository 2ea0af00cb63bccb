using System.Configuration;

namespace DataAccessLayer
{
    /// <summary>The pages' way to the database: one manager on the site's connection string.</summary>
    public class AccessDB
    {
        /// <summary>
        /// A missing UnitMaster entry in config throws NullReferenceException here.
        /// </summary>
        public DBManager dbManager = new DBManager(ConfigurationManager.ConnectionStrings["UnitMaster"].ConnectionString);
    }
}
