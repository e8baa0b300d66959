/*
 * Writes sample test data and bulk-updates stored data through sessions from NHibernateHelper.
 * DoWork creates two complete tests with three and two cycles, saves them in one transaction, then
 * adds a cycle to the second test in a second transaction on the same session. LoadData walks
 * every stored complete test in Id order and sets both valve timing values of each of its cycles
 * to 3, committing all changes at once.
 */
using System;
using System.Linq;
using NHibernate;

namespace ClassLibrary1
{   
    public class TestCycleService
    {
        public void DoWork()
        {
            // Otwarcie sesji
            using (var session = NHibernateHelper.OpenSession())
            // Rozpoczęcie transakcji
            using (var transaction = session.BeginTransaction())
            {
                // Stworzenie obiektu,z pozniejszym ich dodaniem do bazy danych
                var test1 = new CompleteOneTest { StartTime = DateTime.Now.ToString(), EndTime = DateTime.Now.ToString() };
                var test2 = new CompleteOneTest { StartTime = DateTime.Now.ToString(), EndTime = DateTime.Now.ToString() };
                var SingleTest1 = new SingleTestCycle { DoorOpeningTime = 1, DoorClosingTime = 6 };
                var SingleTest2 = new SingleTestCycle { DoorOpeningTime = 2, DoorClosingTime = 7 };
                var SingleTest3 = new SingleTestCycle { DoorOpeningTime = 3, DoorClosingTime = 8 };
                var SingleTest4 = new SingleTestCycle { DoorOpeningTime = 4, DoorClosingTime = 9 };
                var SingleTest5 = new SingleTestCycle { DoorOpeningTime = 5, DoorClosingTime = 10 };
                // Dodanie do pojedynczych prob calosciowych
                AddTestsToCompleteTest(test1, SingleTest1, SingleTest2, SingleTest3);
                AddTestsToCompleteTest(test2, SingleTest4, SingleTest5);
                // Dodanie testu
                session.SaveOrUpdate(test1);
                session.SaveOrUpdate(test2);
                // Commit flushes the inserts; the session stays open, so test2 is still tracked
                // for the second transaction.
                transaction.Commit();
                // Modyfikacja testów
                using (var transaction2 = session.BeginTransaction())
                {
                    var SingleTest6 = new SingleTestCycle { DoorOpeningTime = 22, DoorClosingTime = 23 };
                    // SingleTest6 has no Id yet, so the cascade from saving test2 inserts it when
                    // transaction2 commits.
                    AddTestsToCompleteTest(test2, SingleTest4, SingleTest5, SingleTest6);
                    session.SaveOrUpdate(test2);
                    transaction2.Commit();
                }
            }

        }
        // Funkcja pozwalająca na dodawanie wielu pojedynczych testów do jednego testu
        public static void AddTestsToCompleteTest(CompleteOneTest completeTest, params SingleTestCycle[] allSingleTest)
        {
            // Cycles are attached in argument order; with no extra arguments the test is left
            // unchanged.
            foreach (SingleTestCycle t in allSingleTest)
            {
                completeTest.AddSingleTest(t);
            }
        }
        public void LoadData(int id)
        {
            // otwarcie sesji
            using (var session = NHibernateHelper.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                // On any exception nothing is committed and the exception is passed on to the caller.
                try
                {
                    // Pytanie o liczbę wierszy z tabeli CompleteOneTest
                    int num = session.Query<CompleteOneTest>().Count();
                    // Each pass re-queries ordered by Id and skips i rows, so with num = 3 the
                    // passes fetch the lowest, second and third Id, one query per test.
                    for (int i = 0; i < num; i++)
                    {
                        // Przypisanie wyszukanego testu (z odpowiednim Id) do obiektu 
                        var completeTest = session.Query<CompleteOneTest>().OrderBy(c => c.Id).Skip(i).First();
                        // Zmiana
                        for (int j = 0; j < completeTest.SingleTest.Count; j++)
                        {
                            // The loaded cycles are tracked by the session, so changing them here
                            // is enough for the commit to write the new values.
                            completeTest.SingleTest[j].VlowValveClosingTime = 3;
                            completeTest.SingleTest[j].VlowValveOpeningTime = 3;
                        }
                        // The test is already attached to this session, so the actual update
                        // happens when the commit flushes.
                        session.SaveOrUpdate(completeTest);
                    }
                    transaction.Commit();

                }
                catch (Exception)
                {
                    throw;
                }

            }
        }
    }
}
