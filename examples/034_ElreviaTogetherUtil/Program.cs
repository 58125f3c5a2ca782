// Example of 034: reads the names that are taken from the files given on the command line (one name a
// line), walks them all as one list with CompositeEnumerator, and prints the next free indexed name
// for the prefix given first.
using System;
using System.IO;
using Elrevia.Together.Util;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 2) {
			Console.WriteLine("usage: Elrevia.Together.Util.Example.exe <prefix> <names file> [<names file>...]");
			return 1;
		}
		var names = new CompositeEnumerator();
		for (int i = 1; i < args.Length; i++)
			names.AddEnumerator(File.ReadAllLines(args[i]).GetEnumerator());
		int count = 0;
		while (names.MoveNext())
			count++;
		names.Reset();
		Console.WriteLine("{0} names taken; next free: {1}", count, NameUtil.NewIndexedName(names, args[0]));
		return 0;
	}
}
