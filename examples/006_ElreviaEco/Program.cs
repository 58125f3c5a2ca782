/*
 * Reads a jobs file into a dictionary keyed by each line's first word, then exercises three parts
 * of the object framework in turn. First, publishers with subscriber adapters, sent plainly and by
 * qualifier; then a deriver summing a list seen through ObjectListAdapter; then copying a
 * SqlDatabaseConfig of persistence mappers. The subscribers, numbers and mappers lines must all be
 * present, or the dictionary lookups throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.Support.Deriver;

// Runs the jobs of the object framework's interfaces assembly on jobs.txt:
//   Elrevia.Eco.Interfaces.Example.exe examples/006_ElreviaEco/jobs.txt
class Program
{
    class Host { public string Name; }

    class Adapter : SubscriberAdapterBase
    {
        public Adapter(Host host) : base(host) { }
        protected override void DoReceive(object sender, EventArgs e)
        {
            Console.WriteLine("  " + ((Host)ActualSubscriber).Name + " received " + sender);
        }
    }

    class SumDeriver : AbstractDeriver
    {
        public IList Source;
        public Publisher Changed = new Publisher();
        public int Value;
        protected override void DoDeriveAndSubscribe(bool subscribe)
        {
            // Value is reset before summing, so each derivation starts from zero; Source must hold
            // ints, or the foreach cast throws.
            Value = 0;
            foreach (int i in Source)
                Value += i;
            Console.WriteLine("  derived " + Value + (subscribe ? ", subscribed to the source" : ""));
            if (subscribe)
                Changed.AddSubscription(ReevaluateSubscriber);
        }
        protected override void DoNotifyOutOfDate()
        {
            Console.WriteLine("  out of date");
        }
    }

    static void Main(string[] args)
    {
        Dictionary<string, string[]> jobs = new Dictionary<string, string[]>();
        // Blank lines and lines starting with # are skipped; a later line with the same first word
        // replaces the earlier one.
        foreach (string line in File.ReadAllLines(args[0]))
            if (line.Trim().Length > 0 && !line.StartsWith("#"))
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                jobs[words[0]] = words;
            }

        Console.WriteLine("Publisher and QualifiedPublisher:");
        Publisher publisher = new Publisher();
        QualifiedPublisher qualified = new QualifiedPublisher();
        List<Host> hosts = new List<Host>(); // keeps the live hosts alive
        List<string> qualifiers = new List<string>();
        for (int i = 1; i < jobs["subscribers"].Length; i++)
        {
            // Each word is host:qualifier, and a trailing * on the qualifier deactivates that
            // adapter once it is subscribed, e.g. b:q2* subscribes host b under q2, inactive; the
            // * is removed from both names.
            string[] s = jobs["subscribers"][i].Split(':');
            Host host = new Host { Name = s[0].TrimEnd('*') };
            hosts.Add(host);
            Adapter adapter = new Adapter(host);
            publisher.AddSubscription(adapter);
            qualified.AddSubscription(s[1].TrimEnd('*'), adapter);
            if (!qualifiers.Contains(s[1].TrimEnd('*')))
                qualifiers.Add(s[1].TrimEnd('*'));
            if (s[1].EndsWith("*"))
                adapter.Deactivate();
        }
        Console.WriteLine(" Send: live subscribers left " + publisher.Send("an event", EventArgs.Empty));
        foreach (string q in qualifiers)
            Console.WriteLine(" Send " + q + ": live subscribers left " + qualified.Send(q, q + " changed", EventArgs.Empty)
                + ", publisher kept " + qualified.HasPublisherForQualifier(q));

        Console.WriteLine("AbstractDeriver and ObjectListAdapter:");
        ArrayList numbers = new ArrayList();
        IList list = new ObjectListAdapter(numbers);
        // All numbers but the last go into the list before the first derivation, and the last is
        // added afterwards, e.g. numbers 1 2 3 sums to 3 first and then adds 3.
        for (int i = 1; i < jobs["numbers"].Length - 1; i++)
            list.Add(int.Parse(jobs["numbers"][i]));
        SumDeriver deriver = new SumDeriver { Source = list };
        deriver.EnsureCurrent();
        list.Add(int.Parse(jobs["numbers"][jobs["numbers"].Length - 1]));
        Console.WriteLine("  added through the adapter; list holds " + numbers.Count + ", index of last " + list.IndexOf(numbers[numbers.Count - 1]));
        // Sending on Changed reaches the subscription the deriver took during its derivation, so
        // the second EnsureCurrent shows whether it derives again, e.g. to 6.
        deriver.Changed.Send(list, EventArgs.Empty);
        deriver.EnsureCurrent();

        Console.WriteLine("SqlDatabaseConfig and PersistenceMapperDefinition:");
        SqlDatabaseConfig config = new SqlDatabaseConfig();
        for (int i = 1; i < jobs["mappers"].Length; i++)
        {
            string[] m = jobs["mappers"][i].Split('=');
            // Each word is name=type name; Type.GetType returns null for a type it cannot find,
            // and that null is passed on to SetPMapper.
            config.SetPMapper(m[0], Type.GetType(m[1]));
        }
        SqlDatabaseConfig copy = new SqlDatabaseConfig();
        copy.AssignConfig(config);
        // Comparing each definition with the original's one of the same name shows whether
        // AssignConfig shared it or made its own copy.
        foreach (PersistenceMapperDefinition def in copy.PersistenceMappers)
            Console.WriteLine("  copy: " + def + (config.PersistenceMappers.FindByName(def.Name) == def ? " (shared)" : " (own copy)"));
        Console.WriteLine("  copy valid " + copy.ConfigValid + ", " + copy.GetDropTableQuery(copy.SystemTablePrefix + "_TYPE"));
    }
}
