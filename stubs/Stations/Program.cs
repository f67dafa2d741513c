// Starts the station stand-ins (see Station.cs) named in a list, one a line:
// "port bitrate seconds-each titles-file name"; each titles file, one "Artist - Title" a
// line, lies beside the list.
using System;
using System.IO;
using System.Threading;

namespace Stations
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string list = args.Length > 0 ? args[0] : "stations.txt";
            string folder = Path.GetDirectoryName(Path.GetFullPath(list));
            foreach (string line in File.ReadAllLines(list))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] fields = line.Split(new[] { ' ' }, 5);
                new Station(fields[4], int.Parse(fields[0]), int.Parse(fields[1]), File.ReadAllLines(Path.Combine(folder, fields[3])), double.Parse(fields[2])).Start();
                Console.WriteLine("{0} on 127.0.0.1:{1}", fields[4], fields[0]);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
