/*
 * xUnit tests that run TestCycleService against a live MySQL database and read the results back
 * through new sessions. The static constructor sets NHibernateHelper.Database before any test
 * runs. The tests share the database and its existing rows.
 */
using System.Linq;
using Xunit;

namespace ClassLibrary1
{
    public class TestCycleServiceTests
    {
        static TestCycleServiceTests()
        {
            NHibernateHelper.Database = FluentNHibernate.Cfg.Db.MySQLConfiguration.Standard
                .Driver<NHibernate.Driver.MySqlConnector.MySqlConnectorDriver>()
                .ConnectionString("Server=localhost;Database=MTScada;User ID=mtscada;Password=mtscada");
        }

        [Fact]
        public void DoWorkStoresTwoRunsAndAddsACycleToTheSecond()
        {
            new TestCycleService().DoWork();

            using (var session = NHibernateHelper.OpenSession())
            {
                // This assumes the two highest Ids are the runs DoWork just saved. runs[0] is the
                // second run, which holds cycles 4/9 and 5/10 plus the added 22/23.
                var runs = session.Query<CompleteOneTest>().OrderByDescending(c => c.Id).Take(2).ToList();
                Assert.Equal(new[] { "4/9", "5/10", "22/23" }, Doors(runs[0]));
                Assert.Equal(new[] { "1/6", "2/7", "3/8" }, Doors(runs[1]));
            }
        }

        [Fact]
        public void LoadDataSetsBothValveTimesOfEveryCycleTo3()
        {
            var service = new TestCycleService();
            service.DoWork();
            service.LoadData(1);

            using (var session = NHibernateHelper.OpenSession())
            {
                var cycles = session.Query<SingleTestCycle>().ToList();
                Assert.NotEmpty(cycles);
                // The tuple compares both valve times in one check. It covers every cycle in the
                // table, not only the ones this test wrote.
                Assert.All(cycles, c => Assert.Equal((3, 3), (c.VlowValveOpeningTime, c.VlowValveClosingTime)));
            }
        }

        [Fact]
        public void LoadDataPassesOnADatabaseError()
        {
            using (var session = NHibernateHelper.OpenSession())
            {
                // Renaming the table makes LoadData's queries fail. ThrowsAny accepts any
                // exception type.
                session.CreateSQLQuery("RENAME TABLE CompleteOneTest TO CompleteOneTestAway").ExecuteUpdate();
                try
                {
                    Assert.ThrowsAny<System.Exception>(() => new TestCycleService().LoadData(1));
                }
                finally
                {
                    // The table is renamed back in finally, even if the assertion fails, so later
                    // tests find it.
                    session.CreateSQLQuery("RENAME TABLE CompleteOneTestAway TO CompleteOneTest").ExecuteUpdate();
                }
            }
        }

        private static string[] Doors(CompleteOneTest run)
        {
            // Cycles are ordered by Id and turned into "opening/closing" strings, so the fixed
            // arrays compare regardless of collection order.
            return run.SingleTest.OrderBy(c => c.Id).Select(c => c.DoorOpeningTime + "/" + c.DoorClosingTime).ToArray();
        }
    }
}
