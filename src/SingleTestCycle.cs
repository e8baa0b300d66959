/*
 * Defines two persistent entities, a complete test and its single test cycles, along with their
 * Fluent NHibernate mappings. A complete test holds a list of cycles and each cycle points back to
 * its test; the mappings turn this into a one-to-many relation whose foreign key is written from
 * the cycle side.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClassLibrary1
{
    public class SingleTestCycle
    {
        /// <summary>
        /// Members are virtual so NHibernate can build lazy-loading proxies, and the protected
        /// setter leaves Id to be assigned by NHibernate on save.
        /// </summary>
        public virtual Int32 Id { get; protected set; }
        public virtual Int32 DoorOpeningTime { get; set; }
        public virtual Double DoorOpeningTimeDeviation { get; set; }
        public virtual Int32 DoorClosingTime { get; set; }
        public virtual Double DoorClosingTimeDeviation { get; set; }
        public virtual Int32 VlowValveOpeningTime { get; set; }
        public virtual Double VlowValveOpeningTimeDeviation { get; set; }
        public virtual Int32 VlowValveClosingTime { get; set; }
        public virtual Double VlowValveClosingTimeDeviation { get; set; }

        // Pole pozwalające na odwołanie do klasy CompleteOneTest, tak żeby można było się
        // poruszać
        public virtual CompleteOneTest CompleteOneTest { get; set; }
    }

    public class CompleteOneTest
    {
        public virtual Int32 Id { get; protected set; }
        public virtual String StartTime { get; set; }
        public virtual String EndTime { get; set; }
        public virtual IList<SingleTestCycle> SingleTest { get; set; }
        public CompleteOneTest()
        {
            // A new test starts with an empty list so AddSingleTest works before it is saved; a
            // loaded test gets its collection from NHibernate instead.
            SingleTest = new List<SingleTestCycle>();
        }
        public virtual void AddSingleTest(SingleTestCycle singletest)
        {
            // Setting the back-reference is required because the collection is mapped Inverse, so
            // only this reference writes the foreign key.
            singletest.CompleteOneTest = this;
            SingleTest.Add(singletest);
        }
    }
    // Mapowanie klasy SingleTestCycle
    public class SingleTestCycleMap: FluentNHibernate.Mapping.ClassMap<SingleTestCycle>
    {
        public SingleTestCycleMap()
        {
            Id(x => x.Id);
            Map(x => x.DoorOpeningTime);
            Map(x => x.DoorClosingTime);
            Map(x => x.VlowValveOpeningTime);
            Map(x => x.VlowValveClosingTime);
            // Maps the back-reference as a many-to-one foreign key column to the test's table.
            References(x => x.CompleteOneTest);
        }
    }
    // Mapowanie klasy CompleteOneTest
    public class CompleteOneTestMap: FluentNHibernate.Mapping.ClassMap<CompleteOneTest>
    {
        public CompleteOneTestMap()
        {
            Id(x => x.Id);
            Map(x => x.StartTime);
            Map(x => x.EndTime);
            // Inverse leaves the foreign key to each cycle's reference, and Cascade.All saves,
            // updates and deletes the cycles together with their test.
            HasMany(x => x.SingleTest).Inverse().Cascade.All();
        }
    }
}
