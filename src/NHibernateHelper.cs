/*
 * Builds one NHibernate session factory lazily on first use and hands out sessions from it.
 * Callers may set Database before the first OpenSession call to replace the default SQL Server
 * settings; once the factory sits in the static field, later changes to Database have no effect.
 */
using NHibernate;

namespace ClassLibrary1
{
    public class NHibernateHelper
    {
        private static ISessionFactory _sessionFactory;

        public static FluentNHibernate.Cfg.Db.IPersistenceConfigurer Database { get; set; }

        private static ISessionFactory SessionFactory
        {
            get
            {
                if (_sessionFactory == null)
                    InitializeSessionFactory();

                return _sessionFactory;
            }
        }
        // Konfiguracja MSSQL oraz ConnectionString
        private static void InitializeSessionFactory()
        {
            // Building the factory also exports the schema: Create(true, true) prints the DDL and
            // runs it against the database, dropping and recreating the mapped tables whenever a
            // process first opens a session. Mappings come from every ClassMap in the assembly
            // holding CompleteOneTest.
            _sessionFactory = FluentNHibernate.Cfg.Fluently.Configure()
                .Database(Database ?? FluentNHibernate.Cfg.Db.MsSqlConfiguration.MsSql7
                 .ConnectionString(
                 @"Server=(local);initial catalog=MTScada;
		user=<user>;password=<password>;")
                .ShowSql()
                  )
                  .Mappings(m => m.FluentMappings.AddFromAssemblyOf<CompleteOneTest>())
                  .ExposeConfiguration(cfg => new NHibernate.Tool.hbm2ddl.SchemaExport(cfg)
                  .Create(true, true))
                .BuildSessionFactory();

        }

        public static ISession OpenSession()
        {
            return SessionFactory.OpenSession();
        }

    }
}
