/*
 * Sets NHibernateHelper to a MySQL database with the MySqlConnector driver, runs
 * TestCycleService's DoWork and then LoadData(1), and then prints every CompleteOneTest run with
 * the door and valve times of its cycles. The database is assigned before any service call or
 * session.
 */
using System;
using System.Linq;

namespace ClassLibrary1
{
    public class Program
    {
        public static void Main()
        {
            // ShowSql makes NHibernate echo each SQL statement it sends to the console.
            NHibernateHelper.Database = FluentNHibernate.Cfg.Db.MySQLConfiguration.Standard
                .Driver<NHibernate.Driver.MySqlConnector.MySqlConnectorDriver>()
                .ConnectionString("Server=localhost;Database=MTScada;User ID=mtscada;Password=mtscada")
                .ShowSql();
            var service = new TestCycleService();
            service.DoWork();
            service.LoadData(1);
            using (var session = NHibernateHelper.OpenSession())
            {
                // Runs are sorted by Id. Their SingleTest cycles print in the collection's own
                // order, inside the open session.
                foreach (var run in session.Query<CompleteOneTest>().OrderBy(c => c.Id))
                {
                    Console.WriteLine("run {0}: {1} - {2}", run.Id, run.StartTime, run.EndTime);
                    foreach (var cycle in run.SingleTest)
                    {
                        Console.WriteLine("  cycle {0}: door {1}/{2}, valve {3}/{4}", cycle.Id, cycle.DoorOpeningTime,
                            cycle.DoorClosingTime, cycle.VlowValveOpeningTime, cycle.VlowValveClosingTime);
                    }
                }
            }
        }
    }
}
